/*
 * Toggles the timer panel by flipping the Animator's is_open bool on each touch.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable CS0108
public class open_timer : MonoBehaviour
{
    public GameObject Parent;
    public GameObject Camera;
    public GameObject girlfriends_space;
    [SerializeField] private Image img;
    Animator animator;

    private void Start() {
        // Clicks land only on fully opaque pixels, which requires the sprite texture to be
        // readable.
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
