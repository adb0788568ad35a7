/*
 * Stores the player's items, won girlfriends and last visited map, which camera_controller uses to
 * step back.
 */
using System.Collections.Generic;
using UnityEngine;

public class player_class
{
    public string name;
    public List<item_class> items = new List<item_class>();
    public List<girlfriend_class> girlfriends = new List<girlfriend_class>();
    public string last_map;
    // アイテムをゲット
    public void get_item(item_class item){
        // Holds at most three items; a fourth attempt only shows a log message.
        if(items.Count < 3){
            items.Add(item);
            UI_controller.instance.add_item(item);
        }else
        {
            UI_controller.instance.show_log("アイテムがいっぱいです");
            Debug.Log("アイテムがいっぱいです");
        }
    }

    // 残りアイテムを表示
    public void view_item(){
        string item_lists = "";
        foreach( var item in items){
            // Names are joined with no separator, for the debug log only.
            item_lists += item.name;
        }

        Debug.Log("残りアイテム　" + item_lists);
    }
}
