/*
 * Relays animation callbacks: one clears a named Animator bool, the other raises attackHandler for
 * any subscriber.
 */
using UnityEngine;

public class AnimationEventBehaviour : MonoBehaviour
{

    private Animator anim;

    public event System.Action attackHandler;

    void Start()
    {
        // OnCancelAnim uses anim, so it needs Start to have run first.
        anim = GetComponent<Animator>();
    }

    // 动画关闭条件
    void OnCancelAnim(string animParam){
        anim.SetBool(animParam, false);
    }

    // 执行攻击
    void OnAttack() {
        if (attackHandler != null) {
            attackHandler();
        }
    }

}
