using UnityEngine;

/// <summary>
/// On the Player: shows the action balloon and the input prompt while the player stands in the
/// trigger of something that acts on the action input.
/// </summary>
public class ActionBalloon_Manager : MonoBehaviour
{
    public bool actionBalloonActive;
    bool lastActionBalloonActive;
    GameObject actionObject;

    Animator actionBalloonAnim;
    Animator panel_inputAvailableAnim;

    void Awake()
    {
        actionBalloonAnim = GameObject.FindGameObjectWithTag("ActionBalloon").GetComponent<Animator>();
        panel_inputAvailableAnim = GameObject.Find("Panel_InputAvailable").GetComponent<Animator>();
    }

    void Update()
    {
        // An object taken or used up while the player stands in it leaves no trigger behind.
        if (actionObject == null)
        {
            actionBalloonActive = false;
        }

        if (actionBalloonActive != lastActionBalloonActive)
        {
            lastActionBalloonActive = actionBalloonActive;
            actionBalloonAnim.SetBool("On", actionBalloonActive);
            panel_inputAvailableAnim.SetBool("On", actionBalloonActive);
        }
    }

    bool ActsOnInput(GameObject other)
    {
        TalkActivation talkActivation = other.GetComponent<TalkActivation>();
        TalkQuestActivation talkQuestActivation = other.GetComponent<TalkQuestActivation>();
        return other.GetComponent<GetThisItem>() != null || other.GetComponent<Chest_Controller>() != null
            || other.GetComponent<EnterHouse>() != null || other.GetComponent<Campsite_Controller>() != null
            || other.GetComponent<Store_Controller>() != null || other.GetComponent<MiniGame_Controller>() != null
            || (talkActivation != null && talkActivation.ActivateWithInput)
            || (talkQuestActivation != null && talkQuestActivation.ActivateWithInput);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (ActsOnInput(coll.gameObject))
        {
            actionObject = coll.gameObject;
            actionBalloonActive = true;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (ActsOnInput(coll.gameObject))
        {
            actionObject = null;
            actionBalloonActive = false;
        }
    }
}
