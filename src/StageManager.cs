/*
 * Passes a chosen stage number to this object's Animator as its Stage parameter.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageManager : MonoBehaviour {
    public int stage;
    Animator anim;

    void Awake() {
        anim = GetComponent<Animator>();
    }

    public void ChangeStage(int stg) {
        // Needs Awake to have run first, since anim is assigned only there.
        anim.SetInteger("Stage",stg);
    }
}
