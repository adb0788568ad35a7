/*
 * Drives the prologue-style character with one dialogue asset. Start copies the asset's sprites
 * and a fixed name into a girlfriend_class. A touch makes it the current girl, opens the chat and
 * plays from node 0, and Update hides the object if it is ever proposed to.
 */
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using UnityEngine.UIElements;

#pragma warning disable CS0108
public class God_prologue : MonoBehaviour
{
    [SerializeField]
    public Talks_scriptableObject talk_Data;
    
    public girlfriend_class girl = new girlfriend_class();

    // Start is called before the first frame update
    
    void Start()
    {
        girl.Talk_Data = talk_Data;
        girl.normal_img = talk_Data.normal_img;
        girl.laugh_img = talk_Data.laugh_img;
        girl.icon_img = talk_Data.icon;
        girl.chara_name = "神";
    }

    public void OnTouched()
    {
        GameManager.instance.now_girl = girl;
        UI_controller.instance.open_chatSpace(girl);
        talk_start();
    }

    public void talk_start(){
        // Each touch replays from the first node.
        girl.talk(talk_Data, 0);
    }

    private void Update(){
        if(girl.proposed){
            gameObject.SetActive(false);
        }

    }

}
