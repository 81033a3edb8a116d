/*
 * Runs one play session of the campaign or endless mode. Start reads the stage from the
 * GameManager singleton: stages 1-60 spawn the scripted waves in GameManager.Sinh, stage 61 spawns
 * endless batches, and every tenth stage also adds extra batches once all waves are out. Spawning
 * runs as self-rescheduling Invoke chains that only spawn while GameManager.AllEnemy is empty, and
 * each spawned enemy's EnemyKilled event calls OnDeath, which adds kills and experience. Update
 * shows the counters and, once all waves have spawned and the field is clear or the boss is dead,
 * starts the win coroutine. That coroutine advances and unlocks stages, pays the coin bonus,
 * prompts for a rating or shows ads, and saves.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class GamePlayController : MonoBehaviour {
	public PlayerController Player;
	public GameObject systemPause;
	public GameObject[] Enemys;
	public GameObject[] EnemysEndless;
	public GameObject[] BossEndless;
	public GameObject[] WeatherRandom;
	public GameObject stickTutorial;
	public GameObject systemWin;//hien window win
	public GameObject HandTutorial;
	public tk2dTextMesh texhMeshlevelPlayer; // level cua player
	public tk2dTextMesh texhMeshTotalcoin; // hien thi xu

	public tk2dTextMesh[] texhMeshWinLose; // hien thi cai stuff trong win
	public tk2dClippedSprite ExpOfPlayer;// thanh exp 

	/// <summary>
	/// Enemy type code read from the wave table for the spawn in progress; SinhCon's switch maps it
	/// to a prefab in Enemys.
	/// </summary>
	int Enemy;
	int increaseExp; // increase exp base on stage	
	int localBonus;
	int Bonus;
	int TotalCoinOneStage;
	/// <summary>
	/// Index of the next scripted wave; it equals the wave count of the stage once every wave has
	/// been spawned, which is the condition both the win check and SinhConBoss wait for.
	/// </summary>
	int countWave;
	/// <summary>
	/// Set once by CheckWinStage; it keeps Update from starting the win sequence again and stops
	/// the InstanceEnemy and SinhConBoss spawn chains.
	/// </summary>
	public bool checkWin;	
	int countEnemyofTurn;// dem so con ma mot wave	
	/// <summary>
	/// Stage number kept from Start, because StopGame increments GameManager.stage before the
	/// bonus, next and restart logic need the stage that was just played.
	/// </summary>
	int localStage;
	/// <summary>
	/// Spawn count within the current batch, shared by SinhConEndless and SinhconBoss1; it is reset
	/// to 0 when a batch completes.
	/// </summary>
	int countTurnEndless;
	public GameObject DOG;
	GameObject enemy;
	public tk2dTextMesh texhMeshnumberHealth; // so luong item skill1
	public tk2dTextMesh texhMeshnumberBigHeath; // so luong item skill2

	public tk2dSprite skill1;//weapon skill1
	public tk2dSprite skill2;//weapon skill2

	public GameObject[] Bg_gamePlay;
	int randomBackGround;
	/// <summary>
	/// Batch size for the extra spawns on every tenth stage, set per stage range in Start (3 to 6).
	/// </summary>
	int randomEnemy;
	public tk2dTextMesh texhMeshStage;//hien thi stage
	/// <summary>
	/// Which endless boss is due next (0 to 5); each kill tier spawns its boss only while this
	/// matches the tier's index.
	/// </summary>
	int countBossEndless;
	GameObject AudioC;
	public AudioClip[] AudioClipClip;
	int randomMusic;
	SpawnPool pool;
	public GoogleAnalyticsV4 _googleAnalyticsV4; // Goi object GA de thuc thi Analytics

	/// <summary>
	/// Speed chosen with MyTimeScale, restored by OnclickContinue, so un-pausing keeps the x2
	/// setting instead of returning to 1.
	/// </summary>
	float localTimeScale = 1; // tang toc` game

	//so enemy sinh ra mot level endless
	int EnemyEndless = 1;
	/// <summary>
	/// Multiplier applied to HealthMaxEnemy of each ordinary endless enemy, raised by kill tier in
	/// SinhConEndless. EnemyEndless above is the endless batch size: 1, then growing by 2 per
	/// completed batch while below 30, so batches run 1, 3, 5 ... 29, 31 and stay at 31.
	/// </summary>
	float tangMau = 1f;
	/// <summary>
	/// Coin bonus per stage, indexed by stage - 1; it holds 60 entries, one for each campaign
	/// stage.
	/// </summary>
	int[] tienthuong = new int[]{500,500,500,500,500, 1000,1000,1500,1500,3000,
		1500,1500,2000,2000,2500,2500,2500,2500,2500,5000,
		3000,3000,3000,3000,3000,3000,3000,3000,3000,8000,
		3500,3500,3500,3500,3500,4000,4000,4000,4000,10000,
		4500,4500,5000,5000,5500,5500,6000,6500,7000,15000,
		8500,8500,8500,9000,9500,10000,11000,15000,20000,30000
	};
	/// <summary>
	/// Sprite names for the skill buttons, indexed by GameManager.indexVukhi, so that index must
	/// stay within 0-9; nameSkill2 below follows the same order.
	/// </summary>
	private string[] nameSkill1 = new string[]{"BT_skill1_none","BT_skill1_gay",
		"BT_skill1_vuot","BT_skill1_daoto","BT_skill1_kiem","BT_skill1_daonho","BT_skill1_cung", "BT_skill1_kich", "BT_skill1_axe", "BT_skill1_zed" };
	private string[] nameSkill2 = new string[]{"BT_skill2_none","BT_skill2_gay",
		"BT_skill2_vuot","BT_skill2_daoto","BT_skill2_kiem","BT_skill2_daonho","BT_skill2_cung", "BT_skill2_kich", "BT_skill2_axe", "BT_skill2_zed" };
	/// <summary>
	/// Names looked up with GameObject.Find for the tutorial; the code uses them by index (1-4 and
	/// 6 in Start, 5 in StopGame), so reordering this array changes which buttons get disabled.
	/// </summary>
	readonly string[] gameobjectname = {"Attack","Skill1","Skill2",
		"HelpHealth","Pause","replay","Slide","HelpBigHealth" };


	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so randomMusic is 0, 1 or 2 and
	/// AudioClipClip needs at least three clips; the object tagged "Audio" must exist in the scene.
	/// </summary>
	void Awake(){
		// random background music
		randomMusic = Random.Range(0,3);
		AudioC = GameObject.FindGameObjectWithTag("Audio");
		AudioC.GetComponent<AudioSource>().clip=AudioClipClip[randomMusic];
		AudioC.GetComponent<AudioSource>().Play();
		// unirate
		UniRate.Instance.OnUserAttemptToRate += OnUserAttemptToRate;
		UniRate.Instance.OnUserDeclinedToRate += OnUserDeclinedToRate;
		UniRate.Instance.OnUserWantReminderToRate += OnUserWantReminderToRate;

	}
	/// <summary>
	/// Runs before Start and clears the per-stage state that GameManager carries across scenes: the
	/// enemy and bomb lists, the kill count, the stage gold, the enemy coin bonus, the damage
	/// factor and the boss and win flags.
	/// </summary>
	void OnEnable(){
		// An interstitial is only requested when none is loaded, so one left over from an earlier
		// scene is reused and can be shown by StopGame.
		if ((MyAdmobController.interstitial == null) || (!MyAdmobController.interstitial.IsLoaded())) {
			MyAdmobController.RequestInterstitial();
		}
		// Pause leaves timeScale at 0 and the win sequence at 0.5 until its wait ends, and the map
		// button loads a scene without restoring it, so the scene is started at normal speed here.
		Time.timeScale = 1;

		GameManager.GetInstance().AllEnemy.Clear ();
		GameManager.GetInstance().AllBoom.Clear ();
		GameManager.GetInstance ().numberKill = 0;
		GameManager.GetInstance ().TotalgoldStage = 0;
		GameManager.GetInstance ().CoinBonusEnemyDie = 0;
		GameManager.GetInstance ().hesotangdame = 1;
		GameManager.GetInstance ().isBossDeath = false;
		GameManager.GetInstance ().isWin = false;
	}

	void OnDisable(){
		MyAdmobController.HideBanner();
	}


	// Use this for initialization
	void Start () {
		// Counts sessions; StopGame uses it to decide between the rating prompt and ads.
		GameManager.GetInstance ().numberRate++;
		// khoi toa Analytics
		if(_googleAnalyticsV4 == null){
			_googleAnalyticsV4 = GameObject.FindGameObjectWithTag("GA").GetComponent<GoogleAnalyticsV4>();
		}

		_googleAnalyticsV4.LogScreen("GamePlay");


		skill1.SetSprite (nameSkill1 [GameManager.GetInstance ().indexVukhi]); // weapon skill 1
		skill2.SetSprite (nameSkill2 [GameManager.GetInstance ().indexVukhi]); // weapon skill 2



		// SpawnPool from the same GameObject, used only for scripted-stage enemies; endless
		// enemies and bosses are created with Instantiate instead.
		pool = gameObject.GetComponent<SpawnPool>();

		if (GameManager.GetInstance ().Dog > 0) {
			DOG.SetActive (true);
		}

		// Range(0, 4) gives 0-3; values 0-2 turn on one weather effect and 3, a 1 in 4 chance,
		// leaves none active.
		int ran = Random.Range (0, 4);
		if (ran < 3) {
			WeatherRandom [ran].SetActive (true);  // bao, tuyet, mua, nhieu thi an
		}



		//neu chua dat toi levelMax thi tiep tuc them kinh nghiem
		if (GameManager.GetInstance ().levelPlayer < 90) {
			// The bar's clip x is moved by the fraction of this level's exp max already earned,
			// e.g. 50 of 200 exp moves it by 0.25; ExpMaxlevelPlayer is indexed by level - 1, so
			// level 1 reads entry 0.
			ExpOfPlayer.ClipRect = new Rect(ExpOfPlayer.ClipRect.x+(float)GameManager.GetInstance ().ExpEnemyDie/GameManager.GetInstance ().ExpMaxlevelPlayer[GameManager.GetInstance ().levelPlayer-1],0,1,1);
		}
		localStage = GameManager.GetInstance().stage;



		//load Enemy
		if (GameManager.GetInstance ().stage<61) {
			// While Tutorial is 0 or 1 no wave starts by itself; SinhStage1 has to be called to
			// begin spawning.
			if (GameManager.GetInstance ().Tutorial > 1) {
				Invoke ("InstanceEnemy", 2);
			}
			// Stage 1 reads entry 0; localBonus keeps the full amount because StopGame may lower
			// Bonus to a fifth.
			Bonus = tienthuong [GameManager.GetInstance ().stage - 1]; // coin base on stage
			localBonus = Bonus;

			// Each ten-stage range sets the experience per kill, the batch size for boss-stage
			// extras and the background, e.g. stage 35 gives 40 exp per kill, batches of 5 and
			// Bg_gamePlay[3].
			if (GameManager.GetInstance().stage <= 10) {
				increaseExp = 10;
				Bg_gamePlay [0].SetActive (true);// level 1-10
				randomEnemy = 3;

			} else if (GameManager.GetInstance().stage > 10 && GameManager.GetInstance().stage <=20) {
				increaseExp = 15;
				randomEnemy = 4;
				Bg_gamePlay [1].SetActive (true); // level 10-20

			} else if (GameManager.GetInstance().stage > 20 && GameManager.GetInstance().stage <=30) {
				increaseExp = 20;
				randomEnemy = 3;
				Bg_gamePlay [2].SetActive (true);// level 20-30

			}else if (GameManager.GetInstance().stage > 30 && GameManager.GetInstance().stage <=40) {
				increaseExp = 40;
				randomEnemy = 5;
				Bg_gamePlay [3].SetActive (true);// level 30-40

			}else if (GameManager.GetInstance().stage > 40 && GameManager.GetInstance().stage <=50) {
				increaseExp = 70;
				randomEnemy = 5;
				Bg_gamePlay [4].SetActive (true);// level 40-50

			}else{
				increaseExp = 100;
				randomEnemy = 6;
				Bg_gamePlay [5].SetActive (true);// level 50-60
			}
			texhMeshStage.text = GameManager.GetInstance().stage.ToString();
			texhMeshStage.Commit();
		}

		// Stage 61 is endless mode: no wave table and no stage bonus, a random background from
		// 0-5, and experience per kill set later by SinhConEndless.
		if (GameManager.GetInstance ().stage == 61) {
			Invoke ("InstanceEnemyEndless", 2);
			randomBackGround= Random.Range(0,6);
			Bg_gamePlay [randomBackGround].SetActive (true);

			texhMeshStage.text = "Endless";
			texhMeshStage.Commit();
		}
		// tutorial lan dau vao game
		if (GameManager.GetInstance().Tutorial==0) {
			// GameObject.Find only returns active objects, so these buttons must be active in the
			// scene when Start runs; Attack, replay and HelpBigHealth are left enabled.
			GameObject.Find (gameobjectname [1]).GetComponent<Collider>().enabled = false; // luu y
			GameObject.Find (gameobjectname [2]).GetComponent<Collider>().enabled = false;	
			GameObject.Find (gameobjectname [3]).GetComponent<Collider>().enabled = false;
			GameObject.Find (gameobjectname [4]).GetComponent<Collider>().enabled = false;
			GameObject.Find (gameobjectname [6]).GetComponent<Collider>().enabled = false;

		} 
		// Every tenth stage (10, 20 ... 60) also starts the extra-spawn loop; 61 gives remainder 1
		// and is skipped.
		if (GameManager.GetInstance ().stage%10==0) {
			SinhConBoss ();
		}


	}

	/// <summary>
	/// Text meshes are refreshed every frame from GameManager, so other scripts only need to change
	/// the values there.
	/// </summary>
	void Update () {

		//hien so level cua player
		texhMeshlevelPlayer.text = GameManager.GetInstance ().levelPlayer.ToString();
		texhMeshlevelPlayer.Commit();


		//hien thi tong so tien
		texhMeshTotalcoin.text = GameManager.GetInstance().TotalCoin.ToString();
		texhMeshTotalcoin.Commit();

		//hien so luong item skill1
		texhMeshnumberHealth.text = GameManager.GetInstance().numberHealth.ToString();
		texhMeshnumberHealth.Commit();


		////hien so luong item skill2
		texhMeshnumberBigHeath.text = GameManager.GetInstance().numberBigHealth.ToString();
		texhMeshnumberBigHeath.Commit();

		//chuyen qua se dang win hoac lose: hien tien thuong,...
		checkListEnemyDie ();
		// The win check applies to stages 1-60 only; endless mode has no win condition here.
		if (GameManager.GetInstance().stage <61) {
			if (checkListEnemyDie() || GameManager.GetInstance ().isBossDeath) {
				// A win needs every wave spawned as well as an empty field or a dead boss, so a
				// short gap between waves does not count; checkWin makes it fire once.
				if (!checkWin && countWave == GameManager.GetInstance().Sinh[GameManager.GetInstance().stage-1].Length) {
					CheckWinStage ();
				}
			}
		}
	}


	#region Rate Server
	/// <summary>
	/// Setting rate to 1 stops StopGame from prompting for a rating again.
	/// </summary>
	private void OnUserAttemptToRate()
	{
		_googleAnalyticsV4.LogEvent("Rate", "Success", "Success", 1);
		GameManager.GetInstance ().rate = 1;
	}
	private void OnUserDeclinedToRate()
	{
	}

	private void OnUserWantReminderToRate()
	{
	}
	#endregion
	#region ueng suy
	/// <summary>
	/// Removes the handlers added in Awake so that UniRate.Instance no longer calls into this
	/// controller after it is destroyed.
	/// </summary>
	private void OnDestroy()
	{
		UniRate.Instance.OnUserAttemptToRate -= OnUserAttemptToRate;
		UniRate.Instance.OnUserDeclinedToRate -= OnUserDeclinedToRate;
		UniRate.Instance.OnUserWantReminderToRate -= OnUserWantReminderToRate;
	}
	#endregion
	/// <summary>
	/// Starts the wave chain at once; used where Start's delayed start is skipped because of the
	/// tutorial.
	/// </summary>
	public void SinhStage1(){	
		Invoke("InstanceEnemy", 0);
	}
	bool checkListEnemyDie(){
		bool checkDie = false;
		if (GameManager.GetInstance().AllEnemy.Count==0) {
			checkDie =  true;		
		}else{
			checkDie = false;
		}
		return checkDie;
	}

	void InstanceEnemyEndless(){
		// Schedules itself every 6.5 seconds with no stop condition, and only starts a new batch
		// when the enemy list is empty, so a batch waits until the previous one is cleared.
		Invoke ("InstanceEnemyEndless", 6.5f);
		if (checkListEnemyDie ()) {
			SinhConEndless ();
		}
	}
	void InstanceEnemy(){
		// The chain goes on every 6.5 scaled seconds until all waves are spawned or the stage is
		// won; a wave is only started when no enemy is left, so while enemies remain the 6.5
		// seconds just pass.
		if (countWave < GameManager.GetInstance().Sinh[GameManager.GetInstance().stage-1].Length && checkWin ==false) {
			Invoke("InstanceEnemy",6.5f);
			if (checkListEnemyDie ()) {		
				SinhCon ();
			}		
		}
	}

	/// <summary>
	/// Halves game speed for the win effect and hands the rest to StopGame.
	/// </summary>
	void CheckWinStage(){
		checkWin = true;
		GameManager.GetInstance ().isWin = true;
		_googleAnalyticsV4.LogEvent("GamePlay", "Win " + GameManager.GetInstance().stage, "Success", 1); //Track Level Win
		Time.timeScale = 0.5f;
		StartCoroutine (StopGame ());
	}

	void SinhCon(){
		// Sinh is indexed [stage - 1][wave][slot], each slot holding an enemy type code; one enemy
		// spawns per call, then SinhCon reschedules itself 0.2 seconds later until the wave is
		// done.
		Enemy =GameManager.GetInstance().Sinh[GameManager.GetInstance().stage-1][countWave][countEnemyofTurn];
		// Codes 0-18 spawn Enemys[code] at y -1.8; codes 20-25 spawn Enemys[code - 1] at their own
		// heights; a code with no case spawns nothing, but the counters below still advance. X is
		// a whole number from -5 to 18, because the int Range excludes 19.
		switch (Enemy){
		case 0:
			enemy =pool.Spawn (Enemys[0], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			// OnDeath is attached to each spawned enemy so its death adds the kill and experience;
			// the enemy is added to AllEnemy, which the spawn and win checks watch.
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 1:
			enemy =pool.Spawn (Enemys[1], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 2:
			enemy =pool.Spawn (Enemys[2], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 3:
			enemy =pool.Spawn (Enemys[3], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 4:
			enemy =pool.Spawn (Enemys[4], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 5:
			enemy =pool.Spawn (Enemys[5], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 6:
			enemy =pool.Spawn (Enemys[6], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 7:
			enemy =pool.Spawn (Enemys[7], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 8:
			enemy =pool.Spawn (Enemys[8], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 9:
			enemy =pool.Spawn (Enemys[9], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 10:
			enemy =pool.Spawn (Enemys[10], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 11:
			enemy =pool.Spawn (Enemys[11], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 12:
			enemy =pool.Spawn (Enemys[12], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 13:
			enemy =pool.Spawn (Enemys[13], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 14:
			enemy =pool.Spawn (Enemys[14], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 15:
			enemy =pool.Spawn (Enemys[15], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 16:
			enemy =pool.Spawn (Enemys[16], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 17:
			enemy =pool.Spawn (Enemys[17], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 18:
			enemy =pool.Spawn (Enemys[18], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 20:
			enemy =pool.Spawn (Enemys[19], new Vector3(Random.Range(-5,19),-1,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 21:
			enemy =pool.Spawn (Enemys[20], new Vector3(Random.Range(-5,19),-1,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 22:
			// This type always appears at x 18 instead of a random position.
			enemy =pool.Spawn (Enemys[21], new Vector3(18,-1,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 23:
			enemy =pool.Spawn (Enemys[22], new Vector3(Random.Range(-5,19),-1f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 24:
			enemy =pool.Spawn (Enemys[23], new Vector3(Random.Range(-5,19),0,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		case 25:
			enemy =pool.Spawn (Enemys[24], new Vector3(Random.Range(-5,19),-1f,0),Quaternion.identity).gameObject; // sinh ra ngay gio phut giay
			enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
			GameManager.GetInstance().AllEnemy.Add(enemy);
			break;
		}
		countEnemyofTurn++;
		// When the last slot of a wave is reached, the wave index advances and the slot resets,
		// e.g. a wave of 4 spawns slots 0-3 over 0.6 seconds and then moves countWave on.
		if (countEnemyofTurn < GameManager.GetInstance().Sinh[GameManager.GetInstance().stage-1][countWave].Length) {
			Invoke ("SinhCon", 0.2f);
		} else {
			countWave++;
			countEnemyofTurn = 0;
		}
	}

	void SinhConEndless(){
		// The count is raised before the comparison, so with EnemyEndless at 3 the calls spawn at
		// counts 1, 2 and 3 and stop: three enemies.
		countTurnEndless++;
		GameObject enemy = Instantiate (EnemysEndless [Random.Range(0,EnemysEndless.Length)], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity); // sinh ra ngay gio phut giay
		enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);
		enemy.gameObject.GetComponent<EnemyController> ().HealthMaxEnemy *= tangMau;// tang mau theo ti le


		GameManager.GetInstance().AllEnemy.Add(enemy);
		if (countTurnEndless < EnemyEndless) {
			Invoke ("SinhConEndless", 0.2f);
		} else {
			if (EnemyEndless < 30) {
				EnemyEndless += 2;
			}
			countTurnEndless = 0;
		}
		// Kill tiers (10, 40, 80, 150, 400, 700) set the experience per kill and the health
		// multiplier for later spawns, and each tier spawns one boss with extra health when
		// countBossEndless matches it. The tier is checked on every spawn call, so the boss
		// appears with the first spawn after the threshold.
		if (GameManager.GetInstance ().numberKill >= 10 && GameManager.GetInstance ().numberKill < 40) {
			if (countBossEndless == 0) {
				GameObject enemy1 = Instantiate (BossEndless [0], new Vector3 (Random.Range(-5,19), -2, 0), Quaternion.identity);
				GameManager.GetInstance().AllEnemy.Add(enemy1);
				enemy1.gameObject.GetComponent<EnemyController> ().HealthMaxEnemy *= 1.5f;

				countBossEndless++;
			} 
			increaseExp = 25;
			tangMau = 1.5f;

		}else if (GameManager.GetInstance ().numberKill >= 40 && GameManager.GetInstance ().numberKill < 80) {
			if (countBossEndless == 1) {
				GameObject enemy2 = Instantiate (BossEndless [1], new Vector3 (Random.Range(-5,19), -2,0), Quaternion.identity);
				GameManager.GetInstance().AllEnemy.Add(enemy2);
				enemy2.gameObject.GetComponent<EnemyController> ().HealthMaxEnemy *= 1.5f;

				countBossEndless++;
			} 
			increaseExp = 35;
			tangMau = 2.5f;
		} else if (GameManager.GetInstance ().numberKill >= 80 && GameManager.GetInstance ().numberKill < 150) {
			if (countBossEndless == 2) {
				GameObject enemy3 = Instantiate (BossEndless [2], new Vector3 (18, -2, 0), Quaternion.identity);
				GameManager.GetInstance().AllEnemy.Add(enemy3);
				enemy3.gameObject.GetComponent<EnemyController> ().HealthMaxEnemy *= 1.5f;

				countBossEndless++;
			} 
			increaseExp = 45;
			tangMau = 4f;
		}else if (GameManager.GetInstance ().numberKill >= 150 && GameManager.GetInstance ().numberKill < 400) {
			if (countBossEndless == 3) {
				GameObject enemy4 = Instantiate (BossEndless [3], new Vector3 (Random.Range(-5,19), -2,0), Quaternion.identity);
				GameManager.GetInstance().AllEnemy.Add(enemy4);
				enemy4.gameObject.GetComponent<EnemyController> ().HealthMaxEnemy *= 2f;

				countBossEndless++;
			} 
			increaseExp = 60;
			tangMau = 6f;
		} else if (GameManager.GetInstance ().numberKill >= 400 && GameManager.GetInstance ().numberKill < 700) {
			if (countBossEndless == 4) {
				GameObject enemy5 = Instantiate (BossEndless [4], new Vector3 (Random.Range(-5,19), 0,0), Quaternion.identity);
				GameManager.GetInstance().AllEnemy.Add(enemy5);
				enemy5.gameObject.GetComponent<EnemyController> ().HealthMaxEnemy *= 2f;

				countBossEndless++;
			} 
			increaseExp = 80;
			tangMau = 10f;
		} else if (GameManager.GetInstance ().numberKill >= 700) {
			if (countBossEndless == 5) {
				GameObject enemy6 = Instantiate (BossEndless [5], new Vector3 (Random.Range(-5,19), -2,0), Quaternion.identity);				
				GameManager.GetInstance().AllEnemy.Add(enemy6);
				enemy6.gameObject.GetComponent<EnemyController> ().HealthMaxEnemy *= 2f;

				// After the sixth boss the kill count and boss index return to 0, so the tiers,
				// bosses and their multipliers start again from the first tier.
				GameManager.GetInstance ().numberKill = 0;
				countBossEndless = 0;
			} 
			increaseExp = 100;
			tangMau = 20f;
		} 

	}

	/// <summary>
	/// Only runs on stages divisible by 10; it checks every 10 scaled seconds and stops
	/// rescheduling once the player is dead.
	/// </summary>
	void SinhConBoss(){//sinh con endless luon sau moi 10 giay


		if (!Player.GetComponent<PlayerController>().PlayerisDeath) {
			// Extra batches only begin after every scripted wave has spawned and stop once the
			// stage is won.
			if (!checkWin && countWave == GameManager.GetInstance().Sinh[GameManager.GetInstance().stage-1].Length) {
				SinhconBoss1 ();
			}

			Invoke ("SinhConBoss", 10);
		}
	}
	void SinhconBoss1(){
		countTurnEndless++;
		GameObject enemy = Instantiate (EnemysEndless [Random.Range(0,EnemysEndless.Length)], new Vector3(Random.Range(-5,19),-1.8f,0),Quaternion.identity); // sinh ra ngay gio phut giay
		enemy.gameObject.GetComponent<EnemyController> ().EnemyKilled+= new System.EventHandler(OnDeath);

		GameManager.GetInstance().AllEnemy.Add(enemy);
		// Batch size follows the stage range from Start, e.g. 6 enemies 0.2 seconds apart on stage
		// 60.
		if (countTurnEndless < randomEnemy) {
			Invoke ("SinhconBoss1", 0.2f);

		} else {
			countTurnEndless = 0;
		}		
	}
	/// <summary>
	/// Handler for EnemyKilled on every enemy spawned with OnDeath attached; it counts the kill for
	/// both the stage and the running total, then adds experience.
	/// </summary>
	public void OnDeath(System.Object sender, System.EventArgs e){
		GameManager.GetInstance ().numberKill++;
		GameManager.GetInstance ().Key_numberkill++;
		// Level 90 is the cap; from there no experience is added and the bar is left unchanged.
		if (GameManager.GetInstance().levelPlayer < 90) {
			// kinh nghiem

			GameManager.GetInstance ().ExpEnemyDie += increaseExp;
			// Each kill moves the bar by increaseExp over this level's max, e.g. 15 exp with a max
			// of 300 moves it by 0.05.
			ExpOfPlayer.ClipRect = new Rect(ExpOfPlayer.ClipRect.x+(float)increaseExp/GameManager.GetInstance().ExpMaxlevelPlayer[GameManager.GetInstance().levelPlayer-1],0,1,1);

			// On reaching the max the level goes up and the counter is set to 0, so exp beyond the
			// max is not carried over; the bar is reset to -1 and countDownBlood is called on the
			// player.
			if (GameManager.GetInstance().ExpEnemyDie >= GameManager.GetInstance().ExpMaxlevelPlayer[GameManager.GetInstance().levelPlayer-1])
			{
				GameManager.GetInstance ().ExpEnemyDie =0;
				ExpOfPlayer.ClipRect = new Rect(-1,0,1,1);
				GameManager.GetInstance ().levelPlayer++;
				Player.countDownBlood ();

			}
		}

	}
	// su kien bam nut
	public void OnclickPause(){// nhan nut tam dung
		// timeScale 0 also pauses the Invoke spawn chains and the win coroutine's wait, as both
		// run on scaled time.
		systemPause.SetActive(true);
		Time.timeScale =0;
	}
	public void OnclickContinue(){// nhan nut tiep tuc
		systemPause.SetActive(false);
		Time.timeScale =localTimeScale;
	}

	public void OnclickMap(){//tro ve Stage
		Application.LoadLevel ("map");
	}
		
	public void OnclickNext(){//chuyen qua man tiep theo
		Application.LoadLevel ("GamePlay");
		// Starts the stage after the one played; StopGame has already raised stage up to 60, and
		// this sets it again from localStage.
		GameManager.GetInstance ().stage = localStage + 1;
	}
	public void OnclickRestart(){// choi lai
		// Puts back the stage just played, because StopGame may have raised it, and goes through
		// the Loading scene.
		GameManager.GetInstance ().stage = localStage;
		Application.LoadLevel ("Loading");
	}

	/// <summary>
	/// Toggles speed between 1 and 1.3 and swaps the button sprite; the exact float comparisons
	/// mean nothing happens while timeScale is any other value, such as 0 while paused.
	/// </summary>
	public void MyTimeScale(tk2dUIItem item){// tang giam toc do game
		if(Time.timeScale == 1){			
			Time.timeScale = 1.3f;
			localTimeScale = 1.3f;
			item.GetComponent<tk2dSprite>().SetSprite("x2");


		}else if (Time.timeScale == 1.3f){			
			Time.timeScale = 1;
			localTimeScale = 1;
			item.GetComponent<tk2dSprite>().SetSprite("x1");	
		} 
	}


	/// <summary>
	/// Runs after a win, while timeScale is 0.5. It sets the tutorial from 0 to 1, advances the
	/// stage, records the highest unlocked stage for the chosen difficulty, waits, then shows the
	/// win panel, the stats and the bonus, pays the bonus and saves.
	/// </summary>
	IEnumerator StopGame(){
		AudioController.Instance.SoundWinner ();
		if (GameManager.GetInstance().Tutorial == 0) {
			GameManager.GetInstance().Tutorial++;
		}
		// Stage 60 is the last campaign stage, so it is not raised beyond it, and stage 61,
		// endless, is never reached this way.
		if (GameManager.GetInstance ().stage < 60) {
			GameManager.GetInstance ().stage++;

		}

		// Normal and hard mode keep separate unlock records, each only ever raised.
		if (!GameManager.GetInstance ().isHard) {
			if (GameManager.GetInstance ().stage > GameManager.GetInstance ().key_stage) {
				GameManager.GetInstance ().key_stage = GameManager.GetInstance ().stage;
			}
		} else {
			if (GameManager.GetInstance ().stage > GameManager.GetInstance ().key_stageHard) {
				GameManager.GetInstance ().key_stageHard = GameManager.GetInstance ().stage;
			}
		}

		// WaitForSeconds uses scaled time, so at timeScale 0.5 these 2.5 seconds last 5 real
		// seconds.
		yield return new WaitForSeconds (2.5f);
		Time.timeScale = 1;
		// Rating prompt: while unrated it comes on every third session (numberRate 3, 6, 9); other
		// sessions from the third on show an interstitial and banner, and once rated every session
		// from the third on shows ads.
		systemWin.SetActive(true);

		// rate
		if (GameManager.GetInstance ().rate < 1 && GameManager.GetInstance ().numberRate % 3 == 0) {
			UniRate.Instance.PromptIfNetworkAvailable();
		} else if (GameManager.GetInstance().numberRate >=3 ){
			MyAdmobController.ShowFull ();
			MyAdmobController.ShowBanner();
		}

		// Slots 0-2 of texhMeshWinLose show kills, the gold collected in the stage and the stage
		// bonus.
		texhMeshWinLose [0].text = GameManager.GetInstance ().numberKill.ToString();
		texhMeshWinLose [0].Commit ();

		texhMeshWinLose [1].text = GameManager.GetInstance ().TotalgoldStage.ToString();
		texhMeshWinLose [1].Commit ();

		if (!GameManager.GetInstance ().isHard) {
			// A stage's bonus entry starts at -1; the first win sets it to 0 and pays the full
			// bonus, later wins pay a fifth with integer division, e.g. 1500 becomes 300.
			// localStage is used because stage has already been raised.
			if (GameManager.GetInstance ().BonusStage [localStage - 1] == -1) {
				GameManager.GetInstance ().BonusStage [localStage - 1]++;
			} else {
				Bonus = localBonus / 5; // neu win lan` 2 nhan ti le
			}
		} else {
			if (GameManager.GetInstance ().BonusStageHard [localStage - 1] == -1) {
				GameManager.GetInstance ().BonusStageHard [localStage - 1]++;
			} else {
				Bonus = localBonus / 5; // neu win lan` 2 nhan ti le
			}
		}

		texhMeshWinLose [2].text = Bonus.ToString();
		texhMeshWinLose [2].Commit ();

		//thuong an quyet

		GameManager.GetInstance().TotalCoin +=Bonus;

		// Sum of the stage bonus and the gold gathered in the stage.
		TotalCoinOneStage = Bonus + GameManager.GetInstance ().TotalgoldStage;

		// After the first tutorial win the replay button is disabled and the hand hint is shown.
		if (GameManager.GetInstance ().Tutorial == 1) {
			GameObject.Find (gameobjectname [5]).GetComponent<Collider>().enabled = false;
			HandTutorial.SetActive (true);

		}
		// Saves the unlocked stage, bonus flags, coins and tutorial state set above.
		SaveGameController.SaveGame();
	}
}
