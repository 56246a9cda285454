/*
 * Runs the credit-card level: each time the panel is enabled it may start gameplay music and shows
 * the saved coin balance. Confirming saves the typed name, swaps the input form for the card
 * showing that name, and schedules two reward coins and a level completion with Invoke. Completion
 * adds one to "LevelsPlayed", calls the ad component and then GoBack. GoBack clears the form,
 * restores the form and card visibility, and hands control back to the level selection panel by
 * disabling this one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ApplyCreditScript : MonoBehaviour
{
    [SerializeField]
    private GameObject LevelSelectionPanel;
    [SerializeField]
    private InputField CustomerName;
    [SerializeField]
    private Text TextCustomerName;
    [SerializeField]
    private InputField CustomerAge;
    [SerializeField]
    private InputField CustomerDOB;
    [SerializeField]
    private GameObject InputFields;
    [SerializeField]
    private GameObject CreditCard;
    [SerializeField]
    private GameObject LevelEndParticles;
    [SerializeField]
    private GameObject RewardCoin;
    [SerializeField]
    private GameObject AdManager;
    [SerializeField]
    private Text CoinUI;
    private bool IsMusicOn;
    private bool IsSoundOn;

    void Start()
    {

    }
    /// <summary>
    /// Runs on every activation, not only the first, so music and the coin text refresh each time
    /// the player comes back from level selection. Music starts only when "Music" holds exactly 1;
    /// a missing key reads as 0, which means off.
    /// </summary>
    void OnEnable()
    {
        IsMusicOn = PlayerPrefs.GetInt("Music") == 1 ? true : false;
        if (IsMusicOn){
            // Needs an active object tagged "ADM" that carries AudioManagerScript, because
            // FindGameObjectWithTag returns null when there is none.
            GameObject.FindGameObjectWithTag("ADM").GetComponent<AudioManagerScript>().GamePlayMusic();
        }
        CoinUI.text = PlayerPrefs.GetInt("Balance").ToString();
    }
    /// <summary>
    /// Timeline after confirming: particles appear at once, coins spawn at 2 s and 2.5 s, and
    /// completion runs at 5 s, which leaves the panel.
    /// </summary>
    public void OnButtonYesHit()
    {
        PlayerPrefs.SetString("CreditCardCustomerName", CustomerName.text);     //   saving customer name
        PlayerPrefs.Save();
        TextCustomerName.text = CustomerName.text;
        InputFields.SetActive(false);
        CreditCard.SetActive(true);
        Instantiate(LevelEndParticles, new Vector2(0f, 4.5f), Quaternion.identity);
        Invoke("SpawnRewardCoin", 2f);
        Invoke("SpawnRewardCoin", 2.5f);
        Invoke("OnLevelCompleted", 5f);
        IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
        if (IsSoundOn){
            gameObject.GetComponent<AudioSource>().Play();
        }
    }
    private void SpawnRewardCoin()
    {
        GameObject ins = Instantiate(RewardCoin, Vector2.zero, Quaternion.identity);
        // Passing false keeps the zero position as a local offset, so each coin appears at this
        // panel's origin rather than at the world origin.
        ins.transform.SetParent(transform, false);
    }
    private void OnLevelCompleted()
    {
        // GetInt gives 0 for a missing key, so the first completion stores 1.
        int GamesPlayed = PlayerPrefs.GetInt("LevelsPlayed");
        GamesPlayed++;
        PlayerPrefs.SetInt("LevelsPlayed", GamesPlayed);
        AdManager.GetComponent<HeyZapScript>().ShowInterstitial();
        GoBack();
    }
    /// <summary>
    /// Declining cancels pending timed steps and empties the three fields, but it leaves the form
    /// showing so the player can type again.
    /// </summary>
    public void OnButtonNoHit()
    {
        CancelInvoke();
        CustomerName.text = string.Empty;
        CustomerAge.text = string.Empty;
        CustomerDOB.text = string.Empty;
        IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
        if (IsSoundOn){
            gameObject.GetComponent<AudioSource>().Play();
        }
    }
    public void GoBack()
    {
        // Cancels the pending coins and completion so that none of them is left waiting when the
        // panel is next shown.
        CancelInvoke();
        CustomerName.text = string.Empty;
        TextCustomerName.text = string.Empty;
        CustomerName.text = string.Empty;
        CustomerAge.text = string.Empty;
        CustomerDOB.text = string.Empty;
        CreditCard.SetActive(false);
        InputFields.SetActive(true);
        LevelSelectionPanel.SetActive(true);
        gameObject.SetActive(false);
    }
}
