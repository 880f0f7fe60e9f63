// The start: the Unity player's part for the game. It registers the two scenes in build order, loads
// scene 0, then turns each typed line into input and frames at 50 a second.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Commands act on the live scene objects and advance frames only where a command says so, so
/// nothing runs between input lines.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        // Reading stops at the end of input, when ReadLine returns null; each line finishes, with
        // its frames, before the next is read.
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    /// <summary>
    /// The list is cleared first, so calling Start again does not append second copies; a scene's
    /// place in the list is its build index. Held is reset so a button left pressed is not still
    /// down after a restart.
    /// </summary>
    public static void Start(int scene = 0)
    {
        Player.scenes.Clear();
        Player.scenes.Add(() => { Console.WriteLine("[scene 0: boot]"); Scenes.Boot(); });
        Player.scenes.Add(() => { Console.WriteLine("[scene 1: the game]"); Scenes.Game(); });
        Input.held = false;
        Player.LoadScene(scene);
    }

    public static void Run(string line)
    {
        // Empty entries are dropped so repeated spaces cannot shift the arguments, and a blank
        // line does nothing.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0) return;
        try
        {
            switch (word[0])
            {
                case "wait":
                    // Seconds become whole frames: wait 1 gives 1 / 0.02 = 50 frames, wait 0.03
                    // gives 1.5, which rounds to 2, and wait 0.01 gives 0.5, which rounds to even
                    // 0, so no frame runs.
                    for (int frames = (int)Math.Round(Number(word[1]) / Time.deltaTime); frames > 0; frames--) Player.Frame();
                    break;
                // Press and release each run a frame, so the down edge and the up edge land in
                // separate frames.
                case "click": Mouse(word, true); Mouse(null, false); break;
                case "press": Mouse(word, true); break;
                // The button state is kept, so a move while pressed drags, and a move otherwise
                // only changes the pointer position.
                case "move": Mouse(word, Input.held); break;
                case "release": Mouse(null, false); break;
                case "button":
                    // Either way a frame follows, so scripts see in their Update whatever the
                    // listeners changed.
                    var button = Find(word[1]).GetComponent<Button>() ?? throw new ArgumentException(word[1] + " is not a button");
                    if (button.interactable && button.gameObject.activeInHierarchy && UnityEngine.Object.FindAnyObjectByType<EventSystem>() != null)
                        button.onClick.Invoke();
                    else
                        Console.WriteLine(word[1] + " does not respond");
                    Player.Frame();
                    break;
                case "hover":
                case "leave":
                    // Without an event system no pointer events are delivered, so hover and leave
                    // do nothing and print nothing.
                    if (UnityEngine.Object.FindAnyObjectByType<EventSystem>() == null) break;
                    if (word[0] == "hover")
                        foreach (var handler in Find(word[1]).GetComponents<IPointerEnterHandler>()) handler.OnPointerEnter(new PointerEventData());
                    else
                        foreach (var handler in Find(word[1]).GetComponents<IPointerExitHandler>()) handler.OnPointerExit(new PointerEventData());
                    break;
                case "pick":
                    Find(word[1]).GetComponent<TMP_Dropdown>().value = int.Parse(word[2]);
                    break;
                case "send":
                    // Only a public instance overload taking no arguments is matched, on every
                    // script of the object that has one; unlike most commands, no frame runs.
                    var targets = Find(word[1]).GetComponents<MonoBehaviour>()
                        .Select(b => (b, m: b.GetType().GetMethod(word[2], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)))
                        .Where(t => t.m != null).ToList();
                    if (targets.Count == 0) Console.WriteLine($"{word[1]} has no public method {word[2]}");
                    targets.ForEach(t => t.m.Invoke(t.b, null));
                    break;
                case "gizmos":
                    Player.Send(Find(word[1]), "OnDrawGizmosSelected");
                    break;
                case "show":
                    if (word.Length > 1) Show(Find(word[1]), 0);
                    else
                    {
                        Console.WriteLine($"Scene {SceneManager.GetActiveScene().buildIndex} | cursor {Cursor.texture?.name ?? "default"} hotspot {Cursor.hotspot} {Cursor.mode}");
                        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root, 0);
                    }
                    break;
                default:
                    Console.WriteLine("unknown command: " + word[0]);
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException || e is TargetInvocationException)
        {
            Console.WriteLine($"{line}: {(e is TargetInvocationException ? e.InnerException : e).Message}");
        }
    }

    /// <summary>The object of that name in the scene, active or not.</summary>
    public static GameObject Find(string name) =>
        SceneManager.GetActiveScene().GetRootGameObjects().Select(root => Find(root.transform, name)).FirstOrDefault(found => found != null)
        ?? throw new ArgumentException("no object named " + name);

    /// <summary>
    /// Checks the node before its children, in child order, so with duplicate names the first in
    /// that depth-first walk wins; inactive objects are searched too.
    /// </summary>
    static GameObject Find(Transform t, string name) =>
        t.name == name ? t.gameObject : t.Cast<Transform>().Select(child => Find(child, name)).FirstOrDefault(found => found != null);

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Mouse(string[] word, bool held)
    {
        // A null word, as from release, keeps the last pointer position. Held is set before the
        // frame so that frame's input update sees the change.
        if (word != null) Input.mousePosition = new Vector3(Number(word[1]), Number(word[2]));
        Input.held = held;
        Player.Frame();
    }

    static void Show(GameObject go, int depth)
    {
        // One line per object, with its indented name, state and world position, then every
        // non-null component description; children follow two spaces deeper.
        var parts = go.GetComponents<Component>().Select(Describe).Where(part => part != null)
            .Prepend($"{new string(' ', depth * 2)}{go.name} {(go.activeSelf ? "active" : "inactive")} at {go.transform.position}");
        Console.WriteLine(string.Join(" | ", parts));
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
    }

    /// <summary>
    /// The first matching arm wins, so specific types come before Behaviour, which catches the
    /// other scripts; a Transform at scale 1 and components matching no arm give null and are left
    /// out.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        Transform t => t.localScale.ToString() == "(1, 1, 1)" ? null : "scale " + t.localScale,
        TMP_Text t => $"text \"{t.text.Replace("\n", "\\n")}\" {t.color} {t.fontStyle}",
        SpriteRenderer s => $"sprite {s.sprite?.name} {s.color}",
        Image i => $"image {i.sprite?.name} {i.color}",
        Button b => b.interactable ? "interactable" : "not interactable",
        Rigidbody2D r => $"velocity {r.linearVelocity} rotation {r.rotation:0.##}",
        AudioSource a => a.isPlaying ? "playing" : "not playing",
        VideoPlayer v => $"video {(v.isPlaying ? "playing" : "not playing")} at {v.time:0.##} s",
        TMP_Dropdown d => "value " + d.value,
        Behaviour b => $"{b.GetType().Name} {(b.enabled ? "enabled" : "disabled")}",
        _ => null,
    };
}
