/*
 * Toggles the girlfriends panel by flipping the Animator's is_open bool on each touch.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable CS0108
public class open_girlfrends_space : MonoBehaviour
{
    public GameObject Parent;
    public GameObject Camera;
    public GameObject girlfriends_space;
    [SerializeField] private Image img;
    Animator animator;

    private void Start() {
        // With threshold 1, only fully opaque pixels of the image take clicks; Unity needs the
        // sprite's texture readable for this.
        img.alphaHitTestMinimumThreshold = 1f;
    }
    void Awake()
    {
        // Overwrites any inspector value with the actual parent object.
        Parent = gameObject.transform.parent.gameObject;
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
