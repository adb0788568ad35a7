/*
 * Toggles the item panel by flipping the Animator's is_open bool on each touch.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable CS0108
public class open_item_space : MonoBehaviour
{
    public GameObject Parent;
    public GameObject Camera;
    public GameObject item_space;
    Animator animator;
    [SerializeField] private Image img;

    private void Start() {
        // Only fully opaque pixels of the button image respond to clicks; this needs a readable
        // sprite texture.
        img.alphaHitTestMinimumThreshold = 1f;
    }
    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void OnTouched(){
        if(animator.GetBool("is_open"))
        {
            animator.SetBool("is_open", false);
            
            return;
        }
        
        animator.SetBool("is_open", true);
        
    }
}
