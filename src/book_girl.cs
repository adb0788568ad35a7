/*
 * Runs a character with a single dialogue asset. Start copies the asset's sprites and a fixed name
 * into a girlfriend_class. A touch makes that the current girl, opens the chat and plays the
 * asset, and Update hides the object after a successful proposal.
 */
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using UnityEngine.UIElements;

#pragma warning disable CS0108
public class book_girl : MonoBehaviour
{
    [SerializeField]
    public Talks_scriptableObject talk_Data;
    public Sprite icon;
    
    public girlfriend_class temp = new girlfriend_class();

    // Start is called before the first frame update
    
    void Start()
    {
        temp.Talk_Data = talk_Data;
        temp.normal_img = talk_Data.normal_img;
        temp.laugh_img = talk_Data.laugh_img;
        temp.icon_img = talk_Data.icon;
        temp.chara_name = "book_gitl";
    }

    public void OnTouched()
    {
        GameManager.instance.now_girl = temp;
        UI_controller.instance.open_chatSpace(temp);
        talk_start();
    }

    public void talk_start(){
        // Every touch restarts at node 0, whatever now_id the asset holds.
        temp.talk(talk_Data, 0);
    }

    private void Update(){
        if(temp.proposed){
            gameObject.SetActive(false);
        }
    }

}
