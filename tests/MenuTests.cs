/// <summary>The Menu scene.</summary>
public class MenuTests
{
    [Fact]
    public void MenuOpenShowsSavedSettingsAndStartsServices()
    {
        // The profile saves sound and music as off; the trailing scene map and scene Menu reopen
        // the menu so the second visit can be checked for a repeated Google Play sign-in.
        Play p = Play.Run("Menu", "show SoundOn; show SoundOff; show MusicOff; show Audio; show Start; wait 2.4; show Start; wait 0.2; show Start; show Logo; "
            + "scene map; scene Menu",
            "key_sound=0 key_music=0");
        Assert.Contains("SoundOn: active=False", p.Output);
        Assert.Contains("SoundOff: active=True", p.Output);
        Assert.Contains("MusicOff: active=True", p.Output);
        // Last reads the final printed mute value, so this is the state after the menu was
        // reopened.
        Assert.Equal("True", p.Last("mute"));
        Assert.Contains("[analytics] session started", p.Output);
        Assert.Contains("[analytics] screen Menu", p.Output);
        Assert.Contains("[google play] connected", p.Output);
        Assert.DoesNotContain("[google play]", p.After("scene Menu"));
        Assert.Contains("[facebook] initialised", p.Output);
        // The Start collider is still off 2.4 s in and is on 0.2 s later, so Start takes taps only
        // from some point in that window.
        Assert.Contains("collider=off", p.After("wait 2.4"));
        Assert.Contains("collider=on", p.After("wait 0.2"));
        Assert.Contains("Logo: active=True position=(2.6, 1.9, 0) scale=(1.2, 1.2, 1.2)", p.Output);
    }

    [Fact]
    public void StartLoadsTheMapAfterAFifthOfASecond()
    {
        // The first tap comes too early; the second comes 2.6 s in, once Start responds.
        Play p = Play.Run("Menu", "tap Start; wait 2.6; tap Start; wait 0.1; show Start; wait 0.2; state");
        Assert.Contains("Start does not respond", p.Output);
        // Only the output between wait 0.1 and wait 0.2 is checked: the map is not loaded 0.1 s
        // after the tap but is loaded by 0.3 s.
        Assert.DoesNotContain("loaded map", p.After("wait 0.1").Split("> wait 0.2")[0]);
        Assert.Contains("[scene] loaded map", p.After("wait 0.2"));
    }

    [Fact]
    public void SettingSlidesTheButtonsOutAndBack()
    {
        Play p = Play.Run("Menu", "tap Setting; wait 0.5; show btnMusic; show Rank; tap Setting; wait 0.5; show btnSound");
        // After one tap and 0.5 s the buttons sit at x 7 on separate rows; the second tap leaves
        // btnSound at y -4.
        Assert.Contains("btnMusic: active=True position=(7, -4.9, 0)", p.Output);
        Assert.Contains("Rank: active=True position=(7, -6.7, 0)", p.Output);
        Assert.Contains("btnSound: active=True position=(7, -4, 0)", p.Output);
    }

    [Fact]
    public void SoundAndMusicIconsSwitchTheSettings()
    {
        Play p = Play.Run("Menu", "tap SoundOn; show SoundOff; show Audio; tap Rate; show Audio; tap MusicOn; show MusicOff; show Audio; "
            + "state; tap MusicOff; tap SoundOff; show SoundOn; tap Rate; show Audio; state");
        // Every played= count in output order, one for each show Audio: [0] after SoundOn is
        // tapped, [1] after Rate with sound off, [2] after MusicOn, [3] after Rate once sound is
        // back on.
        int[] played = System.Text.RegularExpressions.Regex.Matches(p.Output, "played=(\\d+)").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
        Assert.Contains("SoundOff: active=True", p.After("tap SoundOn"));
        // Tapping Rate with sound off leaves the count unchanged, while the later Rate tap with
        // sound on adds exactly one.
        Assert.Equal(played[0], played[1]);
        Assert.Contains("MusicOff: active=True", p.After("tap MusicOn"));
        Assert.Contains("mute=True", p.After("tap MusicOn"));
        // Turning music off saves both keys as 0, and turning sound back on saves both as 1.
        Assert.Contains("key_sound=0 key_music=0", p.After("tap MusicOn"));
        Assert.Contains("SoundOn: active=True", p.After("tap SoundOff"));
        Assert.Contains("mute=False", p.After("tap SoundOff"));
        Assert.Contains("key_sound=1 key_music=1", p.After("tap SoundOff"));
        Assert.Equal(played[1] + 1, played[3]);
    }

    [Fact]
    public void RankRateAndFacebook()
    {
        Play p = Play.Run("Menu", "tap Rank; tap Rate; state; tap Facebook");
        Assert.Contains("[leaderboard] YOUR_LEADERBOARD_ID_GOLD shown", p.Output);
        Assert.Contains("[rate] rating page opened", p.Output);
        // Int parses the last printed rate value, which is 1 after a single Rate tap.
        Assert.Equal(1, p.Int("rate"));
        Assert.Contains("[analytics] event Rate / Menu / Menu / 1", p.Output);
        string facebook = p.After("tap Facebook");
        // The app profile URL is opened before the web URL.
        Assert.True(facebook.IndexOf("[url] fb://profile/") < facebook.IndexOf("[url] https://www.facebook.com/"));
    }
}
