/*
 * Drags a spawned shop item under the pointer. Once the item comes within one unit of the cart, it
 * charges the item's price and drops the item into the cart. While the item is dragged or falling,
 * it holds ShoppingScript.IsItemMoving true until the item either settles in the cart or is
 * released early.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class ItemScript : MonoBehaviour
{
	[SerializeField]
	private int Price;
	[SerializeField]
	private GameObject ParticleOnCart;
	[SerializeField]
	private AudioClip[] SFX;
	private int Balance;
	private GameObject Cart, ShoppingPanel, TempParticleOnCart;
	private bool IsAddedToCart, AllowFollow, IsSoundOn;
	private ShoppingScript Shopping;
	public bool AllowMoveToCart;
	public Vector2 ItemPos;

	void Start ()
	{
		Cart = GameObject.FindGameObjectWithTag ("Cart");
		ShoppingPanel = GameObject.FindGameObjectWithTag ("ShoppingPanel");
		Shopping = ShoppingPanel.GetComponent<ShoppingScript> ();
	}

	void Update ()
	{
		if (Input.GetMouseButton (0) && !IsAddedToCart) {
			Debug.Log (IsAddedToCart);
			Shopping.IsItemMoving = true;
			Ray cameraMouse = Camera.main.ScreenPointToRay (Input.mousePosition);
			transform.position = new Vector3 (cameraMouse.origin.x, cameraMouse.origin.y, 0);

			if (Vector2.Distance (transform.position, Cart.transform.position) <= 1.0f) {
				transform.SetParent (Cart.transform);
				// The landing point sits within one unit either side of the cart's x and half the
				// sprite's height above its y; for a cart at y -3 and a sprite 2 high, the item
				// lands at y -2 after starting one unit higher at -1.
				ItemPos = new Vector2 (Cart.transform.position.x + UnityEngine.Random.Range (-1f, 1f), Cart.transform.position.y + GetComponent<SpriteRenderer> ().bounds.size.y / 2);
				transform.position = new Vector2 (ItemPos.x, ItemPos.y + 1);
				TempParticleOnCart = Instantiate (ParticleOnCart, transform.position, Quaternion.identity);
				TempParticleOnCart.transform.SetParent (Cart.transform);
				// The price is subtracted from the stored Balance at once, and ShowUI is then
				// called on the shopping panel.
				Balance = PlayerPrefs.GetInt ("Balance");
				Balance = Balance - Price;
				PlayerPrefs.SetInt ("Balance", Balance);
				ShoppingPanel.GetComponent<ShoppingScript> ().ShowUI ();
				IsAddedToCart = true;
				AllowMoveToCart = true;
				IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
				if (IsSoundOn) {
					// Picks one of the first three clips, so SFX needs at least three entries.
					gameObject.GetComponent<AudioSource> ().clip = SFX [UnityEngine.Random.Range (0, 3)];
					gameObject.GetComponent<AudioSource> ().Play ();
				}
			}
		}

		// Releasing before reaching the cart discards the item without charging for it, and frees
		// the shop again.
		if (Input.GetMouseButtonUp (0) && !IsAddedToCart) {
			Shopping.IsItemMoving = false;
			Destroy (gameObject);
		}

		//moveToCart
		if (AllowMoveToCart) {
			if (transform.position.y > (ItemPos.y)) {
				Debug.Log (transform.position + " " + ItemPos);
				// MoveTowards with Time.deltaTime moves the item down at one unit per second until
				// it no longer sits above ItemPos.
				transform.position = Vector2.MoveTowards (transform.position, ItemPos, Time.deltaTime);
			} else {
				
				Shopping.IsItemMoving = false;
				AllowMoveToCart = false;
			}
		}
	}


	public void SelfDestroy ()
	{
		Destroy (gameObject);
	}
}
