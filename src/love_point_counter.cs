/*
 * Shows the current girl's affection in a TextMeshPro label, both on enable and whenever
 * update_point is called.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Cysharp.Threading.Tasks;

#pragma warning disable CS0108
public class love_point_counter : MonoBehaviour
{

    public girlfriend_class girl;

    public GameObject textobj;

    private async void OnEnable() {
        // now_girl stays null until a character is touched, so the label fills in only after that.
        await UniTask.WaitUntil(() => GameManager.instance.now_girl != null);
        TextMeshProUGUI textMesh = textobj.GetComponent<TextMeshProUGUI>();
        textMesh.text = GameManager.instance.now_girl.love_point.ToString();
    }

    public void update_point()
    {
        TextMeshProUGUI textMesh = textobj.GetComponent<TextMeshProUGUI>();
        textMesh.text = GameManager.instance.now_girl.love_point.ToString();
    }

}
