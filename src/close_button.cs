/*
 * Closes the current view. In buy mode it hides the open shop panels and restores the map;
 * otherwise it tells the camera to return to the previous map.
 */
using UnityEngine;
using TMPro;
public class close_button : MonoBehaviour
{
    public GameObject Parent;
    public GameObject Camera;

    
    void Awake()
    {
    }

    public void OnTouched(){
        if(GameManager.instance.is_buymode){
            // FindGameObjectsWithTag returns only active objects, so only the open shop panels are
            // hidden, and enable_map runs once for each one.
            var shops = GameObject.FindGameObjectsWithTag("shop");
            foreach(var shop in shops){
                if(shop.gameObject != gameObject.gameObject){
                    shop.gameObject.SetActive(false);
                    UI_controller.instance.enable_map();
                }
            }
            
            GameManager.instance.is_buymode = false;
            return;
        }
        
        Camera.gameObject.GetComponent<camera_controller>().return_map();
    }
}
