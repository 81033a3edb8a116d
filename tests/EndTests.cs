/// <summary>Winning, losing, pausing and moving on, ads, saving, the rating prompt.</summary>
public class EndTests
{
    /// <summary>Stage 1 (two waves of one enemy) is won after about twelve seconds.</summary>
    static readonly string Win = "wait 7; " + Play.Repeat(Play.StrikeBothSides, 4) + "; state; wait 6; state";

    [Fact]
    public void WinSlowsTimeAdvancesUnlocksSavesPaysAndShowsTheWindow()
    {
        // With numberRate=1, neither the rating prompt nor an interstitial may appear in this run.
        Play p = Play.Run("GamePlay", Win + "; show WinWindow; show win-kills; show win-gold; show win-bonus; show gift-coin; show gift-1",
            Play.Strong + "numberRate=1");
        // Splitting at the last wait keeps only the output before the window opens, where the
        // slowed timeScale of 0.5 must appear. By the end of the run it is back to 1.
        Assert.Contains("timeScale=0.5", p.Output.Split("> wait 6")[0]);
        Assert.Contains("[analytics] event GamePlay / Win 1 / Success / 1", p.Output);
        Assert.Equal(2, p.Int("stage"));
        Assert.Equal(2, p.Int("key_stage"));
        Assert.Equal("1", p.Last("timeScale"));
        Assert.Contains("WinWindow: active=True", p.Output);
        Assert.Contains("text=\"2\"", p.After("show win-kills"));
        Assert.Contains("text=\"" + p.Int("TotalgoldStage") + "\"", p.After("show win-gold"));
        Assert.Contains("text=\"500\"", p.After("show win-bonus"));
        // The purse holds exactly the stage's gold plus the 500 shown as the bonus.
        Assert.Equal(500 + p.Int("TotalgoldStage"), p.Int("TotalCoin"));
        // The XOR demands that exactly one of the two gifts is shown, whichever one the run picks.
        Assert.True(p.After("show gift-coin").Contains("gift-coin: active=True") ^ p.After("show gift-1").Contains("gift-1: active=True"));
        Assert.Contains("key_stage=2", p.Saved);
        // The first entry of the list drops to 0 once stage one is won. The theory below seeds
        // BonusStage0=0 to replay a stage that was already won.
        Assert.Contains("BonusStage=0,-1,", p.Output);
        Assert.DoesNotContain("[rate]", p.Output);
        Assert.DoesNotContain("[ads] interstitial shown", p.Output);
    }

    /// <summary>
    /// A stage won before pays 100, a fifth of the 500 first-win bonus. Hard mode keeps its own
    /// bonus list and unlocks key_stageHard instead of key_stage.
    /// </summary>
    [Theory]
    [InlineData("BonusStage0=0", "100", "key_stage=2")]
    [InlineData("isHard=1", "500", "key_stageHard=2")]
    [InlineData("isHard=1 BonusStageHard0=0", "100", "key_stageHard=2")]
    public void RepeatWinPaysAFifthAndHardModeKeepsItsOwnProgress(string progress, string bonus, string unlocked)
    {
        Play p = Play.Run("GamePlay", Win + "; show win-bonus", Play.Strong + progress);
        Assert.Contains("text=\"" + bonus + "\"", p.After("show win-bonus"));
        Assert.Contains(unlocked, p.Output);
    }

    [Fact]
    public void DeathShowsTheLoseWindowSavesAndShowsAdsFromTheThirdGame()
    {
        // Without Play.Strong, the hero at stage 30 dies within 12 seconds. With numberRate=3,
        // both the interstitial and the banner show.
        Play p = Play.Run("GamePlay", "wait 12; show Hero; show stickman0; show LoseWindow; show lose-kills; show lose-gold; state; scene map",
            "Tutorial=4 stage=30 numberRate=3");
        Assert.Contains("[analytics] event Lose / Lose / Lose / 1", p.Output);
        Assert.Contains("PlayerisDeath=True", p.Output);
        Assert.Contains("animation=none_die", p.Output);
        Assert.Contains("LoseWindow: active=True", p.Output);
        Assert.Contains("text=\"0\"", p.After("show lose-kills"));
        Assert.Contains("[ads] interstitial shown", p.Output);
        Assert.Contains("[ads] banner shown", p.Output);
        // The saved numberRate is still 3 after the loss. Leaving for the map hides the banner.
        Assert.Contains("numberRate=3", p.Saved);
        Assert.Contains("[ads] banner hidden", p.After("scene map"));
    }

    [Fact]
    public void AdsAreRequestedAtTheStartAndShownAfterAWinFromTheThirdGame()
    {
        // Answering the prompt stores rate=1, so rate=1 marks it as already answered. At
        // numberRate=2 the interstitial then shows; without rate=1, the prompt takes its place.
        Play third = Play.Run("GamePlay", Win, Play.Strong + "numberRate=2 rate=1");
        Assert.Contains("[ads] banner requested", third.Output);
        Assert.Contains("[ads] interstitial loaded", third.Output);
        Assert.Contains("[ads] interstitial shown", third.Output);
        Assert.Contains("[ads] banner shown", third.Output);
    }

    [Fact]
    public void RatingPromptEveryThirdGameTakesTheAnswer()
    {
        // "answer rate" replies to the prompt. The reply stores rate=1 and sends the Rate
        // analytics event, and no interstitial runs in that game.
        Play p = Play.Run("GamePlay", Win + "; answer rate; state", Play.Strong + "numberRate=2");
        Assert.Contains("[rate] prompt", p.Output);
        Assert.DoesNotContain("[ads] interstitial shown", p.Output);
        Assert.Equal(1, p.Int("rate"));
        Assert.Contains("[analytics] event Rate / Success / Success / 1", p.Output);
    }

    [Fact]
    public void ProgressSavedOnAWinIsReadBackAtTheNextStart()
    {
        Play p = Play.Run("GamePlay", Win, Play.Strong + "key_sound=0 numberHealth=5 TotalCoin=1000");
        int total = p.Int("TotalCoin");
        // Again starts the Menu scene on what the first run saved, so every value read afterwards
        // comes back from storage.
        p.Again("Menu", "state");
        Assert.Equal(total, p.Int("TotalCoin"));
        Assert.Contains("BonusStage=0,-1,", p.Output);
        Assert.Equal(2, p.Int("key_stage"));
        Assert.Equal(2, p.Int("stage"));
        Assert.Equal(0, p.Int("key_sound"));
        Assert.Equal(5, p.Int("numberHealth"));
        Assert.Equal(9, p.Int("indexVukhi"));
        // A further Again, with sound saved as off, shows the SoundOff button on the menu.
        Assert.Contains("SoundOff: active=True", p.Again("Menu", "show SoundOff").Output);
    }

    [Fact]
    public void PauseStopsTheWavesAndContinueResumesThem()
    {
        Play p = Play.Run("GamePlay", "wait 1; tap Pause; show PauseWindow; state; wait 3; state; tap Continue; wait 1.1; state; "
            + "tap speed; show speed; state; tap Pause; tap Continue; state; tap speed; show speed; state; tap Pause; tap pause-replay; wait 8", "Tutorial=4");
        Assert.Contains("PauseWindow: active=True", p.Output);
        // Splitting on the echoed "state" gives chunks that each hold one state's output plus the
        // commands up to the next state.
        string[] states = p.Output.Split("> state");
        Assert.Contains("timeScale=0", states[1]);
        Assert.Contains("AllEnemy=0", states[2]);
        // states[3] pairs the resumed timeScale of 1 and the enemy spawned during the last 1.1 s
        // with the speed button shown after its first tap, which reads x2.
        Assert.Contains("AllEnemy=1", states[3]);
        Assert.Contains("timeScale=1", states[3]);
        Assert.Contains("sprite=x2", states[3]);
        Assert.Contains("timeScale=1.3", states[4]);
        // Pausing and continuing keeps the chosen 1.3 instead of going back to 1. A second speed
        // tap returns the time to 1 and the button to x1.
        Assert.Contains("timeScale=1.3", states[5]);
        Assert.Contains("sprite=x1", states[5]);
        Assert.Contains("timeScale=1", states[6]);
        Assert.Contains("[scene] loaded gameplay", p.After("tap pause-replay"));
    }

    [Theory]
    [InlineData("next", "GamePlay", "text=\"2\"")]
    [InlineData("replay", "Loading", "text=\"1\"")]
    [InlineData("win-map", "map", "[analytics] screen Map")]
    public void WinWindowLeadsToTheNextStageARestartOrTheMap(string button, string scene, string shown)
    {
        // "replay" goes through Loading, which opens gameplay after about 5.5 s, so the show at 6
        // s reads the restarted stage's text of 1.
        Play p = Play.Run("GamePlay", Win + "; tap " + button + "; wait 0.1; show stage-text; wait 6; show stage-text", Play.Strong);
        string after = p.After("tap " + button);
        Assert.Contains("[scene] loaded " + scene, after);
        Assert.Contains(shown, after);
    }
}
