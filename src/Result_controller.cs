/*
 * Fills the result panel with one half-scale icon for each girlfriend won, read from the
 * GameManager that persists across scenes.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable CS0108
public class Result_controller : MonoBehaviour
{
    public GameObject girls_panel;
    public GameObject girl_icon_pre;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(GameManager.instance.player.girlfriends.Count);
        foreach(var girl in GameManager.instance.player.girlfriends){
            var icon = Instantiate(girl_icon_pre);
            icon.GetComponent<Image>().sprite = girl.icon_img;
            icon.transform.SetParent(girls_panel.transform);
            // Set after parenting, so each icon ends at half its scale under the panel.
            icon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
