/*
 * Builds every scene in code. Register names the enemy layer, reads the skeleton file into rigs,
 * and maps each scene name to a builder method. Each builder calls Kept first, then creates
 * objects through small helpers (Obj, Button, Text, Box, Rig, Pickup, Effect, Enemy) and wires
 * them into its controller's fields. Rig and Enemy read from rigs, so LoadRigs must run before any
 * scene is built. Prefab passes an object to Engine.MakeAsset, and every prefab below goes through
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using PathologicalGames;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// The scenes, in place of the engine's scene files: the objects that the scripts look up, with their
/// names, tags, components and field values. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Maps rig names to skeleton data and is filled by LoadRigs. Rig, Enemy and GamePlay index it
    /// directly, so a name missing from the file throws KeyNotFoundException when the scene is
    /// built.
    /// </summary>
    static readonly Dictionary<string, SkeletonDataAsset> rigs = new Dictionary<string, SkeletonDataAsset>();

    public static void Register()
    {
        // Layer 8 gets the name that Enemy looks up with LayerMask.NameToLayer, so it has to be
        // set before any scene is built.
        LayerMask.names[8] = "Enemy";
        // The skeleton file is read from the program's own directory. File.ReadAllLines throws if
        // the file is missing, so registration fails before any scene loads.
        LoadRigs(Path.Combine(AppContext.BaseDirectory, "skeletons.txt"));
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("map", Map);
        Engine.RegisterScene("Loading", Loading);
        Engine.RegisterScene("GamePlay", GamePlay);
        // The shop scene is built from the kept objects alone.
        Engine.RegisterScene("shop", Kept);
    }

    /// <summary>Reads the placeholder skeleton data: [rig], "slots: a, b", then name | seconds | event@time, ...</summary>
    static void LoadRigs(string path)
    {
        // Holds the current section. A slots line or an animation line that comes before any
        // [name] header dereferences this null and throws.
        SkeletonDataAsset rig = null;
        foreach (string raw in File.ReadAllLines(path))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (line.StartsWith("["))
            {
                // Trim strips brackets from both ends, so "[hero0]" names the rig hero0. A header
                // repeated later replaces the earlier rig in the table.
                rig = new SkeletonDataAsset { name = line.Trim('[', ']') };
                rigs[rig.name] = rig;
            }
            else if (line.StartsWith("slots:"))
            {
                // Substring(6) drops "slots:", so "slots: a, b" adds a and b. Several slots lines
                // append to the same list, and the slot count later sets how many weapon sprites
                // the rig gets.
                foreach (string slot in line.Substring(6).Split(',')) rig.slots.Add(slot.Trim());
            }
            else
            {
                string[] parts = line.Split('|');
                string anim = parts[0].Trim();
                rig.durations[anim] = Number(parts[1]);
                List<Spine.Event> events = new List<Spine.Event>();
                if (parts.Length > 2)
                    foreach (string e in parts[2].Split(','))
                    {
                        string[] at = e.Split('@');
                        events.Add(new Spine.Event(at[0].Trim(), Number(at[1])));
                    }
                // A repeated animation name overwrites both its duration and its events.
                rig.events[anim] = events;
            }
        }
    }

    /// <summary>
    /// The invariant culture makes "0.8" parse the same in every locale; malformed text throws.
    /// </summary>
    static float Number(string s) => float.Parse(s.Trim(), System.Globalization.CultureInfo.InvariantCulture);

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The parent is set before localPosition, so x and y are offsets from the parent.
        // SetActive comes last, so the object leaves this method with the requested flag.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Returns its argument, so the call can wrap an expression in place.
    /// </summary>
    static GameObject Prefab(GameObject go)
    {
        Engine.MakeAsset(go);
        return go;
    }

    /// <summary>
    /// Makes a clickable object: a Collider, a sprite named after the object, and a tk2dUIItem that
    /// sends the click, down and up method names to target. The object name is what the launcher's
    /// tap, press and release commands look up.
    /// </summary>
    static GameObject Button(string name, GameObject target, string click, GameObject parent = null, float x = 0, float y = 0,
        string down = "", string up = "", bool active = true)
    {
        GameObject go = Obj(name, parent, x, y, active);
        go.AddComponent<Collider>();
        go.AddComponent<tk2dSprite>().spriteName = name;
        tk2dUIItem item = go.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = click;
        item.SendMessageOnDownMethodName = down;
        item.SendMessageOnUpMethodName = up;
        return go;
    }

    static tk2dTextMesh Text(string name, GameObject parent = null, bool active = true) =>
        Obj(name, parent, 0, 0, active).AddComponent<tk2dTextMesh>();

    /// <summary>
    /// A 2D box sized in world units. A trigger box reports overlaps instead of blocking movement.
    /// </summary>
    static Collider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        Collider2D box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static SkeletonAnimation Rig(GameObject go, string rig)
    {
        SkeletonAnimation anim = go.AddComponent<SkeletonAnimation>();
        // A null rig name leaves the skeleton data empty; any other name must exist in rigs.
        anim.skeletonDataAsset = rig == null ? null : rigs[rig];
        return anim;
    }

    /// <summary>
    /// Creates a bare object that carries only a name, used for placeholder clips and sprites.
    /// </summary>
    static T Named<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    static Sprite[] Sprites(string prefix, int count)
    {
        Sprite[] sprites = new Sprite[count];
        // Names come in groups of five. With prefix weapon0 and count 10, i=0 gives weapon0-1-1,
        // i=4 gives weapon0-1-5, i=5 gives weapon0-2-1 and i=9 gives weapon0-2-5. The middle
        // number therefore runs over the slots and the last one over 1 to 5.
        for (int i = 0; i < count; i++) sprites[i] = Named<Sprite>(prefix + "-" + (i / 5 + 1) + "-" + (i % 5 + 1));
        return sprites;
    }

    /// <summary>The objects kept across scenes; each scene brings its copy, which removes itself.</summary>
    static void Kept()
    {
        // Every builder calls this first, so each scene load creates a new Audio object, and
        // AudioController.Awake destroys that copy when an instance already exists.
        GameObject audio = Obj("Audio");
        audio.tag = "Audio";
        AudioSource music = audio.AddComponent<AudioSource>();
        music.clip = Named<AudioClip>("music-menu");
        AudioController controller = audio.AddComponent<AudioController>();
        controller.MusicBackground = music;
        // Every AudioClip field gets a placeholder clip named after the field (clipWinner gets a
        // clip named clipWinner), so a new clip field is filled with no change here.
        // MusicBackground is an AudioSource and is passed over.
        foreach (FieldInfo f in typeof(AudioController).GetFields())
            if (f.FieldType == typeof(AudioClip)) f.SetValue(controller, Named<AudioClip>(f.Name));
        GameObject ga = Obj("GA");
        ga.tag = "GA";
        ga.AddComponent<GoogleAnalyticsV4>();
        Obj("AdmobController").AddComponent<MyAdmobController>();
    }

    static void Menu()
    {
        Kept();
        GameObject menu = Obj("MenuController");
        MenuController mc = menu.AddComponent<MenuController>();
        mc.Logo = Obj("Logo", null, 0, 3);
        mc.Cloud = Obj("Cloud", null, -8, 2);
        mc.TaptoPlay = Obj("TapToPlay", null, 0, -3);
        mc.StartGame = Button("Start", menu, "OnclickStart", null, 0, -3);
        mc.StartGame.GetComponent<Collider>().enabled = false;
        GameObject setting = Button("Setting", menu, "OnclickSetting", null, 7, -4);
        // btnMusic and btnSound are plain holders under Setting, and each one parents its own on
        // and off buttons.
        mc.btnMusic = Obj("btnMusic", setting);
        mc.btnSound = Obj("btnSound", setting);
        mc.btnRank = Button("Rank", menu, "OnclickRank", setting);
        // The array order is SoundOn, SoundOff, MusicOn, MusicOff, and code that indexes
        // sound_music depends on it.
        mc.sound_music = new[]
        {
            Button("SoundOn", menu, "OnclickSoundOn", mc.btnSound), Button("SoundOff", menu, "OnclickSoundOff", mc.btnSound),
            Button("MusicOn", menu, "OnclickMusicOn", mc.btnMusic), Button("MusicOff", menu, "OnclickMusicOff", mc.btnMusic)
        };
        Button("Rate", menu, "OnclickRate", null, -7, -4);
        Button("Facebook", menu, "OnclickFacebook", null, -6, -4);
    }

    static void Map()
    {
        Kept();
        GameObject map = Obj("MapController");
        MapController mc = map.AddComponent<MapController>();
        mc.MapEasy = Obj("MapEasy");
        // The easy map starts shown and the hard map hidden.
        mc.MapHard = Obj("MapHard", null, 0, 0, false);
        mc.MapLevel = new GameObject[5];
        mc.MapLevelHard = new GameObject[5];
        // Map 1 of each mode is a visible button. Maps 2 to 6 are built hidden in MapLevel and
        // MapLevelHard, where index 0 holds map 2, and each SelectItem.index equals the map
        // number.
        Button("btn-select-map-1", map, "onClickMap", mc.MapEasy).AddComponent<SelectItem>().index = 1;
        Button("hard-map-1", map, "onClickMapHard", mc.MapHard).AddComponent<SelectItem>().index = 1;
        for (int i = 0; i < 5; i++)
        {
            mc.MapLevel[i] = Button("map-" + (i + 2), map, "onClickMap", mc.MapEasy, 0, 0, "", "", false);
            mc.MapLevel[i].AddComponent<SelectItem>().index = i + 2;
            mc.MapLevelHard[i] = Button("hard-map-" + (i + 2), map, "onClickMapHard", mc.MapHard, 0, 0, "", "", false);
            mc.MapLevelHard[i].AddComponent<SelectItem>().index = i + 2;
        }
        mc.WindowsStage = Obj("WindowsStage", null, 0, 0, false);
        mc.WindowsStageHard = Obj("WindowsStageHard", null, 0, 0, false);
        // Builds sixty stage buttons per mode, stage-1 to stage-60 and hard-stage-1 to
        // hard-stage-60, with SelectItem.index set to the stage number. They sit under windows
        // that start hidden.
        for (int stage = 1; stage <= 60; stage++)
        {
            Button("stage-" + stage, map, "onClickInGame", mc.WindowsStage).AddComponent<SelectItem>().index = stage;
            Button("hard-stage-" + stage, map, "onClickInGame", mc.WindowsStageHard).AddComponent<SelectItem>().index = stage;
        }
        mc.EndlessTong = Obj("EndlessTong", mc.MapEasy, 0, 0, false);
        mc.Endless = Obj("Endless", mc.EndlessTong);
        // Endless goes through the same onClickInGame handler, with index 61, one past the last
        // stage.
        Button("endless", map, "onClickInGame", mc.EndlessTong).AddComponent<SelectItem>().index = 61;
        GameObject hand = Prefab(Obj("HandTutorial"));
        hand.AddComponent<HandController>();
        mc.HandTutorial = hand;
        mc.texhMeshTotalCoin = Text("coin-text");
        mc.texhMeshHealth = Text("health-text");
        mc.texhMeshHealthMax = Text("big-health-text");
        mc.Hardtext = Obj("Hardtext");
        mc.Easytext = Obj("Easytext", null, 0, 0, false);
        // The switch-map button starts hidden, so only the Named fallback in the launcher can find
        // it.
        mc.switchMap = Button("switch-map", map, "OnclickSwitchMap", null, 0, 0, "", "", false);
        Button("btn-go-shop", map, "onClickShop", null, 5, -1);
        Button("btn-return-menu", map, "onClickMenu", null, -7, 4);
    }

    static void Loading()
    {
        Kept();
        Obj("LoadingController").AddComponent<LoadingController>();
    }

    static GameObject Effect(string name, bool body = false, bool rig = false, PlayerController hero = null)
    {
        GameObject go = Obj(name);
        // A gravityScale of 0 keeps a thrown effect on its path instead of letting it drop.
        if (body) go.AddComponent<Rigidbody2D>().gravityScale = 0;
        if (rig) Rig(go, null);
        if (hero != null)
        {
            // the hit: tall enough that an effect thrown overhead reaches the enemies on the ground
            Box(go, 1, 8, true);
            go.AddComponent<BulletController>().Player = hero;
        }
        return Prefab(go);
    }

    /// <summary>A pickup: it falls and lands, and its trigger is what the hero touches.</summary>
    static GameObject Pickup(string name, string tag)
    {
        // A pickup has two boxes: a solid 0.3 box that rests on surfaces and a 0.6 trigger around
        // it. The sprite is named after the object.
        GameObject go = Obj(name);
        go.tag = tag;
        go.AddComponent<Rigidbody2D>();
        Box(go, 0.3f, 0.3f);
        Box(go, 0.6f, 0.6f, true);
        go.AddComponent<tk2dSprite>().spriteName = name;
        return go;
    }

    /// <summary>
    /// Gives the rig name for each enemy type index, 25 entries in all. Types 0 to 17 come three to
    /// a rig, 18 is enemy-giant, and 19 to 24 are boss1 to boss6.
    /// </summary>
    static readonly string[] enemyRigs =
    {
        "enemy-cr", "enemy-cr", "enemy-cr", "enemy-chay", "enemy-chay", "enemy-chay", "enemy-sword", "enemy-sword", "enemy-sword",
        "enemy-spear", "enemy-spear", "enemy-spear", "enemy-heavy", "enemy-heavy", "enemy-heavy", "enemy-archer", "enemy-archer",
        "enemy-archer", "enemy-giant", "boss1", "boss2", "boss3", "boss4", "boss5", "boss6"
    };

    /// <summary>An enemy prefab; shared holds the arrow, bomb, laser, laser core, boss 4's hit and ulti, the
    /// laser's hit and the two blood effects.</summary>
    static GameObject Enemy(int type, GameObject[] items, GameObject[] shared)
    {
        GameObject go = Obj("Enemy" + type);
        go.layer = LayerMask.NameToLayer("Enemy");
        Rig(go, enemyRigs[type]);
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        // Only type 22, whose rig is boss4, gets a kinematic body, which forces and gravity do not
        // move.
        body.isKinematic = type == 22;
        Box(go, 0.6f, 2);
        Obj("attack", go, 0.8f, 0.5f);
        Obj("attack1", go, 0.5f, 1.2f);
        EnemyController ec = go.AddComponent<EnemyController>();
        ec.typeOfEnemy = type;
        ec.Item = items;
        ec.ClipHealthEnemy = Obj("health", go, 0, 1.4f).AddComponent<tk2dClippedSprite>();
        // The shared array must hold at least nine entries. Entries 0 to 8 map in order onto these
        // fields, so reordering the array in GamePlay swaps the effects.
        ec.Bow = shared[0];
        ec.Bom = shared[1];
        ec.Laze = shared[2];
        ec.childLaze = shared[3];
        ec.EffHitOfBoss4 = shared[4];
        ec.EffSkillUltoBoss4 = shared[5];
        ec.effHitlaze = shared[6];
        ec.blood = shared[7];
        ec.blood1 = shared[8];
        // Types 0 to 18, the ones that are not bosses, get a ragdoll death and weapon equipment.
        // Types 19 to 24 get neither.
        if (type < 19)
        {
            go.AddComponent<SkeletonRagdoll2D>();
            go.AddComponent<ExplosionRagdoll2D>();
            EquipmentEnemyController eq = go.AddComponent<EquipmentEnemyController>();
            eq.slot = rigs[enemyRigs[type]].slots.ToArray();
            // Weapon sprites come five per slot: a rig with 3 slots gets 15 sprites,
            // enemy-weapon-1-1 through enemy-weapon-3-5.
            eq.Sprite = Sprites("enemy-weapon", 5 * eq.slot.Length);
        }
        return Prefab(go);
    }

    static void GamePlay()
    {
        Kept();
        GameObject gp = Obj("GamePlayController");
        GamePlayController gc = gp.AddComponent<GamePlayController>();
        gp.AddComponent<SpawnPool>();

        // The ground is 60 wide and centred at x 6.75, so it spans -23.25 to 36.75. The TheEnd
        // walls at -7.5 and 21 stand inside that span.
        GameObject ground = Obj("Ground", null, 6.75f, -3.8f);
        ground.tag = "Platform";
        Box(ground, 60, 2);
        GameObject left = Obj("EdgeLeft", null, -7.5f, 0);
        left.tag = "TheEnd";
        Box(left, 1, 20);
        GameObject right = Obj("EdgeRight", null, 21, 0);
        right.tag = "TheEnd";
        Box(right, 1, 20);
        Obj("TotalGold", null, -4, 4.5f).tag = "TotalGold";
        Obj("Frog", null, -6, 3).AddComponent<FrogController>();

        // A centre at y -1.8 with a box 2 tall puts the hero's feet at -2.8, which is the top of
        // the ground box (-3.8 + 1).
        GameObject hero = Obj("Hero", null, 0, -1.8f);
        hero.tag = "Player";
        hero.AddComponent<Rigidbody2D>();
        Box(hero, 0.6f, 2);
        PlayerController pc = hero.AddComponent<PlayerController>();
        pc.stickman = new GameObject[10];
        // Builds ten hidden rigs, hero0 to hero9, one per weapon type, with typeOfWeapon equal to
        // the index. Each gets five sprites per slot, as the enemies do.
        for (int i = 0; i < 10; i++)
        {
            GameObject rig = pc.stickman[i] = Obj("stickman" + i, hero, 0, 0, false);
            Rig(rig, "hero" + i);
            rig.AddComponent<SkeletonGhost>();
            EquipmentController eq = rig.AddComponent<EquipmentController>();
            eq.typeOfWeapon = i;
            eq.slot = rigs["hero" + i].slots.ToArray();
            eq.Sprite = Sprites("weapon" + i, 5 * eq.slot.Length);
        }
        pc.attackOfCross = Obj("attackOfCross", hero, 0.8f, 0.5f);
        pc.AttackZed = Obj("AttackZed", hero, 1, 0.5f).transform;
        pc.SkillZed2 = Obj("SkillZed2", hero, -1.5f, 0).transform;
        pc.Tinker = Obj("Tinker", hero, -1, 1, false);
        pc.EffDragCloud = Obj("EffDragCloud", hero, 0, -0.8f, false);
        pc.EffStart = Obj("EffStart", hero);
        // The hero and the game controller hold references to each other.
        pc.target = gc;
        gc.Player = pc;

        // The clone starts hidden at x -1.5, the same offset as the SkillZed2 point, at the hero's
        // height, and uses the zed rig.
        GameObject clone = pc.PlayerPhanThan = Obj("PlayerPhanThan", null, -1.5f, -1.8f, false);
        clone.AddComponent<Rigidbody2D>();
        Box(clone, 0.6f, 2);
        Rig(clone, "zed");
        clone.AddComponent<PlayerZedController>();

        // the controls
        Button("left", hero, "", null, -7, -4, "Playergoleft", "PlayerIdle");
        Button("right", hero, "", null, -5, -4, "Playergoright", "PlayerIdle");
        Button("Attack", hero, "OnclickAttack", null, 7, -4);
        pc.Boxskill1 = Button("Skill1", hero, "OnclickSkill1", null, 5, -4);
        pc.Boxskill2 = Button("Skill2", hero, "OnclickSkill2", null, 5, -2);
        pc.BoxSlide = Button("Slide", hero, "OnclickSlide", null, 7, -2);
        pc.BoxHealth = Button("HelpHealth", hero, "OnclickHelpHealth", null, 3, -4);
        pc.BoxBigHealth = Button("HelpBigHealth", hero, "OnclickHelpHealth1", null, 3, -2);
        // The game controller reads the same sprites as the hero's two skill buttons.
        gc.skill1 = pc.Boxskill1.GetComponent<tk2dSprite>();
        gc.skill2 = pc.Boxskill2.GetComponent<tk2dSprite>();
        Button("Pause", gp, "OnclickPause", null, 7, 4);
        // The sprite name Button gave this object (speed) is overwritten with x1.
        Button("speed", gp, "MyTimeScale", null, 6, 4).GetComponent<tk2dSprite>().spriteName = "x1";
        pc.NumberCD = new GameObject[3];
        pc.texhMeshNumberCountdown = new tk2dTextMesh[3];
        // Three hidden cooldown counters in the order skill1, skill2, slide, with NumberCD[i] set
        // to the object of texhMeshNumberCountdown[i].
        string[] cooldowns = { "cd-skill1", "cd-skill2", "cd-slide" };
        for (int i = 0; i < 3; i++)
        {
            pc.texhMeshNumberCountdown[i] = Text(cooldowns[i], null, false);
            pc.NumberCD[i] = pc.texhMeshNumberCountdown[i].gameObject;
        }

        // the head-up display
        gc.texhMeshlevelPlayer = Text("level-text");
        gc.texhMeshTotalcoin = Text("coin-text");
        gc.texhMeshnumberHealth = Text("health-count");
        gc.texhMeshnumberBigHeath = Text("big-health-count");
        gc.texhMeshStage = Text("stage-text");
        gc.ExpOfPlayer = Obj("exp-bar").AddComponent<tk2dClippedSprite>();
        gc.ExpOfPlayer.ClipRect = new Rect(-1, 0, 1, 1);
        pc.bloodPlayer = Obj("health-bar").AddComponent<tk2dClippedSprite>();
        pc.bieutuongAttack = Obj("icon-attack", null, 0, 0, false);
        pc.bieutuongThu = Obj("icon-defense", null, 0, 0, false);
        gc.WeatherRandom = new[] { Obj("storm", null, 0, 0, false), Obj("snow", null, 0, 0, false), Obj("rain", null, 0, 0, false) };
        gc.Bg_gamePlay = new GameObject[6];
        for (int i = 0; i < 6; i++) gc.Bg_gamePlay[i] = Obj("bg-" + (i + 1), null, 0, 0, false);
        gc.DOG = Obj("Dog", null, -2, -2, false);
        gc.stickTutorial = Obj("stickTutorial");
        gc.AudioClipClip = new[] { Named<AudioClip>("music-battle-1"), Named<AudioClip>("music-battle-2"), Named<AudioClip>("music-battle-3") };

        // the tutorial hands: left, right, Attack, Skill1, Skill2, Slide
        pc.HandTutorial = new GameObject[6];
        string[] hands = { "hand-left", "hand-right", "hand-attack", "hand-skill1", "hand-skill2", "hand-slide" };
        // The first two hands, for left and right, get a HandMoveTut whose target point sits above
        // their button, at x -7 or -5 and y -3. isRight is true only for index 1, and the other
        // four hands get a HandController.
        for (int i = 0; i < 6; i++)
        {
            pc.HandTutorial[i] = Obj(hands[i], null, 0, -3, false);
            if (i < 2)
            {
                HandMoveTut slide = pc.HandTutorial[i].AddComponent<HandMoveTut>();
                slide.isRight = i == 1;
                slide.posMove = Obj(hands[i] + "-to", null, i == 0 ? -7 : -5, -3).transform;
            }
            else pc.HandTutorial[i].AddComponent<HandController>();
        }

        // the windows
        gc.systemPause = Obj("PauseWindow", null, 0, 0, false);
        // The pause, win and lose windows share the restart and map handlers, so each window's
        // buttons need their own object names (pause-replay, replay, lose-replay) for the
        // launcher's lookup by name.
        Button("Continue", gp, "OnclickContinue", gc.systemPause);
        Button("pause-replay", gp, "OnclickRestart", gc.systemPause);
        Button("pause-map", gp, "OnclickMap", gc.systemPause);
        gc.systemWin = Obj("WinWindow", null, 0, 0, false);
        // The win texts are kills, gold and bonus; the lose window below has only kills and gold.
        gc.texhMeshWinLose = new[] { Text("win-kills", gc.systemWin), Text("win-gold", gc.systemWin), Text("win-bonus", gc.systemWin) };
        Button("next", gp, "OnclickNext", gc.systemWin);
        Button("replay", gp, "OnclickRestart", gc.systemWin);
        Button("win-map", gp, "OnclickMap", gc.systemWin);
        gc.HandTutorial = Obj("hand-win", gc.systemWin, 0, 0, false);
        gc.HandTutorial.AddComponent<HandController>();
        GiftController gift = gc.systemWin.AddComponent<GiftController>();
        // The five gift objects start hidden, and the coin text sits inside gift-coin, which is
        // bonus[0].
        gift.bonus = new[] { Obj("gift-coin", gc.systemWin, 0, 0, false), Obj("gift-1", gc.systemWin, 0, 0, false),
            Obj("gift-2", gc.systemWin, 0, 0, false), Obj("gift-3", gc.systemWin, 0, 0, false), Obj("gift-4", gc.systemWin, 0, 0, false) };
        gift.texhMeshcoin = Text("gift-coin-text", gift.bonus[0]);
        // The lose window belongs to the hero controller, while the pause and win windows belong
        // to the game controller.
        pc.systemLose = Obj("LoseWindow", null, 0, 0, false);
        pc.texhMeshWinLose = new[] { Text("lose-kills", pc.systemLose), Text("lose-gold", pc.systemLose) };
        Button("lose-replay", gp, "OnclickRestart", pc.systemLose);
        Button("lose-map", gp, "OnclickMap", pc.systemLose);

        // the prefabs
        pc.Effskill2Cloud = Effect("Effskill2Cloud", false, false, pc);
        pc.Effskill1Cloud = Effect("Effskill1Cloud", true, false, pc);
        pc.Bullet1Cross = Effect("Bullet1Cross", true, false, pc);
        pc.Bullet2Cross = Effect("Bullet2Cross", true, false, pc);
        pc.Effskill22Cross = Effect("Effskill22Cross", true, false, pc);
        pc.Effskill1Cross = Effect("Effskill1Cross", true, false, pc);
        pc.Effskill2Cross = Effect("Effskill2Cross", true, false, pc);
        pc.Effskill2Katana = Effect("Effskill2Katana", false, false, pc);
        pc.Effskill2Claw = Effect("Effskill2Claw", true, false, pc);
        pc.Effskill2Pike = Effect("Effskill2Pike", false, true, pc);
        pc.Effatk5Zed = Effect("Effatk5Zed", true, true, pc);
        pc.Effskill1Zed = Effect("Effskill1Zed", true, true, pc);
        // These four effects get no hero, so they have no hit box and no BulletController.
        pc.EffOfBuffHealth = Effect("EffOfBuffHealth");
        pc.EffOfLevelUp = Effect("EffOfLevelUp");
        pc.tangAttack = Effect("tangAttack");
        pc.tangDefense = Effect("tangDefense");
        GameObject coin = Prefab(Pickup("Coin", "Coin"));
        coin.AddComponent<GoldController>();
        // The items order is Coin, AttackItem, DefenseItem. Only the coin gets a GoldController,
        // and the tags Coin, Attack and Defense tell the three apart.
        GameObject[] items = { coin, Prefab(Pickup("AttackItem", "Attack")), Prefab(Pickup("DefenseItem", "Defense")) };
        GameObject laser = Obj("Laser");
        laser.AddComponent<LineRenderer>();
        GameObject laserCore = Obj("LaserCore");
        laserCore.AddComponent<LineRenderer>();
        // The order must match the indices Enemy reads: 0 Arrow, 1 Bomb, 2 Laser, 3 LaserCore, 4
        // Boss4Hit, 5 Boss4Ulti, 6 LaserHit, 7 Blood, 8 Blood1. None of these carries a hero, so
        // none of them hits through BulletController. Bomb is built like a pickup but tagged
        // Untagged.
        GameObject[] shared = { Effect("Arrow", true), Prefab(Pickup("Bomb", "Untagged")), Prefab(laser), Prefab(laserCore),
            Effect("Boss4Hit", true), Effect("Boss4Ulti"), Effect("LaserHit"), Effect("Blood"), Effect("Blood1") };
        gc.Enemys = new GameObject[25];
        // Enemys[i] is built with type i, so its index is its typeOfEnemy.
        for (int i = 0; i < 25; i++) gc.Enemys[i] = Enemy(i, items, shared);
        // The ranges make new arrays over the same prefabs: indices 0 to 18, 19 types, go to
        // EnemysEndless, and 19 to 24, the six bosses, go to BossEndless.
        gc.EnemysEndless = gc.Enemys[..19];
        gc.BossEndless = gc.Enemys[19..];
    }
}
