using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's state across scenes: the player's progress and settings, the stage being played and
/// its counters, and the data tables. One instance, made on first use, which reads the saved
/// progress back (SaveGameController).
/// </summary>
public class GameManager
{
    private static GameManager instance;

    public int stage = 1;
    public int map = 1;
    public int key_stage = 1;
    public int key_stageHard = 1;
    public bool isHard;
    public int Tutorial;
    public int number_tutorial;
    public int indexVukhi;
    public int[] levelUpgrade = new int[10];
    public int levelPlayer = 1;
    public int ExpEnemyDie;
    public int TotalCoin;
    public int TotalgoldStage;
    public int numberHealth = 3;
    public int numberBigHealth = 1;
    public int numberKill;
    public int Key_numberkill;
    public int CoinBonusEnemyDie;
    public int hesotangdame = 1;
    public bool isBossDeath;
    public bool isWin;
    public int numberRate;
    public int rate;
    public int Dog;
    public int Tinker;
    public int BonusGift;
    public int key_sound = 1;
    public int key_music = 1;

    /// <summary>
    /// Rewards already taken per stage, indexed stage-1: -1 = never won.
    /// </summary>
    public int[] BonusStage = NeverWon();
    public int[] BonusStageHard = NeverWon();

    public List<GameObject> AllEnemy = new List<GameObject>();
    public List<GameObject> AllBoom = new List<GameObject>();

    /// <summary>
    /// Exp needed to pass each level, indexed levelPlayer-1, levels 1 to 89.
    /// </summary>
    public int[] ExpMaxlevelPlayer =
    {
        100, 160, 220, 280, 340, 400, 460, 520, 580, 640, 700, 760, 820, 880, 940,
        1000, 1060, 1120, 1180, 1240, 1300, 1360, 1420, 1480, 1540, 1600, 1660, 1720, 1780, 1840,
        1900, 1960, 2020, 2080, 2140, 2200, 2260, 2320, 2380, 2440, 2500, 2560, 2620, 2680, 2740,
        2800, 2860, 2920, 2980, 3040, 3100, 3160, 3220, 3280, 3340, 3400, 3460, 3520, 3580, 3640,
        3700, 3760, 3820, 3880, 3940, 4000, 4060, 4120, 4180, 4240, 4300, 4360, 4420, 4480, 4540,
        4600, 4660, 4720, 4780, 4840, 4900, 4960, 5020, 5080, 5140, 5200, 5260, 5320, 5380
    };

    /// <summary>
    /// Waves of each stage, Sinh[stage-1][wave][slot]: enemy codes 0-18 are the normal enemies of the
    /// map, 20-25 its boss, which ends every tenth stage.
    /// </summary>
    public int[][][] Sinh =
    {
        new int[][] {new[] {0}, new[] {1}}, // stage 1
        new int[][] {new[] {1}, new[] {2, 0}}, // stage 2
        new int[][] {new[] {2, 0}, new[] {0, 1}}, // stage 3
        new int[][] {new[] {0, 1}, new[] {1, 2}}, // stage 4
        new int[][] {new[] {1, 2}, new[] {2, 0, 1}, new[] {0, 1, 2}}, // stage 5
        new int[][] {new[] {2, 0, 1}, new[] {0, 1, 2}, new[] {1, 2, 0}}, // stage 6
        new int[][] {new[] {0, 1, 2}, new[] {1, 2, 0}, new[] {2, 0, 1, 2}}, // stage 7
        new int[][] {new[] {1, 2, 0}, new[] {2, 0, 1, 2}, new[] {0, 1, 2, 0}}, // stage 8
        new int[][] {new[] {2, 0, 1, 2}, new[] {0, 1, 2, 0}, new[] {1, 2, 0, 1}, new[] {2, 0, 1, 2}}, // stage 9
        new int[][] {new[] {0, 1}, new[] {20}}, // stage 10
        new int[][] {new[] {3}, new[] {4}}, // stage 11
        new int[][] {new[] {4}, new[] {5, 0}}, // stage 12
        new int[][] {new[] {5, 0}, new[] {0, 3}}, // stage 13
        new int[][] {new[] {0, 3}, new[] {3, 4}}, // stage 14
        new int[][] {new[] {3, 4}, new[] {4, 5, 0}, new[] {5, 0, 3}}, // stage 15
        new int[][] {new[] {4, 5, 0}, new[] {5, 0, 3}, new[] {0, 3, 4}}, // stage 16
        new int[][] {new[] {5, 0, 3}, new[] {0, 3, 4}, new[] {3, 4, 5, 0}}, // stage 17
        new int[][] {new[] {0, 3, 4}, new[] {3, 4, 5, 0}, new[] {4, 5, 0, 3}}, // stage 18
        new int[][] {new[] {3, 4, 5, 0}, new[] {4, 5, 0, 3}, new[] {5, 0, 3, 4}, new[] {0, 3, 4, 5}}, // stage 19
        new int[][] {new[] {3, 4}, new[] {21}}, // stage 20
        new int[][] {new[] {6}, new[] {7}}, // stage 21
        new int[][] {new[] {7}, new[] {8, 15}}, // stage 22
        new int[][] {new[] {8, 15}, new[] {15, 6}}, // stage 23
        new int[][] {new[] {15, 6}, new[] {6, 7}}, // stage 24
        new int[][] {new[] {6, 7}, new[] {7, 8, 15}, new[] {8, 15, 6}}, // stage 25
        new int[][] {new[] {7, 8, 15}, new[] {8, 15, 6}, new[] {15, 6, 7}}, // stage 26
        new int[][] {new[] {8, 15, 6}, new[] {15, 6, 7}, new[] {6, 7, 8, 15}}, // stage 27
        new int[][] {new[] {15, 6, 7}, new[] {6, 7, 8, 15}, new[] {7, 8, 15, 6}}, // stage 28
        new int[][] {new[] {6, 7, 8, 15}, new[] {7, 8, 15, 6}, new[] {8, 15, 6, 7}, new[] {15, 6, 7, 8}}, // stage 29
        new int[][] {new[] {6, 7}, new[] {22}}, // stage 30
        new int[][] {new[] {9, 10}, new[] {10, 11}}, // stage 31
        new int[][] {new[] {10, 11}, new[] {11, 16, 9}}, // stage 32
        new int[][] {new[] {11, 16, 9}, new[] {16, 9, 10}}, // stage 33
        new int[][] {new[] {16, 9, 10}, new[] {9, 10, 11}}, // stage 34
        new int[][] {new[] {9, 10, 11}, new[] {10, 11, 16, 9}, new[] {11, 16, 9, 10}}, // stage 35
        new int[][] {new[] {10, 11, 16, 9}, new[] {11, 16, 9, 10}, new[] {16, 9, 10, 11}}, // stage 36
        new int[][] {new[] {11, 16, 9, 10}, new[] {16, 9, 10, 11}, new[] {9, 10, 11, 16}}, // stage 37
        new int[][] {new[] {16, 9, 10, 11}, new[] {9, 10, 11, 16}, new[] {10, 11, 16, 9}}, // stage 38
        new int[][] {new[] {9, 10, 11, 16}, new[] {10, 11, 16, 9}, new[] {11, 16, 9, 10}, new[] {16, 9, 10, 11}}, // stage 39
        new int[][] {new[] {9, 10}, new[] {23}}, // stage 40
        new int[][] {new[] {12, 13}, new[] {13, 14}}, // stage 41
        new int[][] {new[] {13, 14}, new[] {14, 17, 12}}, // stage 42
        new int[][] {new[] {14, 17, 12}, new[] {17, 12, 13}}, // stage 43
        new int[][] {new[] {17, 12, 13}, new[] {12, 13, 14}}, // stage 44
        new int[][] {new[] {12, 13, 14}, new[] {13, 14, 17, 12}, new[] {14, 17, 12, 13}}, // stage 45
        new int[][] {new[] {13, 14, 17, 12}, new[] {14, 17, 12, 13}, new[] {17, 12, 13, 14}}, // stage 46
        new int[][] {new[] {14, 17, 12, 13}, new[] {17, 12, 13, 14}, new[] {12, 13, 14, 17}}, // stage 47
        new int[][] {new[] {17, 12, 13, 14}, new[] {12, 13, 14, 17}, new[] {13, 14, 17, 12}}, // stage 48
        new int[][] {new[] {12, 13, 14, 17}, new[] {13, 14, 17, 12}, new[] {14, 17, 12, 13}, new[] {17, 12, 13, 14}}, // stage 49
        new int[][] {new[] {12, 13}, new[] {24}}, // stage 50
        new int[][] {new[] {12, 13}, new[] {13, 14}}, // stage 51
        new int[][] {new[] {13, 14}, new[] {14, 18, 9}}, // stage 52
        new int[][] {new[] {14, 18, 9}, new[] {18, 9, 10}}, // stage 53
        new int[][] {new[] {18, 9, 10}, new[] {9, 10, 12}}, // stage 54
        new int[][] {new[] {9, 10, 12}, new[] {10, 12, 13, 14}, new[] {12, 13, 14, 18}}, // stage 55
        new int[][] {new[] {10, 12, 13, 14}, new[] {12, 13, 14, 18}, new[] {13, 14, 18, 9}}, // stage 56
        new int[][] {new[] {12, 13, 14, 18}, new[] {13, 14, 18, 9}, new[] {14, 18, 9, 10}}, // stage 57
        new int[][] {new[] {13, 14, 18, 9}, new[] {14, 18, 9, 10}, new[] {18, 9, 10, 12}}, // stage 58
        new int[][] {new[] {14, 18, 9, 10}, new[] {18, 9, 10, 12}, new[] {9, 10, 12, 13}, new[] {10, 12, 13, 14}}, // stage 59
        new int[][] {new[] {12, 13}, new[] {25}}  // stage 60
    };

    public static GameManager GetInstance()
    {
        if (instance == null)
        {
            instance = new GameManager();
            SaveGameController.LoadGame();
        }
        return instance;
    }

    private static int[] NeverWon()
    {
        int[] stages = new int[60];
        for (int i = 0; i < stages.Length; i++)
        {
            stages[i] = -1;
        }
        return stages;
    }
}
