/*
 * Defines a dialogue asset as a list of nodes addressed by index. Each node has text, a speaker
 * name and icon, plus either a next_id, a set of options or a finish flag. OnEnable rebuilds every
 * node's options tuple list from its serialized entries, and talk and option_button read that
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class Talks_scriptableObject : ScriptableObject
{
    [System.Serializable]
    public class talk
    {
        [Multiline()]
        public string Talk = "";
        public List<Entry> entries = new List<Entry>();
        /// <summary>
        /// The tuple order is content, next_id, use_item, item_id, is_propose, crear_id, fail_id,
        /// love_point_disp, which option_button reads as Item1 to Item8; love_point_disp comes last
        /// here although it sits earlier in Entry.
        /// </summary>
        public List<(string, int, bool, int, bool, int, int, int)> options = new List<(string, int, bool, int, bool, int, int, int)>();
        public bool finish_talk;
        public int next_id = 0;
        public Sprite icon;
        public string name;

        public void Initialize(){
            // Cleared first so that repeated OnEnable calls don't add duplicate options.
            options.Clear();
            foreach (var entry in entries)
            {
                
                Debug.Log("内容:" + entry.content + " 先id:" + entry.next_id + " アイテム使用の可否:" + entry.use_item + " アイテムid:" + entry.item_id + " 好感度変化量:" + entry.love_point_disp + " プロポーズ可能:" + entry.is_propose + " 成功先:" + entry.crear_id + " 失敗先:" + entry.fail_id);
                options.Add((entry.content, entry.next_id, entry.use_item, entry.item_id, entry.is_propose, entry.crear_id, entry.fail_id, entry.love_point_disp));
            }
        }
    }

    public List<talk> talks = new List<talk>();
    public int now_id;
    public Sprite normal_img;
    public Sprite laugh_img;
    public Sprite icon;

    void OnEnable()
    {
        foreach (var talk in talks)
        {
            talk.Initialize();
        }
        
    }
    

    [System.Serializable]
    public class Entry
    {
        public string content;
        public int next_id;
       
        public bool use_item;
        public int item_id;
        public int love_point_disp;
        public bool is_propose = false;
        public int crear_id;
        public int fail_id;
    }
}
