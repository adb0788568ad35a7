/*
 * Moves the camera between maps using GameManager's map_data positions. Each move records the map
 * in player.last_map, so return_map can step back one level.
 */
using UnityEngine;

public class camera_controller : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Starts on the god map without setting last_map, so return_map does nothing until another
        // move has set it.
        gameObject.transform.localPosition = GameManager.instance.map_data["god"];
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void move_map1(){
        Debug.Log("map1へ移動");
         gameObject.transform.localPosition = GameManager.instance.map_data["map1"];
         GameManager.instance.player.last_map = "map1";
    }

    public void move_library_map(){
        gameObject.transform.localPosition = GameManager.instance.map_data["library"];
        GameManager.instance.player.last_map = "library";
    }

    public void move_classroom_map(){
        
    }

    public void return_map(){
        // library goes back to map1, and map1 back to the world map; any other value, including
        // world_map, changes nothing.
        switch(GameManager.instance.player.last_map){
            case "map1":
                move_world_map();
                break;
            case "library":
                move_map1();
                break;
        }
    }

    public void move_world_map(){
        gameObject.transform.localPosition = GameManager.instance.map_data["world_map"];
        GameManager.instance.player.last_map = "world_map";
    }
}
