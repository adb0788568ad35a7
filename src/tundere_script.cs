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
    public girlfriend_class tem = new girlfriend_class();
    void Start()
    {
        tem.Talk_Data = talk_Data;
        tem.normal_img = talk_Data.normal_img;
        tem.laugh_img = talk_Data.laugh_img;
        tem.icon_img = talk_Data.icon;
        tem.chara_name = "ツンデレ";
    }

    public void OnTouched()
    {
        GameManager.instance.now_girl = tem;
        UI_controller.instance.open_chatSpace(tem);
        talk_start();
    }

    public void talk_start(){
        // Always starts at node 0 of the asset.
        tem.talk(talk_Data, 0);
    }

    private void Update(){
        if(tem.proposed){
            gameObject.SetActive(false);
        }
    }
}
