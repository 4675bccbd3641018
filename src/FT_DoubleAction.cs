using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Double-action badge on a party member's panel (prefab Fighting/FT/FT_DoubleAction). It follows
/// Fighting_Manager.fightOrderDoubleAction for its fight-order slot and goes when no turn is left.
/// </summary>
public class FT_DoubleAction : MonoBehaviour
{
    private Fighting_Manager fighting_Manager;

    // Prefab child: one Text (named "Text_Turns") that shows the turns left.
    private Text text_Turns_Text;

    private int fighterSlot;

    private void Awake()
    {
        fighting_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Fighting_Manager>();
        text_Turns_Text = GetComponentInChildren<Text>();
    }

    public void StartNow(int fighterSlot, int count, int level)
    {
        this.fighterSlot = fighterSlot;
        text_Turns_Text.text = count.ToString();
    }

    private void Update()
    {
        // The arrays are rebuilt for the next battle; a slot outside them counts as 0.
        int turnsLeft = 0;
        if (fighterSlot < fighting_Manager.fightOrderDoubleAction.Length)
        {
            turnsLeft = fighting_Manager.fightOrderDoubleAction[fighterSlot];
        }

        text_Turns_Text.text = turnsLeft.ToString();
        if (turnsLeft <= 0)
        {
            Destroy(gameObject);
        }
    }
}
