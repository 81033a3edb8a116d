/*
 * Drives the game from the console: reads a random seed and a scene name from the command line,
 * seeds UnityEngine.Random, registers the scene builders and loads the chosen scene. It steps one
 * frame, then passes each line of standard input to Run. Run echoes the line and dispatches on its
 * first word to touch a button, advance whole frames, print an object or the game state, switch
 * scene or answer a rating prompt. Named is the one object lookup that Touch and Show share, and
 * Fields formats scripts for both show and state.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start, in the engine's place: builds the scene named on the command line (Menu by default), runs
/// its first frame, then takes the player's commands, one a line, until the input ends.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // A fixed --seed makes the draws of UnityEngine.Random repeat from run to run; without one
        // the tick count is used.
        int seed = Environment.TickCount;
        string scene = "Menu";
        for (int i = 0; i < args.Length; i++)
        {
            // --seed also takes the next argument (++i), and int.Parse throws on a non-number. A
            // --seed with nothing after it falls through and becomes the scene name. Any other
            // argument sets the scene, so the last one wins: "--seed 7 map" gives seed 7 and scene
            // map.
            if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i]);
            else scene = args[i];
        }
        UnityEngine.Random.InitState(seed);
        // Scenes are registered before LoadScene so that the name given on the command line is
        // known.
        Scenes.Register();
        Engine.LoadScene(scene);
        // The scene is stepped once before input is read, so the first command acts on a scene
        // that has already run a frame.
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line.Trim());
    }

    static void Run(string line)
    {
        // Blank lines and lines starting with # are skipped without echo, so a command file can
        // carry comments.
        if (line.Length == 0 || line.StartsWith("#")) return;
        // Each command is echoed before its output, which keeps a transcript readable when input
        // comes from a file.
        Console.WriteLine("> " + line);
        int space = line.IndexOf(' ');
        // The line is split at the first space only: "wait 1.5" gives command wait and arg 1.5,
        // while "tap Start Game" keeps "Start Game" whole as the arg.
        string command = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (command)
        {
            case "tap":
                // The && chain stops at the first step that returns false, so a refused press gets
                // no release or click, and Touch reports it.
                Touch(arg, b => b.Press() && b.Release() && b.Click());
                break;
            case "press":
                // A press with no release leaves the button held across later commands, for
                // example a move button held through a wait.
                Touch(arg, b => b.Press());
                break;
            case "release":
                Touch(arg, b => b.Release() && b.Click());
                break;
            case "wait":
                // The invariant culture makes 1.5 parse the same whatever the machine's locale is.
                if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
                {
                    Console.WriteLine("wait takes seconds, e.g. wait 1.5");
                    break;
                }
                // Time moves in whole frames: the seconds are divided by Engine.FrameTime and
                // rounded. With a FrameTime of 0.02, wait 1.5 runs 75 steps. Zero, a negative
                // value or less than half a frame runs none.
                for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--) Engine.Step();
                break;
            case "show":
                Show(arg);
                break;
            case "state":
                // Time.timeScale is added by hand because Fields reads only public instance
                // fields, and timeScale is a static property.
                Console.WriteLine(Fields(GameManager.GetInstance()) + " timeScale=" + Time.timeScale);
                break;
            case "scene":
                // Unlike startup, which uses Engine.LoadScene, this command loads through
                // Application.LoadLevel and then runs two frames before the next command is read.
                Application.LoadLevel(arg);
                Engine.Step();
                Engine.Step();
                break;
            case "answer":
                if (!UniRate.Instance.Answer(arg)) Console.WriteLine("no rating prompt is open");
                break;
            default:
                Console.WriteLine("unknown command: " + command + " (tap, press, release, wait, show, state, scene, answer)");
                break;
        }
    }

    /// <summary>
    /// An active object is preferred, with a fallback to any object of that name, so an object
    /// inside a hidden window can still be found. When several active objects match, the first one
    /// in Engine.Objects wins. The result is null when nothing matches.
    /// </summary>
    static GameObject Named(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? Engine.Objects.FirstOrDefault(o => o.name == name);

    static void Touch(string name, Func<tk2dUIItem, bool> act)
    {
        // The ?. operator turns a missing object into a null button, so a wrong name and an object
        // without a tk2dUIItem both report "no button".
        tk2dUIItem button = Named(name)?.GetComponent<tk2dUIItem>();
        if (button == null) Console.WriteLine("no button " + name);
        else if (!act(button)) Console.WriteLine(name + " does not respond");
    }

    static void Show(string name)
    {
        GameObject go = Named(name);
        if (go == null)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        Console.WriteLine(go.name + ": active=" + go.activeInHierarchy + " position=" + go.transform.position + " scale=" + go.transform.localScale);
        // Each recognised component prints one indented line, and the first matching type in the
        // chain decides the format. Any other component is skipped unless it is a MonoBehaviour
        // from the game's own assembly, which is printed through Fields.
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is tk2dTextMesh text) Console.WriteLine("  text=\"" + text.text + "\"");
            else if (c is tk2dSprite sprite) Console.WriteLine("  sprite=" + sprite.spriteName + " color=" + sprite.color);
            else if (c is tk2dClippedSprite clip) Console.WriteLine("  clip=" + clip.ClipRect);
            else if (c is Collider collider) Console.WriteLine("  collider=" + (collider.enabled ? "on" : "off"));
            else if (c is SkeletonAnimation anim)
                Console.WriteLine("  animation=" + anim.AnimationName + " flipX=" + anim.skeleton.FlipX + " alpha=" + anim.skeleton.A
                    + string.Concat(anim.skeleton.slots.Select(s => " " + s.name + "=" + s.Attachment)));
            else if (c is Rigidbody2D body) Console.WriteLine("  velocity=" + body.velocity);
            else if (c is AudioSource audio)
                Console.WriteLine("  music=" + audio.clip + " mute=" + audio.mute + " sounds played=" + AudioSource.played.Count
                    + " last=" + AudioSource.played.LastOrDefault());
            else if (c is MonoBehaviour && c.GetType().Assembly == typeof(GameManager).Assembly) Console.WriteLine("  " + Fields(c));
        }
    }

    /// <summary>The public fields of a script: numbers, flags, texts, short arrays and list sizes.</summary>
    static string Fields(object target)
    {
        string line = target.GetType().Name + ":";
        // Only public instance fields are read; properties, statics and private fields never
        // appear.
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            object v = f.GetValue(target);
            // An int array of up to 60 items prints in full, so BonusStage (60 items) prints while
            // ExpMaxlevelPlayer (89 items) prints nothing. Other arrays are skipped, and non-array
            // collections such as AllEnemy print only their Count. Among the remaining values,
            // only an int, float, bool or string prints.
            if (v is int[] a && a.Length <= 60) line += " " + f.Name + "=" + string.Join(",", a);
            else if (v is ICollection list && !(v is Array)) line += " " + f.Name + "=" + list.Count;
            else if (v is int || v is float || v is bool || v is string) line += " " + f.Name + "=" + v;
        }
        return line;
    }
}
