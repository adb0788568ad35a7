/*
 * Opens a shop panel. It disables the map, then sets is_buymode so the close button hides tagged
 * shop objects and re-enables the map, instead of returning to the previous map.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using UnityEngine.UIElements;

#pragma warning disable CS0108
public class flower_shop : MonoBehaviour
{
    public GameObject shop;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void OnTouched(){
        Debug.Log("open shop");
        
        UI_controller.instance.disable_map();
        GameManager.instance.is_buymode = true;
        shop.SetActive(true);
    }
}
