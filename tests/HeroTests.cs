/// <summary>Loading, the stage's start, and the hero's moves, attacks, skills and heals.</summary>
public class HeroTests
{
    const string Done = "Tutorial=4 ";

    [Fact]
    public void LoadingOpensTheGameAfterFiveAndAHalfSeconds()
    {
        // Gameplay must not be open 5.4 s in, and must be open by 5.6 s.
        Play p = Play.Run("Loading", "wait 5.4; wait 0.2");
        Assert.DoesNotContain("loaded gameplay", p.After("wait 5.4").Split("> wait 0.2")[0]);
        Assert.Contains("[scene] loaded gameplay", p.After("wait 0.2"));
    }

    [Fact]
    public void StageStartsWithItsBandWeaponExpAndWaves()
    {
        // Stage 23 shows background bg-3, and indexVukhi=3 gives the daoto sprites for both skill
        // buttons.
        Play p = Play.Run("GamePlay", "wait 2.1; state; wait 0.2; state; show stage-text; show bg-3; show Skill1; show Skill2; show exp-bar; "
            + "show Audio; wait 7; state", Done + "stage=23 indexVukhi=3 ExpEnemyDie=110 levelPlayer=2");
        // One enemy is out by 2.1 s and a second by 2.3 s. Seven seconds later there are still
        // two.
        Assert.Contains("AllEnemy=1", p.After("wait 2.1"));
        Assert.Contains("AllEnemy=2", p.After("wait 0.2"));
        Assert.Contains("text=\"23\"", p.Output);
        Assert.Contains("bg-3: active=True", p.Output);
        Assert.Contains("sprite=BT_skill1_daoto", p.Output);
        Assert.Contains("sprite=BT_skill2_daoto", p.Output);
        // An offset of -0.313 leaves about 0.687 of the bar, the share that 110 exp fills at level
        // 2.
        Assert.Contains("clip=(-0.313, 0, 1, 1)", p.Output);
        // The battle music is one of three tracks, so the pattern accepts any of them.
        Assert.Matches("music=music-battle-[123]", p.Output);
        Assert.Equal("2", p.Last("AllEnemy"));
    }

    [Fact]
    public void HeroWalksAndTurnsWithinTheField()
    {
        // The hero walks right for 1 s and drifts a further 0.05 after release. It then walks left
        // until it stops at the field's edge at x -5.88, turned round by scale -1.
        Play p = Play.Run("GamePlay", "press right; wait 1; show Hero; show stickman0; release right; wait 0.5; show Hero; "
            + "press left; wait 4; release left; wait 1; show Hero; tap Skill1; press right; wait 0.5; show Hero", Done);
        string[] shows = p.Output.Split("> show");
        Assert.Contains("Hero: active=True position=(2.55, -1.8, 0) scale=(1, 1, 1)", shows[1]);
        Assert.Contains("animation=none_walk", shows[2]);
        Assert.Contains("Hero: active=True position=(2.6, -1.8, 0)", shows[3]);
        Assert.Contains("Hero: active=True position=(-5.88, -1.8, 0) scale=(-1, 1, 1)", shows[4]);
        // While Skill1 runs, pressing right neither moves nor turns the hero.
        Assert.Contains("Hero: active=True position=(-5.88, -1.8, 0) scale=(-1, 1, 1)", shows[5]);
    }

    [Fact]
    public void AttackPressesChainTheComboAndHitTheEnemyInReach()
    {
        // Each hit of the combo takes 50 from a stage-one enemy, so its health goes from 500 to
        // 450 and then to 400.
        Play p = Play.Run("GamePlay", "wait 8; tap Attack; wait 0.1; show stickman0; wait 0.3; show Enemy0(Clone); tap Attack; wait 0.1; "
            + "show stickman0; wait 0.2; show Enemy0(Clone); show Audio; wait 0.5; show stickman0; tap Attack; wait 0.1; tap Attack; wait 0.3; show stickman0", Done);
        string[] shows = p.Output.Split("> show");
        Assert.Contains("animation=none_attack_1", shows[1]);
        Assert.Contains("HealthMaxEnemy=450", shows[2]);
        Assert.Contains("animation=none_attack_2", shows[3]);
        Assert.Contains("HealthMaxEnemy=400", shows[4]);
        Assert.Contains("last=clipBlood", shows[5]);
        // After a 0.5 s pause the hero is idle again, and the next pair of taps starts over from
        // attack 1.
        Assert.Contains("animation=none_dung im", shows[6]);
        Assert.Contains("animation=none_attack_1", shows[7]);
        // With weapon 5 at stage 45, the hero steps right, turns back left and hits enemy 12 once.
        // Its health falls from 204,000 to 194,975, a hit of 9,025.
        Play reach = Play.Run("GamePlay", "wait 2.05; press right; wait 0.16; release right; press left; wait 0.04; release left; "
            + "show Enemy12(Clone); tap Attack; wait 0.3; show Enemy12(Clone)", Done + "stage=45 indexVukhi=5 levelUpgrade5=1", 2);
        Assert.Contains("HealthMaxEnemy=194975", reach.After("tap Attack"));
    }

    [Fact]
    public void CrossBulletsHurtTheEnemyInFrontByTheHerosDamage()
    {
        // Facing right, the first shot leaves enemy 12 at 204,000. After the hero turns left, one
        // shot takes exactly damagePlayer.
        Play p = Play.Run("GamePlay", "wait 2.05; tap Attack; wait 0.5; show Enemy12(Clone); press left; wait 0.04; release left; tap Attack; "
            + "wait 0.5; show Enemy12(Clone); show Hero", Done + "stage=45 indexVukhi=6", 2);
        string[] shows = p.Output.Split("> show");
        Assert.Contains("HealthMaxEnemy=204000", shows[1]);
        Assert.Equal(204000 - p.Int("damagePlayer"), int.Parse(shows[2].Split("HealthMaxEnemy=")[1].Split(' ')[0]));
    }

    [Fact]
    public void HeroDamageComesFromWeaponLevelAndUpgradeTables()
    {
        // Weapon 1 at upgrade 2, player level 3 and upgrade 0 at level 2 give 656 damage.
        Play p = Play.Run("GamePlay", "show Hero", Done + "indexVukhi=1 levelUpgrade1=2 levelPlayer=3 levelUpgrade0=2");
        Assert.Equal(656, p.Int("damagePlayer"));
    }

    [Fact]
    public void SkillsAndSlideRunTheirCooldownsAndRefuseEachOther()
    {
        // Skill1's countdown reads 19 after 0.1 s and 18 after 1.9 s. Slide's countdown reads 4
        // just after it is used.
        Play p = Play.Run("GamePlay", "wait 8; tap Skill1; wait 0.1; show stickman0; show cd-skill1; show Skill1; tap Skill2; tap Slide; "
            + "show health-bar; wait 0.8; show health-bar; show stickman0; wait 1; show cd-skill1; tap Slide; wait 0.1; show stickman0; "
            + "show cd-slide; show Slide; wait 5; show cd-slide; show Slide; wait 14; show Skill1", Done);
        string[] shows = p.Output.Split("> show");
        Assert.Contains("animation=none_skill_1", shows[1]);
        Assert.Contains("text=\"19\"", shows[2]);
        Assert.Contains("collider=off", shows[3]);
        // The bar is unchanged across the 0.8 s, and Skill1's animation still plays, so the Skill2
        // and Slide taps made during it did nothing.
        Assert.Equal(shows[4].Split("clip=")[1].Split(')')[0], shows[5].Split("clip=")[1].Split(')')[0]);
        Assert.Contains("animation=none_skill_1", shows[6]);
        Assert.Contains("text=\"18\"", shows[7]);
        Assert.Contains("animation=Slide", shows[8]);
        Assert.Contains("text=\"4\"", shows[9]);
        Assert.Contains("collider=off", shows[10]);
        // Five seconds later the slide countdown is hidden and its button is on again. After 14 s
        // more, Skill1's button is on too, about 21 s after Skill1 was tapped.
        Assert.Contains("cd-slide: active=False", shows[11]);
        Assert.Contains("collider=on", shows[12]);
        Assert.Contains("collider=on", shows[13]);
    }

    [Fact]
    public void PotionsHealOnlyWhenHurtAndCoinsFillThePurse()
    {
        // At full health neither potion is used, so the counts stay at 3 and 1.
        Play full = Play.Run("GamePlay", "wait 1; tap HelpHealth; tap HelpBigHealth; state", Done);
        Assert.Equal(3, full.Int("numberHealth"));
        Assert.Equal(1, full.Int("numberBigHealth"));

        // After 11 s the hero is hurt. The single potion refills the bar to an offset of 0, and
        // the second tap, with none left, keeps the count at 0.
        Play hurt = Play.Run("GamePlay", "wait 11; show health-bar; tap HelpHealth; show health-bar; state; wait 2; tap HelpHealth; state", Done + "numberHealth=1");
        // Splitting on every echo makes shows[n] the n-th command's output: shows[4] is the bar
        // after the potion, and shows[5] is the state.
        string[] shows = hurt.Output.Split("> ");
        Assert.StartsWith("(-", hurt.Output.Split("clip=")[1]);
        Assert.Contains("clip=(0, 0, 1, 1)", shows[4]);
        Assert.Contains("numberHealth=0", shows[5]);
        Assert.Equal(0, hurt.Int("numberHealth"));

        // The coin drops at (1.12, -2.65) after the two strikes and is picked up by walking right
        // into it. It adds 20 both to the purse and to the stage's gold.
        Play coin = Play.Run("GamePlay", "wait 7; " + Play.Repeat(Play.StrikeBothSides, 2) + "; show Coin(Clone); press right; wait 0.6; release right; "
            + "wait 1; show Coin(Clone); state", Play.Strong, 4);
        Assert.Contains("Coin(Clone): active=True position=(1.12, -2.65, 0)", coin.Output);
        Assert.Contains("no object Coin(Clone)", coin.After("wait 1"));
        Assert.Equal(20, coin.Int("TotalCoin"));
        Assert.Equal(20, coin.Int("TotalgoldStage"));
        // With Dog=1 set, the purse still ends at 20 after the same walk.
        Play once = Play.Run("GamePlay", "wait 7; " + Play.Repeat(Play.StrikeBothSides, 2) + "; press right; wait 0.6; release right; wait 1; state",
            Play.Strong + "Dog=1", 80);
        Assert.Equal(20, once.Int("TotalCoin"));
    }

    [Fact]
    public void AttackPickupDoublesDamageForTenSeconds()
    {
        // At stage 61, weapon 3 at its best clears the first wave and leaves an attack pickup.
        // Touching the pickup sets hesotangdame to 2 and shows its icon; 10.5 s later, both have
        // been reset.
        Play p = Play.Run("GamePlay", "wait 2.1; " + Play.Repeat("tap Skill2; wait 1.1; tap Skill1; wait 1.1; " + Play.StrikeBothSides, 5)
            + "; show AttackItem(Clone); press right; wait 0.8; release right; state; show icon-attack; wait 10.5; state; show icon-attack",
            "Tutorial=4 stage=61 indexVukhi=3 levelUpgrade3=5 levelUpgrade0=5 levelPlayer=89", 2);
        // steps[0] runs up to the first state, so it holds the show of the pickup made before the
        // walk.
        string[] steps = p.Output.Split("> state");
        Assert.Contains("AttackItem(Clone): active=True", steps[0]);
        Assert.Contains("hesotangdame=2", steps[1]);
        Assert.Contains("icon-attack: active=True", steps[1]);
        Assert.Contains("hesotangdame=1", steps[2]);
        Assert.Contains("icon-attack: active=False", steps[2]);
    }
}
