/*
 * Runs the title menu. Start restores the sound and music toggles from GameManager, opens an
 * analytics session, plays the intro tweens, applies tutorial-step tweaks, and connects Google
 * Play and Facebook. The intro is a timed chain: the cloud moves 1.5 s after Start and the start
 * button's collider turns on 1 s later, so tapping to play works only after about 2.5 s. Each
 * button handler plays the click sound and then either changes settings in GameManager or loads
 * the map scene after 0.2 s.
 */
using UnityEngine;
using Facebook.Unity;
using DG.Tweening;

public class MenuController : MonoBehaviour
{

    private const string LEADERBOARD_ID_Score = "YOUR_LEADERBOARD_ID_SCORE";
    private const string LEADERBOARD_ID_Gold = "YOUR_LEADERBOARD_ID_GOLD";

    #region Globals
    private int settingClickCount;
    private static bool IsInitialized = false;

    public GameObject Logo;
    public GameObject Cloud;
    public GameObject StartGame;   
    public GameObject TaptoPlay;
    public GameObject btnSound;
    public GameObject btnMusic;
    public GameObject btnRank;
    /// <summary>
    /// The icons come in pairs: 0 and 1 show sound on and off, and 2 and 3 show music on and off,
    /// with one of each pair active.
    /// </summary>
    public GameObject[] sound_music;
    private GameObject AudioC;
    public GoogleAnalyticsV4 _googleAnalyticsV4;

	private void OnEnable()
    {
        // OnEnable runs before Start, so the audio object is already found when Start mutes or
        // unmutes its music.
        AudioC = GameObject.FindGameObjectWithTag("Audio");
	}
    #endregion
    #region Methods

    // Use this for initialization
    void Start()
    {
        if (_googleAnalyticsV4 == null)
        {
            _googleAnalyticsV4 = GameObject.FindGameObjectWithTag("GA").GetComponent<GoogleAnalyticsV4>();
        }
        #region key_value
        // key_sound and key_music use 1 for on; any other value counts as off.
        if (GameManager.GetInstance().key_sound == 1) //Bật âm thanh
        {
            sound_music[0].SetActive(true);
            sound_music[1].SetActive(false);
        }
        else // tắt âm thanh
        {
            sound_music[0].SetActive(false);
            sound_music[1].SetActive(true);
        }

        if (GameManager.GetInstance().key_music == 1) //Bật nhạc
        {
            sound_music[2].SetActive(true);
            sound_music[3].SetActive(false);
            AudioC.GetComponent<AudioController>().MusicBackground.mute = false;
        }
        else // tắt nhạc
        {
            sound_music[2].SetActive(false);
            sound_music[3].SetActive(true);
            AudioC.GetComponent<AudioController>().MusicBackground.mute = true;
        }
        #endregion

        #region GA_api
        _googleAnalyticsV4.StartSession();
        _googleAnalyticsV4.LogScreen("Menu");
        _googleAnalyticsV4.LogEvent("StartGame", "Android", "Android", 1);
        #endregion

        #region Tween
        // The Yoyo setting with infinite loops pulses the prompt between its own size and 1.3,
        // taking one second each way.
        TaptoPlay.transform.DOScale(1.3f, 1).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        Logo.transform.DOScale(1.2f, 2f);
        Logo.transform.DOMove(new Vector3(2.6F, 1.9F, 0), 1.5f).SetEase(Ease.OutBounce);
        
        //Tween mây di chuyển
        Invoke("MoveCloud", 1.5f);
        #endregion

        if (GameManager.GetInstance().Tutorial == 0)
        {
            GameManager.GetInstance().levelUpgrade[4] = 5;
        }
        if (GameManager.GetInstance().Tutorial == 1)
        {
            GameManager.GetInstance().levelUpgrade[6] = -1;
        }

        #region Google_Services
        //Kiểm tra trạng thái Gg Play GAme
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        {
            // Connects to Google Play; a player already signed in keeps the connection.
            SA_Singleton<GooglePlayConnection>.Instance.Connect();
        }

        //Init Facebook
        if (!FB.IsInitialized) {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        } else {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
        #endregion
    }

    private void OnHideUnity(bool isGameShown)
    {
    }

    /// <summary>
    /// FB.Init calls this when it finishes, and the activation event is sent only if initialization
    /// succeeded.
    /// </summary>
    private void InitCallback()
    {
        if (FB.IsInitialized) {
            // Signal an app activation App Event
            FB.ActivateApp();
        } else {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    void OnclickStart()
    {
        AudioController.Instance.SoundButtonAllGame();
        Invoke("ReadyStartGame", 0.2F);
    }

    bool ShouldUniRateOpenRatePage()
    {
        return true;
    }

    void MoveCloud()
    {
        AudioController.Instance.SoundKatanaStartGame();
        Cloud.transform.DOMoveX(1.95F, 0.25f).SetEase(Ease.InOutCirc);
        Invoke("ChangecolorLogo", 1f);
    }

    void ChangecolorLogo()
    {
        StartGame.GetComponent<Collider>().enabled = true;
    }
    void ReadyStartGame()
    {
        Application.LoadLevel("map");
    }

    
    #region Setting
    void OnclickSetting()
    {
        // The parity of the click count toggles the menu. An even count, such as 0 on the first
        // click, slides the music, sound and rank buttons down to -0.9, -1.8 and -2.7, spaced 0.9
        // apart. An odd count slides them back to 0.
        if (settingClickCount % 2 == 0)
        {
            btnMusic.transform.DOLocalMoveY(-0.9f, 0.25f).SetEase(Ease.Linear);
            btnSound.transform.DOLocalMoveY(-1.8f, 0.25f).SetEase(Ease.Linear);
            btnRank.transform.DOLocalMoveY(-2.7f, 0.25f).SetEase(Ease.Linear);
        }
        else
        {
            btnMusic.transform.DOLocalMoveY(0, 0.25f).SetEase(Ease.Linear);
            btnSound.transform.DOLocalMoveY(0, 0.25f).SetEase(Ease.Linear);
            btnRank.transform.DOLocalMoveY(0, 0.25f).SetEase(Ease.Linear);
        }
        settingClickCount++;
    }
    /// <summary>
    /// The handler is named for the icon being tapped: tapping the on icon turns sound off, shows
    /// the off icon and stores 0. OnclickSoundOff does the reverse.
    /// </summary>
    void OnclickSoundOn()
    {
        AudioController.Instance.SoundButtonAllGame();
        sound_music[0].SetActive(false);
        sound_music[1].SetActive(true);
        GameManager.GetInstance().key_sound = 0;
    }
    void OnclickSoundOff()
    {
        AudioController.Instance.SoundButtonAllGame();
        sound_music[0].SetActive(true);
        sound_music[1].SetActive(false);
        GameManager.GetInstance().key_sound = 1;
    }
    /// <summary>
    /// Music follows the same pattern and also mutes or unmutes the background track at once.
    /// </summary>
    void OnclickMusicOn()
    {
        AudioController.Instance.SoundButtonAllGame();
        sound_music[2].SetActive(false);
        sound_music[3].SetActive(true);
        GameManager.GetInstance().key_music = 0;
        AudioC.GetComponent<AudioController>().MusicBackground.mute = true;

    }
    void OnclickMusicOff()
    {
        AudioController.Instance.SoundButtonAllGame();
        sound_music[2].SetActive(true);
        sound_music[3].SetActive(false);
        GameManager.GetInstance().key_music = 1;
        AudioC.GetComponent<AudioController>().MusicBackground.mute = false;

    }
    void OnclickRank()
    {
        AudioController.Instance.SoundButtonAllGame();
        SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(LEADERBOARD_ID_Gold);
    }
    void OnclickRate()
    {

        AudioController.Instance.SoundButtonAllGame();
         _googleAnalyticsV4.LogEvent("Rate", "Menu", "Menu", 1);
        UniRate.Instance.RateIfNetworkAvailable();
        // Stores 1 in GameManager.rate after asking UniRate to open the rate page when the network
        // is available.
        GameManager.GetInstance().rate = 1;
        
    }
    void OnclickFacebook(){
        float timeSinceStartProcess = Time.timeSinceLevelLoad;
        Application.OpenURL("fb://profile/YOUR_FACEBOOK_PAGE_ID");
        if(Time.timeSinceLevelLoad-timeSinceStartProcess<=1.0f){
	         Application.OpenURL("https://www.facebook.com/MileRex/");
        }
        _googleAnalyticsV4.LogEvent("FB", "Menu", "Menu", 1);
    }
    #endregion

    #endregion
}
