/*
 * Copies the GameManager's progress and settings to and from PlayerPrefs through one shared list
 * of keys, so saving and loading use the same keys. Sync walks that list, and Keep either writes
 * each value or reads it back, using the current value as the default. Only SaveGame flushes
 * PlayerPrefs to disk.
 */
using UnityEngine;

/// <summary>
/// Keeps the player's progress and settings in PlayerPrefs: SaveGame writes them, LoadGame reads
/// them back into the GameManager, a field keeping its default when nothing was saved.
/// </summary>
public class SaveGameController
{
    public static void SaveGame()
    {
        Sync(true);
        PlayerPrefs.Save();
    }

    public static void LoadGame()
    {
        Sync(false);
    }

    private static void Sync(bool save)
    {
        GameManager gm = GameManager.GetInstance();
        gm.stage = Keep("stage", gm.stage, save);
        gm.key_stage = Keep("key_stage", gm.key_stage, save);
        gm.key_stageHard = Keep("key_stageHard", gm.key_stageHard, save);
        // Only an int is stored, so the flag is saved as 1 or 0 and read back as true only for 1;
        // a missing key keeps the current flag.
        gm.isHard = Keep("isHard", gm.isHard ? 1 : 0, save) == 1;
        gm.Tutorial = Keep("Tutorial", gm.Tutorial, save);
        gm.indexVukhi = Keep("indexVukhi", gm.indexVukhi, save);
        gm.levelPlayer = Keep("levelPlayer", gm.levelPlayer, save);
        gm.ExpEnemyDie = Keep("ExpEnemyDie", gm.ExpEnemyDie, save);
        gm.TotalCoin = Keep("TotalCoin", gm.TotalCoin, save);
        gm.numberHealth = Keep("numberHealth", gm.numberHealth, save);
        gm.numberBigHealth = Keep("numberBigHealth", gm.numberBigHealth, save);
        gm.Key_numberkill = Keep("Key_numberkill", gm.Key_numberkill, save);
        gm.numberRate = Keep("numberRate", gm.numberRate, save);
        gm.rate = Keep("rate", gm.rate, save);
        gm.Dog = Keep("Dog", gm.Dog, save);
        gm.Tinker = Keep("Tinker", gm.Tinker, save);
        gm.key_sound = Keep("key_sound", gm.key_sound, save);
        gm.key_music = Keep("key_music", gm.key_music, save);
        // The number of keys follows the array lengths in memory. For example, a levelUpgrade of
        // length 3 uses keys levelUpgrade0 to levelUpgrade2, so a longer array on load reads
        // defaults for its extra slots, and a shorter one leaves saved keys unread.
        for (int i = 0; i < gm.levelUpgrade.Length; i++)
        {
            gm.levelUpgrade[i] = Keep("levelUpgrade" + i, gm.levelUpgrade[i], save);
        }
        for (int i = 0; i < gm.BonusStage.Length; i++)
        {
            gm.BonusStage[i] = Keep("BonusStage" + i, gm.BonusStage[i], save);
            // BonusStageHard is indexed with BonusStage's length, so it must be at least as long.
            gm.BonusStageHard[i] = Keep("BonusStageHard" + i, gm.BonusStageHard[i], save);
        }
    }

    private static int Keep(string key, int value, bool save)
    {
        if (save)
        {
            PlayerPrefs.SetInt(key, value);
            return value;
        }
        // On load the field's current value is the default, which is why a field that was never
        // saved keeps what the GameManager already holds.
        return PlayerPrefs.GetInt(key, value);
    }
}
