/*
 * One test for each job of the game, played from a new game through example/'s scenes and
 * commands, reading what show and the log print.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game keeps static singletons: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance for each test, so the constructor's host.start gives each one a fresh
/// game; the shared arrays are prefixes that later tests build on.
/// </summary>
public class jobs
{
    // Past the title and the prologue, with the chat closed.
    static readonly string[] in_game = { "click", "wait 1", "click", "click", "click" };
    /// <summary>
    /// move_map1 moves the camera to x 0, as the close test shows, where tundere at x −4, girl_A at
    /// 0 and flower_shop at 4 are all within host's view.
    /// </summary>
    static readonly string[] on_map1 = in_game.Append("press camera move_map1").ToArray();
    /// <summary>
    /// Buys two こりぽ子, then gives both in one conversation: at 50 each, as the item test shows,
    /// affection reaches 100, the level the proposal test needs; koripoko matches the item icon by
    /// its sprite name.
    /// </summary>
    static readonly string[] win_tundere = on_map1.Concat(new[] {
        "touch flower_shop", "touch こりぽ子", "touch こりぽ子", "touch close",
        "touch tundere", "touch koripoko", "touch koripoko", "touch 付き合ってください", "click" }).ToArray();

    public jobs()
    {
        host.start();
    }

    /// <summary>
    /// Everything printed while the commands run is captured, including the game's logs and host's
    /// refusals, and returned as one string.
    /// </summary>
    static string run(params string[] commands)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        foreach (var command in commands) host.run(command);
        Console.SetOut(console);
        return output.ToString();
    }

    [Fact]
    public void a_click_on_the_title_plays_the_clip_and_loads_main_map()
    {
        // The title stays a second, so the clip is not cut off.
        var output = run("click", "show");
        Assert.Contains("♪ start", output);
        // The click plays the clip, but the scene does not change until a second of frames has
        // run.
        Assert.Contains("[title]", output);
        Assert.Contains("[main_map]", run("wait 1", "show"));
    }

    [Fact]
    public void the_title_code_starts_the_game_only_when_12345_ends_what_was_typed()
    {
        Assert.Contains("[title]", run("type 54321", "show"));
        Assert.Contains("[main_map]", run("type 912345", "show"));
    }

    [Fact]
    public void the_start_button_loads_main_map()
    {
        var output = run("press start_button to_game", "show");
        Assert.Contains("to_game() zikkou", output);
        Assert.Contains("[main_map]", output);
    }

    [Fact]
    public void the_prologue_types_each_line_and_its_last_click_gives_the_map_back()
    {
        // wait 1 loads main_map; the next 12 frames type only the start of the first line, and two
        // more seconds finish it.
        var output = run("click", "wait 1", "wait 0.2", "show");
        Assert.Contains("TextBox: よくぞ", output);
        Assert.DoesNotContain("TextBox: よくぞ来た。わしは恋の神じゃ", output);
        Assert.Contains("TextBox: よくぞ来た。わしは恋の神じゃ", run("wait 2", "show"));
        Assert.Contains("TextBox: 三分のうちに恋人を見つけるのじゃ", run("click", "wait 2", "show"));
        // A closed chat prints no TextBox line: its label is either inactive under chatSpace or
        // empty.
        Assert.DoesNotContain("TextBox", run("click", "click", "show"));
        Assert.Contains("何か用かの?", run("touch god"));
    }

    [Fact]
    public void touching_a_character_opens_her_chat_and_blocks_the_map()
    {
        run(on_map1);
        var output = run("touch tundere", "wait 3", "show");
        Assert.Contains("TextBox: べ、別に待ってたわけじゃないんだから", output);
        Assert.Contains("chat_name: ツンデレ", output);
        Assert.Contains("chat_girl_sprite: [tundere_normal]", output);
        Assert.Contains("love_point: 0", output);
        // girl_A at x 0 is in view of a camera at x 0, so the refusal comes from the raycaster's
        // eventMask lacking bit 0 while the chat is open.
        Assert.Contains("girl_A には触れられません", run("touch girl_A"));
    }

    [Fact]
    public void an_option_jumps_to_its_node_and_changes_affection()
    {
        run(in_game);
        // Options are touched by the text of their child label, which host's shows finds through
        // GetComponentInChildren.
        var output = run("touch god", "touch お祈りする", "wait 2", "show");
        Assert.Contains("TextBox: よい心がけじゃ", output);
        Assert.Contains("love_point: 10", output);
        Assert.DoesNotContain("option_label", output);
    }

    [Fact]
    public void an_option_that_needs_an_item_waits_for_it_then_uses_it()
    {
        run(on_map1);
        // Without the item, the choice only logs a message and the option stays listed, so the
        // same touch can be retried later.
        var output = run("touch tundere", "click", "touch こりぽ子をあげる", "show");
        Assert.Contains("アイテムがありません", output);
        Assert.Contains("option_label: こりぽ子をあげる", output);

        run("touch 一緒に帰ろう", "click", "touch flower_shop", "touch こりぽ子", "touch close");
        output = run("touch tundere", "click", "touch こりぽ子をあげる", "wait 2", "show");
        Assert.Contains("TextBox: あ、ありがと……", output);
        Assert.Contains("love_point: 70", output);
        Assert.DoesNotContain("[koripoko]", output);
    }

    [Fact]
    public void a_proposal_fails_at_affection_0_and_succeeds_at_100()
    {
        run(on_map1);
        Assert.Contains("はあ?ありえないし!", run("touch tundere", "click", "touch 付き合ってください"));
        run("click");

        // Skips the part of win_tundere that this game has already played and goes on from map1.
        var output = run(win_tundere.Skip(on_map1.Length).Append("show").ToArray());
        Assert.Contains("propose crear", output);
        Assert.Contains("girlfriend_icon(Clone): [tundere_icon]", output);
        Assert.DoesNotContain("map: tundere", output);
    }

    [Fact]
    public void girl_A_plays_her_talks_in_turn_and_moves_to_the_library()
    {
        run(on_map1);
        Assert.Contains("map: girl_A", run("touch girl_A", "click", "click", "show"));
        // After her first talk she stays on map1; after the second she moves to second_pos at x
        // 30, beyond the 8.9 half-width of the camera at x 0, and shows again from the library
        // map.
        Assert.DoesNotContain("map: girl_A", run("touch girl_A", "click", "show"));
        Assert.Contains("map: girl_A", run("click", "press camera move_library_map", "show"));
        Assert.Contains("あ、また会ったね", run("touch girl_A"));

        // With a third talk she still moves at the second talk's node 1.
        host.start();
        run(on_map1);
        var talks = new List<Talks_scriptableObject> { Resources.Load<Talks_scriptableObject>("girl_A_1"), Resources.Load<Talks_scriptableObject>("girl_A_2"), Resources.Load<Talks_scriptableObject>("girl_A_1") };
        // A new game, and its private talk list is replaced by reflection before she is touched.
        scenes.set(engine.objects.Single(o => o.name == "girl_A").GetComponent<girlfriend_temp>(), "talk_Datas", talks);
        Assert.DoesNotContain("map: girl_A", run("touch girl_A", "click", "click", "touch girl_A", "click", "show"));
    }

    [Fact]
    public void a_shop_blocks_the_map_and_sells_at_most_three_items()
    {
        run(on_map1);
        Assert.Contains("こりぽ子: こりぽ子", run("touch flower_shop", "show"));
        Assert.Contains("tundere には触れられません", run("touch tundere"));
        var output = run("touch こりぽ子", "touch 花束", "touch 花束", "touch こりぽ子", "show");
        Assert.Contains("log: アイテムがいっぱいです", output);
        // Four purchases but three icons: splitting the output at each item_icon(Clone) gives one
        // piece more than the count, so 4 pieces mean 3 icons.
        Assert.Equal(3, output.Split("item_icon(Clone)").Length - 1);
    }

    [Fact]
    public void an_item_is_used_only_in_a_conversation_and_a_scenario_item_never()
    {
        run(on_map1);
        run("touch flower_shop", "touch こりぽ子", "touch close");
        var output = run("touch koripoko", "show");
        Assert.Contains("アイテムがありません", output);
        Assert.Contains("[koripoko]", output);

        run("press camera move_library_map", "touch library_counter", "touch 本", "touch close");
        Assert.DoesNotContain("アイテム使用", run("touch hon"));

        run("press camera move_map1");
        output = run("touch tundere", "touch koripoko", "show");
        Assert.Contains("こりぽ子を使用 好感度50↑", output);
        Assert.Contains("love_point: 50", output);
        Assert.DoesNotContain("[koripoko]", output);
    }

    [Fact]
    public void the_close_button_closes_a_shop_then_steps_back_a_map()
    {
        run(on_map1);
        var output = run("touch flower_shop", "touch close", "show");
        Assert.DoesNotContain("こりぽ子: こりぽ子", output);
        // Closing a shop leaves the camera where move_map1 put it; only a later close steps the
        // map back, to (0, 20.5, -10).
        Assert.Contains("camera (0, 0, -10)", output);
        Assert.Contains("はじめまして、Aです", run("touch girl_A", "click", "click"));
        Assert.Contains("camera (0, 20.5, -10)", run("touch close", "show"));
    }

    [Fact]
    public void return_map_steps_back_from_each_map()
    {
        run(in_game);
        Assert.Contains("camera (-26, 20, -10)", run("touch close", "show"));
        Assert.Contains("camera (0, 0, -10)", run("press camera move_library_map", "touch close", "show"));
        Assert.Contains("camera (0, 20.5, -10)", run("touch close", "show"));
        Assert.Contains("camera (0, 20.5, -10)", run("touch close", "show"));
    }

    [Fact]
    public void each_side_panel_button_flips_is_open()
    {
        run(in_game);
        var output = run("touch item_button", "touch girlfriend_button", "touch timer_button", "show");
        Assert.Contains("item_button: is_open=True", output);
        Assert.Contains("girlfriend_button: is_open=True", output);
        Assert.Contains("timer_button: is_open=True", output);
        Assert.Contains("item_button: is_open=False", run("touch item_button", "show"));
    }

    [Fact]
    public void the_countdown_shows_the_time_left_and_ends_the_game_once()
    {
        run(in_game);
        Assert.Contains("Dead_timer: 2:59", run("show"));
        // 120 more seconds take the shown time from 2:59 to 0:59.
        Assert.Contains("Dead_timer: 0:59", run("wait 120", "show"));
        var output = run("wait 65", "show");
        Assert.Contains("[Result]", output);
        // gameOver must appear on exactly one output line, however many frames pass after the time
        // runs out.
        Assert.Single(output.Split('\n'), line => line == "gameOver");
    }

    [Fact]
    public void the_result_shows_a_half_scale_icon_for_each_girlfriend()
    {
        run(win_tundere);
        Assert.Contains("girl_icon(Clone): [tundere_icon]", run("wait 180", "show"));
        Assert.Equal(0.5f, engine.objects.Single(o => o.name == "girl_icon(Clone)").transform.localScale.x);
    }

    [Fact]
    public void the_result_goes_back_to_the_title_and_a_new_game()
    {
        run(in_game);
        run("wait 180");
        Assert.Contains("[title]", run("press title_button to_title", "show"));
        var output = run("click", "wait 1", "wait 0.5", "show");
        Assert.Contains("[main_map]", output);
        Assert.Contains("chat_name: 神", output);
        // A fresh prologue and a full timer show that the title's new game rebuilt main_map rather
        // than keeping the old state.
        Assert.Contains("Dead_timer: 2:59", output);
    }

    [Fact]
    public void a_log_message_is_cleared_after_five_seconds()
    {
        run(on_map1);
        Assert.Contains("log: アイテムがありません", run("touch tundere", "click", "touch こりぽ子をあげる", "wait 4.8", "show"));
        // wait 4.8 runs 288 frames and wait 0.2 twelve more; the log line survives the first and
        // is gone after the second.
        Assert.DoesNotContain("log:", run("wait 0.2", "show"));
    }

    [Fact]
    public void the_ui_layer_can_be_hidden_and_shown()
    {
        run(in_game);
        Assert.DoesNotContain("Dead_timer", run("press UI_controller disable_UI", "show"));
        Assert.Contains("Dead_timer", run("press UI_controller enable_ui", "show"));
    }
}
