/*
 * Icon for a held item; a touch uses that item unless it is marked as a scenario item.
 */
using UnityEngine;

public class item_icon : MonoBehaviour
{
    public int item_id;
    public bool is_scenario;

    public

    void OnTouched(){
        if(!is_scenario){
            Debug.Log("アイテム使用");
            GameManager.instance.use_item(item_id);
        }
    }
}
