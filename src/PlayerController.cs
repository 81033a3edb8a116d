/*
 * Drives the player's fighter from touch input. Start reads the chosen weapon and levels from the
 * GameManager singleton to fix reach, health and per-hit damage. Update turns the movement and
 * action flags into Rigidbody2D velocity and Spine clips each frame. The input methods mostly set
 * flags such as go, attack, skill1, skill2 and isSlide, and Update picks clips for them from
 * AnimationName. The Spine Event callback ActiveSkill applies hits when a clip reaches a keyed
 * event, and the Complete callback AnimationComplete clears the action flags, which hands control
 * back to idle or walking. Damage taken, healing, pickups, cooldowns and the tutorial steps share
 * these flags and GameManager fields.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using Spine;

/// <summary>
/// Expects a Rigidbody2D on this object and a SkeletonAnimation and SkeletonGhost among its
/// children; Start and Update fetch them by type and use them directly, so a prefab without them
/// fails at the first frame.
/// </summary>
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// One child per weapon index; Start activates only the entry for GameManager.indexVukhi, so
    /// the array needs ten entries in the same order as the rows of AnimationName and damageVukhi.
    /// </summary>
    public GameObject[] stickman;
    /// <summary>
    /// Walking speed in units per second, written as the Rigidbody2D velocity by Update's walk
    /// blocks; a slide uses a fixed 7.5 instead.
    /// </summary>
    private float speed = 2.6f;

    /// <summary>
    /// Movement intent: 1 walks right (Playergoright), 0 walks left (Playergoleft), -1 stands
    /// (PlayerIdle). Update reads it every frame, so a direction persists until another input
    /// method changes it.
    /// </summary>
    private int go = -1;

    public GameObject Boxskill1;
    public GameObject Boxskill2;
    public GameObject BoxSlide;
    public GameObject BoxBigHealth;
    public GamePlayController target;
    /// <summary>
    /// Action flags set by the Onclick methods and cleared together in AnimationComplete; the
    /// guards in Update's blocks let skill1, skill2 and isSlide take priority over the combo.
    /// </summary>
    private bool attack;
    private bool skill1;
    private bool skill2;
    /// <summary>
    /// Combo links reached in the current chain: each "chuyen" event adds one and AnimationComplete
    /// resets it, so Update maps counts 0 to 4 onto clip columns 3, 4, 5, 6 and 9.
    /// </summary>
    private int countCombo;
    /// <summary>
    /// Set once in Hit_Enemy when health reaches zero; Update returns right after targeting while
    /// it is true, which keeps the death clip from being replaced.
    /// </summary>
    public bool PlayerisDeath;
    /// <summary>
    /// _target is the enemy FindEnemy chose and _target1 the boom FindBoom chose; each is searched
    /// for again only once it compares equal to null, which Unity reports for a destroyed object.
    /// </summary>
    private GameObject _target;
    private GameObject _target1;

    /// <summary>
    /// Seconds shown on the cooldown labels; countdown1, countdown2 and countdown3 count down from
    /// these start values, which match the waits in countDownSkill1 (20 s), countDownSkill2 (40 s)
    /// and countDownSlide (0.5 s plus 4.5 s), so a change to one needs the same change to the
    /// other.
    /// </summary>
    private int countskill1countdown = 20;
    private int countskill2countdown = 40;
    private int countslidecountdown = 5;

    public tk2dTextMesh[] texhMeshNumberCountdown;
    public GameObject[] NumberCD;

    /// <summary>
    /// Gate for starting a new clip: the combo block sets it true once a link has started, the
    /// slide and skill blocks set it false so they start once, OnclickAttack sets it false to
    /// request the next link, and AnimationComplete sets it true again.
    /// </summary>
    private bool isComplete = true;
    /// <summary>
    /// Holds the current health, not the ceiling: Hit_Enemy subtracts from it, the potion methods
    /// and TinkerBuff add to it and clamp it at healthLocal, and death follows when it drops to 0
    /// or below. Start replaces the 500.
    /// </summary>
    private float HealthMaxPlayer = 500f;
    /// <summary>
    /// Set by Hit_Enemy so Update plays the hit clip (column 1); the walk, skill and slide blocks
    /// and AnimationComplete clear it, so the hit clip shows only while standing.
    /// </summary>
    private bool ishurt;
    private bool isSlide;
    /// <summary>
    /// Copied into SkeletonGhost.ghostingEnabled every frame; a slide turns it on for its first 0.5
    /// s, and while it is true both skill buttons are ignored.
    /// </summary>
    private bool isGhost;
    private bool isTrail;
    /// <summary>
    /// Per-hit damage computed in Start; the handlers behind ActiveSkill scale it, for example five
    /// times for the widest skills and half for skill1Dao and skill1Axe.
    /// </summary>
    public int damagePlayer;
    private int totaldamageWeapon;
    public int damageSkill;

    /// <summary>
    /// Facing used by the facing-side hit tests and by projectile direction: true lets enemies at
    /// or right of the player's x be hit, false only enemies strictly to its left.
    /// </summary>
    private bool isright = true;
    /// <summary>
    /// Incoming-damage factor in tenths: Hit_Enemy multiplies by it and divides by 10, so 10 passes
    /// damage unchanged and the 6 set by tangthu lets 60% through.
    /// </summary>
    private int hesotangthu = 10;

    /// <summary>
    /// One row per weapon index and one column per action: 0 is played when idle, 1 when hurt, 2
    /// when walking, 3 to 6 are combo links one to four, 7 is the skill1 clip, 8 the skill2 clip, 9
    /// the fifth link, 10 the clip AnimationComplete and Hit_Enemy treat as death, 11 the slide. In
    /// some rows column 7 holds a name ending in skill_2; the column, not the name, decides which
    /// button plays it. Names must match the Spine data and the string checks in ActiveSkill.
    /// </summary>
    private readonly string[][] AnimationName =
    {
        new[]
        {
            "none_dung im", "none_hit", "none_walk", "none_attack_1", "none_attack_2", "none_attack_3", "none_attack_4",
            "none_skill_1", "none_skill_2", "none_attack_5", "none_die", "Slide"
        },
        new[]
        {
            "Stick_dung im", "Stick_hit", "Stick_walk", "Stick_attack_1", "Stick_attack_2", "Stick_attack_3",
            "Stick_attack_4", "Stick_skill_2", "Stick_skill_1", "Stick_attack_5", "Stick_win", "Slide"
        },
        new[]
        {
            "claw_dung im", "claw_hit", "claw_walk", "claw_attack_1", "claw_attack_2", "claw_attack_3", "claw_attack_4",
            "claw_skill_2", "Claw_skill_1", "claw_attack_5", "claw_die", "Slide"
        },
        new[]
        {
            "Dao_dung im", "Dao_hit", "Dao_walk", "Dao_attack_1", "Dao_attack_2", "Dao_attack_3", "Dao_attack_4",
            "Dao_Skill_1", "Dao_Skill_2", "Dao_attack_5", "Dao_die", "Slide"
        },
        new[]
        {
            "katana_dung im", "katana_hit", "katana_walk", "katana_attack_1", "katana_attack_2", "katana_attack_3",
            "katana_attack_4", "katana_skill_1", "katana_skill_2", "katana_attack_5", "katana_die", "Slide"
        },
        new[]
        {
            "Cloud_dung im", "Cloud_hit", "Cloud_walk", "Cloud_attack_1", "Cloud_attack_2", "Cloud_attack_3",
            "Cloud_attack_4", "Cloud_skill_1", "Cloud_skill_2", "Cloud_attack_5", "Cloud_die", "Slide"
        },
        new[]
        {
            "dung im", "hit", "walk", "attack 1", "attack 2", "attack 3", "attack 4", "skill 1", "skill 2", "attack 5",
            "die", "Slide"
        },
        new[]
        {
            "dung im", "hit", "walk", "attack 1", "attack 2", "attack 3", "attack 4", "skill1", "skill2", "attack 5",
            "die", "Slide"
        },
        new[]
        {
            "dung im", "hit", "walk", "attack 1", "attack 2", "attack 3", "attack 4", "skill1", "skill2", "attack 5",
            "die", "Slide"
        },
        new[]
        {
            "dung im", "hit", "walk", "attack 1", "attack 2", "attack 3", "attack 4", "skill 1", "skill 2", "attack 5","die", "Slide"
        }
    };

    /// <summary>
    /// Percent bonus on total damage, indexed by levelUpgrade[0], the same slot weapon 0 uses for
    /// its own upgrade level; six entries cover levels 0 to 5.
    /// </summary>
    private int[] tangdamePlayer = {0, 10, 25, 45, 70, 100};

    /// <summary>
    /// Weapon damage: the row is indexVukhi (0 to 9) and the column that weapon's levelUpgrade (0
    /// to 5).
    /// </summary>
    private int[][] damageVukhi =
    {
        new[] {25, 50, 75, 110, 150, 200},
        new[] {150, 300, 450, 600, 850, 1050},
        new[] {650, 800, 1000, 1400, 1700, 2100},
        new[] {1500, 1900, 2500, 3300, 4300, 5500},
        new[] {4000, 5000, 6500, 8000, 9500, 11500},
        new[] {7500, 9000, 12500, 14000, 17000, 20000},
        new[] {5000, 6000, 7000, 8000, 9000, 10000},
        new[] {24000, 32000, 42000, 52000, 62000, 75000},
        new[] {33000, 45000, 58000, 72000, 85000, 100000},
        new[] {45000, 60000, 75000, 95000, 115000, 140000}
    };

    /// <summary>
    /// Base damage by player level, read at levelPlayer - 1; its 90 entries cover levels 1 to 90,
    /// so level 3 reads 75.
    /// </summary>
    private int[] damageNormal =
    {
        25, 50, 75, 100, 125, 150, 175, 200, 225, 250, 275, 300, 325, 350, 375, 400, 425, 450, 475, 600, 630, 680, 710,
        770, 850, 930, 960, 990, 1020, 1050, 1100, 1150, 1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000, 2100,
        2200, 2300, 2400, 2500, 2600, 2700, 2800, 2900, 3000, 3400, 3500, 3600, 3700, 3800, 4000, 4200, 4400, 4700, 5000,
        5500, 6000, 6500, 7000, 7500, 8000, 8500, 9000, 9500, 10500, 11000, 11300, 11500, 11800, 12200, 12600, 13100,
        13600, 14100, 14600, 15200, 15800, 16200, 16800, 16400, 17000, 17800, 18600, 20000
    };

    //Skeleton
    private SkeletonAnimation skeletonAnimationHead;

    /// <summary>
    /// Scratch distances shared by Update, the finders and the hit handlers; each loop overwrites
    /// them, so a value is meaningful only right after the line that assigns it.
    /// </summary>
    private float distance;
    private float distance1;
    public GameObject Effskill2Cloud;
    public GameObject Effskill1Cloud;
    public GameObject Bullet1Cross;
    public GameObject Bullet2Cross;
    public GameObject Effskill22Cross;
    public GameObject Effskill1Cross;
    public GameObject Effskill2Cross;
    public GameObject Effskill2Katana;
    public GameObject Effskill2Claw;
    public GameObject Effskill2Pike;
    public GameObject Effatk5Zed;
    public GameObject Effskill1Zed;

    public GameObject BoxHealth;
    public tk2dClippedSprite bloodPlayer;
    public tk2dTextMesh[] texhMeshWinLose;
    public GameObject systemLose;
    public GameObject EffOfBuffHealth;
    public GameObject EffOfLevelUp;
    public GameObject[] HandTutorial;
    public GameObject tangAttack;
    public GameObject tangDefense;
    public GameObject bieutuongAttack;
    public GameObject bieutuongThu;
    public GameObject PlayerPhanThan;
    /// <summary>
    /// Health ceiling, set together with HealthMaxPlayer in Start and countDownBlood; heals clamp
    /// at it and the health bar moves by amount divided by it.
    /// </summary>
    private float healthLocal;

    /// <summary>
    /// Extra health from the equipped weapon, set in Start's switch and added again by
    /// countDownBlood.
    /// </summary>
    private float healthOfWeapon;
    /// <summary>
    /// True once the current combo clip has fired its "chuyen" event; Update needs it before
    /// playing links two to five, and the idle block and AnimationComplete clear it.
    /// </summary>
    private bool chuyen;
    /// <summary>
    /// Limits the swing sound to one per clip: handlers that call ChangeSoundVuKhi set it, and the
    /// "chuyen" event and AnimationComplete clear it so the next link gets its sound.
    /// </summary>
    private bool checkSound;

    /// <summary>
    /// Melee reach for the combo handlers; several add a fixed amount, such as attack3katana's
    /// reach plus 1.9.
    /// </summary>
    private float distanceFollowStick;
    /// <summary>
    /// True while the matching pickup buff runs; a second pickup of the same kind in that time is
    /// destroyed without restarting or extending the 10 s.
    /// </summary>
    private bool istangdame;
    private bool istangthu;
    public GameObject EffDragCloud;
    /// <summary>
    /// Coin value handed to each coin the player touches, chosen by stage band in Start.
    /// </summary>
    private int increaseCoin;

    /// <summary>
    /// Counts skill2Cross shots, incremented in ActiveSkill after each one, so the shot vector
    /// cycles through three patterns.
    /// </summary>
    private int countskillCross;
    /// <summary>
    /// Public flag that nothing in this class sets; while it is true, Update skips walking, the
    /// idle reset, the combo, the slide and both skills.
    /// </summary>
    public bool isBanra;
    public GameObject attackOfCross;
    public Transform AttackZed;
    public Transform SkillZed2;
    /// <summary>
    /// Counts skill1Axe calls within the current clip; even counts push the player, and
    /// AnimationComplete resets it to 0.
    /// </summary>
    private int atkSkAxe;
    public GameObject Tinker;
    public GameObject EffStart;

    /// <summary>
    /// Tinker health terms from Start: the percent is 15 when GameManager.Tinker is above 0 and
    /// stays 0 otherwise, the increase is that percent of the base health, and the per-second heal
    /// is 1.5% of the resulting maximum.
    /// </summary>
    private float HealthTinkerIncrease;
    private float HealthPlayerNotTinker;
    private float HealthTinkerBellperSecond;
    private float phantramtinker;

    /// <summary>
    /// Falls back in Start to the object tagged GA when not assigned in the scene; Hit_Enemy logs
    /// the Lose event through it.
    /// </summary>
    public GoogleAnalyticsV4 _googleAnalyticsV4;


    /// <summary>
    /// Order matters here: the weapon switch must set healthOfWeapon and reach before health is
    /// summed, and the Spine callbacks are attached after damagePlayer is computed.
    /// </summary>
    private void Start()
    {
        Destroy(EffStart, 2f);
        // TinkerBuff runs before the percent and health are set: with healthLocal still 0 its heal
        // branch is skipped, and the call it schedules one second later sees the values computed
        // below. Without Tinker, phantramtinker stays 0 and the Tinker terms add nothing.
        if (GameManager.GetInstance().Tinker > 0)
        {
            Tinker.SetActive(true);
            TinkerBuff();
            phantramtinker = 15;
        }

        if (_googleAnalyticsV4 == null)
        {
            _googleAnalyticsV4 = GameObject.FindGameObjectWithTag("GA").GetComponent<GoogleAnalyticsV4>();
        }

        // Each weapon sets its melee reach (distanceFollowStick) and extra health. Cases 2 to 5
        // read their own weapon's levelUpgrade. Case 6 sets no reach, so the field keeps its
        // default of 0.
        switch (GameManager.GetInstance().indexVukhi)
        {
            case 0:
                stickman[0].SetActive(true);
                distanceFollowStick = 1.3f;
                healthOfWeapon = 0;                
                break;
            case 1:
                stickman[1].SetActive(true);
                distanceFollowStick = 2.2f;
                healthOfWeapon = 3000;
                break;
            case 2:
                stickman[2].SetActive(true);
                if (GameManager.GetInstance().levelUpgrade[2] <= 0)
                {
                    distanceFollowStick = 1.7f;
                }
                else
                {
                    distanceFollowStick = 2f;
                }
                healthOfWeapon = 8000;
                break;
            case 3:
                stickman[3].SetActive(true);
                if (GameManager.GetInstance().levelUpgrade[3] <= 0)
                {
                    distanceFollowStick = 1.9f;
                }
                else
                {
                    distanceFollowStick = 2.2f;
                }
                healthOfWeapon = 14000;
                break;
            case 4:
                stickman[4].SetActive(true);
                if (GameManager.GetInstance().levelUpgrade[4] <= 0)
                {
                    distanceFollowStick = 1.8f;
                }
                else
                {
                    distanceFollowStick = 2.2f;
                }
                healthOfWeapon = 25000;
                break;
            case 5:
                stickman[5].SetActive(true);
                if (GameManager.GetInstance().levelUpgrade[5] <= 0)
                {
                    distanceFollowStick = 2.2f;
                }
                else
                {
                    distanceFollowStick = 2.5f;
                }
                healthOfWeapon = 40000;
                break;
            case 6:
                stickman[6].SetActive(true);
                healthOfWeapon = 60000;
                break;
            case 7:
                distanceFollowStick = 2.7f;
                stickman[7].SetActive(true);
                healthOfWeapon = 90000;
                break;
            case 8:
                distanceFollowStick = 2f;
                stickman[8].SetActive(true);
                healthOfWeapon = 140000;
                break;
            case 9:
                distanceFollowStick = 2f;
                stickman[9].SetActive(true);
                healthOfWeapon = 200000;
                break;
        }

        // Example: levelPlayer 3 with weapon 2 gives 500*3 + 8000 = 9500; with Tinker that adds
        // 1425 for a ceiling of 10925, and TinkerBuff then heals 163.875 per second.
        HealthPlayerNotTinker = 500*GameManager.GetInstance().levelPlayer + healthOfWeapon;
 

        HealthTinkerIncrease = HealthPlayerNotTinker*phantramtinker/100;
        HealthMaxPlayer = HealthPlayerNotTinker + HealthTinkerIncrease;
        HealthTinkerBellperSecond = HealthMaxPlayer*1.5f/100;
        // From here HealthMaxPlayer carries current health and healthLocal the ceiling; both start
        // full.
        healthLocal = HealthMaxPlayer;
        // Example: weapon 1 at upgrade 2 (450) plus levelPlayer 3 (75) gives 525.
        totaldamageWeapon = damageVukhi[GameManager.GetInstance().indexVukhi][GameManager.GetInstance().levelUpgrade[GameManager.GetInstance().indexVukhi]] +
                            damageNormal[GameManager.GetInstance().levelPlayer - 1];
        // Integer maths truncates the bonus before adding: 525 with levelUpgrade[0] = 2 gives
        // 525*25/100 = 131, so damagePlayer is 656.
        damagePlayer = totaldamageWeapon + totaldamageWeapon*tangdamePlayer[GameManager.GetInstance().levelUpgrade[0]]/100;
        skeletonAnimationHead = GetComponentInChildren<SkeletonAnimation>();
        // Complete calls AnimationComplete whenever a clip on the state completes, and Event calls
        // ActiveSkill for each keyed Spine event; hits and most flag resets happen through these
        // two callbacks.
        skeletonAnimationHead.state.Complete += AnimationComplete;
        skeletonAnimationHead.state.Event += ActiveSkill;
        // The tutorial starts at step 0, so the hand over the left button is shown right away.
        if (GameManager.GetInstance().Tutorial == 0 && GameManager.GetInstance().number_tutorial == 0)
        {
            HandTutorial[0].SetActive(true);
        }

        // Stage bands: up to 20 gives 20 per coin, 21 to 30 gives 30, 31 to 40 gives 50, 41 to 50
        // gives 60, higher stages 70; stage 35 gives 50.
        if (GameManager.GetInstance().stage <= 20)
        {
            increaseCoin = 20;
        }
        else if (GameManager.GetInstance().stage > 20 && GameManager.GetInstance().stage <= 30)
        {
            increaseCoin = 30;
        }
        else if (GameManager.GetInstance().stage > 30 && GameManager.GetInstance().stage <= 40)
        {
            increaseCoin = 50;
        }
        else if (GameManager.GetInstance().stage > 40 && GameManager.GetInstance().stage <= 50)
        {
            increaseCoin = 60;
        }
        else
        {
            increaseCoin = 70;
        }
    }


    /// <summary>
    /// Per-frame state machine. Targeting runs first, even after death; then each block tests its
    /// own flags, so a later block can replace a clip set earlier in the same frame, since SetAnim
    /// writes track 0.
    /// </summary>
    private void Update()
    {
        // The enemy search runs only while no target is held; once one is found, only its distance
        // is refreshed.
        if (_target == null)
        {
            FindEnemy();
        }
        else
        {
            distance = Vector3.Distance(transform.position, _target.transform.position);
        }

        if (_target1 == null)
        {
            FindBoom();
        }
        else
        {
            distance1 = Vector3.Distance(transform.position, _target1.transform.position);
        }

        // Nothing below runs after death, so the death clip set by Hit_Enemy stays on and velocity
        // is left as it was.
        if (PlayerisDeath) return;

        // Walking right adds velocity only left of x 18.5 and outside skills, slide and isBanra;
        // while attacking only the facing flips, because OnclickAttack already zeroed velocity.
        if (go == 1)
        {
            ishurt = false;
            if (transform.position.x < 18.5f && !skill1 && !skill2 && !isSlide && !isBanra)
            {
                transform.localScale = new Vector3(1, 1, 1);
                if (!attack)
                {
                    GetComponent<Rigidbody2D>().velocity = Vector2.right*speed;
                    isright = true;
                    
                        SetAnim(AnimationName[GameManager.GetInstance().indexVukhi][2], false);
                }
            }
        }

        // Mirror of the right-walk block with its bound at x -5; the x scale of -1 flips the whole
        // object, so the skeleton and child objects turn with it.
        if (go == 0)
        {
            ishurt = false;
            if (transform.position.x > -5f && !skill1 && !skill2 && !isSlide && !isBanra)
            {
                transform.localScale = new Vector3(-1, 1, 1);
                if (!attack)
                {
                    GetComponent<Rigidbody2D>().velocity = -Vector2.right*speed;
                    isright = false;
                    
                        SetAnim(AnimationName[GameManager.GetInstance().indexVukhi][2], false);
                }
            }
        }
        else if (go == -1 && attack == false && skill1 == false && skill2 == false && isComplete && !ishurt && !isSlide &&
                 !isBanra)
        {
            // Idle needs every action flag clear and isComplete true; it zeroes velocity, drops a
            // pending combo link (chuyen) and, for weapon 5, hides the drag effect shown while
            // walking.
            SetAnim(AnimationName[GameManager.GetInstance().indexVukhi][0], false);
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            chuyen = false;
            if (GameManager.GetInstance().indexVukhi == 5)
            {
                EffDragCloud.SetActive(false);
            }
        }

        // Combo ladder: OnclickAttack sets isComplete false, and a further link plays only after
        // the running clip's "chuyen" event has raised countCombo and set chuyen. Trace: a press
        // starts column 3 and isComplete turns true; the clip fires "chuyen", so countCombo
        // becomes 1; a second press before the clip ends sets isComplete false, so column 4 plays.
        // If the clip ends first, AnimationComplete resets the count and the chain starts over.
        if (attack && skill1 == false && skill2 == false && !isSlide && !isBanra)
        {
            if (countCombo == 0 && !chuyen)
            {
                SetAnim(AnimationName[GameManager.GetInstance().indexVukhi][3], false);
                isComplete = true;
            }
            else if (countCombo == 1 && chuyen == true && isComplete == false)
            {
                SetAnim(AnimationName[GameManager.GetInstance().indexVukhi][4], false);
                isComplete = true;
            }
            else if (countCombo == 2 && chuyen == true && isComplete == false)
            {
                SetAnim(AnimationName[GameManager.GetInstance().indexVukhi][5], false);
                isComplete = true;
            }
            else if (countCombo == 3 && chuyen == true && isComplete == false)
            {
                SetAnim(AnimationName[GameManager.GetInstance().indexVukhi][6], false);
                isComplete = true;
            }
            else if (countCombo == 4 && chuyen == true && isComplete == false)
            {
                SetAnim(AnimationName[GameManager.GetInstance().indexVukhi][9], false);
                isComplete = true;
            }
            else if (isComplete == false)
            {
                // Any other pressed state, such as a count past 4, falls back to the first link;
                // SetAnim keeps it from restarting every frame.
                SetAnim(AnimationName[GameManager.GetInstance().indexVukhi][3], false);
            }
        }

        // A slide starts only while isComplete is true and then sets it false, so this block runs
        // once per slide; the 7.5 velocity follows isright, and no other block in Update changes
        // velocity while isSlide is true.
        if (isSlide && !skill1 && !skill2 && isComplete && !isBanra)
        {
            ishurt = false;
            SetAnim(AnimationName[GameManager.GetInstance().indexVukhi][11], false);
            isComplete = false;
            if (isright)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.right*7.5f;
            }
            else
            {
                GetComponent<Rigidbody2D>().velocity = -Vector2.right*7.5f;
            }
        }

        // Both skill blocks stop the player and start their clip once, like the slide; skill1
        // plays column 7 and skill2 column 8.
        if (skill1 && !skill2 && !isSlide && isComplete && !isBanra)
        {
            ishurt = false;
            SetAnim(AnimationName[GameManager.GetInstance().indexVukhi][7], false);
            isComplete = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        if (skill2 && !skill1 && !isSlide && isComplete && !isBanra)
        {
            ishurt = false;
            SetAnim(AnimationName[GameManager.GetInstance().indexVukhi][8], false);
            isComplete = false;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }

        // Because the walk blocks clear ishurt every frame, the hit clip only shows while
        // standing; it ends through AnimationComplete like any other clip.
        if (ishurt && attack == false && skill2 == false && isComplete && skill1 == false && !isSlide)
        {
            SetAnim(AnimationName[GameManager.GetInstance().indexVukhi][1], false);
        }

        if (isGhost)
        {
            // SkeletonGhost is looked up each frame, so every weapon's child hierarchy needs one.
            GetComponentInChildren<SkeletonGhost>().ghostingEnabled = true;
        }
        else
        {
            GetComponentInChildren<SkeletonGhost>().ghostingEnabled = false;
        }
    }

    /// <summary>
    /// Starts a clip on track 0 only when it is not already the current one. Update calls this
    /// every frame, so without the check a clip would restart each frame and never reach its events
    /// or Complete.
    /// </summary>
    private void SetAnim(string nameAnim, bool loop)
    {
        if (skeletonAnimationHead.AnimationName != nameAnim)
        {
            skeletonAnimationHead.state.SetAnimation(0, nameAnim, loop);
        }
    }

    /// <summary>
    /// Refused during skill2, slide, attack or ghosting; a second cast is stopped by
    /// countDownSkill1 disabling the button's collider for 20 s. With weapon 9 the clone receives
    /// the same press.
    /// </summary>
    private void OnclickSkill1()
    {
        if (!skill2 && !isSlide && !attack && !isGhost)
        {
            skill1 = true;
            StartCoroutine(countDownSkill1());
            if (GameManager.GetInstance().indexVukhi == 9)
            {
                PlayerPhanThan.GetComponent<PlayerZedController>().OnclickSkill1();
            }
        }
        // The step 3 hand is hidden on press even if the skill was refused; the step itself
        // advances in skill1katana.
        if (GameManager.GetInstance().Tutorial == 0 && GameManager.GetInstance().number_tutorial == 3)
        {
            HandTutorial[3].SetActive(false);
        }
    }

    private void OnclickSkill2()
    {
        if (!skill1 && !isSlide && !attack && !isGhost)
        {
            skill2 = true;
            StartCoroutine(countDownSkill2());
            if (GameManager.GetInstance().indexVukhi == 9)
            {
                PlayerPhanThan.GetComponent<PlayerZedController>().OnclickSkill2();
            }
        }
        if (GameManager.GetInstance().Tutorial == 0 && GameManager.GetInstance().number_tutorial == 4)
        {
            HandTutorial[4].SetActive(false);
        }
    }

    /// <summary>
    /// Each press outside a slide sets isComplete false, the signal Update needs to play the next
    /// combo link. A press during a skill is held until the skill clip ends and AnimationComplete
    /// clears attack. EffDragCloud is switched off for every weapon, so it needs assigning for all
    /// of them.
    /// </summary>
    public void OnclickAttack()
    {
        if (!isSlide)
        {
            attack = true;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            EffDragCloud.SetActive(false);
            isComplete = false;
            if (GameManager.GetInstance().indexVukhi == 9)
            {
                PlayerPhanThan.GetComponent<PlayerZedController>().OnclickAttack();
            }
        }
        // Step 2 advances at once: Attack is disabled and Skill1 enabled, so the next step can
        // only be taken with the skill button.
        if (GameManager.GetInstance().Tutorial == 0 && GameManager.GetInstance().number_tutorial == 2)
        {
            GameManager.GetInstance().number_tutorial += 1;
            HandTutorial[2].SetActive(false);
            HandTutorial[3].SetActive(true);
            GameObject.Find("Skill1").GetComponent<Collider>().enabled = true;
            GameObject.Find("Attack").GetComponent<Collider>().enabled = false;
        }
    }

    /// <summary>
    /// Cooldown and ghosting start on press, but the slide's motion begins only when Update sees
    /// isComplete true.
    /// </summary>
    private void OnclickSlide()
    {
        if (!isSlide && !skill1 && !skill2)
        {
            isSlide = true;
            isGhost = true;
            StartCoroutine(countDownSlide());
        }
        // Step 5 ends the scripted tutorial: all three action buttons are re-enabled and target's
        // SinhStage1 is called.
        if (GameManager.GetInstance().Tutorial == 0 && GameManager.GetInstance().number_tutorial == 5)
        {
            GameManager.GetInstance().number_tutorial += 1;
            HandTutorial[5].SetActive(false);
            target.SinhStage1();
            GameObject.Find("Skill2").GetComponent<Collider>().enabled = true;
            GameObject.Find("Skill1").GetComponent<Collider>().enabled = true;
            GameObject.Find("Attack").GetComponent<Collider>().enabled = true;
        }
    }

    /// <summary>
    /// Sets intent only; Update applies velocity and facing. For weapon 5 the drag effect shows
    /// while moving, and for weapon 9 the clone gets the same move and facing.
    /// </summary>
    public void Playergoleft()
    {
        go = 0;
        if (GameManager.GetInstance().indexVukhi == 5)
        {
            EffDragCloud.SetActive(true);
        }
        else if (GameManager.GetInstance().indexVukhi == 9)
        {
            PlayerPhanThan.GetComponent<PlayerZedController>().Playergoleft();
            PlayerPhanThan.GetComponent<PlayerZedController>().isright = false;
        }
        // Tutorial steps 0 and 1 advance through nextTutorialStep after 0.5 s, not at once. This
        // gives the hand swap time to show before number_tutorial changes.
        if (GameManager.GetInstance().Tutorial == 0 && GameManager.GetInstance().number_tutorial == 0)
        {
            HandTutorial[0].SetActive(false);
            HandTutorial[1].SetActive(true);
            Invoke("nextTutorialStep", 0.5f);
        }
    }

    public void Playergoright()
    {
        go = 1;
        if (GameManager.GetInstance().indexVukhi == 5)
        {
            EffDragCloud.SetActive(true);
        }
        else if (GameManager.GetInstance().indexVukhi == 9)
        {
            PlayerPhanThan.GetComponent<PlayerZedController>().Playergoright();
            PlayerPhanThan.GetComponent<PlayerZedController>().isright = true;
        }
        if (GameManager.GetInstance().Tutorial == 0 && GameManager.GetInstance().number_tutorial == 1)
        {
            HandTutorial[1].SetActive(false);
            HandTutorial[2].SetActive(true);
            Invoke("nextTutorialStep", 0.5f);
            // Attack is enabled here so step 2 can be taken once nextTutorialStep has raised
            // number_tutorial to 2.
            GameObject.Find("Attack").GetComponent<Collider>().enabled = true;
        }
    }

    /// <summary>
    /// Reads only the sign of x: negative walks left, zero or positive walks right, so a (0, 0)
    /// vector still starts a walk right. Input is ignored during skills and the slide.
    /// </summary>
    public void MoveChar(Vector2 _move)
    {
        if (_move.x < 0 && skill1 == false && skill2 == false && isSlide == false)
        {
            isright = false;
            Playergoleft();
        }
        else if (_move.x >= 0 && skill1 == false && skill2 == false && isSlide == false)
        {
            isright = true;
            Playergoright();
        }
    }

    /// <summary>
    /// Stopping is left to Update's idle block, which waits until no action is running.
    /// </summary>
    public void PlayerIdle()
    {
        go = -1;
        if (GameManager.GetInstance().indexVukhi == 9)
        {
            PlayerPhanThan.GetComponent<PlayerZedController>().PlayerIdle();
        }
    }

    /// <summary>
    /// Runs whenever a clip completes, whatever its kind, and resets every action flag at once; a
    /// new action added to Update needs clearing here too, or idle would never be reached.
    /// </summary>
    private void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        // The check uses the state's text, which names the clip on track 0 while no other track is
        // in use. When that clip is the weapon's column 10, the lose panel opens, and ads are
        // shown while numberRate is at least 3.
        if (state.ToString() == AnimationName[GameManager.GetInstance().indexVukhi][10])
        {
            systemLose.SetActive(true);
            if (GameManager.GetInstance().numberRate >= 3)
            {
                MyAdmobController.ShowFull();
                MyAdmobController.ShowBanner();
            }
        }
        attack = false;
        skill1 = false;
        skill2 = false;
        isSlide = false;
        isComplete = true;
        ishurt = false;
        chuyen = false;
        isGhost = false;
        countCombo = 0;
        atkSkAxe = 0;
        checkSound = false;
    }

    /// <summary>
    /// Dispatches on the Spine event name and, for "attack", on the clip now playing; one event
    /// name leads to different handlers in different clips, so renaming a clip in AnimationName
    /// needs the same rename here.
    /// </summary>
    private void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "attack")
        {
            // Each case names the exact clips of its row in AnimationName, including the capitals
            // some rows use.
            switch (GameManager.GetInstance().indexVukhi)
            {
                case 0:
                    if (state.ToString() == "none_attack_1" || state.ToString() == "none_attack_2" ||
                        state.ToString() == "none_attack_3" || state.ToString() == "none_attack_4")
                    {
                        attack123none();
                    }
                    else if (state.ToString() == "none_attack_5")
                    {
                        attack4none();
                    }
                    else if (state.ToString() == "none_skill_1")
                    {
                        skill1none();
                    }
                    else if (state.ToString() == "none_skill_2")
                    {
                        skill2none();
                    }
                    break;
                // Weapon 1's column 7 clip is named with skill_2 and calls skill1gay, so it is
                // what the skill1 button produces.
                case 1:
                    if (state.ToString() == "Stick_attack_1" || state.ToString() == "Stick_attack_2" ||
                        state.ToString() == "Stick_attack_3")
                    {
                        attack123none();
                    }
                    else if (state.ToString() == "Stick_attack_4")
                    {
                        attack4gay();
                    }
                    if (state.ToString() == "Stick_attack_5")
                    {
                        attack4none();
                    }
                    else if (state.ToString() == "Stick_skill_2")
                    {
                        skill1gay();
                    }
                    else if (state.ToString() == "Stick_skill_1")
                    {
                        skill2gay();
                    }

                    break;
                // Same swap for weapon 2: the column 8 clip, Claw_skill_1, comes from the skill2
                // button and calls skill2Claw.
                case 2:
                    if (state.ToString() == "claw_attack_1" || state.ToString() == "claw_attack_2" ||
                        state.ToString() == "claw_attack_3" ||
                        state.ToString() == "claw_attack_4")
                    {
                        attack123none();
                    }
                    if (state.ToString() == "claw_attack_5")
                    {
                        attack4none();
                    }
                    else if (state.ToString() == "Claw_skill_1")
                    {
                        skill2Claw();
                    }
                    else if (state.ToString() == "claw_skill_2")
                    {
                        skill1Claw();
                    }
                    break;
                case 3:
                    if (state.ToString() == "Dao_attack_1" || state.ToString() == "Dao_attack_2")
                    {
                        attack123none();
                    }
                    else if (state.ToString() == "Dao_attack_3" || state.ToString() == "Dao_attack_4")
                    {
                        attack34Dao();
                    }
                    else if (state.ToString() == "Dao_attack_5")
                    {
                        attack5Dao();
                    }
                    else if (state.ToString() == "Dao_Skill_1")
                    {
                        skill1Dao();
                    }
                    else if (state.ToString() == "Dao_Skill_2")
                    {
                        skill2Dao();
                    }
                    break;
                case 4:
                    if (state.ToString() == "katana_attack_1" || state.ToString() == "katana_attack_2" ||
                        state.ToString() == "katana_attack_3")
                    {
                        attack123none();
                    }
                    else if (state.ToString() == "katana_attack_4")
                    {
                        attack3katana();
                    }
                    else if (state.ToString() == "katana_attack_5")
                    {
                        attack4none();
                    }
                    else if (state.ToString() == "katana_skill_1")
                    {
                        skill1katana();
                    }
                    else if (state.ToString() == "katana_skill_2")
                    {
                        skill2katana();
                    }

                    break;
                case 5:
                    if (state.ToString() == "Cloud_attack_1" || state.ToString() == "Cloud_attack_3" || state.ToString() == "Cloud_attack_4")
                    {
                        attack123none();
                    }
                    else if (state.ToString() == "Cloud_attack_2")
                    {
                        attack4none();
                    }
                    else if (state.ToString() == "Cloud_attack_5")
                    {
                        attack5Cloud();
                    }
                    else if (state.ToString() == "Cloud_skill_1")
                    {
                        skill1Cloud();
                    }
                    else if (state.ToString() == "Cloud_skill_2")
                    {
                        skill2Cloud();
                    }

                    break;
                case 6:
                    // Weapon 6 plays its sound on every "attack" event here, since
                    // ChangeSoundVuKhi has no sound for it.
                    AudioController.Instance.SoundPlayerPlayerCross();
                    if (state.ToString() == "attack 1" || state.ToString() == "attack 2" ||
                        state.ToString() == "attack 3" || state.ToString() == "attack 4")
                    {
                        attack1234Cross();
                    }
                    if (state.ToString() == "attack 5")
                    {
                        attack5Cross();
                    }
                    else if (state.ToString() == "skill 1")
                    {
                        skill1Cross();
                    }
                    else if (state.ToString() == "skill 2")
                    {
                        skill2Cross();
                        // The count rises after the shot, so the first skill2Cross of a stage uses
                        // pattern 0.
                        countskillCross++;
                    }

                    break;
                case 7:
                    if (state.ToString() == "attack 1" || state.ToString() == "attack 2" ||
                        state.ToString() == "attack 3" || state.ToString() == "attack 4")
                    {
                        attack123none();
                    }
                    if (state.ToString() == "attack 5")
                    {
                        attack4none();
                    }
                    else if (state.ToString() == "skill1")
                    {
                        skill1Pike();
                    }
                    else if (state.ToString() == "skill2")
                    {
                        skill2Pike();
                    }
                    break;
                case 8:
                    if (state.ToString() == "attack 1" || state.ToString() == "attack 2" ||
                        state.ToString() == "attack 3" || state.ToString() == "attack 4")
                    {
                        attack123none();
                    }
                    if (state.ToString() == "attack 5")
                    {
                        // The fifth link adds a 400 lunge along the facing before the reach test;
                        // the force acts on the next physics step, so the hit is still measured
                        // from the starting position.
                        if (isright)
                        {
                            GetComponent<Rigidbody2D>().AddForce(Vector2.right * 400);
                        }
                        else
                        {
                            GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 400);
                        }
                        attack4none();
                    }
                    else if (state.ToString() == "skill1")
                    {
                        skill1Axe();
                    }
                    else if (state.ToString() == "skill2")
                    {
                        skill2Axe();
                    }
                    break;
                case 9:
                    if (state.ToString() == "attack 1" || state.ToString() == "attack 2" || state.ToString() == "attack 4")
                    {
                        attack123none();
                    }
                    else if (state.ToString() == "attack 3")
                    {
                        attack3Zed();
                    }
                    else if (state.ToString() == "attack 5")
                    {
                        attack5Zed();
                    }
                    else if (state.ToString() == "skill 1")
                    {
                        skill1Zed();
                    }
                    else if (state.ToString() == "skill 2")
                    {
                        skill2Zed();
                    }
                    break;
            }
        }
        else if (e.ToString() == "attack 1")
        {
            // An "attack 1" event throws Effskill1Cloud from 1.2 ahead and 0.65 up with force 300;
            // its x scale is -1 when thrown right and 1 when thrown left.
            if (isright)
            {
                GameObject effskill1 = Instantiate(Effskill1Cloud, transform.position + new Vector3(1.2f, 0.65f, 0f),
                    Quaternion.identity);
                effskill1.GetComponent<Rigidbody2D>().AddForce(Vector2.right*300);
                effskill1.transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            else
            {
                GameObject effskill1 = Instantiate(Effskill1Cloud, transform.position + new Vector3(-1.2f, 0.65f, 0f),
                    Quaternion.identity);
                effskill1.GetComponent<Rigidbody2D>().AddForce(-Vector2.right*300);
                effskill1.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        else if (e.ToString() == "attack1")
        {
            // An "attack1" event hits enemies within 2 units on the facing side for full
            // damagePlayer, whatever the weapon's reach.
            for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
            {
                if (GameManager.GetInstance().AllEnemy[i])
                {
                    distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                    if (distance < 2f)
                    {
                        if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                        {
                            GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                                .Hit_Player(damagePlayer,true,0);
                        }
                    }

                    if (distance < 2f)
                    {
                        if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x &&
                            isright == true)
                        {
                            GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                                .Hit_Player(damagePlayer, true, 0);
                        }
                    }
                }
            }
        }
        else if (e.ToString() == "chuyen")
        {
            // Opens the next combo link for the next press and re-arms the swing sound for it.
            countCombo++;
            chuyen = true;
            checkSound = false;
        }
    }

    /// <summary>
    /// Scans the live enemies and keeps the last one in list order within 10 units, not the
    /// nearest; with none in range _target stays null and the scan repeats next frame.
    /// </summary>
    void FindEnemy()
    {
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);
                if (distance < 10f)
                {
                    _target = GameManager.GetInstance().AllEnemy[i];
                }
            }
        }
    }

    /// <summary>
    /// Same scan for booms with a 2-unit range; attack handlers tween the boom chosen here.
    /// </summary>
    void FindBoom()
    {
        for (int i = 0; i < GameManager.GetInstance().AllBoom.Count; i++)
        {
            if (GameManager.GetInstance().AllBoom[i])
            {
                distance1 = Vector3.Distance(transform.position, GameManager.GetInstance().AllBoom[i].transform.position);
                if (distance1 < 2f)
                {
                    _target1 = GameManager.GetInstance().AllBoom[i];
                }
            }
        }
    }

    /// <summary>
    /// Pickups by tag: a coin is set to magnet with this stage's value, while Attack and Defense
    /// pickups start a 10 s buff when none of that kind runs and are destroyed either way.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Coin")
        {
            AudioController.Instance.SoundPlayerEatItem();
            other.gameObject.GetComponent<GoldController>().isMagnet = true;
            other.gameObject.GetComponent<GoldController>()._value = increaseCoin;
        }
        else if (other.gameObject.tag == "Attack")
        {
            if (!istangdame)
            {
                GameObject eff = Instantiate(tangAttack, transform.position + new Vector3(0, 1.8f, 0),
                    tangAttack.transform.rotation);
                StartCoroutine(tangdamage());
                Destroy(other.gameObject);
                Destroy(eff, 1f);
            }
            else
            {
                Destroy(other.gameObject);
            }
        }
        else if (other.gameObject.tag == "Defense")
        {
            if (!istangthu)
            {
                GameObject eff = Instantiate(tangDefense, transform.position + new Vector3(0, 1.8f, 0),
                    tangAttack.transform.rotation);
                StartCoroutine(tangthu());
                Destroy(other.gameObject);
                Destroy(eff, 1f);
            }
            else
            {
                Destroy(other.gameObject);
            }
        }
    }

    /// <summary>
    /// Refills health to a new ceiling after a level-up, with the Tinker's percent as Start adds it,
    /// and resets the health bar to full.
    /// </summary>
    public void countDownBlood()
    {
        GameObject eff =Instantiate(EffOfLevelUp, transform.position + new Vector3(0, 0.3f, 0),
                    EffOfLevelUp.transform.rotation);
        Destroy(eff, 1f);

        // The per-second Tinker heal is not recomputed here and keeps its Start value, and
        // damagePlayer is left as Start set it.
        HealthPlayerNotTinker = 500*GameManager.GetInstance().levelPlayer + healthOfWeapon;
        HealthTinkerIncrease = HealthPlayerNotTinker*phantramtinker/100;
        HealthMaxPlayer = HealthPlayerNotTinker + HealthTinkerIncrease;
        healthLocal = HealthMaxPlayer;
        bloodPlayer.ClipRect = new Rect(0f, 0f, 1f, 1f);
    }

    /// <summary>
    /// Damage is ignored during skill1, skill2 and slide, which makes them invulnerable windows;
    /// the death check below still runs. Example: 1000 damage during the defense buff (hesotangthu
    /// 6) removes 600.
    /// </summary>
    public void Hit_Enemy(int damage)
    {
        if (!skill1 && !skill2 && !isSlide && !PlayerisDeath)
        {
            damage = damage*hesotangthu/10;
            AudioController.Instance.SoundPlayerGetHit();

            HealthMaxPlayer -= damage;
            // The bar's clip x is 0 at full and shifts by damage over the ceiling: 2500 damage on
            // a 10000 ceiling moves it by -0.25, and heals shift it back.
            bloodPlayer.ClipRect = new Rect(bloodPlayer.ClipRect.x - damage/healthLocal, 0f, 1f, 1f);
            ishurt = true;
        }
        // Runs once thanks to PlayerisDeath: the Tinker regen is cancelled, the death clip is set
        // directly so AnimationComplete later opens the lose panel, and kills and stage gold are
        // written to the result labels before saving.
        if (HealthMaxPlayer <= 0 && PlayerisDeath == false)
        {
            PlayerisDeath = true;
            _googleAnalyticsV4.LogEvent("Lose","Lose","Lose",1);
            CancelInvoke("TinkerBuff");
            GameManager.GetInstance().numberRate--;
            if (skeletonAnimationHead.AnimationName != AnimationName[GameManager.GetInstance().indexVukhi][10])
            {
                skeletonAnimationHead.state.SetAnimation(0, AnimationName[GameManager.GetInstance().indexVukhi][10], false);
            }
            AudioController.Instance.SoundPlayerDeath();
            
            texhMeshWinLose[0].text = GameManager.GetInstance().numberKill.ToString();
            texhMeshWinLose[0].Commit();
            texhMeshWinLose[1].text = GameManager.GetInstance().TotalgoldStage.ToString();
            texhMeshWinLose[1].Commit();
            SaveGameController.SaveGame();
        }
    }

    /// <summary>
    /// Base combo hit: enemies within distanceFollowStick on the facing side take damagePlayer with
    /// arguments false and 1. Example: weapon 2 upgraded has reach 2, so an enemy 1.9 ahead is hit
    /// and one 1.9 behind is not.
    /// </summary>
    void attack123none()
    {
        if (!checkSound)
        {
            ChangeSoundVuKhi();
            checkSound = true;
        }
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < distanceFollowStick)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer, false, 1);
                    }
                }

                if (distance < distanceFollowStick)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x && isright == true)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer, false, 1);
                    }
                }
            }
        }

        for (int i = 0; i < GameManager.GetInstance().AllBoom.Count; i++)
        {
            if (GameManager.GetInstance().AllBoom[i])
            {
                distance1 = Vector3.Distance(transform.position, GameManager.GetInstance().AllBoom[i].transform.position);
                // Once any boom in the list passes the reach test and lies right of a right-facing
                // player, the tween moves _target1, the boom FindBoom chose, to (18.8, 0.8) over 1
                // s.
                if (_target1 != null)
                {
                    if (distance1 < distanceFollowStick)
                    {
                        if (GameManager.GetInstance().AllBoom[i].transform.position.x >= transform.position.x &&
                            isright == true)
                        {
                            _target1.transform.DOMove(new Vector3(18.8f, 0.8f, 0), 1f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same tests as attack123none with 0.4 more reach and arguments true and 0; it is the fifth
    /// link for most weapons and the second for weapon 5.
    /// </summary>
    void attack4none()
    {
        if (!checkSound)
        {
            ChangeSoundVuKhi();
            checkSound = true;
        }
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < distanceFollowStick + 0.4f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer,true,0);
                    }
                }

                if (distance < distanceFollowStick + 0.4f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x && isright == true)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer, true, 0);
                    }
                }
            }
        }

        for (int i = 0; i < GameManager.GetInstance().AllBoom.Count; i++)
        {
            if (GameManager.GetInstance().AllBoom[i])
            {
                distance1 = Vector3.Distance(transform.position, GameManager.GetInstance().AllBoom[i].transform.position);
                if (_target1 != null)
                {
                    if (distance1 < distanceFollowStick + 0.4f)
                    {
                        if (GameManager.GetInstance().AllBoom[i].transform.position.x >= transform.position.x &&
                            isright == true)
                        {
                            _target1.transform.DOMove(new Vector3(18.8f, 0.8f, 0), 1f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Katana's fourth link: reach plus 1.9 (4.1 once upgraded) with arguments false and 0; it
    /// plays its sound on every call instead of once per clip.
    /// </summary>
    void attack3katana()
    {        
        AudioController.Instance.SoundPlayerPlayerKatana();
        
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < distanceFollowStick + 1.9f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer,false,0);
                    }
                }

                if (distance < distanceFollowStick+ 1.9f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x && isright == true)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer, false, 0);
                    }
                }
            }
        }

        for (int i = 0; i < GameManager.GetInstance().AllBoom.Count; i++)
        {
            if (GameManager.GetInstance().AllBoom[i])
            {
                distance1 = Vector3.Distance(transform.position, GameManager.GetInstance().AllBoom[i].transform.position);
                if (_target1 != null)
                {
                    if (distance1 < distanceFollowStick + 1.9f)
                    {
                        if (GameManager.GetInstance().AllBoom[i].transform.position.x >= transform.position.x &&
                            isright == true)
                        {
                            _target1.transform.DOMove(new Vector3(18.8f, 0.8f, 0), 1f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Weapon 1's fourth link: reach plus 0.5, 2.7 in all, with arguments false and 0 and no sound
    /// of its own.
    /// </summary>
    void attack4gay()
    {
       
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < distanceFollowStick + 0.5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer,false,0);
                    }
                }

                if (distance < distanceFollowStick + 0.5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x && isright == true)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer, false, 0);
                    }
                }
            }
        }

        for (int i = 0; i < GameManager.GetInstance().AllBoom.Count; i++)
        {
            if (GameManager.GetInstance().AllBoom[i])
            {
                distance1 = Vector3.Distance(transform.position, GameManager.GetInstance().AllBoom[i].transform.position);
                if (_target1 != null)
                {
                    if (distance1 < distanceFollowStick + 0.5f)
                    {
                        if (GameManager.GetInstance().AllBoom[i].transform.position.x >= transform.position.x &&
                            isright == true)
                        {
                            _target1.transform.DOMove(new Vector3(18.8f, 0.8f, 0), 1f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Weapon 3's third and fourth links: reach plus 0.7, so 2.6 before the upgrade and 2.9 after.
    /// </summary>
    void attack34Dao()
    {
       
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < distanceFollowStick + 0.7f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer,false,0);
                    }
                }

                if (distance < distanceFollowStick + 0.7f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x && isright == true)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer,false, 0);
                    }
                }
            }
        }

        for (int i = 0; i < GameManager.GetInstance().AllBoom.Count; i++)
        {
            if (GameManager.GetInstance().AllBoom[i])
            {
                distance1 = Vector3.Distance(transform.position, GameManager.GetInstance().AllBoom[i].transform.position);
                if (_target1 != null)
                {
                    if (distance1 < distanceFollowStick + 0.7f)
                    {
                        if (GameManager.GetInstance().AllBoom[i].transform.position.x >= transform.position.x &&
                            isright == true)
                        {
                            _target1.transform.DOMove(new Vector3(18.8f, 0.8f, 0), 1f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Weapon 3's fifth link: reach plus 1.5, so 3.4 or 3.7, with arguments true and 0.
    /// </summary>
    void attack5Dao()
    {
       
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < distanceFollowStick + 1.5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer, true, 0);
                    }
                }

                if (distance < distanceFollowStick + 1.5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x && isright == true)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer, true, 0);
                    }
                }
            }
        }

        for (int i = 0; i < GameManager.GetInstance().AllBoom.Count; i++)
        {
            if (GameManager.GetInstance().AllBoom[i])
            {
                distance1 = Vector3.Distance(transform.position, GameManager.GetInstance().AllBoom[i].transform.position);
                if (_target1 != null)
                {
                    if (distance1 < distanceFollowStick + 1.5f)
                    {
                        if (GameManager.GetInstance().AllBoom[i].transform.position.x >= transform.position.x &&
                            isright == true)
                        {
                            _target1.transform.DOMove(new Vector3(18.8f, 0.8f, 0), 1f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hits enemies within 2.4 on both sides for double damage, with no facing test.
    /// </summary>
    void skill1none()
    {
        
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < 2.4f)
                {
                    GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                        .Hit_Player(damagePlayer*2 , true, 2);
                }
            }
        }
    }

    /// <summary>
    /// Facing-side hit within 2.8 for one and a half times damage in integer maths: 656 gives
    /// 656*3/2 = 984.
    /// </summary>
    void skill2none()
    {
        
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < 2.8f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer*3/2,false,2);
                    }
                }

                if (distance < 2.8f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x && isright == true)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer * 3 / 2, false, 2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Facing-side hit within 5 for four times damage.
    /// </summary>
    void skill1gay()
    {
       
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < 5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer * 4, true, 2);
                    }
                }

                if (distance < 5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x && isright == true)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer * 4, true, 2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hit on both sides within 4.2 for triple damage, with its own sound.
    /// </summary>
    void skill2gay()
    {       
        AudioController.Instance.SoundPlayerSkillGay2();
        
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < 4.2f)
                {
                    GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                        .Hit_Player(damagePlayer * 3, true, 2);
                }
            }
        }
    }

    /// <summary>
    /// Deals no damage here; it launches Effskill2Claw from 0.8 ahead and 1 up, turned 30 degrees
    /// downward toward the throw, with force 300.
    /// </summary>
    void skill1Claw()
    {
        
        if (isright)
        {
            GameObject eff2 = Instantiate(Effskill2Claw, transform.position + new Vector3(0.8f, 1f, 0),
                Quaternion.Euler(0, 0, -30));
            eff2.GetComponent<Rigidbody2D>().AddForce(Vector2.right*300);
        }
        else
        {
            GameObject eff2 = Instantiate(Effskill2Claw, transform.position + new Vector3(-0.8f, 1f, 0),
                Quaternion.Euler(0, 0, 30));
            eff2.GetComponent<Rigidbody2D>().AddForce(-Vector2.right*300);
            eff2.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Facing-side hit within 7.2 for five times damage.
    /// </summary>
    void skill2Claw()
    {
        
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < 7.2f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer*5, true, 2);
                    }
                }

                if (distance < 7.2f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x && isright == true)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer * 5, true, 2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Facing-side hit within 6.6 for four times damage.
    /// </summary>
    void skill1katana()
    {
        
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < 6.6f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer*4, true, 2);
                    }
                }

                if (distance < 6.6f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x && isright == true)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer*4, true, 2);
                    }
                }
            }
        }
        // Steps 3 and 4 of the tutorial advance only in the two katana handlers, so progress past
        // them needs weapon 4 equipped.
        if (GameManager.GetInstance().Tutorial == 0 && GameManager.GetInstance().number_tutorial == 3)
        {
            HandTutorial[4].SetActive(true);
            GameManager.GetInstance().number_tutorial += 1;
            GameObject.Find("Skill2").GetComponent<Collider>().enabled = true;
            GameObject.Find("Skill1").GetComponent<Collider>().enabled = false;
        }
    }

    /// <summary>
    /// Deals no damage itself; it starts aaKatana and, in the tutorial, moves step 4 to 5 and
    /// enables the Slide button.
    /// </summary>
    void skill2katana()
    {
        
        StartCoroutine(aaKatana());
        if (GameManager.GetInstance().Tutorial == 0 && GameManager.GetInstance().number_tutorial == 4)
        {
            GameManager.GetInstance().number_tutorial += 1;
            HandTutorial[5].SetActive(true);
            GameObject.Find("Skill2").GetComponent<Collider>().enabled = false;
            GameObject.Find("Slide").GetComponent<Collider>().enabled = true;
        }
    }

    /// <summary>
    /// Push on both sides within 3.5: each enemy gets a 30-unit force away from the player's x and
    /// half damage; an enemy at the same x is pushed right.
    /// </summary>
    void skill1Dao()
    {
        AudioController.Instance.SoundPlayerSkillDao1();
       
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < 3.5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x)
                    {
                        GameManager.GetInstance().AllEnemy[i].GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 30f);
                    }
                    else
                    {
                        GameManager.GetInstance().AllEnemy[i].GetComponent<Rigidbody2D>().AddForce(Vector2.right * 30f);
                    }
                    GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer / 2, true, 2);
                }
            }
        }
    }

    /// <summary>
    /// Hit on both sides within 6.6 for five times damage.
    /// </summary>
    void skill2Dao()
    {
        AudioController.Instance.SoundPlayerSkillDao2();
       
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < 6.6f)
                {
                    GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                        .Hit_Player(damagePlayer*5, true, 2);
                }
            }
        }
    }

    /// <summary>
    /// Cloud's fifth link: reach plus 1.5, so 3.7 before the upgrade and 4.0 after, with arguments
    /// true and 0.
    /// </summary>
    void attack5Cloud()
    {
       
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < distanceFollowStick + 1.5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer, true, 0);
                    }
                }

                if (distance < distanceFollowStick + 1.5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x && isright == true)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer, true, 0);
                    }
                }
            }
        }

        for (int i = 0; i < GameManager.GetInstance().AllBoom.Count; i++)
        {
            if (GameManager.GetInstance().AllBoom[i])
            {
                distance1 = Vector3.Distance(transform.position, GameManager.GetInstance().AllBoom[i].transform.position);
                if (_target1 != null)
                {
                    if (distance1 < distanceFollowStick + 1.5f)
                    {
                        if (GameManager.GetInstance().AllBoom[i].transform.position.x >= transform.position.x &&
                            isright == true)
                        {
                            _target1.transform.DOMove(new Vector3(18.8f, 0.8f, 0), 1f);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Deals no damage here; it throws Effskill1Cloud from 0.2 ahead and 0.5 up with force 400 at
    /// 1.2 scale, mirrored by the x sign.
    /// </summary>
    void skill1Cloud()
    {
       
        if (isright)
        {
            GameObject eff1 = Instantiate(Effskill1Cloud, transform.position + new Vector3(0.2f, 0.5f, 0),
                Quaternion.identity);
            eff1.GetComponent<Rigidbody2D>().AddForce(Vector2.right*400);
            eff1.transform.localScale = new Vector3(-1.2f, 1.2f, 1f);
        }
        else
        {
            GameObject eff1 = Instantiate(Effskill1Cloud, transform.position + new Vector3(-0.2f, 0.5f, 0),
                Quaternion.identity);
            eff1.GetComponent<Rigidbody2D>().AddForce(-Vector2.right*400);
            eff1.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        }
    }

    void skill2Cloud()
    {
       
        // Deals no damage itself; aaCloud spreads its effects over about 2 s.
        StartCoroutine(aaCloud());
    }

    /// <summary>
    /// Weapon 6 attacks by projectile: each of the first four links spawns Bullet1Cross at
    /// attackOfCross, pushes it 400 along the facing and removes it after 1 s.
    /// </summary>
    void attack1234Cross()
    {
       
        if (!checkSound)
        {
            ChangeSoundVuKhi();
            checkSound = true;
        }
        if (isright)
        {
            GameObject bullet = Instantiate(Bullet1Cross, attackOfCross.transform.position,
                Quaternion.identity);
            bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 400f);
            bullet.transform.localScale = new Vector3(1f, 1f, 1f);
            Destroy(bullet, 1f);
        }
        else
        {
            GameObject bullet = Instantiate(Bullet1Cross, attackOfCross.transform.position,
                Quaternion.identity);
            bullet.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 400f);
            bullet.transform.localScale = new Vector3(-1f, 1f, 1f);
            Destroy(bullet, 1f);
        }
    }

    /// <summary>
    /// Fifth link uses Bullet2Cross with a 0.6 s life; its x scale sign is the reverse of
    /// Bullet1Cross's for the same direction.
    /// </summary>
    void attack5Cross()
    {
       
        if (!checkSound)
        {
            ChangeSoundVuKhi();
            checkSound = true;
        }
        if (isright)
        {
            GameObject eff1 = Instantiate(Bullet2Cross, attackOfCross.transform.position,
                Quaternion.identity);
            eff1.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 400f);
            eff1.transform.localScale = new Vector3(-1f, 1f, 1f);
            Destroy(eff1, 0.6f);
        }
        else
        {
            GameObject eff = Instantiate(Bullet2Cross, attackOfCross.transform.position,
                Quaternion.identity);
            eff.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 400f);
            eff.transform.localScale = new Vector3(1f, 1f, 1f);
            Destroy(eff, 0.6f);
        }
    }

    /// <summary>
    /// Throws Effskill1Cross from attackOfCross with force 400 along the facing; no lifetime is set
    /// here.
    /// </summary>
    void skill1Cross()
    {
       
        if (isright)
        {
            GameObject eff1 = Instantiate(Effskill1Cross, attackOfCross.transform.position,
                Quaternion.identity);
            eff1.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 400f);
            eff1.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
        {
            GameObject eff = Instantiate(Effskill1Cross, attackOfCross.transform.position,
                Quaternion.identity);
            eff.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 400f);
            eff.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
    }

    /// <summary>
    /// The player recoils at 3 units per second against the facing while the shot goes forward and
    /// down, and countskillCross % 3 picks a longer, flatter vector each time. Example facing
    /// right: (0.7, -1)*400 = (280, -400), then (720, -640), then (1200, -800). Facing left spawns
    /// Effskill22Cross with x negated.
    /// </summary>
    void skill2Cross()
    {
        if (isright)
        {
            GetComponent<Rigidbody2D>().velocity = -Vector2.right * 3f;
            GameObject eff1 = Instantiate(Effskill2Cross, attackOfCross.transform.position, Quaternion.identity);
            if (countskillCross % 3 == 0)
            {
                eff1.GetComponent<Rigidbody2D>().AddForce(new Vector2(0.7f, -1f) * 400f);
            }
            else if (countskillCross % 3 == 1)
            {
                eff1.GetComponent<Rigidbody2D>().AddForce(new Vector2(1.8f, -1.6f) * 400f);
            }
            else
            {
                eff1.GetComponent<Rigidbody2D>().AddForce(new Vector2(3f, -2f) * 400f);
            }
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.right * 3f;
            GameObject eff2 = Instantiate(Effskill22Cross, attackOfCross.transform.position,
                Quaternion.identity);
            if (countskillCross % 3 == 0)
            {
                eff2.GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.7f, -1f) * 400f);
            }
            else if (countskillCross % 3 == 1)
            {
                eff2.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1.8f, -1.6f) * 400f);
            }
            else
            {
                eff2.GetComponent<Rigidbody2D>().AddForce(new Vector2(-3f, -2f) * 400f);
            }
        }
    }

    /// <summary>
    /// Facing-side hit within 3.5 for full damage with arguments true and 2.
    /// </summary>
    void skill1Pike()
    {
        
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < 3.5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer, true, 2);
                    }
                }

                if (distance < 3.5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x && isright == true)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer, true, 2);
                    }
                }
            }
        }
    }

    void skill2Pike()
    {
        
        // Deals no damage itself; aaPike places the strikes.
        StartCoroutine(aaPike());
    }

    /// <summary>
    /// Runs on each keyed hit of the clip: the first, third and later odd calls (counts 0, 2, ...)
    /// lunge with force 300, and every call hits the facing side within 2.5 for half damage.
    /// </summary>
    void skill1Axe()
    {
        if (atkSkAxe % 2 == 0)
        {
            if (isright)
            {
                GetComponent<Rigidbody2D>().AddForce(Vector2.right * 300);
            }
            else
            {
                GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 300);
            }
        }
        atkSkAxe++;
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < 2.5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer / 2, true, 2);
                    }
                }

                if (distance < 2.5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x && isright == true)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer / 2, true, 2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Facing-side hit within 7.5 for five times damage.
    /// </summary>
    void skill2Axe()
    {
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < 7.5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x < transform.position.x && isright == false)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer * 5, true, 2);
                    }
                }

                if (distance < 7.5f)
                {
                    if (GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x && isright == true)
                    {
                        GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                            .Hit_Player(damagePlayer * 5, true, 2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hit on both sides within 2.4 for full damage, with its sound on every call.
    /// </summary>
    void attack3Zed()
    {
        AudioController.Instance.SoundPlayerPlayerClaw();
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);

                if (distance < 2.4f )
                {
                    GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                        .Hit_Player(damagePlayer, true, 0);
                }
            }
        }
    }

    /// <summary>
    /// Launches Effatk5Zed from AttackZed with force 500, flipping its skeleton for a left throw,
    /// and removes it after 0.35 s.
    /// </summary>
    void attack5Zed()
    {
        if (isright)
        {
            GameObject eff = Instantiate(Effatk5Zed,
                AttackZed.position, Quaternion.identity);
            eff.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 500);
            eff.GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
            Destroy(eff, 0.35f);
        }
        else
        {
            GameObject eff = Instantiate(Effatk5Zed,
                AttackZed.position, Quaternion.identity);
            eff.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 500);
            eff.GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
            Destroy(eff, 0.35f);
        }
    }
    /// <summary>
    /// Same launch as attack5Zed with Effskill1Zed; no lifetime is set here.
    /// </summary>
    void skill1Zed()
    {
        if (isright)
        {
            GameObject eff = Instantiate(Effskill1Zed,
                AttackZed.position, Quaternion.identity);
            eff.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 500);
            eff.GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
        }
        else
        {
            GameObject eff = Instantiate(Effskill1Zed,
                AttackZed.position, Quaternion.identity);
            eff.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 500);
            eff.GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
        }
    }

    /// <summary>
    /// Places the clone at SkillZed2 with the current damagePlayer; aaSkill2Zed hides it after 20
    /// s, and meanwhile the move and Onclick methods forward each input to it.
    /// </summary>
    void skill2Zed()
    {
        PlayerPhanThan.SetActive(true);
        PlayerPhanThan.transform.position = SkillZed2.position;
        PlayerPhanThan.GetComponent<PlayerZedController>().damagePlayer = damagePlayer;
        StartCoroutine(aaSkill2Zed());
    }

    /// <summary>
    /// Dims the button to alpha 0.3 with its collider off for 20 s, while countdown1 updates the
    /// label once per second alongside.
    /// </summary>
    IEnumerator countDownSkill1()
    {

        NumberCD[0].SetActive(true);
        countdown1();
        Boxskill1.gameObject.GetComponent<Collider>().enabled = false;
        Boxskill1.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.3f);
        yield return new WaitForSeconds(20f);
        NumberCD[0].SetActive(false);
        Boxskill1.gameObject.GetComponent<Collider>().enabled = true;
        Boxskill1.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
    }

    IEnumerator countDownSkill2()
    {

        NumberCD[1].SetActive(true);
        countdown2();
        Boxskill2.gameObject.GetComponent<Collider>().enabled = false;
        Boxskill2.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.3f);
        yield return new WaitForSeconds(40f);
        NumberCD[1].SetActive(false);
        Boxskill2.gameObject.GetComponent<Collider>().enabled = true;
        Boxskill2.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// Splits the 5 s cooldown: ghosting stops after 0.5 s, and the button stays locked for the
    /// remaining 4.5 s.
    /// </summary>
    IEnumerator countDownSlide()
    {
        NumberCD[2].SetActive(true);
        countdown3();
        BoxSlide.gameObject.GetComponent<Collider>().enabled = false;
        BoxSlide.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.3f);
        yield return new WaitForSeconds(0.5f);
        isGhost = false;
        yield return new WaitForSeconds(4.5f);
        NumberCD[2].SetActive(false);
        BoxSlide.gameObject.GetComponent<Collider>().enabled = true;
        BoxSlide.gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// Self-rescheduling counter: each call shows one less, from 19 down to 0; the call after 0
    /// takes it to -1, resets it to 20 for the next cast and stops. Started with the coroutine, the
    /// label reaches 0 about when the 20 s wait ends.
    /// </summary>
    void countdown1()
    {
        countskill1countdown -= 1;
        if (countskill1countdown >= 0)
        {
            Invoke("countdown1", 1f);
            texhMeshNumberCountdown[0].text = countskill1countdown.ToString();
            texhMeshNumberCountdown[0].Commit();
        }
        else
        {
            countskill1countdown = 20;
            CancelInvoke("countdown1");
        }
    }

    /// <summary>
    /// Same scheme as countdown1 for the 40 s skill2 cooldown, showing 39 down to 0.
    /// </summary>
    void countdown2()
    {
        countskill2countdown -= 1;
        if (countskill2countdown >= 0)
        {
            Invoke("countdown2", 1f);
            texhMeshNumberCountdown[1].text = countskill2countdown.ToString();
            texhMeshNumberCountdown[1].Commit();
        }
        else
        {
            countskill2countdown = 40;
            CancelInvoke("countdown2");
        }
    }

    /// <summary>
    /// Same scheme for the 5 s slide cooldown, showing 4 down to 0.
    /// </summary>
    void countdown3()
    {
        countslidecountdown -= 1;
        if (countslidecountdown >= 0)
        {
            Invoke("countdown3", 1f);
            texhMeshNumberCountdown[2].text = countslidecountdown.ToString();
            texhMeshNumberCountdown[2].Commit();
        }
        else
        {
            countslidecountdown = 5;
            CancelInvoke("countdown3");
        }
    }

    /// <summary>
    /// Five pairs of effects 1 to 5 units either side and 2 up, one pair every 0.4 s, each living
    /// 0.55 s; positions follow the player if it moves between pairs.
    /// </summary>
    IEnumerator aaCloud()
    {
        for (int i = 1; i < 6; i++)
        {
            AudioController.Instance.SoundPlayerSkillCloud2();
            GameObject eff1 = Instantiate(Effskill2Cloud, transform.position + new Vector3(1f*i, 2f, 0),
                Quaternion.identity);
            Destroy(eff1, 0.55f);
            GameObject eff2 = Instantiate(Effskill2Cloud, transform.position + new Vector3(-1f*i, 2f, 0),
                Quaternion.identity);
            Destroy(eff2, 0.55f);
            yield return new WaitForSeconds(0.4f);
        }
    }

    /// <summary>
    /// One effect 3 above the player, then seven pairs 1 to 7 units either side at 4 up every 0.2
    /// s, each living 1 s.
    /// </summary>
    IEnumerator aaKatana()
    {
        GameObject eff3 = Instantiate(Effskill2Katana, transform.position + new Vector3(0f, 3f, 0),
            Effskill2Katana.transform.rotation);
        Destroy(eff3, 0.55f);
        
        for (int i = 1; i < 8; i++)
        {
            GameObject eff1 = Instantiate(Effskill2Katana, transform.position + new Vector3(1f*i, 4f, 0),
                Effskill2Katana.transform.rotation);
            Destroy(eff1, 1f);
            GameObject eff2 = Instantiate(Effskill2Katana, transform.position + new Vector3(-1f*i, 4f, 0),
                Effskill2Katana.transform.rotation);
            Destroy(eff2, 1f);
            yield return new WaitForSeconds(0.2f);
        }
    }
    /// <summary>
    /// Facing is read once at the start, so all five strikes go the same way even if the player
    /// turns; each lands 1 to 5 units from the player's position at that moment and lives 0.4 s.
    /// </summary>
    IEnumerator aaPike()
    {
        if (isright)
        {
            for (int i = 1; i < 6; i++)
            {
                GameObject eff1 = Instantiate(Effskill2Pike, transform.position + new Vector3(1f*i, 0, 0),
                    Quaternion.identity);
                eff1.GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
                Destroy(eff1, 0.4f);
                yield return new WaitForSeconds(0.2f);
            }
        }
        else
        {
            for (int i = 1; i < 6; i++)
            {
                GameObject eff2 = Instantiate(Effskill2Pike, transform.position + new Vector3(-1f*i, 0, 0),
                    Quaternion.identity);
                eff2.GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
                Destroy(eff2, 0.4f);
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    IEnumerator aaSkill2Zed()
    {
        
        // A second cast within 20 s starts another timer; whichever ends first hides the clone.
        yield return new WaitForSeconds(20f);
        PlayerPhanThan.SetActive(false);
    }

    /// <summary>
    /// Cancels other pending calls of itself, so repeated presses within the 0.5 s delay advance
    /// the step once. Example: pressing left twice at step 0 queues two calls; the first raises the
    /// step to 1 and cancels the second.
    /// </summary>
    void nextTutorialStep()
    {
        GameManager.GetInstance().number_tutorial += 1;
        CancelInvoke("nextTutorialStep");
    }

    /// <summary>
    /// Uses one small potion only when below the ceiling and one is owned, adding 4000 and
    /// clamping. Example with a 10000 ceiling: from 8000 it clamps to 10000 and resets the bar;
    /// from 5000 it reaches 9000 and the bar moves by 0.4.
    /// </summary>
    public void OnclickHelpHealth()
    {
        if (HealthMaxPlayer < healthLocal && GameManager.GetInstance().numberHealth>0)
        {
            GameManager.GetInstance().numberHealth--;
            GameObject eff = Instantiate(EffOfBuffHealth, transform.position + new Vector3(0, 0.4f, 0),
                EffOfBuffHealth.transform.rotation);
            Destroy(eff, 1.5f);
            HealthMaxPlayer = HealthMaxPlayer + 4000f;
            if (HealthMaxPlayer > healthLocal)
            {
                HealthMaxPlayer = healthLocal;
                bloodPlayer.ClipRect = new Rect(0f, 0f, 1f, 1f);
            }
            else
            {
                bloodPlayer.ClipRect =
                    new Rect(bloodPlayer.ClipRect.x + 4000f / healthLocal, 0f,
                        1f, 1f);
            }
            StartCoroutine(HoiMau());
        }
    }
    /// <summary>
    /// Same as OnclickHelpHealth with numberBigHealth and 20000 health per use.
    /// </summary>
    public void OnclickHelpHealth1()
    {
        if (HealthMaxPlayer < healthLocal && GameManager.GetInstance().numberBigHealth > 0)
        {
            GameManager.GetInstance().numberBigHealth--;
            GameObject eff = Instantiate(EffOfBuffHealth, transform.position + new Vector3(0, 0.4f, 0),
                EffOfBuffHealth.transform.rotation);
            Destroy(eff, 1.5f);
            HealthMaxPlayer = HealthMaxPlayer + 20000f;
            if (HealthMaxPlayer > healthLocal)
            {
                HealthMaxPlayer = healthLocal;
                bloodPlayer.ClipRect = new Rect(0f, 0f, 1f, 1f);
            }
            else
            {
                bloodPlayer.ClipRect =
                    new Rect(bloodPlayer.ClipRect.x + 20000f / healthLocal, 0f,
                        1f, 1f);
            }
            StartCoroutine(HoiMau());
        }
    }
    /// <summary>
    /// Locks and dims both potion buttons for 0.2 s after either is used, so a quick double tap
    /// spends one item.
    /// </summary>
    IEnumerator  HoiMau()
    {
        BoxHealth.GetComponent<Collider>().enabled = false;
        BoxHealth.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.3f);
        BoxBigHealth.GetComponent<Collider>().enabled = false;
        BoxBigHealth.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.3f);
        yield return new WaitForSeconds(0.2f);
        BoxBigHealth.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        BoxBigHealth.GetComponent<Collider>().enabled = true;
        BoxHealth.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        BoxHealth.GetComponent<Collider>().enabled = true;
    }
    /// <summary>
    /// Swing sound by weapon index; weapon 6 plays nothing here because ActiveSkill plays its
    /// sound, and an index outside 0 to 9 plays nothing.
    /// </summary>
    private void ChangeSoundVuKhi()
    {
        switch (GameManager.GetInstance().indexVukhi)
        {
            case 0:
                AudioController.Instance.SoundPlayerDam();
                break;
            case 1:
                AudioController.Instance.SoundPlayerPlayerGay();
                break;
            case 2:
                AudioController.Instance.SoundPlayerPlayerClaw();
                break;
            case 3:
                AudioController.Instance.SoundPlayerPlayerKatana();
                break;
            case 4:
                AudioController.Instance.SoundPlayerPlayerKatana();
                break;
            case 5:
                AudioController.Instance.SoundPlayerPlayerKatana();
                break;
            case 6:
                
                break;
            case 7:
                AudioController.Instance.SoundPlayerPlayerKatana();
                break;
            case 8:
                AudioController.Instance.SoundPlayerAxe();
                break;
            case 9:
                AudioController.Instance.SoundPlayerPlayerClaw();
                break;
        }
    }

    /// <summary>
    /// Regen loop: each second it adds the per-second Tinker heal until the ceiling, moving the bar
    /// by the same fraction. It reschedules itself even at full health; the CancelInvoke in
    /// Hit_Enemy on death is what stops it.
    /// </summary>
    private void TinkerBuff()
    {
        if (HealthMaxPlayer<healthLocal)
        {
            HealthMaxPlayer +=HealthTinkerBellperSecond;
            if (HealthMaxPlayer>healthLocal)
            {
                HealthMaxPlayer = healthLocal;
                bloodPlayer.ClipRect = new Rect(0f, 0f, 1f, 1f);
            }
            else
            {    
                bloodPlayer.ClipRect = new Rect(bloodPlayer.ClipRect.x + HealthTinkerBellperSecond/healthLocal , 0f, 1f, 1f);           
            }
        }
        Invoke("TinkerBuff",1f);
    }

    /// <summary>
    /// Sets the shared GameManager.hesotangdame to 2 for 10 s and back to 1; this class only writes
    /// it, while the icon shows for the same time.
    /// </summary>
    IEnumerator tangdamage()
    {
        istangdame = true;
        GameManager.GetInstance().hesotangdame = 2;
        bieutuongAttack.SetActive(true);
        yield return new WaitForSeconds(10f);
        bieutuongAttack.SetActive(false);
        GameManager.GetInstance().hesotangdame = 1;
        istangdame = false;
    }

    /// <summary>
    /// Lowers hesotangthu to 6 for 10 s so Hit_Enemy passes 60% of each hit, then restores 10.
    /// </summary>
    IEnumerator tangthu()
    {
        istangthu = true;
        hesotangthu = 6;
        bieutuongThu.SetActive(true);
        yield return new WaitForSeconds(10f);
        bieutuongThu.SetActive(false);
        hesotangthu = 10;
        istangthu = false;
    }
}
