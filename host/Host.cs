/*
 * Drives the game without a device. The constructor restores the scripts' static fields, opens the
 * saved preferences, hands Scenes.Build to the engine and loads scene 0, and Run then feeds each
 * input line to Do until the input ends or the game quits. Do parses a command and turns it into a
 * change made just before one 1/50 s engine step, into a run of steps, into messages sent straight
 * to objects, or into a text dump of the screen. Handlers return null on success or a message for
 * Do to print. Lookups search the engine's live object tree, so a name refers to whatever the
 * current scene holds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part: launches the build (splash, then the game scene), runs frames of 1/50 s and
/// carries out typed commands: input, time, the physics' messages when told, and drawing as text.
/// </summary>
public sealed class Host
{
    /// <summary>
    /// Fixed step length passed to Engine.Step; 50 steps make one second of game time, so wait 1
    /// runs 50 steps and wait 0.1 runs 5.
    /// </summary>
    const float Frame = 1 / 50f;
    /// <summary>
    /// Values captured at the first launch in this process and shared by every later Host, so each
    /// Host starts from the same values.
    /// </summary>
    static Dictionary<FieldInfo, object> launchValues;
    readonly TextWriter output;

    /// <summary>
    /// Order matters here: statics are restored before the engine is reset and anything is built,
    /// and Engine.BuildScene must be set before LoadScene(0) asks it for the splash scene.
    /// </summary>
    public Host(string prefsPath, TextWriter output, int versionCode = 1)
    {
        this.output = output;
        ResetStatics();
        Engine.Reset();
        Engine.Out = output;
        PlayerPrefs.Open(prefsPath);
        AndroidJavaClass.versionCode = versionCode;
        Engine.BuildScene = Scenes.Build;
        Engine.LoadScene(0);
    }

    public bool Quit => Engine.quit;

    /// <summary>A launch starts with the scripts' static fields as a new process has them.</summary>
    static void ResetStatics()
    {
        // Takes every static field of every type in GameManager's assembly, private ones included,
        // except constants and readonly fields, which can't change at run time.
        IEnumerable<FieldInfo> fields = typeof(GameManager).Assembly.GetTypes()
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        // The first call records the values and any later call writes them back; only fields
        // recorded on that first call are restored.
        if (launchValues == null)
            launchValues = fields.ToDictionary(f => f, f => f.GetValue(null));
        else
            foreach (var pair in launchValues) pair.Key.SetValue(null, pair.Value);
    }

    public void Run(TextReader input)
    {
        string line;
        // Stops at the end of input, or as soon as the game has quit, leaving any remaining lines
        // unread.
        while (!Engine.quit && (line = input.ReadLine()) != null)
            Do(line);
    }

    /// <summary>Carries out one command; one that is unknown or impossible says why and changes nothing.</summary>
    public void Do(string line)
    {
        // Runs of spaces count as one separator, and a blank line does nothing. The when guards
        // check the arguments: a known command with the wrong count, or with a number that doesn't
        // parse, falls through to the usage line. So "wait -1" and "tap 3" print usage, and "jump"
        // prints unknown command.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string problem = words[0] switch
        {
            "click" when words.Length == 2 => Click(words[1]),
            "tap" when words.Length == 3 && Number(words[1], out float x) && Number(words[2], out float y) => Step(() => Input.Press(x, y)),
            "back" when words.Length == 1 => Step(() => Input.Release(KeyCode.Escape)),
            "wait" when words.Length == 2 && Number(words[1], out float seconds) && seconds >= 0 => Wait(seconds),
            "move" when words.Length == 4 && Number(words[2], out float x) && Number(words[3], out float y) => Move(words[1], x, y),
            "touch" when words.Length == 3 => Touch(words[1], words[2]),
            "home" when words.Length == 1 => Home(),
            "show" when words.Length == 1 => Show(),
            "quit" when words.Length == 1 => Step(Application.Quit),
            "click" or "tap" or "back" or "wait" or "move" or "touch" or "home" or "show" or "quit" => "usage: click NAME | tap X Y | back | wait S | move NAME X Y | touch NAME OTHER | home | show | quit",
            _ => "unknown command: " + words[0],
        };
        // Handlers return null on success, so nothing is printed then.
        if (problem != null) output.WriteLine(problem);
    }

    /// <summary>
    /// Uses the invariant culture, so 1.5 parses under any system locale and 1,5 is rejected;
    /// exponents such as 1e2 are accepted.
    /// </summary>
    static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    /// <summary>
    /// The action runs before the frame, so the step that follows is the first to see its tap,
    /// click, position or message.
    /// </summary>
    static string Step(Action before)
    {
        before();
        Engine.Step(Frame);
        return null;
    }

    static string Wait(float seconds)
    {
        // Runs Math.Round(seconds / Frame) steps and rechecks quit on each pass, so a quit during
        // the wait ends it early; 0 runs no step.
        for (int i = 0; i < Math.Round(seconds / Frame) && !Engine.quit; i++)
            Engine.Step(Frame);
        return null;
    }

    /// <summary>
    /// Copies the root list first, then walks each root depth first, inactive objects included.
    /// </summary>
    static IEnumerable<GameObject> All() => Engine.Roots.ToList().SelectMany(r => Subtree(r.transform));

    /// <summary>The object and all below it, depth first.</summary>
    static IEnumerable<GameObject> Subtree(Transform t) =>
        new[] { t.gameObject }.Concat(Engine.Children(t).SelectMany(Subtree));

    static string Click(string name)
    {
        // Collects objects named name that carry a Button, active or not, so the replies below can
        // tell an unknown name from a hidden or disabled one. If several match, the first active
        // one in tree order is pressed.
        List<Button> buttons = All().Where(g => g.name == name).Select(g => g.GetComponent<Button>()).Where(b => b != null).ToList();
        if (buttons.Count == 0) return "no button " + name;
        Button button = buttons.FirstOrDefault(b => b.gameObject.activeInHierarchy);
        if (button == null) return name + " is not on the screen";
        // Only that first active match is checked for being enabled.
        if (!button.enabled) return name + " is disabled";
        return Step(button.onClick.Invoke);
    }

    /// <summary>The active object of that name nearest to the given point.</summary>
    static GameObject Named(string name, Vector3 near) =>
        Engine.ActiveObjects().Where(g => g.name == name).OrderBy(g => Vector2.Distance(g.transform.position, near)).FirstOrDefault();

    static string Move(string name, float x, float y)
    {
        // Picks the match nearest the world origin, with distance measured in x and y only; z is
        // kept so the object stays at its depth.
        GameObject g = Named(name, new Vector3());
        if (g == null) return "no " + name + " on the screen";
        return Step(() => g.transform.position = new Vector3(x, y, g.transform.position.z));
    }

    static string Touch(string name, string otherName)
    {
        GameObject first = Named(name, new Vector3());
        // The second object is the match nearest the first, so among several objects of that name
        // the closest one is hit.
        GameObject second = first == null ? null : Named(otherName, first.transform.position);
        if (first == null || second == null) return "no " + (first == null ? name : otherName) + " on the screen";
        Collider2D a = first.GetComponent<Collider2D>(), b = second.GetComponent<Collider2D>();
        // Both colliders must exist and be enabled; the reply names the first side that fails.
        if (a == null || b == null || !a.enabled || !b.enabled) return (a == null || !a.enabled ? name : otherName) + " has no collider to meet with";
        return Step(() =>
        {
            // A trigger on either side makes both objects receive OnTriggerEnter2D with the
            // other's collider. Otherwise both get OnCollisionEnter2D with a Collision2D holding
            // only the other's collider. Positions aren't checked.
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendToObject(first, "OnTriggerEnter2D", b);
                Engine.SendToObject(second, "OnTriggerEnter2D", a);
            }
            else
            {
                Engine.SendToObject(first, "OnCollisionEnter2D", new Collision2D { collider = b });
                Engine.SendToObject(second, "OnCollisionEnter2D", new Collision2D { collider = a });
            }
        });
    }

    static string Home()
    {
        // Tells all active objects of the pause, then of the resume, taking the list afresh for
        // each pass; no frame runs between or after.
        foreach (bool paused in new[] { true, false })
            foreach (GameObject g in Engine.ActiveObjects().ToList())
                Engine.SendToObject(g, "OnApplicationPause", paused);
        return null;
    }

    string Show()
    {
        // The splash scene makes no Canvas, so a missing Canvas identifies the splash.
        GameObject canvas = Engine.Roots.FirstOrDefault(r => r.name == "Canvas");
        if (canvas == null)
        {
            output.WriteLine("splash screen");
            return null;
        }
        // Prints each active child of the Canvas as a panel, followed by its active descendants
        // that have something to describe, indented two spaces.
        foreach (Transform panel in Engine.Children(canvas.transform).Where(p => p.gameObject.activeSelf))
        {
            output.WriteLine("[" + panel.name + "]" + Describe(panel.gameObject));
            foreach (GameObject g in Subtree(panel).Skip(1).Where(g => g.activeInHierarchy))
            {
                string line = Describe(g);
                if (line.Length > 0) output.WriteLine("  " + g.name + ":" + line);
            }
            // The mode panel also prints the current mode and difficulty, read from the
            // GameManager.
            if (panel.name == "mode")
                output.WriteLine("  mode: " + GameManager.instance.getModeType() + ", difficulty: " + GameManager.instance.getDifficultyType());
        }

        GameObject body = GameManager.instance.getPlayerBody();
        // body.transform.parent is the player_N object, so this names the character in use,
        // followed by the body's position and Rigidbody2D type.
        output.WriteLine("player: " + body.transform.parent.name + " body " + (body.activeInHierarchy ? "at " + body.transform.position + " " + body.GetComponent<Rigidbody2D>().bodyType : "hidden"));
        GameObject chain = Engine.Roots.First(r => r.name == "chain");
        // Only active links count; the first and last in tree order give the rope's two ends.
        List<Transform> links = Engine.Children(chain.transform).Where(l => l.gameObject.activeInHierarchy).ToList();
        output.WriteLine(links.Count == 0 ? "rope: none" : "rope: " + links.Count + " links from " + links[0].position + " to " + links[links.Count - 1].position);
        Camera camera = GameManager.instance.lastcamera;
        output.WriteLine("camera: at " + camera.transform.position);
        // Projects each enabled 3D BoxCollider corner to corner through the last camera. Boxes
        // that overlap the screen are printed in screen pixels, clamped to the screen. The box is
        // treated as axis aligned, without rotation or scale.
        foreach (BoxCollider box in Engine.ActiveObjects().Select(g => g.GetComponent<BoxCollider>()).Where(b => b != null && b.enabled))
        {
            Vector3 c = box.transform.position + box.center;
            Vector3 low = camera.WorldToScreenPoint(c - box.size / 2), high = camera.WorldToScreenPoint(c + box.size / 2);
            if (high.x >= 0 && low.x <= Screen.width && high.y >= 0 && low.y <= Screen.height)
                output.WriteLine(FormattableString.Invariant($"tappable: {box.name} x {Math.Max(0, low.x):0}..{Math.Min(Screen.width, high.x):0} y {Math.Max(0, low.y):0}..{Math.Min(Screen.height, high.y):0}"));
        }
        // Instantiated copies end in (Clone); rope links under chain are left out because the rope
        // line covers them.
        foreach (GameObject spawned in Engine.ActiveObjects().Where(g => g.name.EndsWith("(Clone)") && g.transform.parent?.name != "chain"))
            output.WriteLine("spawned: " + spawned.name + " at " + spawned.transform.position);
        // Lists only particle systems built with the scene, not spawned copies.
        foreach (ParticleSystem particles in Engine.ActiveObjects().Select(g => g.GetComponent<ParticleSystem>()).Where(p => p != null && !p.name.Contains("(Clone)")))
            output.WriteLine("particles: " + particles.name + (particles.isPlaying ? " on" : " off"));
        return null;
    }

    static string Describe(GameObject g)
    {
        string line = "";
        // Each component present adds its own part, so an object with none yields an empty string,
        // which Show skips.
        if (g.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
        if (g.GetComponent<Image>() is Image image && image.sprite != null) line += " image " + image.sprite.name;
        if (g.GetComponent<Slider>() is Slider slider) line += FormattableString.Invariant($" slider {slider.value:0.##}/{slider.maxValue:0.##}");
        if (g.GetComponent<Button>() is Button button) line += " button" + (button.enabled ? "" : " (disabled)");
        // Marked green when the image colour has green at 1 and red at 0, whatever its blue and
        // alpha.
        if (g.GetComponent<Image>() is Image tint && tint.color.g == 1 && tint.color.r == 0) line += " green";
        // The gradient's colours are read from the Text on the same object, which must exist.
        if (g.GetComponent<Gradient>() != null) line += " gradient " + string.Join(" ", g.GetComponent<Text>().Draw().Select(v => v.color));
        return line;
    }
}
