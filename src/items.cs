/*
 * Shop item: a touch gives its item_class to the player, capped at three, then logs the remaining
 * items.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#pragma warning disable CS0108
public class items : MonoBehaviour
{
    
    public item_class item;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnTouched(){
        GameManager.instance.player.get_item(item);
        GameManager.instance.player.view_item();
    }
}
