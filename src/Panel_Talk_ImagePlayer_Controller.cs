/*
 * Animates the dialogue portrait and picks its sprite. While Game_Manager.stage is 3 and
 * Talk_Manager.changeTalker is set, it fires the player or the NPC entry trigger depending on
 * whether the talker starts with a dash. Once that state is a fifth played, it swaps the sprite
 * and clears the flag. Outside stage 3 it fires Off and clears the flag when the Off state is
 * reached. ChangeSprite matches the talker against lines of the playerNames text.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Talk_ImagePlayer_Controller : MonoBehaviour
{
    //RUPREST
    public Sprite RUPREST_NORMAL;
    public Sprite RUPREST_EMOTIONAL;
    public Sprite RUPREST_SAD;
    public Sprite RUPREST_LAUGHTING;
    public Sprite RUPREST_ANGRY;

    //FELDON
    public Sprite FELDON_NORMAL;
    public Sprite FELDON_EMOTIONAL;
    public Sprite FELDON_SAD;
    public Sprite FELDON_LAUGHTING;
    public Sprite FELDON_ANGRY;

    public Sprite VILLAGER;

    Image thisImage;
    Animator thisAnim;
    Text npcName_Text;
    Text talkText_Text;

    //TEXTS
    public TextAsset playerNames;
    public TextAsset NPCNames;

    string[] txtPlayer;
    string[] txtNPC;

    Game_Manager game_Manager;

    void Awake()
    {
        thisImage = GetComponent<Image>();
        thisAnim = GetComponent<Animator>();
        game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();
        npcName_Text = GameObject.Find("NPC_Name").GetComponent<Text>();
        talkText_Text = GameObject.Find("TalkText").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        if (game_Manager.stage == 3)
        {

            // Splitting on '\n' keeps any '\r', so the text assets need plain newline endings for
            // the equality checks in ChangeSprite.
            txtPlayer = (playerNames.text.Split('\n'));
            txtNPC = (NPCNames.text.Split('\n'));

            if (Talk_Manager.changeTalker == true)
            {
                if (Talk_Manager.talker.StartsWith("-"))
                {
                    thisAnim.SetTrigger("On");

                    AnimatorStateInfo stateInfo = thisAnim.GetCurrentAnimatorStateInfo(0);
                    // The swap waits until layer 0 reaches normalized time 0.2, e.g. 0.2 s into a
                    // one-second clip; until then the flag stays set and this block repeats each
                    // frame.
                    if (stateInfo.normalizedTime >= 0.2f)
                    {
                        ChangeSprite(Talk_Manager.talker);
                        Talk_Manager.changeTalker = false;
                    }
                }
                else
                {
                    thisAnim.SetTrigger("On_NPC");

                    AnimatorStateInfo stateInfo = thisAnim.GetCurrentAnimatorStateInfo(0);
                    if (stateInfo.normalizedTime >= 0.2f)
                    {
                        ChangeSprite(Talk_Manager.talker);
                        Talk_Manager.changeTalker = false;
                    }
                }
            }
        }
        else if (game_Manager.stage != 3)
        {
            // Off is set every frame outside dialogue and reset once the Off state is active, and
            // any pending talker change is dropped there.
            thisAnim.SetTrigger("Off");

            if (thisAnim.GetCurrentAnimatorStateInfo(0).IsName("Off"))
            {
                Talk_Manager.changeTalker = false;
                thisAnim.ResetTrigger("Off");
            }
        }


    }

    public void ChangeSprite(string talker)
    {
        //Reset things
        npcName_Text.text = null;
        // Clearing the name and restoring left alignment first keeps a villager's name and
        // alignment from carrying over to a named speaker.
        talkText_Text.alignment = TextAnchor.UpperLeft;

        txtPlayer = (playerNames.text.Split('\n'));
        txtNPC = (NPCNames.text.Split('\n'));

        //RUPREST
        if (talker == txtPlayer[0])
        {
            thisImage.sprite = RUPREST_NORMAL;
        }
        else if (talker == txtPlayer[1])
        {
            thisImage.sprite = RUPREST_EMOTIONAL;
        }
        else if (talker == txtPlayer[2])
        {
            thisImage.sprite = RUPREST_SAD;
        }
        else if (talker == txtPlayer[3])
        {
            thisImage.sprite = RUPREST_LAUGHTING;
        }
        else if (talker == txtPlayer[4])
        {
            thisImage.sprite = RUPREST_ANGRY;
        }

        //FELDON
        else if (talker == txtPlayer[10])
        {
            thisImage.sprite = FELDON_NORMAL;
        }
        else if (talker == txtPlayer[11])
        {
            thisImage.sprite = FELDON_EMOTIONAL;
        }
        else if (talker == txtPlayer[12])
        {
            thisImage.sprite = FELDON_SAD;
        }
        else if (talker == txtPlayer[13])
        {
            thisImage.sprite = FELDON_LAUGHTING;
        }
        else if (talker == txtPlayer[14])
        {
            thisImage.sprite = FELDON_ANGRY;
        }
        else
        {
            talkText_Text.alignment = TextAnchor.UpperRight;
            npcName_Text.text = talker;
            thisImage.sprite = VILLAGER;
        }
    }

}
