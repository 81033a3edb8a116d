/*
 * Plays the background music and one-shot sounds. Awake keeps the first instance alive across
 * scene loads and destroys any later one, so fields set on a later scene's copy are dropped with
 * it. The first Awake also mutes the music from the saved key_music and starts it. Each public
 * Sound method hands one clip field to PlaySound, which checks key_sound on every call, so a
 * change to that setting applies from the next sound onward.
 */
using UnityEngine;

/// <summary>
/// Music and sounds, on the object tagged "Audio" beside the music's AudioSource. One instance lives
/// across scenes; the copy that each scene brings removes itself. Sounds play only while key_sound is
/// 1, the music is muted while key_music is 0.
/// </summary>
public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake and left pointing at the kept object, because a later copy returns
    /// before it reaches the assignment.
    /// </summary>
    public static AudioController Instance;
    public AudioSource MusicBackground;
    public AudioClip clipButtonAllGame;
    public AudioClip clipKatanaStartGame;
    public AudioClip clipWinner;
    public AudioClip clipBlood;
    public AudioClip clipEnemyDeath;
    public AudioClip clipBoss123Die;
    public AudioClip clipBoss4Die;
    public AudioClip clipLazeBoss3;
    public AudioClip clipPlayeLazeBoss3;
    public AudioClip clipPlayerGetHit;
    public AudioClip clipPlayerDeath;
    public AudioClip clipPlayerEatItem;
    public AudioClip clipPlayerDam;
    public AudioClip clipPlayerPlayerGay;
    public AudioClip clipPlayerPlayerClaw;
    public AudioClip clipPlayerPlayerKatana;
    public AudioClip clipPlayerPlayerCross;
    public AudioClip clipPlayerAxe;
    public AudioClip clipPlayerSkillGay2;
    public AudioClip clipPlayerSkillDao1;
    public AudioClip clipPlayerSkillDao2;
    public AudioClip clipPlayerSkillCloud2;

    void Awake()
    {
        // A copy that arrives with a new scene destroys its own object and returns before touching
        // mute or Play, so the kept instance's music goes on without a restart.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        // DontDestroyOnLoad runs only for the kept instance, so exactly one Audio object survives
        // each scene change.
        DontDestroyOnLoad(gameObject);
        // On first use GetInstance creates GameManager and loads the saved game, so the mute
        // follows the saved setting. This class reads key_music only here, once; later changes to
        // the setting must set MusicBackground.mute directly.
        MusicBackground.mute = GameManager.GetInstance().key_music == 0;
        MusicBackground.Play();
    }

    void PlaySound(AudioClip clip)
    {
        // Only the value 1 plays a sound; any other key_sound value is silent. PlayClipAtPoint
        // plays at this object's position on a temporary source, so overlapping sounds do not cut
        // each other off.
        if (GameManager.GetInstance().key_sound == 1)
        {
            AudioSource.PlayClipAtPoint(clip, transform.position);
        }
    }

    public void SoundButtonAllGame()
    {
        PlaySound(clipButtonAllGame);
    }

    public void SoundKatanaStartGame()
    {
        PlaySound(clipKatanaStartGame);
    }

    public void SoundWinner()
    {
        PlaySound(clipWinner);
    }

    public void SoundBlood()
    {
        PlaySound(clipBlood);
    }

    public void SoundEnemyDeath()
    {
        PlaySound(clipEnemyDeath);
    }

    public void SoundBoss123Die()
    {
        PlaySound(clipBoss123Die);
    }

    public void SoundBoss4Die()
    {
        PlaySound(clipBoss4Die);
    }

    public void SoundLazeBoss3()
    {
        PlaySound(clipLazeBoss3);
    }

    public void SoundPlayeLazeBoss3()
    {
        PlaySound(clipPlayeLazeBoss3);
    }

    public void SoundPlayerGetHit()
    {
        PlaySound(clipPlayerGetHit);
    }

    public void SoundPlayerDeath()
    {
        PlaySound(clipPlayerDeath);
    }

    public void SoundPlayerEatItem()
    {
        PlaySound(clipPlayerEatItem);
    }

    public void SoundPlayerDam()
    {
        PlaySound(clipPlayerDam);
    }

    public void SoundPlayerPlayerGay()
    {
        PlaySound(clipPlayerPlayerGay);
    }

    public void SoundPlayerPlayerClaw()
    {
        PlaySound(clipPlayerPlayerClaw);
    }

    public void SoundPlayerPlayerKatana()
    {
        PlaySound(clipPlayerPlayerKatana);
    }

    public void SoundPlayerPlayerCross()
    {
        PlaySound(clipPlayerPlayerCross);
    }

    public void SoundPlayerAxe()
    {
        PlaySound(clipPlayerAxe);
    }

    public void SoundPlayerSkillGay2()
    {
        PlaySound(clipPlayerSkillGay2);
    }

    public void SoundPlayerSkillDao1()
    {
        PlaySound(clipPlayerSkillDao1);
    }

    public void SoundPlayerSkillDao2()
    {
        PlaySound(clipPlayerSkillDao2);
    }

    public void SoundPlayerSkillCloud2()
    {
        PlaySound(clipPlayerSkillCloud2);
    }
}
