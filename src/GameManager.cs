/*
 * Keeps shared game state in a singleton that survives scene loads. That state is the player's
 * data, the girl in conversation, the chat and shop flags, and camera positions per map. It starts
 * the prologue dialogue, consumes items, applies item effects and rolls proposals. The Result
 * scene reads the player's girlfriends from this same object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Cysharp.Threading.Tasks;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public bool is_chatmode;
    public bool is_buymode;
    public GameObject player_object;
    player_controller player_controller;
    public player_class player;
    public girlfriend_class now_girl;
    public float dead_time;

    public Talks_scriptableObject prologe_data;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        if(instance == null)
        {
            instance = this;
        }

        // Requires player_controller's Awake to have run first, because that is where the
        // player_class is created.
        player_controller = player_object.GetComponent<player_controller>();
        player = player_controller.player;

    }

    void Start()
    {
        prologe();
    }

    void prologe(){
        // A fresh girlfriend_class with no sprites serves as the speaker for the prologue asset.
        girlfriend_class speaker = new girlfriend_class();
        UI_controller.instance.open_chatSpace(speaker);
        speaker.talk(prologe_data, 0);
    }

    void Update()
    {
        
    }

    public void use_item(int id){
        if(check_have_item(id)){
            try{
                // Removing during foreach makes the next step throw InvalidOperationException,
                // which is caught, so only the first match goes: items with ids 1, 1, 2 and
                // use_item(1) leave 1, 2.
                foreach(var item_temp in player.items){
                    if(item_temp.id == id){
                        player.items.Remove(item_temp);
                        UI_controller.instance.remove_item(item_temp);
                    }
                }
            }catch(System.InvalidOperationException){}
            if(is_chatmode){
                item_effects(id);
            }
        }else
        {
            UI_controller.instance.show_log("アイテムがありません");
            Debug.Log("アイテムがありません");
        }
    }

    public bool check_have_item(int id){
        foreach(var item_temp in player.items){
            // Also requires chat mode, so outside a conversation this reports no item even when
            // one is held.
            if(item_temp.id == id && GameManager.instance.is_chatmode){
                return true;
            }
        }
        return false;
    }

    public bool propose(girlfriend_class terget){
        // Range(0, 100) with ints yields 0 to 99, so with love_point 30 only rolls 0 to 29
        // succeed, a 30 percent chance.
        if(UnityEngine.Random.Range(0, 100) < terget.love_point){
            Debug.Log("propose crear");
            terget.proposed = true;
            player.girlfriends.Add(terget);
            UI_controller.instance.add_girl_icon(terget);
            // ここで彼女相に追加

            return true;
        }else
        {
            Debug.Log("propose fail");
            return false;
        }
    }

    public void item_effects(int id){
        Debug.Log("アイテム:" + id + "を使用");
        // Only id 1 has an effect, adding 50 affection to the current girl.
        if(id == 1){
            Debug.Log("こりぽ子を使用 好感度50↑");
            now_girl.change_love_point(50);
            UI_controller.instance.update_love_point();
        }

        
    }

    /// <summary>
    /// Camera positions keyed by map name; camera_controller looks these keys up.
    /// </summary>
    public Dictionary<string, Vector3> map_data= new Dictionary<string,Vector3>(){
        {"world_map", new Vector3(0, 20.5f, -10f)},
        {"map1", new Vector3(0,0,-10f)},
        {"library", new Vector3(30,0,-10f)},
        {"god", new Vector3(-26,20,-10)}
    };

    

    // ゲームオーバー
    public void GameOver(){
        Debug.Log("gameOver");
        SceneManager.LoadScene("Result");
    }

    public void prologue_talk_start(){
        
    }

    
}
