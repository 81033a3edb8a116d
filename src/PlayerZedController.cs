using UnityEngine;
using Spine;

/// <summary>
/// The clone of the weapon 9 hero (PlayerController.PlayerPhanThan). While skill2Zed shows it, it
/// walks, turns, attacks and uses skills as the hero's presses tell it, and its "attack" events hit
/// the enemies in reach on its facing side with damagePlayer.
/// </summary>
public class PlayerZedController : MonoBehaviour
{
    private float speed = 2.6f;

    /// <summary>
    /// Movement input as Update reads it: 1 walks right, 0 walks left, -1 is idle.
    /// </summary>
    private int go = -1;

    private bool attack;
    private bool skill1;
    private bool skill2;
    private bool chuyen;
    private bool isComplete = true;

    /// <summary>
    /// Combo step, raised by each "chuyen" event and reset by AnimationComplete.
    /// </summary>
    private int countCombo;

    public bool isright = true;
    public int damagePlayer;
    private float distanceFollowStick = 2f;
    private float distance;

    /// <summary>
    /// The names of weapon 9's row of PlayerController.AnimationName that the clone plays: 0 idle,
    /// 1 walk, 2 to 5 attacks 1 to 4, 6 skill 1, 7 skill 2, 8 attack 5.
    /// </summary>
    private readonly string[] AnimationName =
    {
        "dung im", "walk", "attack 1", "attack 2", "attack 3", "attack 4", "skill 1", "skill 2", "attack 5"
    };

    private SkeletonAnimation skeletonAnimationHead;

    private void Start()
    {
        skeletonAnimationHead = GetComponent<SkeletonAnimation>();
        skeletonAnimationHead.state.Complete += AnimationComplete;
        skeletonAnimationHead.state.Event += ActiveSkill;
    }

    /// <summary>
    /// Shown by skill2Zed it faces the hero's side; hidden, an action cut short is dropped.
    /// </summary>
    private void OnEnable()
    {
        transform.localScale = new Vector3(isright ? 1 : -1, 1, 1);
    }

    private void OnDisable()
    {
        AnimationComplete(null, 0, 0);
    }

    private void Update()
    {
        // Walks within -5..18.5 while no attack or skill runs, else stands.
        if (go == 1 && !attack && !skill1 && !skill2 && transform.position.x < 18.5f)
        {
            transform.localScale = new Vector3(1, 1, 1);
            isright = true;
            GetComponent<Rigidbody2D>().velocity = Vector2.right * speed;
            SetAnim(AnimationName[1], false);
        }
        else if (go == 0 && !attack && !skill1 && !skill2 && transform.position.x > -5f)
        {
            transform.localScale = new Vector3(-1, 1, 1);
            isright = false;
            GetComponent<Rigidbody2D>().velocity = -Vector2.right * speed;
            SetAnim(AnimationName[1], false);
        }
        else
        {
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            if (go == -1 && !attack && !skill1 && !skill2 && isComplete)
            {
                SetAnim(AnimationName[0], false);
            }
        }

        // The combo chains like the hero's: the next attack starts only after "chuyen" and a new press.
        if (attack && !skill1 && !skill2)
        {
            if (countCombo == 0 && !chuyen)
            {
                SetAnim(AnimationName[2], false);
                isComplete = true;
            }
            else if (countCombo >= 1 && countCombo <= 3 && chuyen && !isComplete)
            {
                SetAnim(AnimationName[countCombo + 2], false);
                isComplete = true;
            }
            else if (countCombo == 4 && chuyen && !isComplete)
            {
                SetAnim(AnimationName[8], false);
                isComplete = true;
            }
        }
        if (skill1 && !skill2 && isComplete)
        {
            SetAnim(AnimationName[6], false);
            isComplete = false;
        }
        if (skill2 && !skill1 && isComplete)
        {
            SetAnim(AnimationName[7], false);
            isComplete = false;
        }
    }

    private void SetAnim(string nameAnim, bool loop)
    {
        if (skeletonAnimationHead.AnimationName != nameAnim)
        {
            skeletonAnimationHead.state.SetAnimation(0, nameAnim, loop);
        }
    }

    /// <summary>
    /// Attack and Skill 1 presses count only while the clone is shown; Skill 2 is pressed before
    /// skill2Zed shows it.
    /// </summary>
    public void OnclickAttack()
    {
        if (gameObject.activeSelf)
        {
            attack = true;
            isComplete = false;
        }
    }

    public void OnclickSkill1()
    {
        if (!skill2 && !attack && gameObject.activeSelf)
        {
            skill1 = true;
        }
    }

    public void OnclickSkill2()
    {
        if (!skill1 && !attack)
        {
            skill2 = true;
        }
    }

    public void Playergoleft()
    {
        go = 0;
    }

    public void Playergoright()
    {
        go = 1;
    }

    public void PlayerIdle()
    {
        go = -1;
    }

    private void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        attack = false;
        skill1 = false;
        skill2 = false;
        isComplete = true;
        chuyen = false;
        countCombo = 0;
    }

    /// <summary>
    /// "attack" hits with the attack or skill playing; "chuyen" opens the next combo step.
    /// </summary>
    private void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "attack")
        {
            if (state.ToString() == AnimationName[6] || state.ToString() == AnimationName[7])
            {
                HitEnemy(distanceFollowStick + 0.4f, true, 2);
            }
            else if (state.ToString() == AnimationName[8])
            {
                HitEnemy(distanceFollowStick + 0.4f, true, 0);
            }
            else
            {
                HitEnemy(distanceFollowStick, false, 1);
            }
        }
        else if (e.ToString() == "chuyen")
        {
            countCombo++;
            chuyen = true;
        }
    }

    /// <summary>
    /// damagePlayer to each enemy within reach on the facing side; an enemy at the same x counts as
    /// being on the right.
    /// </summary>
    void HitEnemy(float reach, bool knock, int wayDeath)
    {
        for (int i = 0; i < GameManager.GetInstance().AllEnemy.Count; i++)
        {
            if (GameManager.GetInstance().AllEnemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.GetInstance().AllEnemy[i].transform.position);
                bool onRight = GameManager.GetInstance().AllEnemy[i].transform.position.x >= transform.position.x;
                if (distance < reach && onRight == isright)
                {
                    GameManager.GetInstance().AllEnemy[i].gameObject.GetComponent<EnemyController>()
                        .Hit_Player(damagePlayer, knock, wayDeath);
                }
            }
        }
    }
}
