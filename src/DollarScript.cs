using UnityEngine;

public class DollarScript : MonoBehaviour 
{
	private GameObject WithdrawPanel;
	private bool IsSoundOn;
	private void Start () 
	{
		WithdrawPanel = GameObject.FindGameObjectWithTag ("WithdrawPanel");
	}

	/// <summary>
	/// Destruction is delayed one second so the DollarOff animation and sound can finish.
	/// </summary>
	public void OnMouseDown ()
	{
		gameObject.GetComponent<Animator>().Play("DollarOff");
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if (IsSoundOn)
		{
			gameObject.GetComponent<AudioSource> ().Play();
		}
		// Requires an active object tagged WithdrawPanel at Start, otherwise this call fails.
		WithdrawPanel.GetComponent<WithdrawScript> ().OnCashTap ();
		Destroy (gameObject, 1f);
	}
	public void SelfDestroy ()
	{
		Destroy (gameObject);	
	}
}
