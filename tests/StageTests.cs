/// <summary>Boss stages, endless, the tutorial, owned items, the clone, equipment, decorations.</summary>
public class StageTests
{
    [Fact]
    public void BossStageTopsUpTheFieldEveryTenSecondsOnceTheTableWavesAreOut()
    {
        // Stage 10 with the strong profile; splitting on the state command gives states[1] with
        // the first state and the Enemy19 show, states[2] five seconds later and states[3] ten
        // seconds after that.
        Play p = Play.Run("GamePlay", "wait 7; " + Play.Repeat(Play.StrikeBothSides, 4) + "; wait 5; state; show Enemy19(Clone); wait 5; state; wait 10; state",
            Play.Strong + "stage=10");
        string[] states = p.Output.Split("> state");
        // After two kills one enemy is left, then the field grows by three at each check (1, 4,
        // 7), and the stage is still not won.
        Assert.Contains("numberKill=2", states[1]);
        Assert.Contains("AllEnemy=1", states[1]);
        Assert.Contains("Enemy19(Clone): active=True", states[1]);
        Assert.Contains("AllEnemy=4", states[2]);
        Assert.Contains("AllEnemy=7", states[3]);
        Assert.Contains("isWin=False", states[3]);
    }

    [Fact]
    public void EndlessSendsGrowingWavesAndKillTiersBringTheBossAndExp()
    {
        // Twenty-two rounds of both skills and a two-sided strike, each ending in a state, on
        // stage 61, which the stage text shows as Endless.
        Play p = Play.Run("GamePlay", "wait 2.1; state; " + Play.Repeat("tap Skill2; wait 1.1; tap Skill1; wait 1.1; " + Play.StrikeBothSides + "; state", 22)
            + "; show stage-text; show Enemy19(Clone)", "Tutorial=4 stage=61 indexVukhi=3 levelUpgrade3=5 levelUpgrade0=5 levelPlayer=89");
        // Every AllEnemy count in order; the first comes from the state at 2.1 s, before any
        // round.
        int[] onField = System.Text.RegularExpressions.Regex.Matches(p.Output, "AllEnemy=(\\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        Assert.Equal(1, onField[0]);
        Assert.Contains(3, onField);
        Assert.True(onField.Max() >= 5);
        Assert.Contains("text=\"Endless\"", p.Output);
        Assert.Contains("Enemy19(Clone): active=True", p.Output);
        Assert.True(p.Int("Key_numberkill") >= 10);
        Assert.True(p.Int("ExpEnemyDie") > 0);
        // Exp from kills is positive and a whole multiple of 25.
        Assert.Equal(0, p.Int("ExpEnemyDie") % 25);
    }

    [Fact]
    public void TutorialGuidesLeftRightAttackSkillsAndSlideBeforeTheWaves()
    {
        // A new player (Tutorial=0) goes through each guided step, with pauses long enough for the
        // next hand to appear.
        Play p = Play.Run("GamePlay", "show Skill1; show Pause; show Slide; wait 3; state; show hand-left; press left; wait 0.6; release left; show hand-right; "
            + "press right; wait 0.6; release right; show hand-attack; show Attack; tap Attack; show Skill1; show hand-skill1; wait 1; tap Skill1; "
            + "wait 1.2; show hand-skill2; show Skill2; tap Skill2; wait 1.2; show hand-slide; show Slide; state; tap Slide; wait 0.1; state; "
            + "show Attack; show Skill1",
            "Tutorial=0 indexVukhi=4");
        // Each command echoes a prompt, so indices count commands: 1 to 3 are the first three
        // shows, 5 the state after 3 s, 6 hand-left, 15 show Attack, 17 show Skill1, and the last
        // two the final Attack and Skill1 shows.
        string[] shows = p.Output.Split("> ");
        Assert.Contains("collider=off", shows[1]);
        Assert.Contains("collider=off", shows[2]);
        Assert.Contains("collider=off", shows[3]);
        // No enemy exists three seconds in, while the tutorial is still on its first steps.
        Assert.Contains("AllEnemy=0", shows[5]);
        Assert.Contains("hand-left: active=True", shows[6]);
        Assert.Contains("hand-right: active=True", p.Output);
        Assert.Contains("hand-attack: active=True", p.Output);
        Assert.Contains("collider=on", shows[15]);
        Assert.Contains("collider=on", shows[17]);
        Assert.Contains("hand-skill1: active=True", p.Output);
        Assert.Contains("hand-skill2: active=True", p.Output);
        Assert.Contains("hand-slide: active=True", p.Output);
        // After finds the last show Slide, the one after hand-slide appears, when the Slide
        // collider has turned on.
        Assert.Contains("collider=on", p.After("show Slide"));
        Assert.Contains("number_tutorial=5", p.Output);
        // The state before the Slide tap reads step 5; sliding moves it to 6, and the first enemy
        // appears.
        Assert.Contains("number_tutorial=6", p.After("tap Slide"));
        Assert.Contains("AllEnemy=1", p.After("tap Slide"));
        Assert.Contains("collider=on", shows[^2]);
        Assert.Contains("collider=on", shows[^1]);
    }

    [Fact]
    public void FirstWinMovesTheTutorialOn()
    {
        // Finishes each tutorial step, then eight two-sided strikes and a 6 s wait; Int reads the
        // last printed Tutorial, which has gone from 0 to 1.
        Play p = Play.Run("GamePlay", "press left; wait 0.6; release left; press right; wait 0.6; release right; tap Attack; wait 1; tap Skill1; "
            + "wait 1.2; tap Skill2; wait 1.2; tap Slide; wait 1; " + Play.Repeat(Play.StrikeBothSides, 8) + "; wait 6; state; show replay; show hand-win",
            "Tutorial=0 indexVukhi=4 levelUpgrade4=5 levelPlayer=60");
        Assert.Equal(1, p.Int("Tutorial"));
        // The replay collider is off while the win hand is shown.
        Assert.Contains("collider=off", p.After("show replay"));
        Assert.Contains("hand-win: active=True", p.Output);
    }

    [Fact]
    public void DogAndTinkerAreShownTinkerAddsHealthAndRegenerationUntilDeath()
    {
        // The same 8.3 s without and with Dog and Tinker owned: the health bar clip starts at
        // -0.048 without them and at -0.006 with them.
        Play plain = Play.Run("GamePlay", "wait 8.3; show health-bar", "Tutorial=4");
        Play owned = Play.Run("GamePlay", "show Dog; show Tinker; wait 8.3; show health-bar", "Tutorial=4 Dog=1 Tinker=1");
        Assert.Contains("clip=(-0.048,", plain.Output);
        Assert.Contains("Dog: active=True", owned.Output);
        Assert.Contains("Tinker: active=True", owned.Output);
        Assert.Contains("clip=(-0.006,", owned.Output);
        Play dead = Play.Run("GamePlay", "wait 12; show health-bar; wait 3; show health-bar", "Tutorial=4 Tinker=1 stage=30");
        // bars[1] and bars[2] are the readings at 12 s and 15 s on stage 30; equal values mean
        // nothing was regained in between.
        string[] bars = dead.Output.Split("clip=");
        Assert.Equal(bars[1].Split(')')[0], bars[2].Split(')')[0]);
    }

    [Fact]
    public void ZedCloneShowsForTwentySecondsAndHitsWithTheHerosDamage()
    {
        // Seed 5 fixes the run. The hero turns left, attacks, then uses Skill2; splitting on the
        // show prompt numbers the eight shows in order.
        Play p = Play.Run("GamePlay", "show PlayerPhanThan; press left; wait 0.04; release left; tap Attack; wait 2.05; tap Skill2; wait 0.6; "
            + "show PlayerPhanThan; show Enemy12(Clone); wait 0.9; show Enemy12(Clone); press right; wait 0.04; release right; wait 0.2; "
            + "tap Attack; wait 0.3; show Enemy12(Clone); show PlayerPhanThan; wait 18.3; show PlayerPhanThan; wait 0.3; show PlayerPhanThan",
            "Tutorial=4 stage=45 indexVukhi=9", 5);
        string[] shows = p.Output.Split("> show");
        Assert.Contains("PlayerPhanThan: active=False", shows[1]);
        Assert.Contains("PlayerPhanThan: active=True position=(1.45, -1.8, 0) scale=(-1, 1, 1)", shows[2]);
        Assert.Contains("animation=skill 2", shows[2]);
        Assert.Contains("damagePlayer=45025", shows[2]);
        Assert.Contains("HealthMaxEnemy=204000", shows[3]);
        // 204000 minus one hit of 45025 gives 158975, and the next drop to 68925 is 90050, two
        // hits' worth.
        Assert.Contains("HealthMaxEnemy=158975", shows[4]);
        Assert.Contains("HealthMaxEnemy=68925", shows[5]);
        // After the hero turns right, the clone's x scale goes from -1 to 1 and it plays attack 1.
        Assert.Contains("scale=(1, 1, 1)", shows[6]);
        Assert.Contains("animation=attack 1", shows[6]);
        // The clone is still shown about 18 s later and is gone 0.3 s after that.
        Assert.Contains("PlayerPhanThan: active=True", shows[7]);
        Assert.Contains("PlayerPhanThan: active=False", shows[8]);
    }

    [Fact]
    public void HeroWearsItsUpgradeAndEnemiesTheirMapsWeapon()
    {
        // On map 3, stage 21, the hero's two weapon names carry indexVukhi 3 and levelUpgrade3 2,
        // and the enemy's weapon name carries 1-3.
        Play p = Play.Run("map", "tap map-3; tap stage-21; wait 6; wait 2.1; show stickman3; show Enemy6(Clone)", "Tutorial=4 key_stage=25 indexVukhi=3 levelUpgrade3=2");
        Assert.Contains("weapon=weapon3-1-2 weapon2=weapon3-2-2", p.Output);
        Assert.Contains("weapon=enemy-weapon-1-3", p.Output);
        Play plain = Play.Run("GamePlay", "wait 2.1; show stickman0; show Enemy0(Clone)", "Tutorial=4 stage=1");
        // A stage-1 profile without those keys prints an empty hero weapon and enemy-weapon-1-1.
        Assert.Contains("weapon=\n", plain.Output);
        Assert.Contains("weapon=enemy-weapon-1-1", plain.Output);
    }

    [Fact]
    public void FrogDriftsTheGuideHandSlidesAndThePointerBounces()
    {
        // The frog's x moves from -6 to -5 over 2.7 s, and the hand-right position differs between
        // two reads 0.4 s apart.
        Play game = Play.Run("GamePlay", "show Frog; wait 2.7; show Frog; press left; wait 0.6; release left; wait 0.4; show hand-right; wait 0.4; show hand-right",
            "Tutorial=0 indexVukhi=4");
        string[] shows = game.Output.Split("> show");
        Assert.Contains("Frog: active=True position=(-6, 3, 0)", shows[1]);
        Assert.Contains("Frog: active=True position=(-5, 3, 0)", shows[2]);
        Assert.NotEqual(shows[3].Split("position=")[1].Split(')')[0], shows[4].Split("position=")[1].Split(')')[0]);
        // On the map the tutorial pointer keeps x at 2.5; its y, parsed after that fixed x,
        // differs between reads 0.3 s apart and both values lie between 3.1 and 3.6.
        Play map = Play.Run("map", "wait 0.3; show HandTutorial(Clone); wait 0.3; show HandTutorial(Clone)", "Tutorial=0");
        string[] hands = map.Output.Split("> show");
        float y1 = float.Parse(hands[1].Split("position=(2.5, ")[1].Split(',')[0]);
        float y2 = float.Parse(hands[2].Split("position=(2.5, ")[1].Split(',')[0]);
        Assert.NotEqual(y1, y2);
        Assert.InRange(y1, 3.1f, 3.6f);
        Assert.InRange(y2, 3.1f, 3.6f);
    }
}
