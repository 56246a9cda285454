/*
 * Destroys its own object when HowToCheckScript.DestroyCash calls it.
 */
using UnityEngine;

public class CashierMoneyScript : MonoBehaviour 
{
	public void SelfDestroy ()
	{
		Destroy (gameObject);
	}
}
