/*
 * Drives the stage-select map. Start unlocks map regions from the progress counters, shows the
 * easy or hard map, and sets up the tutorial step by enabling a single button and placing a
 * pointing hand. Tapping a region stores GameManager.map and opens its stage window, and tapping a
 * stage stores GameManager.stage and loads the Loading scene. Update copies the coin and health
 * counts into text every frame. All chosen state is written to GameManager, so it carries into
 * later scenes.
 */
using UnityEngine;
using DG.Tweening;

public class MapController : MonoBehaviour {

    public GameObject WindowsStage;
    public GameObject WindowsStageHard;

    private int selectedStage;

    public GameObject[] MapLevel;
    public GameObject[] MapLevelHard;

    public GameObject HandTutorial;
    /// <summary>
    /// Holds the current pointer hand so the tutorial can destroy it before spawning the next one.
    /// </summary>
    private GameObject handTutorialInstance; 

    public GameObject Endless;
    public GameObject EndlessTong;
    
    public tk2dTextMesh texhMeshTotalCoin;
    public tk2dTextMesh texhMeshHealth;
    public tk2dTextMesh texhMeshHealthMax;

    public GameObject Hardtext;
    public GameObject Easytext;

    public GameObject MapHard;
    public GameObject MapEasy;

    public GameObject switchMap;
    public GoogleAnalyticsV4 _googleAnalyticsV4;

    void OnEnable()
    {
        // Sends the current coin total to a Google Play leaderboard each time the object is
        // enabled.
        SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("YOUR_LEADERBOARD_ID_GOLD", GameManager.GetInstance().TotalCoin);
    }
	// Use this for initialization
	void Start () {
        Time.timeScale = 1f;

        if (_googleAnalyticsV4 == null)
        {
            _googleAnalyticsV4 = GameObject.FindGameObjectWithTag("GA").GetComponent<GoogleAnalyticsV4>();
        }
        _googleAnalyticsV4.LogScreen("Map");
        // Each threshold unlocks one more region. For example, key_stage 35 passes the >10, >20
        // and >30 checks and turns on MapLevel[0] to [2]. Passing 10 also shows the hard-mode
        // switch, and passing 20 shows the endless mode and starts its spin.
        if (GameManager.GetInstance().key_stage > 10)
        {
            MapLevel[0].SetActive(true);

            switchMap.SetActive(true);
        }
        if (GameManager.GetInstance().key_stage > 20)
        {
            
            MapLevel[1].SetActive(true);
            EndlessTong.SetActive(true);
            // FastBeyond360 makes the -360 target a full turn, and the linear ease with infinite
            // loops gives a steady rotation every 2 seconds.
            Endless.transform.DORotate(new Vector3(0, 0, -360), 2, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
        }
        if (GameManager.GetInstance().key_stage > 30)
        {
            MapLevel[2].SetActive(true);
        }
        if (GameManager.GetInstance().key_stage > 40)
        {
            MapLevel[3].SetActive(true);
        }
        if (GameManager.GetInstance().key_stage > 50)
        {
            MapLevel[4].SetActive(true);
        }

        // The labels name the other mode: the easy map shows Hardtext and the hard map shows
        // Easytext. check() unlocks the hard regions as the hard map is shown.
        if (GameManager.GetInstance().isHard)
        {
            MapHard.SetActive(true);
            check();
            MapEasy.SetActive(false);
            Easytext.SetActive(true);
            Hardtext.SetActive(false);
        }
        else
        {
            MapHard.SetActive(false);
            MapEasy.SetActive(true);
            Hardtext.SetActive(true);
            Easytext.SetActive(false);
        }

        // In tutorial steps 0 and 2 the hand points at the first map button, and in steps 1 and 3
        // at the shop button. Each step disables the other two buttons, so only the pointed one
        // responds. Step 3 applies only with at least 9000 coins.
        if (GameManager.GetInstance().Tutorial == 0)
        {
             GameObject.Find("btn-select-map-1").GetComponent<Collider>().enabled = true;
             GameObject.Find("btn-go-shop").GetComponent<Collider>().enabled = false;
             GameObject.Find("btn-return-menu").GetComponent<Collider>().enabled = false;

            handTutorialInstance = Instantiate(HandTutorial, new Vector3(2.5f, 3.5f, 0), Quaternion.Euler(0, 0, 130));
            GameManager.GetInstance().indexVukhi = 4;
        }
        if (GameManager.GetInstance().Tutorial == 1)
        {
            GameManager.GetInstance().indexVukhi = 0;
            
            GameObject.Find("btn-go-shop").GetComponent<Collider>().enabled = true;
            GameObject.Find("btn-select-map-1").GetComponent<Collider>().enabled = false;
            GameObject.Find("btn-return-menu").GetComponent<Collider>().enabled = false;

            handTutorialInstance = Instantiate(HandTutorial, new Vector3(5, -1, 0), Quaternion.Euler(0, 0, 130));
            GameManager.GetInstance().levelUpgrade[4] = -1;
        }
        if (GameManager.GetInstance().Tutorial == 2)
        {
            GameObject.Find("btn-select-map-1").GetComponent<Collider>().enabled = true;
            GameObject.Find("btn-go-shop").GetComponent<Collider>().enabled = false;
            GameObject.Find("btn-return-menu").GetComponent<Collider>().enabled = false;
            handTutorialInstance = Instantiate(HandTutorial, new Vector3(2.5f, 3.5f, 0), Quaternion.Euler(0, 0, 130));
        }
        if (GameManager.GetInstance().Tutorial == 3 && GameManager.GetInstance().TotalCoin >= 9000)
        {
            GameObject.Find("btn-go-shop").GetComponent<Collider>().enabled = true;
            GameObject.Find("btn-select-map-1").GetComponent<Collider>().enabled = false;
            GameObject.Find("btn-return-menu").GetComponent<Collider>().enabled = false;
            handTutorialInstance = Instantiate(HandTutorial, new Vector3(5, -1, 0), Quaternion.Euler(0, 0, 130));
        }
        
	}
    void Update()
    {
        // These are rewritten every frame, so coin or health changes made elsewhere appear without
        // an explicit refresh.
        texhMeshTotalCoin.text = GameManager.GetInstance().TotalCoin+"";

        texhMeshHealth.text = GameManager.GetInstance().numberHealth + "";
        texhMeshHealthMax.text = GameManager.GetInstance().numberBigHealth + "";
    }
    //Chọn màn chơi
    public void onClickMap(tk2dUIItem uiitem)
    {
        int index = uiitem.gameObject.GetComponent<SelectItem>().index;
        WindowsStage.SetActive(true);

        GameManager.GetInstance().map = index;
        
        // In steps 0 and 2 the old hand is removed at once, and a new one spawns 1.3 s later at
        // the position HandHand or HandHand1 uses on the stage window.
        if (GameManager.GetInstance().Tutorial==0)
        {
            Destroy(handTutorialInstance);
            Invoke("HandHand",1.3f);
        }
        if (GameManager.GetInstance().Tutorial == 2)
        {
            Destroy(handTutorialInstance);
            Invoke("HandHand1", 1.3F);
        }
    }
    public void onClickMapHard(tk2dUIItem uiitem)
    {
        int index = uiitem.gameObject.GetComponent<SelectItem>().index;
        WindowsStageHard.SetActive(true);

        GameManager.GetInstance().map = index;
    }
    void HandHand()
    {
        handTutorialInstance = Instantiate(HandTutorial, new Vector3(-2.65f, 2.05f, 0), Quaternion.Euler(0, 0, 130));
    }
    void HandHand1()
    {
        handTutorialInstance = Instantiate(HandTutorial, new Vector3(-1.26f , 2.05f, 0), Quaternion.Euler(0, 0, 130));
    }
    public void onClickShop()
    {
        AudioController.Instance.SoundButtonAllGame();
        // The shop scene loads 0.2 s after the click sound starts.
        Invoke("LoadShop",0.2f);
       
    }

    public void onClickMenu()
    {
        AudioController.Instance.SoundButtonAllGame();
        Invoke("LoadMenu", 0.2f);
            
    }

    void LoadShop()
    {
    Application.LoadLevel("shop");
    }

    void LoadMenu()
    {
    Application.LoadLevel("Menu");
    }

    //Vào chơi
    public void onClickInGame(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAllGame();
        selectedStage = uiitem.gameObject.GetComponent<SelectItem>().index;
        GameManager.GetInstance().stage = selectedStage;

        // LoadLevel returns before the tutorial check below, so the step still advances from 2 to
        // 3 in this call.
        Application.LoadLevel("Loading");
        if (GameManager.GetInstance().Tutorial == 2)
        {
            GameManager.GetInstance().Tutorial++;
        }
    }

    /// <summary>
    /// Flips GameManager.isHard and swaps which map and label are shown; the choice stays in
    /// GameManager.
    /// </summary>
    void OnclickSwitchMap()
    {
        if (!GameManager.GetInstance().isHard)
        {
            MapHard.SetActive(true);
            MapEasy.SetActive(false);
            check();
            GameManager.GetInstance().isHard = true;
            Easytext.SetActive(true);
            Hardtext.SetActive(false);
        }
        else
        {
            MapHard.SetActive(false);
            MapEasy.SetActive(true);
            GameManager.GetInstance().isHard = false;
            Hardtext.SetActive(true);
            Easytext.SetActive(false);
        }
    }
    void check()
    {
        // Uses the same thresholds as the easy map but reads key_stageHard, so the two modes
        // unlock separately.
        if (GameManager.GetInstance().key_stageHard > 10)
        {
            MapLevelHard[0].SetActive(true);
        }
        if (GameManager.GetInstance().key_stageHard > 20)
        {
            MapLevelHard[1].SetActive(true);
        }
        if (GameManager.GetInstance().key_stageHard > 30)
        {
            MapLevelHard[2].SetActive(true);
        }
        if (GameManager.GetInstance().key_stageHard > 40)
        {
            MapLevelHard[3].SetActive(true);
        }
        if (GameManager.GetInstance().key_stageHard > 50)
        {
            MapLevelHard[4].SetActive(true);
        }
    }
}
