/*
 * Stretches this sprite so it fills the main orthographic camera's view, and repeats this every
 * frame so changes in screen size are followed. For example, orthographicSize 5 gives a view
 * height of 10; on a 1920×1080 screen the width is 10/1080×1920 ≈ 17.78, so a sprite 20×10 gets a
 * scale of (0.889, 1).
 */
using UnityEngine;

public class BackgroundImageScript : MonoBehaviour 
{
	private float BGWidth;
	private float BGHeight;
	private float WorldScreenHeight;
	private float WorldScreenWidth;
	// Use this for initialization
	void Start ()
	{
		BGWidth = gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
		BGHeight = gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
		WorldScreenHeight = Camera.main.orthographicSize * 2.0f;
		WorldScreenWidth = WorldScreenHeight / Screen.height * Screen.width;
		// The two axes are scaled independently, so the sprite's aspect ratio is not preserved.
		transform.localScale = new Vector2(WorldScreenWidth / BGWidth, WorldScreenHeight / BGHeight);
	}
	void Update ()
	{
		BGWidth = gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.x;
		BGHeight = gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
		WorldScreenHeight = Camera.main.orthographicSize * 2.0f;
		WorldScreenWidth = WorldScreenHeight / Screen.height * Screen.width;
		transform.localScale = new Vector2(WorldScreenWidth / BGWidth, WorldScreenHeight / BGHeight);
	}
}
