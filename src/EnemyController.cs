/*
 * Runs one enemy or boss. When enabled it takes its health and damage from per-type and per-stage
 * tables, then chases a tagged player along the x axis, plays Spine animations, and deals or takes
 * damage. Update picks a target within 25 units and hands off by typeOfEnemy: types 0–18 share one
 * set of logic, and the boss kinds go to AllBoss12, AllBoss3, AllBoss4 or AllBoss56. An attack
 * happens in two steps. Update only starts the attack animation and sets flags. The Spine Event
 * handler ActiveSkill then applies the hit or spawns the projectile, and AnimationComplete clears
 * the flags so the next move or attack can begin. Hit_Player takes incoming damage, runs the death
 * sequence once, raises EnemyKilled and rolls for drops.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// The methods fetch SkeletonAnimation, Rigidbody2D and Collider2D with GetComponent, so the object
/// needs all three. Types below 19 also need SkeletonRagdoll2D and ExplosionRagdoll2D for their
/// death paths.
/// </summary>
public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Hit_Player raises this with empty args. It fires at most once per life, because it sits
    /// inside the branch guarded by !isdeath.
    /// </summary>
    public event System.EventHandler EnemyKilled;
    /// <summary>
    /// Init and FindPlayer both refresh this from the "Player" tag, and FindPlayer picks _target
    /// from it.
    /// </summary>
    GameObject[] player;
    /// <summary>
    /// FindPlayer sets this to a player within 25 units on x. Once set, it is not cleared anywhere
    /// in the class.
    /// </summary>
    GameObject _target;
    [SerializeField]
    float speed = 1.5f;
    /// <summary>
    /// Only the horizontal gap is measured, as an absolute value, so height differences never keep
    /// an enemy out of attack range.
    /// </summary>
    float distance;
    /// <summary>
    /// Set when the enemy is in range and cleared when the gap grows past the leave distance. While
    /// it is set, the walk step in Update and the boss routines is skipped.
    /// </summary>
    bool isattack = false;
    /// <summary>
    /// AnimationComplete raises this on every completion other than the row's [2] clip. AllBoss12
    /// uses its parity to switch type 20 between two attacks.
    /// </summary>
    int attackofBoss3 = 0;
    /// <summary>
    /// Indexes every per-type table and the AnimationName rows. Those rows run from 0 to 24.
    /// </summary>
    public int typeOfEnemy;
    /// <summary>
    /// The gap below which an attack starts. Init sets it per type. Types 21 and 24 are not
    /// assigned in Init, so they keep the value the field already holds.
    /// </summary>
    float distanceAttack = 0;
    /// <summary>
    /// The gap above which isattack clears for types below 15. Init gives it the same value as
    /// distanceAttack, so the enemy enters and leaves attack state at one distance.
    /// </summary>
    float distanceAttackNone = 0;
    /// <summary>
    /// Damage per hit against the player, recomputed in OnEnable from the base value and the stage.
    /// </summary>
    public int damageEnemy;
    /// <summary>
    /// Despite the name, this is the remaining health. OnEnable fills it, Hit_Player subtracts from
    /// it, and the enemy dies at zero or below.
    /// </summary>
    public float HealthMaxEnemy;//Lượng máu
    /// <summary>
    /// Base damage per typeOfEnemy before stage scaling. It is an integer, so the division in
    /// OnEnable truncates.
    /// </summary>
    int[] damageEnemyNormal = { 25, 25, 35, 35, 35, 40, 45, 45, 60, 70, 70, 80, 90, 90, 90, 0, 0, 0, 50, 180, 225, 1000, 300 ,750,750
    };
    /// <summary>
    /// Base health per typeOfEnemy, multiplied by the stage factor in OnEnable.
    /// </summary>
    float[] healthMonster = { 500, 500, 550, 600, 600, 650, 800, 800, 900, 900, 1000, 1200, 1200, 1300, 1400, 400, 400, 450, 550, 3600, 3500, 4000, 15000, 15000, 30000 };
    /// <summary>
    /// Stage multiplier read at index stage − 1. It has 61 entries, so the stage must be between 1
    /// and 61.
    /// </summary>
    float[] Heso = { 1,2,2.2f, 2.5f, 2.5f, 3, 3, 4, 5, 5, 5.5f, 6.5f, 7.5f, 8.5f, 9.5f, 10f, 11.5f, 12, 13, 14, 12, 13, 14,15,20,23,25,
        30,36,42,45,50,56,62,70,75,80,85,90,100,120,130,140,150,170,190,210,220,240,250,300,330,380,400,450,480,510,540,570,600,45,

    };

    /// <summary>
    /// InstanceGold and InstanceGoldBoss spawn Item[0]. The random roll in Hit_Player spawns
    /// Item[1] and Item[2].
    /// </summary>
    public GameObject[] Item;
    /// <summary>
    /// Projectile that ActiveSkill spawns on an "attack" event for types 15, 16, 17 and 21, pushed
    /// toward the target's side.
    /// </summary>
    public GameObject Bow;
    /// <summary>
    /// Thrown by boss type 21 on its attack3 event. Each copy is also added to GameManager.AllBoom.
    /// </summary>
    public GameObject Bom;
    /// <summary>
    /// Line renderer prefab for boss 21's aiming line. Its live copy is held in lazeBoss3.
    /// </summary>
    public GameObject Laze;
    /// <summary>
    /// Line renderer prefab for boss 21's firing beam. Its live copy is held in childLazeBoss3.
    /// </summary>
    public GameObject childLaze;
    public GameObject EffHitOfBoss4;
    public GameObject EffSkillUltoBoss4;
    /// <summary>
    /// Created on the "attack 1" event and destroyed one second after "attack 2". The raycast in
    /// AllBoss3 moves its end point to where the beam hits.
    /// </summary>
    GameObject lazeBoss3;
    GameObject childLazeBoss3;

    /// <summary>
    /// Cleared when a hit or boss step starts a clip that must finish, and set again by
    /// AnimationComplete. Movement and new attacks wait for it.
    /// </summary>
    bool isComplete = true;
    /// <summary>
    /// Player position captured when the aim line is drawn. The beam raycast aims at this stored
    /// point, not at the moving player.
    /// </summary>
    Vector3 posPlayer;

    /// <summary>
    /// The single hit effect shown where the beam touches the player. It is moved every frame while
    /// the beam is live.
    /// </summary>
    GameObject bcLaze;
    /// <summary>
    /// True for one second after the "attack 2" event. The raycast damages only while it is set.
    /// </summary>
    bool isLaze;
    /// <summary>
    /// Ensures that only one beam-hit effect is created per firing. deleteRayCast clears it.
    /// </summary>
    bool isEff;
    /// <summary>
    /// One row per typeOfEnemy. For types below 15, the columns are used as walk, flinch, fall,
    /// first attack, second attack and stand-up. For types 15–18, [3] is the attack and [4] is the
    /// stand-up. For types 19 and above, [2] is the death clip and the other columns vary by boss
    /// routine.
    /// </summary>
    readonly string[][] AnimationName = {
        new string[]{"Cr_Walk","Cr_hit","CR_nga","Cr_attack","Cr_attack_2","CR_dung len"},
        new string[]{"Cr_Walk","Cr_hit","CR_nga","Cr_attack","Cr_attack_2","CR_dung len"},
        new string[]{"Cr_Walk","Cr_hit","CR_nga","Cr_attack","Cr_attack_2","CR_dung len"},


        new string[]{"Chay_Walk","Chay_hit","Chay_nga","Chay_attack","Chay_attack2","Chay_dung len"},
        new string[]{"Chay_Walk","Chay_hit","Chay_nga","Chay_attack","Chay_attack2","Chay_dung len"},
        new string[]{"Chay_Walk","Chay_hit","Chay_nga","Chay_attack","Chay_attack2","Chay_dung len"},

        new string[]{"Cr_Walk","Cr_hit","Cr_nga","Cr_attack_1","Cr_attack_2","Cr_dung len"},
        new string[]{"Cr_Walk","Cr_hit","Cr_nga","Cr_attack_1","Cr_attack_2","Cr_dung len"},
        new string[]{"Cr_Walk","Cr_hit","Cr_nga","Cr_attack_1","Cr_attack_2","Cr_dung len"},

        new string[]{"Cr_walk","CR_hit","Cr_nga","Cr_attack_1","Cr_attack_2","Cr_dung day"},
        new string[]{"Cr_walk","CR_hit","Cr_nga","Cr_attack_1","Cr_attack_2","Cr_dung day"},
        new string[]{"Cr_walk","CR_hit","Cr_nga","Cr_attack_1","Cr_attack_2","Cr_dung day"},

        new string[]{"Cr_Walk","Cr_hit","CR_nga","Cr_attack","Cr_attack2","CR_dung len"},
        new string[]{"Cr_Walk","Cr_hit","CR_nga","Cr_attack","Cr_attack2","CR_dung len"},
        new string[]{"Cr_Walk","Cr_hit","CR_nga","Cr_attack","Cr_attack2","CR_dung len"},

        new string[]{"Cr_Walk","Cr_hit","CR_nga","Cr_attack","CR_dung len"},
        new string[]{"Cr_Walk","Cr_hit","CR_nga","Cr_attack","CR_dung len"},
        new string[]{"Cr_Walk","Cr_hit","CR_nga","Cr_attack","CR_dung len"},

        new string[]{"Cr_walk","CR_hit","Cr_nga","Cr_attack_3","Cr_dung day"},
        new string[]{"di","attack","die"},
        new string[]{"run","attack","die","attack2"},
        new string[]{"dung im2","attack","die","attack2","attack3"},
        new string[]{"dung im","attack1","die","attack2","attack3","ulti","met","up"},
        new string[]{"run","attack","die","dung im","attack 2"},
        new string[]{"run","attack 1","die","dung im","attack 2"},


    };
    /// <summary>
    /// Boss 22 takes damage only while this is set. It is set during its [6] phase and cleared by
    /// len.
    /// </summary>
    bool isMet;
    /// <summary>
    /// Set by a knocking hit. changeAnimation clears it 0.3 s later.
    /// </summary>
    bool ishurt = false;
    bool isdeath = false;
    /// <summary>
    /// True while a knocked enemy is falling. OnCollisionEnter2D ends the fall on the second touch
    /// of a Platform.
    /// </summary>
    bool isNga = false;
    /// <summary>
    /// Set by a non-knocking hit so the enemy stands still during the flinch. AnimationComplete
    /// clears it.
    /// </summary>
    bool isNotSkill;
    /// <summary>
    /// Stops boss 22 from walking while its [5] attack and the steps after it run.
    /// </summary>
    bool isSkill;
    /// <summary>
    /// Counts Platform touches during a fall. The first touch bounces the enemy and the second ends
    /// the fall.
    /// </summary>
    int countNga;
    /// <summary>
    /// The "chuyen" Spine event raises this to 1, which lets the second combo clip play.
    /// AnimationComplete resets it to 0.
    /// </summary>
    int countAttack;

    /// <summary>
    /// Keeps an attack going even after the target leaves range, until AnimationComplete clears it.
    /// </summary>
    bool isAttacking;
    /// <summary>
    /// Marks that the first combo clip has been started, so it is not started twice in one attack.
    /// </summary>
    bool chuyen;
    //Boss4
    int AttackOfBoss4 = 0;
    /// <summary>
    /// Parity alternates type 23 between clips [1] and [4]. AnimationComplete raises it when one of
    /// its attacks finishes.
    /// </summary>
    int attackofBoss5 = 0;
    int attackofBoss6 = 0;
    /// <summary>
    /// Counts boss 22's "attack2" events so that each spawned effect gets a different push
    /// direction.
    /// </summary>
    int HitOfBoss4 = 0;

    [SerializeField]
    float localHealthEnemy;
    public tk2dClippedSprite ClipHealthEnemy;

    public GameObject effHitlaze;
    /// <summary>
    /// Cached in Start. changeColor fades this skeleton's alpha.
    /// </summary>
    SkeletonAnimation skeletonAnimationHead;
    /// <summary>
    /// Hit effect used when the target is on the left. blood1 is used when the target is on the
    /// right.
    /// </summary>
    public GameObject blood;
    public GameObject blood1;
    /// <summary>
    /// Seconds since the last finished attack of types 23 and 24. AllBoss56 uses it as the cooldown
    /// between attacks.
    /// </summary>
    float currentTime;
    /// <summary>
    /// Percent threshold for the coin roll in Hit_Player. It is 50 when GameManager.Dog is above
    /// zero, otherwise 30.
    /// </summary>
    int dropcoin;
    int hesoHard;
    /// <summary>
    /// Runs on every enable, so the stats are recalculated and health is refilled each time the
    /// object is reused. Hard mode doubles health through x.
    /// </summary>
    void OnEnable()
    {
        int x ;
        if(!GameManager.GetInstance().isHard)
        {
            hesoHard=1;
           x = 1;
        }
        else
        {
            hesoHard=1;
           x = 2;
        }
        Init();
        isdeath = false;

        // Example: type 0 at stage 3 in normal mode gives 500 × Heso[2] (2.2) × 1 = 1100. In hard
        // mode it gives 2200.
        HealthMaxEnemy = healthMonster[typeOfEnemy] * Heso[GameManager.GetInstance().stage - 1] *x;
      
        // The base damage is divided before it is multiplied, so it truncates first. For example,
        // type 0 at stage 10 gives 25 / 4 = 6, then 6 × 10 = 60. Stages 41–50 divide by 3 and
        // 51–60 divide by 2. Stage 61 and above falls back to dividing by 4.
        if(GameManager.GetInstance().stage<41)
            damageEnemy = damageEnemyNormal[typeOfEnemy] / 4 * GameManager.GetInstance().stage*hesoHard;
        else if(GameManager.GetInstance().stage>=41 && GameManager.GetInstance().stage<51)
        {
            damageEnemy = damageEnemyNormal[typeOfEnemy] / 3 * GameManager.GetInstance().stage*hesoHard;
        } else if (GameManager.GetInstance().stage >= 51 && GameManager.GetInstance().stage < 61)
        {
            damageEnemy = damageEnemyNormal[typeOfEnemy] / 2 * GameManager.GetInstance().stage*hesoHard;
        }
        else
            damageEnemy = damageEnemyNormal[typeOfEnemy] / 4 * GameManager.GetInstance().stage*hesoHard;
        // Keeps the full value so the health bar can scale each hit against it.
        localHealthEnemy = HealthMaxEnemy;
       
    }

    /// <summary>
    /// Detaches the completion handler that Start attached.
    /// </summary>
    void OnDisable()
    {
        GetComponent<SkeletonAnimation>().state.Complete -= AnimationComplete;
    }
    /// <summary>
    /// Sets the coin chance, the attack distances and some speeds by type range. Types 6–8 move
    /// faster, at 2.1, and types 23 and 24 move slower.
    /// </summary>
    void Init()
    {
        player = GameObject.FindGameObjectsWithTag("Player");
        if (GameManager.GetInstance().Dog > 0)
            dropcoin = 50;
        else
            dropcoin = 30;
        // Ranges run from closest to farthest. Types 15–18 get 3.7, which matches the fixed 3.7
        // the ranged branch of Update uses.
        if (typeOfEnemy < 3)
        {
            distanceAttack = 1.1f;
            distanceAttackNone = 1.1f;
        }
        else if (typeOfEnemy >= 3 && typeOfEnemy < 6)
        {
            distanceAttack = 1.4f;
            distanceAttackNone = 1.4f;
        }
        else if (typeOfEnemy >= 6 && typeOfEnemy < 9)
        {
            distanceAttack = 1.6f;
            distanceAttackNone = 1.6f;
            speed = 2.1f;
        }
        else if (typeOfEnemy >= 9 && typeOfEnemy < 12)
        {
            distanceAttack = 1.7f;
            distanceAttackNone = 1.7f;
        }
        else if (typeOfEnemy >= 12 && typeOfEnemy < 15)
        {
            distanceAttack = 2.1f;
            distanceAttackNone = 2.1f;
        }
        else if (typeOfEnemy >= 15 && typeOfEnemy <= 18)
        {
            distanceAttack = 3.7f;
            distanceAttackNone = 3.7f;
        }
        else if (typeOfEnemy == 19)
            distanceAttack = 1.5f;
        else if (typeOfEnemy == 20)
            distanceAttack = 2.3f;
        else if (typeOfEnemy == 22)
            distanceAttack = 0.8f;
        else if (typeOfEnemy == 23)
        {
            distanceAttack = 3;
            speed = 1.3f;
        }
        else if (typeOfEnemy == 24)
        {
            speed = 1.1f;
        }


    }
    /// <summary>
    /// Attaches the Spine handlers. AnimationComplete resets the attack flags and ActiveSkill
    /// applies the hits, so attacks never land without these subscriptions.
    /// </summary>
    void Start()
    {
        skeletonAnimationHead = GetComponent<SkeletonAnimation>();
        skeletonAnimationHead.state.Complete += AnimationComplete;
        skeletonAnimationHead.state.Event += ActiveSkill;
    }
    void Update()
    {
        // Reset to 0 only when type 23 or 24 finishes an attack clip. For the other types it just
        // keeps growing.
        currentTime += Time.deltaTime;
        // Ends the level by killing every live enemy through the normal hit path with knock true
        // and wayDeath 2. Types below 19 therefore take the explosion ragdoll branch.
        if (GameManager.GetInstance().isWin && !isdeath)
        {
            Hit_Player(10000000, true, 2);
        }
        // Runs every frame after death, not once. Bosses keep their death clip set, and the
        // removal from AllEnemy repeats.
        if (isdeath)
        {
            if (typeOfEnemy >= 19)
            {
                GetComponent<SkeletonAnimation>().AnimationName = AnimationName[typeOfEnemy][2];
            }
            GameManager.GetInstance().AllEnemy.Remove(gameObject);
        }
         // _target stays null while no player is within 25 units, and the enemy then waits where
         // it is, as the movement branches below read _target.transform.
         if (_target == null) FindPlayer();
         else distance = Mathf.Abs(transform.position.x - _target.transform.position.x);
         if (_target == null) return;

        // Types 0–14 walk toward the target, then run a two-clip combo driven by chuyen and
        // countAttack.
        if (typeOfEnemy < 15)
        {
            if (!isdeath)
            {
                // The enemy walks only when it is fully idle. Any attack, flinch, fall or
                // unfinished clip holds it in place.
                if (!isattack && !ishurt && !isNotSkill && isComplete && !isAttacking)
                {
                    if (transform.position.x < _target.transform.position.x)
                    {
                        transform.Translate(Vector2.right * speed * Time.deltaTime);
                        GetComponent<SkeletonAnimation>().skeleton.FlipX = false;

                        // The clip is set only when the current one differs, so the looping walk
                        // isn't restarted every frame.
                        if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][0])
                        {
                            GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][0], true);
                        }
                    }
                    else
                    {
                        transform.Translate(-Vector2.right * speed * Time.deltaTime);
                        GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
                        if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][0])
                        {
                            GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][0], true);
                        }
                    }
                }

                // Facing is updated on each frame in range, so the enemy turns to the target even
                // during the attack.
                if (distance < distanceAttack && _target != null && !ishurt && !isNotSkill && isComplete)
                {
                    isattack = true;
                    isAttacking = true;
                    if (transform.position.x < _target.transform.position.x)
                    {
                        GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
                    }
                    else
                    {
                        GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
                    }


                    // Example: on entering range, countAttack is 0 and chuyen is false, so [3]
                    // plays and chuyen becomes true. When that clip fires "chuyen", countAttack
                    // becomes 1 and the next frame plays [4]. AnimationComplete then resets both
                    // values.
                    if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][3] && countAttack == 0 && !chuyen)
                    {
                        GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][3], false);
                        chuyen = true;
                    }
                    else if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][4] && countAttack == 1 && chuyen)
                    {
                        GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][4], false);
                    }
                }
                // Because this test doesn't depend on isAttacking, isattack can clear mid-clip.
                // Walking still waits for isAttacking and isComplete.
                if (distance > distanceAttackNone && _target != null)
                {
                    isattack = false;
                }
            }
        }
        else if (typeOfEnemy >= 15 && typeOfEnemy <= 18)
        {
            // Types 15–18 attack from a fixed 3.7 units and have no combo. The attack event itself
            // is handled in ActiveSkill.
            if (!isdeath)
            {
                // Unlike types below 15, isAttacking is not checked here, so only isattack and
                // isComplete hold these enemies in place.
                if (!isattack && !ishurt && !isNotSkill && isComplete)
                {
                    if (transform.position.x < _target.transform.position.x)
                    {
                        transform.Translate(Vector2.right * speed * Time.deltaTime);
                        GetComponent<SkeletonAnimation>().skeleton.FlipX = false;

                        if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][0])
                        {
                            GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][0], true);
                        }
                    }
                    else
                    {
                        transform.Translate(-Vector2.right * speed * Time.deltaTime);
                        GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
                        if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][0])
                        {
                            GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][0], true);
                        }
                    }
                }

                if (distance < 3.7f && _target != null && !ishurt && !isNotSkill && isComplete)
                {
                    isattack = true;
                    if (transform.position.x < _target.transform.position.x)
                    {
                        GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
                    }
                    else
                    {
                        GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
                    }

                    if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][3])
                    {
                        GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][3], false);
                    }
                }
                if (distance > 3.7f && _target != null)
                {
                    isattack = false;
                }
            }

        }
        else if (typeOfEnemy == 19 || typeOfEnemy == 20)
        {
            // Types 19 and 20 flip the skeleton the opposite way from the regular enemies.
            AllBoss12();
        }
        else if (typeOfEnemy == 21)
        {
            AllBoss3();
        }
        else if (typeOfEnemy == 22)
        {
            AllBoss4();
        }
        else
        {
            // Handles types 23 and 24, the only ones left once 22 is handled above.
            AllBoss56();
        }
    }
    /// <summary>
    /// Walks toward the target unless attacking or dead. Type 19 attacks within 1.5 units with clip
    /// [1]. Type 20 attacks within 2.3 units and alternates [1] and [3].
    /// </summary>
    void AllBoss12()
    {
        if (!isattack && !isdeath && !isAttacking)
        {
            if (transform.position.x < _target.transform.position.x)
            {
                transform.Translate(Vector2.right * speed * Time.deltaTime);
                // FlipX true faces right for these skeletons, the reverse of the regular enemies.
                GetComponent<SkeletonAnimation>().skeleton.FlipX = true;

                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][0])
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][0], true);
                }
            }
            else
            {
                transform.Translate(-Vector2.right * speed * Time.deltaTime);
                GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][0])
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][0], true);
                }
            }
        }
        if (typeOfEnemy == 19)
        {
            if (distance < 1.5f && _target != null && !isdeath)
            {
                isattack = true;
                isAttacking = true;
                if (transform.position.x < _target.transform.position.x)
                {
                    GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
                }
                else
                {
                    GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
                }

                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][1])
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][1], false);
                }

            }
            if (distance > 1.5f && _target != null && !isdeath)
            {
                isattack = false;
            }
        }
        if (typeOfEnemy == 20)
        {
            if (distance < 2.3f && _target != null && !isdeath)
            {
                isattack = true;
                isAttacking = true;
                if (transform.position.x < _target.transform.position.x)
                {
                    GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
                }
                else
                {
                    GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
                }
                // attackofBoss3 changes on each completion, so consecutive attacks alternate. For
                // example, 0 gives [1], then 1 gives [3].
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][1] && attackofBoss3 % 2 == 0)
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][1], false);
                }
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][3] && attackofBoss3 % 2 == 1)
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][3], false);
                }

            }
            if (distance > 2.3f && _target != null && !isdeath)
            {
                isattack = false;
            }
        }
    }
    /// <summary>
    /// Boss 21 never moves. It picks a clip by how far away the target is, and the laser damage
    /// runs here every frame while the beam is live.
    /// </summary>
    void AllBoss3()
    {
        // Casts from the "attack1" child toward the stored aim point for up to 100 units. The mask
        // ~(1 << Enemy layer) ignores enemy colliders so the beam can reach the player.
        RaycastHit2D ray = Physics2D.Raycast((Vector2)transform.Find("attack1").transform.position, (Vector2)posPlayer - (Vector2)transform.Find("attack1").transform.position, 100, ~(1 << LayerMask.NameToLayer("Enemy")));
        if (ray.collider != null && isLaze)
        {
            if (ray.collider.tag == "Player")
            {
                // Only the first contact in a firing creates the effect. Later frames reuse bcLaze
                // until deleteRayCast clears isEff.
                if (!isEff)
                {
                    isEff = true;


                    bcLaze = Instantiate(effHitlaze, ray.point, effHitlaze.transform.rotation);

                }

                bcLaze.transform.position = ray.point;

                // Called every frame of contact, so the effect goes away at most 1.2 s after it is
                // created.
                Destroy(bcLaze, 1.2f);
                // While isLaze is set, the beam burns the player by 3500 a second of contact (70
                // for each 0.02 s), whatever the frame rate.
                _target.GetComponent<PlayerController>().Hit_Enemy((int)(3500 * Time.deltaTime));

                // Ends both line renderers where the ray hits, so the beam stops at the player.
                if (lazeBoss3 != null)
                {
                    lazeBoss3.GetComponent<LineRenderer>().SetPosition(1, ray.point);
                    childLazeBoss3.GetComponent<LineRenderer>().SetPosition(1, ray.point);

                }
            }
        }
        // Only the facing and the idle clip [0] change here. There is no Translate.
        if (!isattack && !isdeath)
        {
            if (transform.position.x < _target.transform.position.x)
            {
                GetComponent<SkeletonAnimation>().skeleton.FlipX = true;

                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][0])
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][0], true);
                }
            }
            else
            {
                GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][0])
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][0], true);
                }
            }
        }

        // Between 13 and 22 units it plays clip [1], whose "attack 1" and "attack 2" events draw
        // and fire the laser. isAttacking stops the nearer bands from starting until it completes.
        if (distance < 22 && distance > 13 && _target != null && !isdeath)
        {
            isattack = true;
            isAttacking = true;
            if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][1])
            {
                GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][1], true);
            }
        }
        // Between 2.5 and 13 units it destroys any aim line and loops clip [4], whose attack3
        // event throws a bomb. At exactly 13 or 2.5 no band applies.
        if (distance < 13 && distance > 2.5f && _target != null && !isdeath && !isAttacking)
        {
            Destroy(lazeBoss3);
            isattack = true;
            if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][4])
            {
                GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][4], true);
            }
        }

        // Under 2.5 units it loops clip [3]. That clip's event knocks the player back.
        if (distance < 2.5f && _target != null && !isdeath)
        {
            isattack = true;

            if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][3])
            {
                GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][3], true);
            }
        }
    }
    /// <summary>
    /// Boss 22 walks at a fixed 1.5 and never flips. Within 0.3 units it steps through
    /// AttackOfBoss4: 0 gives [1], 1 gives [3], 4 gives [4] and 5 gives the [5] skill. It then
    /// sinks into the [6] phase and rises through [7].
    /// </summary>
    void AllBoss4()
    {
        if (!isattack && !isdeath && !isSkill && !isAttacking)
        {
            if (transform.position.x < _target.transform.position.x)
            {
                transform.Translate(Vector2.right * 1.5f * Time.deltaTime);
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][0])
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][0], true);
                }
            }
            else
            {
                transform.Translate(-Vector2.right * 1.5f * Time.deltaTime);

                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][0])
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][0], true);
                }
            }
        }


        // The target must be almost on top of the boss, within 0.3 units. isMet stops new attacks
        // during the [6] phase.
        if (distance < 0.3f && _target != null && isComplete && !isdeath && !isMet)
        {
            isattack = true;
            isAttacking = true;
            // ActiveSkill raises AttackOfBoss4 once per attack event. So 2 and 3 match no branch,
            // and the counter must reach 4 during clip [3] before clip [4] can start. For example,
            // three "attack2" events take it from 1 to 4.
            if (AttackOfBoss4 == 0 && isComplete && GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][1])
            {
                GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][1], false);
            }
            if (AttackOfBoss4 == 1 && isComplete && GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][3])
            {
                GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][3], false);
            }
            if (AttackOfBoss4 == 4 && isComplete && GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][4])
            {
                GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][4], false);
            }
            // Starting the skill clears isComplete right away, so this block runs once. The "down"
            // event inside clip [5] later raises the counter to 6.
            if (AttackOfBoss4 == 5 && isComplete)
            {
                isSkill = true;
                isComplete = false;
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][5])
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][5], false);
                }
            }
        }
        // After clip [5] finishes, the boss loops [6] and becomes vulnerable. The jump to 7 makes
        // AnimationComplete schedule len.
        if (AttackOfBoss4 == 6 && isComplete)
        {
            isMet = true;
            GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][6], true);
            AttackOfBoss4++;
        }
        // Once len has raised the counter past 6 and cleared isMet, clip [7] plays once. Its "up"
        // event sets the counter to −1.
        if (AttackOfBoss4 > 6 && !isMet && GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][7])
        {
            GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][7], false);
        }
        // While the counter is −1, the walk clip shows until normal resets the counter to 0.
        if (AttackOfBoss4 < 0 && GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][0])
        {
            GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][0], true);
        }
        // isattack clears only after the current clip finishes, so a partly played attack is not
        // cut short.
        if (distance > 0.3f && _target != null && !isdeath && isComplete)
        {
            isattack = false;
        }
    }

    /// <summary>
    /// Types 23 and 24 walk toward the target. Within 3 units they attack once currentTime passes
    /// 2.5 s since the last attack finished. Until then they loop clip [3] in place.
    /// </summary>
    void AllBoss56()
    {
        if (!isattack && !isdeath && !isAttacking)
        {
            if (transform.position.x < _target.transform.position.x)
            {
                transform.Translate(Vector2.right * speed * Time.deltaTime);
                // Type 23's skeleton uses the regular facing. Type 24 uses the reversed facing.
                if (typeOfEnemy == 23)
                    GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
                else GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][0])
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][0], true);
                }
            }
            else
            {
                transform.Translate(-Vector2.right * speed * Time.deltaTime);
                if (typeOfEnemy == 23)
                    GetComponent<SkeletonAnimation>().skeleton.FlipX = true;
                else GetComponent<SkeletonAnimation>().skeleton.FlipX = false;
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][0])
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][0], true);
                }
            }
        }

        // Each boss type has its own parity counter, so its attacks alternate between [1] and [4].
        if (distance < 3 && _target != null && !isdeath && currentTime > 2.5f)
        {
            isattack = true;
            isAttacking = true;
            if (typeOfEnemy == 23)
            {
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][1] && attackofBoss5 % 2 == 0)
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][1], false);
                }

                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][4] && attackofBoss5 % 2 == 1)
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][4], false);
                }
            }
            else
            {
                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][1] && attackofBoss6 % 2 == 0)
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][1], false);
                }

                if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][4] && attackofBoss6 % 2 == 1)
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][4], false);
                }
            }
        }
        // This is the cooldown window. isAttacking is not set here, so the idle loop can give way
        // to an attack as soon as currentTime passes 2.5.
        if (distance < 3 && _target != null && !isdeath && currentTime < 2.5f)
        {
            isattack = true;
            if (GetComponent<SkeletonAnimation>().AnimationName != AnimationName[typeOfEnemy][3])
            {
                GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][3], true);
            }
        }
        if (distance > 3 && _target != null && !isdeath)
        {
            isattack = false;
        }
    }
    /// <summary>
    /// Invoked 5 s after a completion during boss 22's [6] phase. It ends the vulnerable phase,
    /// schedules normal 3 s later, and cancels any other len calls that the looping [6] clip
    /// scheduled.
    /// </summary>
    void len()
    {
        AttackOfBoss4++;
        isMet = false;
        isSkill = false;
        HitOfBoss4 = 0;
        Invoke("normal", 3);
        CancelInvoke("len");
    }
    /// <summary>
    /// Sets the step counter back to 0 so boss 22 can start its attack sequence again.
    /// </summary>
    void normal()
    {
        AttackOfBoss4 = 0;
        CancelInvoke("normal");
    }
    /// <summary>
    /// Only types up to 18 react to collisions. It handles the two Platform touches during a fall
    /// and a push back from "TheEnd".
    /// </summary>
    void OnCollisionEnter2D(Collision2D target)
    {
        if (typeOfEnemy <= 18)
        {
            // The first touch during a fall bounces the enemy up and away from the target. For
            // example, a target on the right gives (−0.6, 1.2) × 100..149.
            if ((target.gameObject.tag == "Platform" && isNga) && countNga == 0)
            {

                if (transform.position.x < _target.transform.position.x)
                {
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.6f, 1.2f) * Random.Range(100, 150));
                }
                else
                {
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(0.6f, 1.2f) * Random.Range(100, 150));
                }
                countNga++;
            }
            else if ((target.gameObject.tag == "Platform" && isNga) && countNga > 0)
            {
                // The second touch ends the fall and plays the stand-up clip. Its completion
                // resets the flags that allow movement again.
                isNga = false;

                // The stand-up is column [5] for types below 15 and column [4] for types 15–18,
                // matching their row lengths.
                if (typeOfEnemy < 15)
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][5], false);
                }
                else
                {
                    GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][4], false);
                }
            }
            else if (target.gameObject.tag == "TheEnd")
            {
                // Pushes the enemy with a force of 200 away from the "TheEnd" object's x position.
                if (transform.position.x < target.transform.position.x)
                {
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, 0) * 200);
                }
                else
                {
                    GetComponent<Rigidbody2D>().AddForce(new Vector2(1, 0) * 200);
                }
            }
        }
    }
    /// <summary>
    /// Scans all tagged players. The last one within 25 units in array order becomes _target.
    /// distance is left at the value for the last player checked.
    /// </summary>
    void FindPlayer()
    {
        player = GameObject.FindGameObjectsWithTag("Player");

        for (int i = 0; i < player.Length; i++)
        {
            distance = Mathf.Abs(transform.position.x - player[i].transform.position.x);
            if (distance < 25)
            {
                _target = player[i];
            }
        }
    }
    /// <summary>
    /// Runs when any clip on the skeleton finishes. The state's string form is compared with clip
    /// names to tell which one ended.
    /// </summary>
    void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        // Finishing a clip other than the row's [2] releases every lock on movement and attacks.
        // After a fall clip ([2] for types below 19), the locks stay in place until the stand-up
        // clip finishes.
        if (state.ToString() != AnimationName[typeOfEnemy][2])
        {
            ishurt = false;
            isAttacking = false;
            chuyen = false;
            isComplete = true;
            isNotSkill = false;
            countAttack = 0;
            attackofBoss3++;
            if (AttackOfBoss4 > 6)
            {
                // Scheduled on every completion while boss 22 is past step 6, including each loop
                // of clip [6]. len cancels the extra calls.
                Invoke("len", 5);
            }
        }
        // Finishing one of its attack clips restarts type 23's cooldown and moves it to the other
        // attack.
        if (typeOfEnemy == 23)
        {
            if (state.ToString() == "attack" || state.ToString() == "attack 2")
            {
                currentTime = 0;
                attackofBoss5++;
            }
        }
        if (typeOfEnemy == 24)
        {
            if (state.ToString() == "attack 1" || state.ToString() == "attack 2")
            {
                currentTime = 0;
                attackofBoss6++;
            }
        }
        // Boss death ends here, when the "die" clip finishes. Types below 19 are removed by
        // changeColor instead.
        if (state.ToString() == "die")
        {
            Destroy(gameObject);
        }


    }

    /// <summary>
    /// Applies the gameplay effect of Spine events. Each target is checked against the gap measured
    /// in the latest Update, so a player who moved away after the attack started takes no hit.
    /// </summary>
    void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "attack")
        {
            if (typeOfEnemy < 15)
            {
                if (distance < distanceAttack)
                {
                    _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                }
            }
            else if (typeOfEnemy >= 18 && typeOfEnemy < 21)
            {
                if (distance < distanceAttack)
                {
                    _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                }
            }
            else if (typeOfEnemy == 22)
            {
                if (state.ToString() == "attack1")
                {

                    if (distance < distanceAttack)
                    {
                        _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                    }
                    // Each event raises the step counter and clears isComplete, so AllBoss4 waits
                    // for the clip to finish before choosing the next step.
                    isComplete = false;
                    AttackOfBoss4++;
                }
                else if (state.ToString() == "attack2")
                {
                    // The effect spawns at a fixed offset of (1.6, 2.5). The first three events
                    // push it down-left, straight down and down-right with a force of 200.
                    GameObject effhit = Instantiate(EffHitOfBoss4, transform.position + new Vector3(1.6f, 2.5f, 0), Quaternion.identity);
                    HitOfBoss4++;
                    if (HitOfBoss4 == 1)
                    {
                        effhit.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1, -1) * 200);
                    }
                    if (HitOfBoss4 == 2)
                    {
                        effhit.GetComponent<Rigidbody2D>().AddForce(-Vector2.up * 200);
                    }
                    if (HitOfBoss4 == 3)
                    {
                        effhit.GetComponent<Rigidbody2D>().AddForce(new Vector2(1, -1) * 200);
                    }
                    isComplete = false;
                    AttackOfBoss4++;
                }
                else if (state.ToString() == "attack3")
                {
                    // This hit applies without a distance check, unlike the other boss 22 attacks.
                    _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                    isComplete = false;
                    AttackOfBoss4++;
                }
                else if (state.ToString() == "ulti")
                {
                    // The skill event spawns an effect but does not raise the step counter. The
                    // "down" event in the same clip does that.
                    Instantiate(EffSkillUltoBoss4, transform.position, Quaternion.identity);

                }
            }
            else if (typeOfEnemy == 23)
            {
                // Type 23 hits within 3 units and type 24 within 3.5. Their "attack 2" clips also
                // knock the player away.
                if (distance < 3)
                {
                    if (state.ToString() == "attack")
                    {
                        _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                    }
                    else if (state.ToString() == "attack 2")
                    {
                        _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                        if (_target.transform.position.x < transform.position.x)
                        {
                            // Sets the player's velocity to (±1.5, 1.2) × 3 = (±4.5, 3.6),
                            // pointing away from the boss. isBanraFalse clears isBanra a second
                            // later.
                            _target.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-1.5f, 1.2f) * 3;
                        }
                        else
                        {
                            _target.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(1.5f, 1.2f) * 3;
                        }
                        _target.GetComponent<PlayerController>().isBanra = true;
                        StartCoroutine(isBanraFalse());
                    }
                }
            }
            else if (typeOfEnemy == 24)
            {
                if (distance < 3.5f)
                {
                    if (state.ToString() == "attack 1")
                    {
                        _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                    }
                    else if (state.ToString() == "attack 2")
                    {
                        _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                        if (_target.transform.position.x < transform.position.x)
                        {
                            _target.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-1.5f, 1.2f) * 3;
                        }
                        else
                        {
                            _target.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(1.5f, 1.2f) * 3;
                        }
                        _target.GetComponent<PlayerController>().isBanra = true;
                        StartCoroutine(isBanraFalse());
                    }

                }

            }
            else
            {
                // Types 15, 16, 17 and 21 reach this branch. An arrow going left has its x scale
                // flipped to −1.
                GameObject arrow = Instantiate(Bow, transform.Find("attack").transform.position, Quaternion.identity);
                if (transform.position.x < _target.transform.position.x)
                {
                    arrow.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 400);
                }
                else
                {
                    arrow.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 400);
                    arrow.transform.localScale = new Vector3(-1, 1, 1);
                }
            }
        }
        else if (e.ToString() == "down")
        {
            // Sinks boss 22 by 2.5 units over 1 s with DOTween and moves its step counter to 6.
            transform.DOMoveY(transform.position.y - 2.5f, 1);
            AttackOfBoss4++;
        }
        else if (e.ToString() == "up")
        {
            if (!isdeath)
            {
                // Rising ends the sequence. A counter of −1 matches no attack branch, so the boss
                // waits until normal resets it.
                AttackOfBoss4 = -1;
                transform.DOMoveY(transform.position.y + 2.5f, 1);
            }
        }
        else if (e.ToString() == "attack 1")
        {
            if (state.ToString() == "attack")
            {
                AudioController.Instance.SoundLazeBoss3();
                lazeBoss3 = Instantiate(Laze, transform.position, Quaternion.identity);
                childLazeBoss3 = Instantiate(childLaze, transform.position, Quaternion.identity);
                // The aim line runs from the "attack1" child to 0.3 units above the first tagged
                // player, with z at −1. That same position is kept for the beam raycast.
                lazeBoss3.GetComponent<LineRenderer>().SetPosition(0, new Vector3((transform.Find("attack1").transform.position.x), transform.Find("attack1").transform.position.y, -1));
                lazeBoss3.GetComponent<LineRenderer>().SetPosition(1, new Vector3(GameObject.FindGameObjectWithTag("Player").transform.position.x, GameObject.FindGameObjectWithTag("Player").transform.position.y + 0.3f, -1));
                posPlayer = GameObject.FindGameObjectWithTag("Player").transform.position;

            }
            else if (state.ToString() == "attack2")
            {
                // The knock always goes left, at (−1.5, 0.8) × 5 = (−7.5, 4), whichever side the
                // player is on.
                if (distance < 2.5f)
                {
                    _target.gameObject.GetComponent<PlayerController>().Hit_Enemy(damageEnemy);
                    _target.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-1.5f, 0.8f) * 5;

                    _target.GetComponent<PlayerController>().isBanra = true;
                    StartCoroutine(isBanraFalse());
                }
            }
            else if (state.ToString() == "attack3")
            {
                GameObject bom = Instantiate(Bom, transform.Find("attack").transform.position, Quaternion.identity);
                GameManager.GetInstance().AllBoom.Add(bom);
                float angle = 30;
                // Rotating (0, 1, 1) by 30° around z gives about (−0.5, 0.87, 1). The 2D force
                // uses the x and y parts, so the bomb is thrown up and to the left with a strength
                // of 200 to 599.
                Vector3 dir = Quaternion.AngleAxis(angle, Vector3.forward) * new Vector3(0, 1, 1);
                bom.GetComponent<Rigidbody2D>().AddForce(dir * Random.Range(200, 600));

            }

        }
        else if (e.ToString() == "attack 2")
        {
            // Fires the beam along the same line that was aimed. isLaze turns on the raycast
            // damage in AllBoss3 for one second, and both lines are removed after one second.
            AudioController.Instance.SoundPlayeLazeBoss3();
            isLaze = true;

            childLazeBoss3.GetComponent<LineRenderer>().SetPosition(0, new Vector3((transform.Find("attack1").transform.position.x), transform.Find("attack1").transform.position.y, -1));
            childLazeBoss3.GetComponent<LineRenderer>().SetPosition(1, new Vector3(posPlayer.x, posPlayer.y, -1));
            StartCoroutine(deleteRayCast());
            Destroy(lazeBoss3, 1f);
            Destroy(childLazeBoss3, 1f);
        }
        else if (e.ToString() == "chuyen")
        {
            // The first combo clip's "chuyen" event unlocks the second clip in Update.
            countAttack++;
        }

    }
    /// <summary>
    /// Ends the beam one second after it fires and allows a new hit effect on the next firing.
    /// </summary>
    IEnumerator deleteRayCast()
    {
        yield return new WaitForSeconds(1f);
        isLaze = false;
        isEff = false;
    }
    /// <summary>
    /// Handles every hit on this enemy. knock selects a fall or a flinch for types below 19.
    /// wayDeath selects the death style: 0 is a strong ragdoll fling, 1 a weaker fling, and 2 or
    /// more the explosion ragdoll.
    /// </summary>
    public void Hit_Player(int damage, bool knock, int wayDeath)
    {
        // The global damage multiplier applies before anything else, including the 10,000,000 kill
        // from Update.
        damage *= GameManager.GetInstance().hesotangdame;
        // Boss 22 takes zero damage outside its [6] phase, but it still shows hit effects.
        if (typeOfEnemy == 22 && !isMet)
        {
            damage = 0;
        }
        HealthMaxEnemy -= damage;
        StartCoroutine(changeAnimation());
        // The clip rect's x grows by the fraction of full health lost. For example, 275 damage
        // against 1100 full health adds 0.25.
        ClipHealthEnemy.ClipRect = new Rect(ClipHealthEnemy.ClipRect.x + (damage / localHealthEnemy), 0, 1, 1);
        // !isdeath makes the death sequence, the event and the drop roll run once, even if hits
        // keep arriving.
        if (HealthMaxEnemy <= 0 && !isdeath)
        {
            ishurt = false;
            isdeath = true;


            if (typeOfEnemy < 19)
            {
                if (_target != null)
                {
                    GetComponent<Collider2D>().enabled = false;
                    // Destroy runs at the end of the frame, so the explosion branch below can
                    // still set isKinematic on this Rigidbody2D.
                    Destroy(GetComponent<Rigidbody2D>());
                    // Flings the ragdoll away from the target, to the left if the target is on the
                    // right. wayDeath 0 uses a force of 10000–13999 and 1 uses 8000–8999.
                    if (wayDeath < 2)
                    {
                        if (transform.position.x < _target.transform.position.x)
                        {
                            GetComponent<SkeletonRagdoll2D>().Apply();
                            GetComponent<SkeletonRagdoll2D>().gravityScale = 1;
                            if (wayDeath == 0)
                            {
                                GetComponent<SkeletonRagdoll2D>().RootRigidbody.AddForce(new Vector2(-0.7f, 1.5f) * Random.Range(10000, 14000));
                            }
                            else if (wayDeath == 1)
                            {
                                GetComponent<SkeletonRagdoll2D>().RootRigidbody.AddForce(new Vector2(-0.7f, 1.5f) * Random.Range(8000, 9000));
                            }
                        }
                        else
                        {

                            GetComponent<SkeletonRagdoll2D>().Apply();
                            GetComponent<SkeletonRagdoll2D>().gravityScale = 1;

                            if (wayDeath == 0)
                            {
                                GetComponent<SkeletonRagdoll2D>().RootRigidbody.AddForce(new Vector2(0.7f, 1.5f) * Random.Range(10000, 14000));
                            }
                            else if (wayDeath == 1)
                            {
                                GetComponent<SkeletonRagdoll2D>().RootRigidbody.AddForce(new Vector2(0.7f, 1.5f) * Random.Range(8000, 9000));
                            }
                        }

                        GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][2], true);
                        // changeColor starts fading after 1.3 s and destroys the object once it is
                        // transparent.
                        Invoke("changeColor", 1.3f);
                    }
                    else
                    {
                        // Tells the explosion ragdoll which side the target is on before it is
                        // applied.
                        if (transform.position.x < _target.transform.position.x)
                        {
                            GetComponent<ExplosionRagdoll2D>().isLeft = true;
                        }


                        else GetComponent<ExplosionRagdoll2D>().isLeft = false;
                        GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][2], true);
                        GetComponent<Rigidbody2D>().isKinematic = true;
                        GetComponent<ExplosionRagdoll2D>().Apply();

                        GetComponent<Collider2D>().enabled = false;
                        Invoke("changeColor", 1.3f);

                    }
                }
                else
                {
                    // Without a target there is no side to fling toward, so the ragdoll just drops
                    // and fades after 0.5 s.
                    GetComponent<Collider2D>().enabled = false;
                    GetComponent<Rigidbody2D>().isKinematic = true;
                    GetComponent<SkeletonRagdoll2D>().Apply();
                    GetComponent<SkeletonRagdoll2D>().gravityScale = 1;
                    Invoke("changeColor", 0.5f);
                }

                AudioController.Instance.SoundEnemyDeath();
            }
            else if ((typeOfEnemy >= 19 && typeOfEnemy < 22) || typeOfEnemy > 22)
            {
                // Types 19, 20, 21, 23 and 24 spawn a burst of coins and flag the boss death.
                // Their object is removed when "die" completes.
                AudioController.Instance.SoundBoss123Die();
                StartCoroutine(InstanceGoldBoss());
                GameManager.GetInstance().isBossDeath = true;

            }
            else if (typeOfEnemy == 22)
            {
                // Stops a pending len, so a dead boss 22 doesn't start its rise sequence.
                CancelInvoke("len");
                AudioController.Instance.SoundBoss4Die();
                StartCoroutine(InstanceGoldBoss());
                GameManager.GetInstance().isBossDeath = true;

            }
            if (EnemyKilled != null)
            {
                EnemyKilled(this, System.EventArgs.Empty);
            }

            // Random.Range on ints gives 0–99. With dropcoin at 30, values 0–30 (31 %) drop coins,
            // 91–93 drop Item[1] and 94–96 drop Item[2]. Bosses roll too.
            int Number = Random.Range(0, 100);
            if (Number <= dropcoin)
            {
                StartCoroutine(InstanceGold());
            }
            else if (Number > 90 && Number <= 93)
                Instantiate(Item[1], transform.position, Quaternion.identity);
            else if (Number > 93 && Number <= 96)
                Instantiate(Item[2], transform.position, Quaternion.identity);

        }

        // Blood appears only on hits that don't kill. Its offset is 0.7 units up, and blood or
        // blood1 is picked by the target's side.
        if (_target != null && !isdeath)
        {
            if (transform.position.x < _target.transform.position.x)
            {
                GameObject eff = Instantiate(blood1, transform.position + new Vector3(0, 0.7f), blood1.transform.rotation);
                Destroy(eff, 0.8f);
            }
            else
            {
                GameObject eff = Instantiate(blood, transform.position + new Vector3(0, 0.7f, 0), blood.transform.rotation);
                Destroy(eff, 0.8f);
            }
        }

        // The hit reaction depends on knock. True knocks the enemy into a fall. False only plays the
        // hit flinch and blocks movement until it completes.
        if (typeOfEnemy < 19)
        {
            AudioController.Instance.SoundBlood();
            if (knock)
            {
                ishurt = true;
                isNotSkill = false;
            }
            if (!knock)
            {
                isNotSkill = true;
                ishurt = false;
            }

            // A knock starts a fall only if one isn't already in progress. It pushes the enemy up
            // by 100–139, resets the landing count and locks movement until the stand-up clip
            // finishes.
            if (ishurt && !isNotSkill && !isNga && !isdeath)
            {
                GetComponent<Rigidbody2D>().AddForce(Vector2.up * Random.Range(100, 140));
                isNga = true;
                countNga = 0;
                GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][2], false);
                isComplete = false;
            }
            // A flinch plays clip [1] and holds the enemy until it completes. No force is applied.
            if (isNotSkill && !ishurt)
            {
                GetComponent<SkeletonAnimation>().state.SetAnimation(0, AnimationName[typeOfEnemy][1], false);
                isComplete = false;
            }
        }
    }
    /// <summary>
    /// Random.Range(1, 3) on ints spawns one or two Item[0], 0.2 s apart, 0.5 units above the
    /// enemy.
    /// </summary>
    IEnumerator InstanceGold()
    {
        int numberCoin = Random.Range(1, 3);
        for (int i = 0; i < numberCoin; i++)
        {
            Instantiate(Item[0], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
            yield return new WaitForSeconds(0.2f);
        }

    }
    /// <summary>
    /// Bosses always drop eight Item[0], 0.05 s apart.
    /// </summary>
    IEnumerator InstanceGoldBoss()
    {
        for (int i = 0; i < 8; i++)
        {
            Instantiate(Item[0], transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
            yield return new WaitForSeconds(0.05f);
        }

    }
    /// <summary>
    /// Clears the hurt flag 0.3 s after a hit.
    /// </summary>
    IEnumerator changeAnimation()
    {
        yield return new WaitForSeconds(0.3f);
        ishurt = false;
    }
    /// <summary>
    /// Lets the player out of the knocked state one second after a boss knock.
    /// </summary>
    IEnumerator isBanraFalse()
    {
        yield return new WaitForSeconds(1);
        _target.GetComponent<PlayerController>().isBanra = false;
    }
    /// <summary>
    /// Lowers alpha by 0.05 every 0.1 s and reschedules itself. From full alpha it takes about 21
    /// steps, roughly 2 s, to drop below 0, at which point the object is destroyed.
    /// </summary>
    void changeColor()
    {
        skeletonAnimationHead.skeleton.A -= 0.05f;
        Invoke("changeColor", 0.1f);
        if (skeletonAnimationHead.skeleton.A < 0)
        {
            Destroy(gameObject);
            GameManager.GetInstance().AllEnemy.Remove(gameObject);
        }
    }
}
