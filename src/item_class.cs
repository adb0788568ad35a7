/*
 * Item asset: name, description, icon and the id that GameManager matches when using items.
 */
using UnityEngine;

[CreateAssetMenu]
public class item_class : ScriptableObject
{
    public string name;
    public string description;
    public Sprite icon;
    public int id;
    
    public bool is_scenarioItem = false;

    public void use()
    {

    }
}
