/*
 * What Unity's scenes do for the game: the objects of title, main_map and Result, their components
 * and the wiring that the inspector would hold, built in code and registered with the engine.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

/// <summary>
/// Each builder runs inside engine.build while building is set, so components added here wake only
/// after the whole scene exists, with every field wired below already in place.
/// </summary>
public static class scenes
{
    /// <summary>
    /// Layer 0 is what host treats as the map (touch gated by the raycaster, printed only as map
    /// lines); everything made without a layer goes to 5, the UI.
    /// </summary>
    const int map_layer = 0, ui_layer = 5;

    public static void register()
    {
        // The keys are the names SceneManager.LoadScene is given, case included.
        engine.scenes["title"] = title;
        engine.scenes["main_map"] = main_map;
        engine.scenes["Result"] = result;
    }

    static void title()
    {
        var title = make("title");
        var to_main_game = title.AddComponent<to_main_game>();
        to_main_game.audioSource = title.AddComponent<AudioSource>();
        to_main_game.sound1 = new AudioClip { name = "start" };
        label("start_button", null, "スタート").AddComponent<button_manager>();
    }

    static void main_map()
    {
        var player = make("player", null, map_layer);
        player.AddComponent<player_controller>();
        var camera = make("camera", null, map_layer);
        camera.AddComponent<Camera>();
        camera.AddComponent<Physics2DRaycaster>();
        camera.AddComponent<camera_controller>();

        var chat = make("chatSpace");
        var text_box = label("TextBox", chat, "");
        var chat_name = label("chat_name", chat, "");
        var chat_girl_sprite = make("chat_girl_sprite", chat);
        chat_girl_sprite.AddComponent<Image>();
        var love_point_counter = make("love_point_counter", chat);
        // The counter's textobj is its own child label, which show prints as love_point.
        love_point_counter.AddComponent<love_point_counter>().textobj = label("love_point", love_point_counter, "");
        // Deactivated during the build, so the wake after the build skips chatSpace and its
        // children; their Awake and OnEnable wait for SetActive(true), which wakes the whole
        // subtree.
        chat.SetActive(false);
        var option_space = make("option_space");
        option_space.SetActive(false);
        var log = label("log", null, "");
        var dead_timer = label("Dead_timer", null, "");
        drawer<open_timer>("timer_button", null);
        // The item icons are the only children of item_space: remove_item reads item_icon from each.
        var item_space = make("item_space");
        drawer<open_item_space>("item_button", null);
        var girlfriend_space = make("girlfriend_space");
        drawer<open_girlfrends_space>("girlfriend_button", girlfriend_space);
        // Touched by its name; it is on the UI layer, so no raycaster mask stops it while a chat
        // is open.
        label("close", null, "×").AddComponent<close_button>().Camera = camera;
        // The item assets load now, so a missing file throws out of the build; each shop item is
        // touched by its asset's name.
        var flower_panel = shop("flower_panel", "koripoko", "hanataba");
        var library_panel = shop("library_panel", "hon");

        // Templates sit under an inactive root, so they never wake, print or match a touch;
        // Instantiate copies one into an active root named with (Clone), as show prints.
        var prefabs = make("prefabs");
        var item_icon_pre = make("item_icon", prefabs);
        item_icon_pre.AddComponent<Image>();
        item_icon_pre.AddComponent<item_icon>();
        var option_pre = make("option", prefabs);
        option_pre.AddComponent<option_button>();
        label("option_label", option_pre, "");
        var option_propose_pre = make("propose_option", prefabs);
        option_propose_pre.AddComponent<option_button>();
        label("propose_label", option_propose_pre, "");
        var girlfriend_icon_pre = make("girlfriend_icon", prefabs);
        girlfriend_icon_pre.AddComponent<Image>();
        prefabs.SetActive(false);

        // On the map layer, so show never lists it, but press still finds it by name.
        var ui = make("UI_controller", null, map_layer).AddComponent<UI_controller>();
        ui.chatSpace = chat;
        ui.TextBox = text_box;
        ui.chat_name = chat_name;
        ui.chat_girl_sprite = chat_girl_sprite;
        ui.love_point_counter = love_point_counter;
        ui.option_space = option_space;
        ui.log = log;
        ui.Dead_timer = dead_timer;
        ui.item_space = item_space;
        ui.girlfriend_space = girlfriend_space;
        ui.maincamera = camera;
        ui.item_icon_pre = item_icon_pre;
        ui.option_pre = option_pre;
        ui.option_propose_pre = option_propose_pre;
        ui.girlfriend_icon_pre = girlfriend_icon_pre;

        var manager = make("GameManager", null, map_layer).AddComponent<GameManager>();
        manager.player_object = player;
        manager.prologe_data = Resources.Load<Talks_scriptableObject>("prologue");
        manager.dead_time = 10800;

        on_map("god", -26, 20).AddComponent<God_prologue>().talk_Data = Resources.Load<Talks_scriptableObject>("god");
        on_map("tundere", -4, 0).AddComponent<tundere_script>().talk_Data = Resources.Load<Talks_scriptableObject>("tundere");
        // Her talk_Datas field is private, so it is set by reflection below.
        var girl_A = on_map("girl_A", 0, 0).AddComponent<girlfriend_temp>();
        set(girl_A, "talk_Datas", new List<Talks_scriptableObject> { Resources.Load<Talks_scriptableObject>("girl_A_1"), Resources.Load<Talks_scriptableObject>("girl_A_2") });
        girl_A.first_pos = new Vector2(0, 2);
        girl_A.second_pos = new Vector2(30, 2);
        on_map("flower_shop", 4, 0).AddComponent<flower_shop>().shop = flower_panel;
        on_map("book_girl", 27, 0).AddComponent<book_girl>().talk_Data = Resources.Load<Talks_scriptableObject>("book_girl");
        on_map("library_counter", 33, 0).AddComponent<borrow_book>().shop = library_panel;
    }

    static void result()
    {
        var result = make("Result");
        var controller = result.AddComponent<Result_controller>();
        controller.girls_panel = make("girls_panel", result);
        var prefabs = make("prefabs");
        controller.girl_icon_pre = make("girl_icon", prefabs);
        controller.girl_icon_pre.AddComponent<Image>();
        prefabs.SetActive(false);
        label("title_button", null, "タイトルへ").AddComponent<result_button_manager>();
    }

    /// <summary>
    /// Without a parent, SetParent(null) leaves a root; objects join engine.objects in creation
    /// order, which decides the first match in host.
    /// </summary>
    static GameObject make(string name, GameObject parent = null, int layer = ui_layer)
    {
        var obj = new GameObject(name) { layer = layer };
        obj.transform.SetParent(parent?.transform);
        return obj;
    }

    static GameObject label(string name, GameObject parent, string text)
    {
        var obj = make(name, parent);
        obj.AddComponent<TextMeshProUGUI>().text = text;
        return obj;
    }

    static GameObject on_map(string name, float x, float y)
    {
        var obj = make(name, null, map_layer);
        obj.transform.position = new Vector3(x, y, 0);
        return obj;
    }

    // A side panel's button: its Image, and an Animator whose is_open starts false.
    static void drawer<T>(string name, GameObject parent) where T : MonoBehaviour, new()
    {
        // The Image goes into the drawer script's private img field; is_open is set so show prints
        // is_open=False before the first touch.
        var obj = make(name, parent);
        set(obj.AddComponent<T>(), "img", obj.AddComponent<Image>());
        obj.AddComponent<Animator>().SetBool("is_open", false);
    }

    static GameObject shop(string name, params string[] item_paths)
    {
        var panel = make(name);
        // FindGameObjectsWithTag returns only active objects, so the panel is among the
        // shop-tagged objects only while it is open.
        panel.tag = "shop";
        foreach (var path in item_paths)
        {
            var item = Resources.Load<item_class>(path);
            label(item.name, panel, item.name).AddComponent<items>().item = item;
        }
        panel.SetActive(false);
        return panel;
    }

    // A private [SerializeField] field, set as Unity's serializer would.
    public static void set(object target, string field, object value)
    {
        // GetField sees private fields declared on the runtime type only, not a base class's; an
        // unknown name gives null and SetValue then throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
