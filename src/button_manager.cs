/*
 * Title buttons: to_game loads the "main_map" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#pragma warning disable CS0108
public class button_manager : MonoBehaviour
{
    public void to_game(){
        Debug.Log("to_game() zikkou");
        SceneManager.LoadScene("main_map");
    }

    public void show_explain(){
        
    }

    
  
}
