/// <summary>The enemies, kills, exp and levels.</summary>
public class EnemyTests
{
    const string Done = "Tutorial=4 ";

    [Fact]
    public void EnemyWalksUpAttacksFlinchesFallsGetsUpDiesAndFades()
    {
        // The first enemy appears by 2.05 s. Six seconds later it is attacking, then it is hit by
        // an attack and by Skill1, and finally by eight more attack taps.
        Play p = Play.Run("GamePlay", "wait 2.05; show Enemy0(Clone); wait 6; show Enemy0(Clone); show health-bar; tap Attack; wait 0.3; "
            + "show Enemy0(Clone); show health; wait 0.5; tap Skill1; wait 0.7; show Enemy0(Clone); wait 1.3; show Enemy0(Clone); "
            + Play.Repeat("tap Attack; wait 0.55", 8) + "; show Enemy0(Clone); wait 2.5; show Enemy0(Clone); wait 0.5; show Enemy0(Clone)", Done);
        // shows[n] holds the output of the n-th show, plus any commands that follow it up to the
        // next show.
        string[] shows = p.Output.Split("> show");
        // The enemy walks in from x 5.97 facing left and stops at x 1.05 to attack.
        Assert.Contains("position=(5.97, -1.8, 0)", shows[1]);
        Assert.Contains("animation=Cr_Walk flipX=True", shows[1]);
        Assert.Contains("position=(1.05, -1.8, 0)", shows[2]);
        Assert.Contains("animation=Cr_attack", shows[2]);
        // A bar offset of -1 reads as empty and 0 as full, so -0.048 means the hero lost about
        // 4.8% of health to the attack.
        Assert.Contains("clip=(-0.048, 0, 1, 1)", shows[3]);
        Assert.Contains("animation=Cr_hit", shows[4]);
        Assert.Contains("clip=(0.1, 0, 1, 1)", shows[5]);
        Assert.Contains("animation=CR_nga", shows[6]);
        // A stage-one enemy starts at 500 health, so it has lost 150 to one attack and Skill1.
        Assert.Contains("HealthMaxEnemy=350", shows[6]);
        Assert.Contains("animation=CR_dung len", shows[7]);
        // The eight attack taps empty the 350 that were left. The body then fades to alpha 0.19
        // before its object is removed.
        Assert.Contains("HealthMaxEnemy=0", shows[8]);
        Assert.Contains("alpha=0.19", shows[9]);
        Assert.Contains("no object Enemy0(Clone)", shows[10]);
    }

    [Theory]
    [InlineData("stage=1", "typeOfEnemy=0 damageEnemy=6 HealthMaxEnemy=500")]
    [InlineData("stage=3 isHard=1", "typeOfEnemy=2 damageEnemy=24 HealthMaxEnemy=2420")]
    [InlineData("stage=45", "typeOfEnemy=12 damageEnemy=1350 HealthMaxEnemy=204000")]
    [InlineData("stage=55", "typeOfEnemy=9 damageEnemy=1925 HealthMaxEnemy=405000")]
    public void EnemyHealthAndDamageFollowStageBandAndMode(string stage, string enemy)
    {
        // Four enemy types are shown because only the one that spawned prints its numbers; the
        // others print "no object".
        Play p = Play.Run("GamePlay", "wait 2.05; show Enemy0(Clone); show Enemy2(Clone); show Enemy9(Clone); show Enemy12(Clone)", Done + stage);
        Assert.Contains(enemy, p.Output);
    }

    [Fact]
    public void KillAddsExpAndAFullBarRaisesTheLevelAndRefillsHealth()
    {
        // ExpEnemyDie=95 is 5 short of the 100-point level-one bar, so the kill's 10 exp fills it.
        // The hero reaches level 2, exp returns to 0, the exp bar reads -1 and health refills to
        // 0.
        Play p = Play.Run("GamePlay", "wait 8; show health-bar; " + Play.Repeat("tap Attack; wait 0.55", 12) + "; state; show exp-bar; show health-bar; wait 6; show health-bar",
            Done + "ExpEnemyDie=95");
        // The first bar shown already has a negative offset, so the hero was hurt before the
        // refill.
        Assert.StartsWith("(-", p.Output.Split("clip=")[1]);
        Assert.Equal(1, p.Int("numberKill"));
        Assert.Equal(1, p.Int("Key_numberkill"));
        Assert.Equal(2, p.Int("levelPlayer"));
        Assert.Equal(0, p.Int("ExpEnemyDie"));
        Assert.Contains("clip=(-1, 0, 1, 1)", p.After("show exp-bar"));
        Assert.Contains("clip=(0, 0, 1, 1)", p.After("show exp-bar"));
        Assert.Contains("clip=(-0.024, 0, 1, 1)", p.After("wait 6"));
        Play partial = Play.Run("GamePlay", "wait 8; " + Play.Repeat("tap Attack; wait 0.55", 12) + "; state; show exp-bar", Done + "ExpEnemyDie=50");
        // One kill adds 10 exp: 50 becomes 60, which shows as an offset of -0.4, 60% of the
        // 100-point bar.
        Assert.Equal(60, partial.Int("ExpEnemyDie"));
        Assert.Contains("clip=(-0.4, 0, 1, 1)", partial.Output);
    }
}

/// <summary>The bosses' own patterns, met after the first wave of their stage is cleared.</summary>
public class BossTests
{
    /// <summary>Weapon 3 at its best: its skills hit all around, so the first wave falls whatever side it comes from.</summary>
    static readonly string ClearFirstWave = "wait 2.1; " + Play.Repeat("tap Skill2; wait 1.1; tap Skill1; wait 1.1; " + Play.StrikeBothSides, 5);

    /// <summary>
    /// These settings give weapon 3 and upgrade 0 level 5 and put the player at level 89, enough
    /// for ClearFirstWave to clear the first wave.
    /// </summary>
    const string Dao = "Tutorial=4 indexVukhi=3 levelUpgrade3=5 levelUpgrade0=5 levelPlayer=89 ";

    /// <summary>How much of the health bar went between the first and the last show of it.</summary>
    static double Burnt(Play p)
    {
        // The first number of each clip=( is the bar's offset. The first offset minus the last
        // gives the share of the bar lost; going from -0.1 to -0.35 gives 0.25.
        string[] clips = p.Output.Split("clip=(");
        return double.Parse(clips[1].Split(',')[0]) - double.Parse(clips[^1].Split(',')[0]);
    }

    [Fact]
    public void LaserBossBurnsFromAfarAndThrowsBombsNearer()
    {
        // After the first wave the laser boss attacks from x 18, and the hero's bar drops while
        // the boss is far away. Walking right for 3 s brings the hero near enough for bombs.
        Play p = Play.Run("GamePlay", ClearFirstWave + "; show health-bar; wait 1; show Enemy21(Clone); show health-bar; show LaserHit(Clone); "
            + "press right; wait 3; release right; wait 2; state", Dao + "stage=30");
        string[] shows = p.Output.Split("> show");
        Assert.Contains("Enemy21(Clone): active=True position=(18,", shows[2]);
        Assert.Contains("animation=attack ", shows[2]);
        double before = double.Parse(shows[1].Split("clip=(")[1].Split(',')[0]);
        double after = double.Parse(shows[3].Split("clip=(")[1].Split(',')[0]);
        Assert.True(after < before);
        Assert.Contains("LaserHit(Clone): active=True", shows[4]);
        Assert.True(p.Int("AllBoom") > 0);

        // The burn follows game time: at x1.3, 8 s burn as much as 10.4 s at x1.
        Play normal = Play.Run("GamePlay", ClearFirstWave + "; show health-bar; wait 10.4; show health-bar", Dao + "stage=30");
        Play fast = Play.Run("GamePlay", ClearFirstWave + "; tap speed; show health-bar; wait 8; show health-bar", Dao + "stage=30");
        // Eight seconds at timeScale 1.3 is 10.4 s of game time, so both runs must burn the same
        // share within 0.01.
        Assert.InRange(Burnt(fast), Burnt(normal) - 0.01, Burnt(normal) + 0.01);
    }

    [Fact]
    public void SinkingBossTakesDamageOnlyWhileSunk()
    {
        // A hit during attack1 leaves the boss at its full 1,500,000. After it sinks to y -3.5,
        // the hero turns left, and the next hit takes 48,200.
        Play p = Play.Run("GamePlay", ClearFirstWave + "; wait 4.4; tap Attack; wait 0.3; show Enemy22(Clone); wait 4.5; press left; wait 0.04; release left; tap Attack; wait 0.3; show Enemy22(Clone)",
            Dao + "stage=40");
        string[] shows = p.Output.Split("> show");
        Assert.Contains("HealthMaxEnemy=1500000", shows[1]);
        Assert.Contains("animation=attack1", shows[1]);
        Assert.Contains("animation=met", shows[2]);
        Assert.Contains("position=(-0, -3.5, 0)", shows[2]);
        Assert.Contains("HealthMaxEnemy=1451800", shows[2]);
    }
}
