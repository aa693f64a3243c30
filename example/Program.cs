/*
 * Drives the game from standard input. Main registers Scenes.Build with Engine, starts a scene,
 * then turns each typed line into work until input ends, a quit command arrives or the engine
 * reports it has quit. Taps, method calls and joystick moves each run inside one 0.02 s frame
 * through Engine.Frame, and a wait runs many frames. Show prints the object tree with a one-line
 * description per component. A tap only reaches an active, interactable button with no blocking
 * CanvasGroup above it, and a call finds its method by name and argument count on the object or
 * its components.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads a scene, runs frames of 0.02 s and turns typed lines into taps,
/// calls, joystick drags and waits.
/// </summary>
public static class Game
{
    public const float FrameTime = 0.02f;

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Splash");
        string line;
        // HasQuit is checked before reading, so no further line is consumed once the game has
        // quit; end of input or a false from Run also ends the loop.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null && Run(line)) { }
        if (!Engine.HasQuit) Application.Quit();
    }

    public static void Start(string scene)
    {
        Engine.SceneBuilder = Scenes.Build;
        Engine.Start(scene);
    }

    /// <summary>The active object of that name, else an inactive one.</summary>
    public static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? Engine.Objects.FirstOrDefault(g => g.name == name);

    /// <summary>Runs one typed line; false when the run ends.</summary>
    public static bool Run(string line)
    {
        // Runs of spaces are dropped, so "click  Play" still gives two words and a blank line
        // gives none.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "click" when words.Length == 2: Engine.Frame(FrameTime, () => Click(words[1])); break;
            case "call" when words.Length >= 3: Engine.Frame(FrameTime, () => Call(words[1], words[2], words.Skip(3).ToArray())); break;
            case "drag" when words.Length == 3: Engine.Frame(FrameTime, () => Joystick()?.Drag(Number(words[1]), Number(words[2]))); break;
            case "release": Engine.Frame(FrameTime, () => Joystick()?.Release()); break;
            case "wait" when words.Length == 2: Wait(Number(words[1])); break;
            // A missing or unknown name makes Find return null, so every active root is printed
            // instead.
            case "show": Show(words.Length > 1 ? Find(words[1]) : null); break;
            case "quit": Application.Quit(); return false;
            default: Console.WriteLine("commands: click NAME | call NAME METHOD [ARGS] | drag X Y | release | wait SECONDS | show [NAME] | quit"); break;
        }
        // A tapped button or a called method can make the engine quit, so the result follows
        // HasQuit rather than always being true.
        return !Engine.HasQuit;
    }

    public static void Wait(float seconds)
    {
        // Seconds become a rounded frame count: 1 gives 50 frames, 0.01 gives 0.5, which
        // Math.Round takes to 0, and zero or negative values run none.
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Engine.HasQuit; i--) Engine.Frame(FrameTime);
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    static EasyJoystick Joystick() => UnityEngine.Object.FindObjectOfType<EasyJoystick>();

    static void Click(string name)
    {
        var button = Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
        // Checks the button's own object and every parent; a single CanvasGroup that is not
        // interactable or does not block raycasts refuses the tap.
        bool blocked = button != null && Ancestors(button.transform).Select(t => t.GetComponent<CanvasGroup>()).Any(c => c != null && (!c.interactable || !c.blocksRaycasts));
        if (button == null || !button.interactable || blocked)
        {
            Console.WriteLine("no button to tap: " + name);
            return;
        }
        // Listeners are copied first, so one that changes onClick while running does not alter
        // this loop.
        foreach (var action in button.onClick.ToList()) action();
    }

    static System.Collections.Generic.IEnumerable<Transform> Ancestors(Transform t)
    {
        for (; t != null; t = t.parent) yield return t;
    }

    static void Call(string name, string method, string[] args)
    {
        var go = Find(name);
        var targets = go == null ? new object[0] : new object[] { go }.Concat(go.GetComponents<Component>());
        // Public methods on every target are tried before any non-public one, so a public method
        // on a later component wins over a private one on an earlier target.
        foreach (var access in new[] { BindingFlags.Public, BindingFlags.NonPublic })
        foreach (var target in targets)
        {
            // Only the name and parameter count are compared, so among overloads with that count
            // the first one returned is taken.
            var m = target.GetType().GetMethods(BindingFlags.Instance | access)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            // Each text argument is converted to its parameter's type: "3" becomes int 3 and
            // "true" becomes a bool.
            var values = m.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            try { m.Invoke(target, values); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
            return;
        }
        Console.WriteLine("nothing to call: " + name + " " + method);
    }

    static void Show(GameObject root)
    {
        // Without a root, printing starts from each active root and skips inactive children; a
        // named root prints its whole subtree, inactive parts included.
        if (root == null) foreach (var go in Engine.Objects.Where(g => g.transform.parent == null && g.activeSelf)) Show(go.transform, 0, true);
        else Show(root.transform, 0, false);
    }

    static void Show(Transform t, int depth, bool activeOnly)
    {
        var go = t.gameObject;
        var parts = go.GetComponents<Component>().Select(Describe).Where(d => d != null).ToList();
        // The test uses local position but the text shows world position; rotation is inserted at
        // the front afterwards, so it appears before position.
        if (t.localPosition.magnitude > 1e-4f) parts.Insert(0, "at " + t.position);
        if (t.localRotation.eulerAngles.magnitude > 1e-4f) parts.Insert(0, "rotation " + t.localRotation);
        Console.WriteLine(new string(' ', 2 * depth) + go.name + (go.activeSelf ? "" : " [inactive]") + (parts.Count > 0 ? ": " + string.Join("; ", parts) : ""));
        for (int i = 0; i < t.childCount; i++)
            if (!activeOnly || t.GetChild(i).gameObject.activeSelf) Show(t.GetChild(i), depth + 1, activeOnly);
    }

    /// <summary>
    /// Arms are tried in order, so a MonoBehaviour shows only its type name when no earlier arm
    /// matched. Null drops the entry, as for transforms, colliders, animators without parameters
    /// and rigidbodies at rest.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        Text text => "text \"" + text.text + "\"",
        Image image => "image " + image.sprite + " " + image.color + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture) : ""),
        Button button => button.interactable ? "button" : "button (not interactable)",
        CanvasGroup group => "alpha " + group.alpha.ToString("0.##", CultureInfo.InvariantCulture),
        Animator animator => animator.parameters.Count == 0 ? null : "animator " + string.Join(", ", animator.parameters.Select(p => p.Key + "=" + p.Value)),
        AudioSource audio => "audio " + audio.clip + (audio.isPlaying ? " playing" : "") + (audio.loop ? " looping" : "") + (audio.enabled ? "" : " (disabled)"),
        Renderer renderer => "renderer " + renderer.material + (renderer.enabled ? "" : " (hidden)"),
        Rigidbody body => body.velocity.magnitude > 0 ? "velocity " + body.velocity : null,
        Transform or Collider => null,
        MonoBehaviour script => script.GetType().Name + (script.enabled ? "" : " (disabled)"),
        _ => null,
    };
}
