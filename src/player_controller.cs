/*
 * Creates the shared player_class that GameManager picks up in its own Awake.
 */
using UnityEngine;

public class player_controller : MonoBehaviour
{
    public player_class player;
    private void Awake() {
        player = new player_class();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

}
