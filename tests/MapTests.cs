/// <summary>The map scene.</summary>
public class MapTests
{
    const string Done = "Tutorial=4 ";

    [Fact]
    public void MapShowsCountsUnlocksSectionsAndSubmitsGold()
    {
        // key_stage=25 opens map sections 2 and 3 but not 4, and it shows the switch and endless
        // buttons. On entry, the 500 coins held are submitted to the gold leaderboard.
        Play p = Play.Run("map", "wait 0.1; show coin-text; show health-text; show big-health-text; show map-2; show map-3; show map-4; "
            + "show switch-map; show EndlessTong; show MapHard", Done + "key_stage=25 TotalCoin=500 numberHealth=2 numberBigHealth=7");
        Assert.Contains("[leaderboard] YOUR_LEADERBOARD_ID_GOLD score 500 submitted", p.Output);
        Assert.Contains("[analytics] screen Map", p.Output);
        Assert.Contains("text=\"500\"", p.After("show coin-text"));
        Assert.Contains("text=\"2\"", p.After("show health-text"));
        Assert.Contains("text=\"7\"", p.After("show big-health-text"));
        Assert.Contains("map-2: active=True", p.Output);
        Assert.Contains("map-3: active=True", p.Output);
        Assert.Contains("map-4: active=False", p.Output);
        Assert.Contains("switch-map: active=True", p.Output);
        Assert.Contains("EndlessTong: active=True", p.Output);
        Assert.Contains("MapHard: active=False", p.Output);
    }

    [Fact]
    public void NewPlayerSeesNoSwitchNorEndlessAndHardPlayerTheHardMap()
    {
        // At key_stage=10, neither the switch nor the endless button shows. isHard=1 opens on the
        // hard map, where key_stageHard=11 unlocks hard section 2.
        Play p = Play.Run("map", "show switch-map; show EndlessTong; show MapEasy; show MapHard; show hard-map-2", Done + "key_stage=10 isHard=1 key_stageHard=11");
        Assert.Contains("switch-map: active=False", p.Output);
        Assert.Contains("EndlessTong: active=False", p.Output);
        Assert.Contains("MapEasy: active=False", p.Output);
        Assert.Contains("MapHard: active=True", p.Output);
        Assert.Contains("hard-map-2: active=True", p.Output);
    }

    [Fact]
    public void SwitchSwapsTheMapsAndUnlocksHardSectionsByHardProgress()
    {
        // The first switch tap sets isHard to True and shows the hard map. Its sections follow
        // key_stageHard=12, so section 2 is open and 3 is not. The second tap sets isHard back to
        // False.
        Play p = Play.Run("map", "tap switch-map; show MapHard; show MapEasy; show Easytext; show hard-map-2; show hard-map-3; state; "
            + "tap switch-map; show MapHard; show Hardtext; state", Done + "key_stage=25 key_stageHard=12");
        string hard = p.After("tap switch-map");
        Assert.Contains("MapHard: active=True", p.Output);
        Assert.Contains("MapEasy: active=False", p.Output);
        Assert.Contains("Easytext: active=True", p.Output);
        Assert.Contains("hard-map-2: active=True", p.Output);
        Assert.Contains("hard-map-3: active=False", p.Output);
        Assert.Contains("isHard=True", p.Output);
        Assert.Contains("MapHard: active=False", hard);
        Assert.Contains("Hardtext: active=True", hard);
        Assert.Equal("False", p.Last("isHard"));
    }

    [Fact]
    public void SectionOpensItsWindowAndStageLoadsLoading()
    {
        // Tapping section 2 opens its stage window and sets map=2. A stage button sets stage and
        // loads Loading, not gameplay directly.
        Play p = Play.Run("map", "tap map-2; show WindowsStage; show WindowsStageHard; state; tap stage-14; wait 0.1; state",
            Done + "key_stage=25");
        Assert.Contains("WindowsStage: active=True", p.Output);
        Assert.Contains("WindowsStageHard: active=False", p.Output);
        Assert.Contains("map=2", p.After("state"));
        Assert.Equal(14, p.Int("stage"));
        Assert.Contains("[scene] loaded Loading", p.After("tap stage-14"));
        // In hard mode, a hard section opens the hard stage window and sets map in the same way.
        Play hard = Play.Run("map", "tap hard-map-3; show WindowsStageHard; state", Done + "isHard=1 key_stageHard=30");
        Assert.Contains("WindowsStageHard: active=True", hard.Output);
        Assert.Equal(3, hard.Int("map"));
    }

    [Fact]
    public void TutorialStepsGuideOneButtonEach()
    {
        // Tutorial step 0 turns the shop and menu buttons off, sets indexVukhi to 4 and points the
        // hand at x 2.5. Selecting map 1 moves the hand to x -2.65 after 1.4 s.
        Play first = Play.Run("map", "show btn-go-shop; show btn-return-menu; show HandTutorial(Clone); state; tap btn-select-map-1; "
            + "wait 1.4; show HandTutorial(Clone)", "Tutorial=0");
        Assert.Contains("collider=off", first.After("show btn-go-shop"));
        Assert.Contains("collider=off", first.After("show btn-return-menu"));
        Assert.Contains("HandTutorial(Clone): active=True position=(2.5,", first.Output);
        Assert.Equal(4, first.Int("indexVukhi"));
        Assert.Contains("HandTutorial(Clone): active=True position=(-2.65,", first.After("wait 1.4"));

        // Step 1 turns map selection off and the shop on, points the hand at x 5 and sets
        // indexVukhi to 0. The fifth upgrade slot stays at -1.
        Play second = Play.Run("map", "show btn-select-map-1; show btn-go-shop; show HandTutorial(Clone); state", "Tutorial=1 indexVukhi=3");
        Assert.Contains("collider=off", second.After("show btn-select-map-1"));
        Assert.Contains("collider=on", second.After("show btn-go-shop"));
        Assert.Contains("HandTutorial(Clone): active=True position=(5,", second.Output);
        Assert.Equal(0, second.Int("indexVukhi"));
        Assert.Contains("levelUpgrade=0,0,0,0,-1,", second.Output);

        // Step 2 points the hand at x -1.26 once map 1 is open, and tapping stage 2 moves the
        // tutorial on to step 3.
        Play third = Play.Run("map", "tap btn-select-map-1; wait 1.4; show HandTutorial(Clone); tap stage-2; state", "Tutorial=2");
        Assert.Contains("HandTutorial(Clone): active=True position=(-1.26,", third.Output);
        Assert.Equal(3, third.Int("Tutorial"));

        // At step 3, map selection turns off and the shop turns on only from 9000 coins. At 8999
        // coins, map selection stays on.
        Play poor = Play.Run("map", "show btn-select-map-1", "Tutorial=3 TotalCoin=8999");
        Assert.Contains("collider=on", poor.Output);
        Play rich = Play.Run("map", "show btn-select-map-1; show btn-go-shop", "Tutorial=3 TotalCoin=9000");
        Assert.Contains("collider=off", rich.After("show btn-select-map-1"));
        Assert.Contains("collider=on", rich.After("show btn-go-shop"));
    }

    [Fact]
    public void ShopAndMenuLoadAfterTheButtonSound()
    {
        // The shop scene is not yet loaded 0.1 s after the tap, while the button sound plays, but
        // it is loaded by 0.3 s. The menu is likewise loaded by 0.3 s.
        Play p = Play.Run("map", "tap btn-go-shop; wait 0.1; show Audio; wait 0.2; scene map; tap btn-return-menu; wait 0.3", Done);
        Assert.Contains("last=clipButtonAllGame", p.Output);
        Assert.DoesNotContain("loaded shop", p.After("tap btn-go-shop").Split("> wait 0.2")[0]);
        Assert.Contains("[scene] loaded shop", p.Output);
        Assert.Contains("[scene] loaded Menu", p.After("tap btn-return-menu"));
    }
}
