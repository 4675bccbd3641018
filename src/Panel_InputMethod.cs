/*
 * Shows this panel only for two chosen input methods: each frame the Animator's On bool is true
 * when InputMethod_Manager.inputMethod equals inputMethod1 or inputMethod2.
 */
using UnityEngine;

public class Panel_InputMethod : MonoBehaviour
{
    Animator thisAnim;
    InputMethod_Manager inputMethod_Manager;

    public int inputMethod1;
    public int inputMethod2;

    void Awake()
    {
        thisAnim = GetComponent<Animator>();
        inputMethod_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<InputMethod_Manager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Setting the bool every frame makes the panel follow a change of method at once.
        if (inputMethod_Manager.inputMethod == inputMethod1 || inputMethod_Manager.inputMethod == inputMethod2)
        {
            thisAnim.SetBool("On", true);
        }
        else
        {
            thisAnim.SetBool("On", false);
        }
    }
}
