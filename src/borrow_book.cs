/*
 * Opens a shop panel. A touch disables map input, sets GameManager's buy mode and shows the panel,
 * and close_button later checks that flag to hide shops rather than move the camera.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
using UnityEngine.UIElements;

public class borrow_book : MonoBehaviour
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
        Debug.Log("brock");

        
        UI_controller.instance.disable_map();
        GameManager.instance.is_buymode = true;
        shop.SetActive(true);
    }
}
