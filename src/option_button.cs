/*
 * One dialogue option shown by UI_controller for a girl. A touch resolves the option, writes the
 * next node id into girl.option_ans to release talk's wait, and applies the affection change.
 */
using UnityEngine;

public class option_button : MonoBehaviour
{
    public girlfriend_class girl;
    public (string, int , bool, int, bool, int, int, int) info;


    private void Start() {
    }

    public void OnTouched(){
        // Item5 marks a proposal: success goes to Item6 and failure to Item7, with Item8 changing
        // affection either way; success also sets proposed, which hides the character.
        if(info.Item5){
            Debug.Log("propose charenge");
            if(GameManager.instance.propose(girl)){
                girl.option_ans = info.Item6;
                // 好感度を変更
                girl.change_love_point(info.Item8);
            }else{
                
                girl.option_ans = info.Item7;
                girl.change_love_point(info.Item8);
            }
        }else{
            // アイテムが必要な時
            if(info.Item3){
                // Succeeds only in chat mode; use_item then removes the item and applies its
                // effect.
                if(GameManager.instance.check_have_item(info.Item4)){
                    girl.option_ans = info.Item2;
                    GameManager.instance.use_item(info.Item4);
                    girl.change_love_point(info.Item8);
                }else
                {
                    // option_ans stays 0 here, so the dialogue keeps waiting on the same options.
                    UI_controller.instance.show_log("アイテムがありません");
                    Debug.Log("have no item");
                }
            }else{
                girl.option_ans = info.Item2;
                girl.change_love_point(info.Item8); 
            }
            
            
        }
        
        
    }
}
