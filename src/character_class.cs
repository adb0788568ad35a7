/*
 * Holds the name and sprites shared by characters, and in girlfriend_class runs a dialogue asset
 * node by node through UI_controller. talk shows a node, waits for a click or a chosen option,
 * then calls itself with the next node id. Option buttons answer by writing option_ans, and
 * change_love_point feeds the affection that GameManager.propose rolls against.
 */
using System;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;

public class character{
    public string chara_name;
    public Vector2 position;
    public Sprite normal_img;
    public Sprite laugh_img;
    public Sprite icon_img;
}



public class girlfriend_class : character{
    public Talks_scriptableObject Talk_Data;
    /// <summary>
    /// Target node of the chosen option; 0 means nothing has been chosen yet, so an option that
    /// points at node 0 can't be told apart from no answer.
    /// </summary>
    public int option_ans;

    /// <summary>
    /// GameManager.propose reads this as a percent chance: 0 never succeeds, and 100 or more always
    /// does.
    /// </summary>
    public float love_point;
    public bool proposed = false;
    
    public void _Init_(Talks_scriptableObject data)
    {
        normal_img = data.normal_img;
        laugh_img = data.laugh_img;
    }

    /// <summary>
    /// Runs as async void, so the caller gets control back at the first await while the
    /// conversation continues; each step recurses with the next id until a finish_talk node closes
    /// the chat.
    /// </summary>
    public async void talk(Talks_scriptableObject talks, int id)
    {   
        UI_controller.instance.next_text_flag = false;
        UI_controller.instance.show_text(talks.talks[id].Talk, talks.talks[id].name, talks.talks[id].icon);
        Debug.Log("id:" + id + " 内容:" + talks.talks[id].Talk);

        // A node with no options and no finish flag is plain text that moves on to next_id after a
        // click.
        if(talks.talks[id].options.Count == 0 && !talks.talks[id].finish_talk)
        {
            
            await UniTask.WaitUntil(() => UI_controller.instance.next_text_flag == true);
            UI_controller.instance.show_text(talks.talks[id].Talk, talks.talks[id].name, talks.talks[id].icon);

            
            // Records the reached node on the asset itself, where girlfriend_temp watches it.
            talks.now_id = talks.talks[id].next_id;
            UI_controller.instance.next_text_flag = false;
            talk(talks, talks.now_id);
        }else if(talks.talks[id].finish_talk)
        {
            
            UI_controller.instance.show_text(talks.talks[id].Talk, talks.talks[id].name, talks.talks[id].icon);
            UI_controller.instance.next_text_flag = false;
            await UniTask.WaitUntil(() => UI_controller.instance.next_text_flag == true);
            UI_controller.instance.next_text_flag = false;
            UI_controller.instance.close_chat();
            // Resets the asset so the next conversation starts from the first node.
            talks.now_id = 0;
        }else{
            UI_controller.instance.show_text(talks.talks[id].Talk, talks.talks[id].name, talks.talks[id].icon);
            foreach (var info in talks.talks[id].options) {
                UI_controller.instance.show_options(this, info);
            }

            // Option buttons release this wait by setting option_ans to a nonzero target id.
            await UniTask.WaitUntil(() => option_ans != 0);
            UI_controller.instance.close_option();
            talks.now_id = option_ans;
            talk(talks, option_ans);
            option_ans = 0;
        }
        
    }

    public void change_love_point(int pt){
        // The label shows the value immediately after each change.
        love_point += pt;
        UI_controller.instance.update_love_point();
    }
}
