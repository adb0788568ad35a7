/*
 * Runs the in-game UI through a single static instance: the chat window with a letter-by-letter
 * text reveal, option buttons, rows of item and girl icons, a log line that clears itself, and a
 * countdown that ends the game. Opening a chat sets GameManager's chat mode and turns off map
 * clicks by zeroing the 2D raycaster's event mask. Closing it clears the mode and restores the
 * mask saved in Start. While in chat mode, Update only records clicks in next_text_flag for other
 * code to read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class UI_controller : MonoBehaviour
{//ゲーム中UIの挙動
    /// <summary>
    /// Only the first Awake sets this, so any later copy of the component is not reachable through
    /// it.
    /// </summary>
    public static UI_controller instance;
    public GameObject chatSpace;//会話スペース
    public GameObject TextBox;//会話テキスト
    public TextMeshProUGUI text;//会話テキスト

    public TextMeshProUGUI log_text;//画面表示用

    public GameObject item_space;//持ち物表示
    public GameObject item_icon_pre;
    public GameObject maincamera;

    public GameObject option_space;
    public GameObject option_pre;
    public GameObject option_propose_pre;

    public GameObject love_point_counter;//好感度表示
    public GameObject chat_girl_sprite;

    public GameObject girlfriend_space;
    public GameObject girlfriend_icon_pre;

    public GameObject chat_name;

    private TextMeshProUGUI timer_text;

    public GameObject Dead_timer;

    public GameObject log;
    private Coroutine log_clear;//ログを消す待機

    /// <summary>
    /// Only Update sets this and nothing here clears it, so whoever reads it must reset it.
    /// </summary>
    public bool next_text_flag = false;//テキスト進行判定
    /// <summary>
    /// Counts FixedUpdate steps, not seconds, and is compared with dead_time in those same units.
    /// </summary>
    float time;//経過時間

    Physics2DRaycaster Physics2DRaycaster;
    bool gameover_flag = false;
    LayerMask mask;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        Physics2DRaycaster = maincamera.GetComponent<Physics2DRaycaster>();
    }

    void Start()
    {
        log_text = log.gameObject.GetComponent<TextMeshProUGUI>();
        timer_text = Dead_timer.GetComponent<TextMeshProUGUI>();
        text = TextBox.gameObject.GetComponent<TextMeshProUGUI>();

        // Saved here so that enable_map can put back the mask that disable_map zeroes; the
        // raycaster was found in Awake, which runs before Start.
        mask = Physics2DRaycaster.eventMask;
    }

    void Update()
    {
        // is_chatmode is set in open_chatSpace and cleared in close_chat. A click is only recorded
        // here and is read elsewhere.
        if (GameManager.instance.is_chatmode && Input.GetMouseButtonDown(0))//一文ずつ進める＋オプション表示
        {
            next_text_flag = true;
        }
    }

    void FixedUpdate()
    {//残り時間の表示と時間切れ判定
        // If any reference here is null, the display and the time-up check are skipped for this
        // step, but time has already been advanced.
        try
        {
            time++;
            int remaining = (int)(GameManager.instance.dead_time - time);
            // For example, remaining 7320 gives 7320/60/60 = 2 and 7320/60%60 = 2, shown as "2:2"
            // with no zero padding.
            timer_text.text = (remaining / 60 / 60).ToString() + ":" + (remaining / 60 % 60).ToString();
            // gameover_flag makes sure GameOver is called once, even though this check keeps
            // running on every later step.
            if (GameManager.instance.dead_time - time <= 0f && !gameover_flag)
            {
                gameover_flag = true;
                GameManager.instance.GameOver();
            }
        }
        catch (System.NullReferenceException)
        {
        }
    }

    public void disable_map()
    {
        // A mask of 0 matches no layer, so clicks no longer reach map colliders through the event
        // system.
        Physics2DRaycaster.eventMask = 0;
    }

    public void enable_map()
    {
        Physics2DRaycaster.eventMask = mask;
    }

    public void open_chatSpace(girlfriend_class girl)
    {//会話ウィンドウを開く
        disable_map();
        chatSpace.SetActive(true);
        GameManager.instance.is_chatmode = true;
        Image img = chat_girl_sprite.GetComponent<Image>();
        Debug.Log(girl.normal_img);
        img.sprite = girl.normal_img;
    }

    //持ち物画像取得
    public void add_item(item_class item)
    {
        GameObject item_icon = Instantiate(item_icon_pre);
        item_icon.GetComponent<Image>().sprite = item.icon;
        item_icon.transform.SetParent(item_space.transform);
        var script = item_icon.GetComponent<global::item_icon>();
        script.item_id = item.id;
        script.is_scenario = item.is_scenarioItem;
    }

    //持ち物画像削除
    public void remove_item(item_class item)
    {
        foreach (Transform transform in item_space.transform)
        {
            // Every child must carry an item_icon component; only the first icon with a matching
            // id is removed, and view_item runs only when a match is found.
            if (transform.gameObject.GetComponent<item_icon>().item_id == item.id)
            {
                Destroy(transform.gameObject);
                GameManager.instance.player.view_item();
                break;
            }
        }
    }

    public void show_text(string sentence, string name, Sprite icon)
    {//文を1文字ずつアニメーションして見せる面倒なことはここでやる
        chat_name.GetComponent<TextMeshProUGUI>().text = name;
        chat_girl_sprite.GetComponent<Image>().sprite = icon;
        // This stops the previous text_anim, and it also stops a pending log_showing_time, so a
        // log shown earlier is not cleared by that timer.
        StopAllCoroutines();
        if (!chatSpace.activeSelf)
        {
            chatSpace.SetActive(true);
        }
        StartCoroutine(text_anim(sentence));
    }

    IEnumerator text_anim(string sentence)
    {//文を1文字ずつ表示
        text.text = sentence;
        text.maxVisibleCharacters = 0;
        int textlenght = sentence.Length;
        // The loop runs Length+1 times, and the first wait still reveals 0 characters; a
        // 10-character sentence is fully shown after 11 × 0.05 = 0.55 s.
        for (int i = 0; i <= textlenght; i++)
        {
            yield return new WaitForSeconds(0.05f);//1文字ずつ表示
            text.maxVisibleCharacters = i;
        }
    }

    public void close_chat()
    {//会話テキスト終了後
        text.text = "";
        chatSpace.SetActive(false);
        GameManager.instance.is_chatmode = false;
        enable_map();
    }

    public void show_options(girlfriend_class girl, (string, int, bool, int, bool, int, int, int) info)
    {//選択肢を表示　引数はフラグを調整する
        // Item5 only picks the prefab (ordinary or proposal). Both kinds get the whole tuple and
        // the girl, and use Item1 as the label. Each call adds one button until close_option
        // removes them all.
        if (!info.Item5)//選択肢
        {
            option_space.SetActive(true);
            var option = Instantiate(option_pre);
            var script = option.GetComponent<option_button>();

            script.info = info;
            script.girl = girl;

            option.gameObject.transform.SetParent(option_space.transform);
            option.gameObject.GetComponentInChildren<TextMeshProUGUI>().text = info.Item1;
        }
        else
        {//プロポーズ用
            option_space.SetActive(true);
            var option = Instantiate(option_propose_pre);
            var script = option.GetComponent<option_button>();

            script.info = info;
            script.girl = girl;

            option.gameObject.transform.SetParent(option_space.transform);
            option.gameObject.GetComponentInChildren<TextMeshProUGUI>().text = info.Item1;
        }
    }

    public void close_option()
    {//選択肢を次へ進むときに消す
        // Every button under option_space is destroyed before the panel is hidden, so the next
        // show_options starts from an empty list.
        foreach (Transform child in option_space.transform)
        {
            Destroy(child.gameObject);
        }
        option_space.SetActive(false);
    }

    public void update_love_point()
    {//数値を読み取り
        this.love_point_counter.GetComponent<love_point_counter>().update_point();
    }

    //会話相手を集めたコレクションのUIヘの追加
    public void add_girl_icon(girlfriend_class girl)
    {
        GameObject girl_icon = Instantiate(girlfriend_icon_pre);
        // Icons are only appended here; nothing in this class removes them.
        girl_icon.GetComponent<Image>().sprite = girl.icon_img;
        girl_icon.transform.SetParent(girlfriend_space.transform);
    }

    //アクション後の画面表示
    public void show_log(string msg)
    {
        //画面にログを映し、そのうえで消す
        log_text.text = msg;
        // A newer message stops the earlier clear, so each message stays for its own 5 seconds.
        if (log_clear != null) StopCoroutine(log_clear);
        // The handle is kept so that the next show_log can stop this timer.
        log_clear = StartCoroutine(log_showing_time());
    }

    IEnumerator log_showing_time()
    {
        yield return new WaitForSeconds(5f);
        log_text.text = "";
    }

    public void disable_UI()
    {
        var camera = maincamera.GetComponent<Camera>();
        int uiLayer = LayerMask.NameToLayer("UI");
        // This clears only the bit for the layer named "UI" in this camera's culling mask, and
        // enable_ui sets the same bit again.
        camera.cullingMask &= ~(1 << uiLayer);
    }
    public void enable_ui()
    {
        var camera = maincamera.GetComponent<Camera>();
        int uiLayer = LayerMask.NameToLayer("UI");
        camera.cullingMask |= 1 << uiLayer;
    }
}
