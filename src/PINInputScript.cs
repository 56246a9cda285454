/*
 * Collects a PIN of up to four digits from keypad buttons and shows one asterisk per digit. On
 * Enter it reads the IsPINChange flag from the WithdrawScript on WithdrawPanel. When the flag is
 * false, it checks the entry against the "ATMPIN" value in PlayerPrefs. When the flag is true, it
 * saves the entry as the new PIN. Cancel and a saved PIN change both hand control back to that
 * WithdrawScript, and follow-up steps run later through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class PINInputScript : MonoBehaviour {

	bool IsPINChange;
	string EnteredPIN;
	string PINToMatch;
	[SerializeField] Text PINInput;
	[SerializeField] GameObject ATMOptions;
	[SerializeField] GameObject WithdrawPanel;
	[SerializeField] GameObject DummyKeypad;
	[SerializeField] Text ScreenInst;

	bool IsSoundOn;

	void Start () 
	{
		EnteredPIN = string.Empty;
	}

	public void AddDigit (int Digit)
	{
		// Digits past the fourth are dropped without sound, so EnteredPIN and the asterisk text
		// stay the same length.
		if(EnteredPIN.Length < 4)
		{
			EnteredPIN += Digit.ToString ();
			PINInput.text += "*";
			IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
			if(IsSoundOn)
			{
				gameObject.GetComponent<AudioSource> ().Play ();
			}
		}
	}

	public void Clear ()
	{
		EnteredPIN = string.Empty;
		PINInput.text = string.Empty;
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if (IsSoundOn)
		{
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}

	public void Cancel () 
	{
		WithdrawPanel.GetComponent<WithdrawScript> ().StartNewTransaction ();
		gameObject.SetActive (false);
	}

	public void Enter ()
	{
		IsPINChange = WithdrawPanel.GetComponent<WithdrawScript> ().IsPINChange;

		if (!IsPINChange)
		{
			PINToMatch = PlayerPrefs.GetString ("ATMPIN");

			// A mismatch leaves the panel open; OnIncorrectPIN runs one second later to restore
			// the prompt and wipe the entry.
			if (EnteredPIN == PINToMatch) 
			{
				EnteredPIN = string.Empty;
				PINInput.text = string.Empty;
				ATMOptions.SetActive (true);
				DummyKeypad.SetActive (true);
				ScreenInst.gameObject.SetActive (false);
				gameObject.SetActive (false);
			} 
			else 
			{
				ScreenInst.gameObject.SetActive (true);
				ScreenInst.text = "Incorrect PIN";
				Invoke ("OnIncorrectPIN", 1f);
			}
		} 
		else 
		{
			// Only an entry of exactly four digits is saved; shorter ones show a warning and are
			// cleared one second later.
			if (EnteredPIN.Length == 4) 
			{
				PlayerPrefs.SetString ("ATMPIN", EnteredPIN);
				PlayerPrefs.Save ();
				gameObject.SetActive (false);
				DummyKeypad.SetActive (true);
				ScreenInst.gameObject.SetActive (true);
				ScreenInst.text = "New PIN saved";
				// Clear runs at one second, then OnPINChange at two seconds asks WithdrawScript to
				// hand back the card.
				Invoke ("Clear", 1f);
				Invoke ("OnPINChange", 2f);
			} 
			else 
			{
				ScreenInst.gameObject.SetActive (true);
				ScreenInst.text = "PIN should be 4 digits";
				Invoke ("Clear", 1f);
			}
		}
	}

	void OnIncorrectPIN ()
	{
		ScreenInst.text = "Enter your PIN";
		Clear ();
	}

	void OnPINChange ()
	{
		WithdrawPanel.GetComponent<WithdrawScript> ().OnPINChange ();
	}
}
