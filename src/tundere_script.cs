/*
 * Works like the other single-asset characters: Start fills a girlfriend_class from the asset, a
 * touch makes it the current girl and plays the dialogue, and a successful proposal hides the
 * object.
 */
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using UnityEngine.UIElements;

#pragma warning disable CS0108
public class tundere_script : MonoBehaviour
{
    [SerializeField]
    public Talks_scriptableObject talk_Data;
    public girlfriend_class girl = new girlfriend_class();
    void Start()
    {
        girl.Talk_Data = talk_Data;
        girl.normal_img = talk_Data.normal_img;
        girl.laugh_img = talk_Data.laugh_img;
        girl.icon_img = talk_Data.icon;
        girl.chara_name = "ツンデレ";
    }

    public void OnTouched()
    {
        GameManager.instance.now_girl = girl;
        UI_controller.instance.open_chatSpace(girl);
        talk_start();
    }

    public void talk_start(){
        // Always starts at node 0 of the asset.
        girl.talk(talk_Data, 0);
    }

    private void Update(){
        if(girl.proposed){
            gameObject.SetActive(false);
        }
    }
}
