/*
 * The host's part of what Unity's EventSystem and screen do: one typed command a line turned into
 * clicks, touches and waits on the engine's frame loop, and the screen printed as text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

/// <summary>
/// Turns typed commands into engine frames and reads the scene back; lookups walk hierarchy(), so
/// among several matches the first wins, taking roots in creation order, each followed by its
/// children.
/// </summary>
public static class host
{
    public const string help = "コマンド: click / touch X / press X METHOD / type TEXT / wait SECONDS / show";

    public static void start()
    {
        // The builders must be in engine.scenes before new_game looks up "title"; calling start
        // again, as the tests do, tears down every root for a fresh game.
        scenes.register();
        engine.new_game("title");
    }

    public static void run(string line)
    {
        var words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                click(null);
                break;
            case "touch":
                touch(rest);
                break;
            case "press":
                var target = rest.Split(' ');
                press(target[0], target.Length > 1 ? target[1] : "");
                break;
            case "type":
                engine.run_frame(false, rest);
                break;
            case "wait":
                // Text that does not parse leaves seconds at 0, so no frame runs; otherwise the
                // count is seconds × 60, rounded: wait 0.2 runs 12 frames, wait 1 runs 60.
                float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds);
                for (int i = 0; i < Math.Round(seconds * 60); i++) engine.run_frame();
                break;
            case "show":
                show();
                break;
            default:
                Console.WriteLine(help);
                break;
        }
    }

    // The button goes down in one frame (with the press's call, if any) and comes up in the next.
    static void click(Action on_release, Action on_press = null)
    {
        // Update sees GetMouseButtonDown true only in the first frame; on_press runs there after
        // every Update, and on_release runs in the second.
        engine.run_frame(true, "", on_press);
        engine.run_frame(false, "", on_release);
    }

    // OnTouched is called on release, as an EventTrigger does; what the touch falls on is decided
    // as the button goes down.
    static void touch(string name)
    {
        // Takes the first active object whose name, own or descendant label text, or sprite name
        // matches and that itself has OnTouched; matches without the method are passed over.
        var target = hierarchy().Where(o => o.activeInHierarchy && shows(o, name)).Select(o => handler(o, "OnTouched")).FirstOrDefault(c => c != null);
        var camera = main_camera();
        // A map-layer object takes the touch only when a camera exists, the object is in its view
        // and the camera's Physics2DRaycaster eventMask has bit 0 set; other layers skip this
        // check, as UI does.
        if (target != null && target.gameObject.layer == 0 && !(camera != null && in_view(target.gameObject, camera) && (camera.GetComponent<Physics2DRaycaster>().eventMask & 1 << target.gameObject.layer) != 0))
        {
            target = null;
        }
        if (target == null)
        {
            Console.WriteLine(name + " には触れられません");
        }
        // The frames run even when nothing was hit, so a bare touch still advances the game.
        click(() =>
        {
            if (target != null && target.gameObject.activeInHierarchy) engine.call(target, "OnTouched");
        });
    }

    // A UI button whose onClick calls method on a component of the object: the click's first frame
    // runs the scripts' Update, then the call.
    static void press(string name, string method)
    {
        // Only the exact name counts and the layer is not checked, so controllers on the map layer
        // can be pressed.
        var target = hierarchy().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        var component = target != null ? handler(target, method) : null;
        if (component == null)
        {
            Console.WriteLine(name + " に " + method + " がありません");
            return;
        }
        click(null, () => engine.call(component, method));
    }

    static void show()
    {
        var camera = main_camera();
        Console.WriteLine("[" + engine.scene_name + "]" + (camera != null ? " camera " + camera.transform.position : ""));
        // Without a camera every layer shows; otherwise only layers set in cullingMask, so
        // clearing bit 5 hides the UI.
        int culling = camera != null ? camera.cullingMask : -1;
        foreach (var obj in hierarchy().Where(o => o.activeInHierarchy && (culling & 1 << o.layer) != 0))
        {
            if (obj.layer == 0)
            {
                if (camera != null && in_view(obj, camera) && handler(obj, "OnTouched") != null)
                {
                    Console.WriteLine("  map: " + obj.name);
                }
                continue;
            }
            var parts = new List<string>();
            var text = obj.GetComponent<TextMeshProUGUI>();
            // Only the typed part shows: 20 characters with maxVisibleCharacters 5 print the first
            // 5; no label or empty text adds nothing.
            string visible = text?.text.Substring(0, Math.Min(text.text.Length, text.maxVisibleCharacters));
            if (!string.IsNullOrEmpty(visible))
            {
                parts.Add(visible);
            }
            var image = obj.GetComponent<Image>();
            if (image != null && image.sprite != null)
            {
                parts.Add("[" + image.sprite.name + "]");
            }
            var animator = obj.GetComponent<Animator>();
            if (animator != null)
            {
                parts.AddRange(animator.bools.Select(b => b.Key + "=" + b.Value));
            }
            if (parts.Count > 0)
            {
                Console.WriteLine("  " + obj.name + ": " + string.Join(" ", parts));
            }
        }
    }

    static IEnumerable<GameObject> hierarchy() => engine.objects.Where(o => o.transform.parent == null).SelectMany(tree);
    static IEnumerable<GameObject> tree(GameObject obj) => new[] { obj }.Concat(obj.transform.Cast<Transform>().SelectMany(t => tree(t.gameObject)));

    static Component handler(GameObject obj, string method) => obj.GetComponents<Component>().FirstOrDefault(c => engine.method(c.GetType(), method) != null);

    static bool shows(GameObject obj, string name)
    {
        var text = obj.GetComponentInChildren<TextMeshProUGUI>();
        // Label text is searched on the object, then its descendants, so an option is matched by
        // the words of its child label.
        return obj.name == name || text?.text == name || obj.GetComponent<Image>()?.sprite?.name == name;
    }

    static Camera main_camera() => engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

    // Orthographic size 5 at 16:9.
    static bool in_view(GameObject obj, Camera camera)
    {
        Vector3 at = obj.transform.position, eye = camera.transform.position;
        // Half extents are 5 high and 5 × 16/9 ≈ 8.9 wide, on x and y only: from a camera at x 0,
        // an object at x 4 is in view and one at x 27 is not.
        return Math.Abs(at.x - eye.x) <= 8.9f && Math.Abs(at.y - eye.y) <= 5f;
    }
}
