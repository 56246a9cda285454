/*
 * Removes its own game object TTL seconds after it starts.
 */
using UnityEngine;

public class ParticleScript : MonoBehaviour {

	[SerializeField] float TTL;

	void Start ()
	{
		Destroy (gameObject, TTL);
	}
}
