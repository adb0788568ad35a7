/*
 * Runs a map character that owns several dialogue assets and plays them one after another. A touch
 * makes it GameManager's current girl, opens the chat panel and plays the next asset from node 0.
 * Update hides the object after a successful proposal. It also moves the object to second_pos once
 * the second asset reaches node 1.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using UnityEngine.UIElements;

#pragma warning disable CS0108
public class girlfriend_temp : MonoBehaviour
{
    [SerializeField]
    private List<Talks_scriptableObject> talk_Datas;
    public Sprite icon;
    public Vector2 first_pos;
    public Vector2 second_pos;
    
    public girlfriend_class girl = new girlfriend_class();

    private int data_id = 0;
    // Start is called before the first frame update
    
    void Start()
    {
        // Every pass writes the same fields of girl, so after the loop the last asset in
        // talk_Datas supplies Talk_Data and the sprites, while now_id is reset on every asset.
        foreach (Talks_scriptableObject talk_Data in talk_Datas)
        {
            talk_Data.now_id = 0;
            girl.Talk_Data = talk_Data;
            girl.normal_img = talk_Data.normal_img;
            girl.laugh_img = talk_Data.laugh_img;
            girl.icon_img = talk_Data.icon;
            girl.chara_name = "A";
        }
        gameObject.transform.position = first_pos;
    }

    public void OnTouched()
    {
        GameManager.instance.now_girl = girl;
        UI_controller.instance.open_chatSpace(girl);
        talk_start();
    }

    /// <summary>
    /// data_id advances after each talk and is held at the last index, so with three assets
    /// successive touches play assets 0, 1, 2, 2, 2.
    /// </summary>
    public void talk_start(){
        girl.talk(talk_Datas[data_id], 0);
        data_id++;
        
        if(data_id == talk_Datas.Count)
        {
            data_id--;
        }
    }
    private void Update(){
        if(girl.proposed){
            gameObject.SetActive(false);
        }
        // now_id is written by girlfriend_class.talk as the dialogue moves on, so this fires when
        // the second asset has reached node 1. data_id has already moved past the playing asset.
        if(data_id >= 1 && talk_Datas[1].now_id == 1){
            gameObject.transform.position = second_pos;
        }
    }
    

}
