/*
 * Drives a running scene from text commands. Execute hands each line to Run, which splits it on
 * whitespace and acts on the first word: wait, click, tap, key, hold, show or quit. Presses go
 * through Host, and frames are stepped around each one. Watch hooks Host.SceneLoaded so that a
 * flag shared with Execute records each scene load, and Execute then keeps stepping frames until
 * no load is pending. Show walks the active hierarchy and prints names, texts, images, sprites,
 * bodies and playing sounds, indented by depth.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The player's commands: wait, click, tap, key, hold, show and quit.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Set by the SceneLoaded handler and cleared by Execute; true means a scene has loaded and no
    /// frame has been stepped for it yet.
    /// </summary>
    static bool _sceneLoaded;
    /// <summary>
    /// Guards Watch so that calling it more than once still adds only one handler.
    /// </summary>
    static bool _watching;

    /// <summary>Makes sure that a scene just loaded has had its first frame.</summary>
    public static void Watch()
    {
        if (!_watching) Host.SceneLoaded += name => _sceneLoaded = true;
        _watching = true;
    }

    public static void Execute(string line)
    {
        Run(line);
        // Each pass steps one frame, and if that frame loads yet another scene the handler sets
        // the flag again and the loop runs once more. An empty line does nothing in Run, so
        // Execute(string.Empty) only flushes a pending load.
        while (_sceneLoaded && !Host.QuitRequested)
        {
            _sceneLoaded = false;
            Host.Frame();
        }
    }

    static void Run(string line)
    {
        // A null separator array splits on any whitespace and empty entries are dropped, so "tap
        // 10 20" gives three words.
        var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                Host.Run(Number(words, 1));
                break;
            case "click":
                Click(string.Join(" ", words.Skip(1)));
                break;
            case "tap":
                // Press and release each get their own frame, so handlers see the mouse down on
                // one frame and up on the next; "tap 120 45" uses (120, 45) for both.
                Host.SetMouse(Number(words, 1), Number(words, 2), true);
                Host.Frame();
                Host.SetMouse(Number(words, 1), Number(words, 2), false);
                Host.Frame();
                break;
            case "key":
            case "hold":
                // ElementAtOrDefault yields null when no key name follows, and TryParse then
                // fails. Matching is case-sensitive, and a numeric string such as "32" parses as
                // that enum value.
                if (!Enum.TryParse(words.ElementAtOrDefault(1), out KeyCode key))
                {
                    Console.WriteLine("unknown key: " + words.ElementAtOrDefault(1));
                    break;
                }
                Host.SetKey(key, true);
                // key holds the key for exactly one frame. hold passes its third word to Host.Run,
                // so "hold Space 0.5" runs 0.5 with Space down before it is released.
                if (words[0] == "key") Host.Frame();
                else Host.Run(Number(words, 2));
                Host.SetKey(key, false);
                Host.Frame();
                break;
            case "show":
                Console.Write(Show());
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static float Number(string[] words, int index)
    {
        // A missing or unparseable word leaves value at 0, so a bare "wait" passes 0. Invariant
        // culture makes "0.5" parse the same under every locale.
        float.TryParse(words.ElementAtOrDefault(index), NumberStyles.Float, CultureInfo.InvariantCulture, out float value);
        return value;
    }

    /// <summary>
    /// The named active object is clicked: pointer down and up, its button's onClick, and
    /// OnMouseDown where it has a collider.
    /// </summary>
    public static void Click(string name)
    {
        // The name is the rest of the line rejoined with single spaces, so repeated spaces between
        // words collapse. GameObject.Find returns only an active object.
        var go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("nothing to click: " + name);
            return;
        }
        var pointer = new PointerEventData();
        // Only handlers on the found object itself are called, not those on its children or
        // parents. The order is down, up, onClick, OnMouseDown, then one frame.
        foreach (var handler in go.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(pointer);
        foreach (var handler in go.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(pointer);
        var button = go.GetComponent<Button>();
        if (button != null) button.onClick.Invoke();
        if (go.GetComponent<Collider2D>() != null) go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
        Host.Frame();
    }

    /// <summary>Every active object of the scene, with what a player would see of it.</summary>
    public static string Show()
    {
        var text = new StringBuilder();
        // An inactive root is skipped with its whole subtree, and Show(Transform...) does the same
        // for inactive children.
        foreach (var root in Host.SceneRoots().Where(r => r.activeSelf)) Show(root.transform, 0, text);
        return text.ToString();
    }

    static string Alpha(Color color)
    {
        // Full opacity adds nothing, while an alpha of 0.5 adds " alpha 0.50".
        return color.a < 1 ? " alpha " + color.a.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
    }

    static void Show(Transform t, int depth, StringBuilder text)
    {
        var go = t.gameObject;
        // Indentation is two spaces per depth level, so a grandchild of a root is indented by
        // four.
        text.Append(new string(' ', depth * 2)).Append(go.name);
        foreach (var c in go.GetComponents<Component>())
        {
            // Newlines are escaped so that each object stays on one output line.
            if (c is Text label) text.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
            if (c is TextMesh mesh) text.Append(" \"").Append(mesh.text).Append('"');
            if (c is Image image && image.enabled)
            {
                text.Append(" [").Append(image.sprite != null ? image.sprite.name : "image");
                if (image.fillAmount < 1) text.Append(" ").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                text.Append(Alpha(image.color)).Append(']');
            }
            if (c is SpriteRenderer sprite && sprite.enabled && sprite.sprite != null)
            {
                // A pure black colour such as (0, 0, 0, 0.5) on a sprite named ship prints " [ship
                // black alpha 0.50]".
                text.Append(" [").Append(sprite.sprite.name).Append(sprite.color.r + sprite.color.g + sprite.color.b == 0 ? " black" : string.Empty);
                text.Append(Alpha(sprite.color)).Append(']');
            }
            if (c is Rigidbody2D body) text.Append(" at ").Append(body.position);
            if (c is AudioSource audio && audio.isPlaying) text.Append(" playing ").Append(audio.clip.name).Append(audio.mute ? " (muted)" : string.Empty);
        }
        text.AppendLine();
        foreach (Transform child in Enumerable.Range(0, t.childCount).Select(t.GetChild))
        {
            if (child.gameObject.activeSelf) Show(child, depth + 1, text);
        }
    }
}
