/*
 * Runs the locker-application level. Unlike the card panels, confirming saves no name. It hides
 * the title and form, shows the key, locker and "got key" objects, and schedules coins at once and
 * at 0.5 s with completion at 5 s. Completion counts the level, calls the ad component and then
 * GoBack. GoBack clears the fields, restores the title and form, hides the three reward objects
 * and returns to level selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class ApplyLockerScript : MonoBehaviour
{
    [SerializeField]
    private GameObject LevelSelectionPanel;
    [SerializeField]
    private InputField CustomerName;
    [SerializeField]
    private InputField CustomerAge;
    [SerializeField]
    private InputField CustomerDOB;
    [SerializeField]
    private GameObject InputFields;
    [SerializeField]
    private GameObject Title;
    [SerializeField]
    private GameObject Key;
    [SerializeField]
    private GameObject Locker;
    [SerializeField]
    private GameObject GotKey;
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
    /// Refreshes music and the coin balance on every activation. Music plays only when "Music"
    /// equals 1.
    /// </summary>
    void OnEnable()
    {
        IsMusicOn = PlayerPrefs.GetInt("Music") == 1 ? true : false;
        if (IsMusicOn){
            // Needs an active object tagged "ADM" that holds AudioManagerScript.
            GameObject.FindGameObjectWithTag("ADM").GetComponent<AudioManagerScript>().GamePlayMusic();
        }
        CoinUI.text = PlayerPrefs.GetInt("Balance").ToString();
    }
    public void OnButtonYesHit()
    {
        Title.SetActive(false);
        InputFields.SetActive(false);
        Key.SetActive(true);
        GotKey.SetActive(true);
        Locker.SetActive(true);
        // A zero delay still goes through Invoke, so the first coin spawns on a later frame rather
        // than inside this call.
        Invoke("SpawnRewardCoin", 0f);
        Invoke("SpawnRewardCoin", 0.5f);
        // The five-second wait gives the coins time to appear before GoBack leaves the panel.
        Invoke("OnLevelCompleted", 5f);
        IsSoundOn = PlayerPrefs.GetInt("Sound") == 1 ? true : false;
        if (IsSoundOn){
            gameObject.GetComponent<AudioSource>().Play();
        }
    }
    private void SpawnRewardCoin()
    {
        GameObject ins = Instantiate(RewardCoin, Vector2.zero, Quaternion.identity);
        // false keeps the zero position local, so coins appear at the panel's origin.
        ins.transform.SetParent(transform, false);
    }
    private void OnLevelCompleted()
    {
        // A missing key reads as 0, so the first completion stores 1.
        int GamesPlayed = PlayerPrefs.GetInt("LevelsPlayed");
        GamesPlayed++;
        PlayerPrefs.SetInt("LevelsPlayed", GamesPlayed);
        AdManager.GetComponent<HeyZapScript>().ShowInterstitial();
        GoBack();
    }
    public void OnButtonNoHit()
    {
        // Declining cancels pending steps and clears the fields, but the form stays visible.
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
        // Cancels pending coins and completion before the panel is deactivated.
        CancelInvoke();
        CustomerName.text = string.Empty;
        CustomerAge.text = string.Empty;
        CustomerDOB.text = string.Empty;
        // These calls undo each visibility change that OnButtonYesHit made, so the next visit
        // starts from the form.
        Title.SetActive(true);
        InputFields.SetActive(true);
        Key.SetActive(false);
        GotKey.SetActive(false);
        Locker.SetActive(false);
        LevelSelectionPanel.SetActive(true);
        gameObject.SetActive(false);
    }
}
