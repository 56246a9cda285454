/*
 * Spawns its item at this spawner's position when clicked if the stored Balance covers Price;
 * otherwise it calls the shopping panel's OnBalanceNil.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ItemSpawnScript : MonoBehaviour
{
	[SerializeField]
	private GameObject ItemToSpawn;
	[SerializeField]
	private int Price;
	private int CashBalance;
	private GameObject ShoppingPanel;

	void Start ()
	{
		CashBalance = PlayerPrefs.GetInt ("Balance");
	}

	void OnMouseDown ()
	{
		ShoppingPanel = GameObject.FindGameObjectWithTag ("ShoppingPanel");
		CashBalance = PlayerPrefs.GetInt ("Balance");
		if (CashBalance >= Price) {
			Instantiate (ItemToSpawn, transform.position, Quaternion.identity);
		} else {
			ShoppingPanel.GetComponent<ShoppingScript> ().OnBalanceNil ();
		}
	}

}
