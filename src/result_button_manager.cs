/*
 * Result screen buttons: to_title loads the "title" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#pragma warning disable CS0108
public class result_button_manager : MonoBehaviour
{
    public void to_title(){
        Debug.Log("to_title() zikkou");
        SceneManager.LoadScene("title");
    }

    public void to_bonus(){
        
    }
}
