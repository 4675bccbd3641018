using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Power-up badge on a party member's panel (prefab Fighting/FT/FT_PowerUp). It follows
/// Fighting_Manager.fightOrderPowerUp for its fight-order slot and goes when no turn is left;
/// Fighting_Manager puts the power back to 1 then.
/// </summary>
public class FT_PowerUp : MonoBehaviour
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

    // fighterSlot is the party slot (charNumber): also its fight-order slot and playerPower index.
    public void StartNow(int fighterSlot, int count, int level)
    {
        this.fighterSlot = fighterSlot;
        fighting_Manager.playerPower[fighterSlot] = level;
        text_Turns_Text.text = count.ToString();
    }

    private void Update()
    {
        // The arrays are rebuilt for the next battle; a slot outside them counts as 0.
        int turnsLeft = 0;
        if (fighterSlot < fighting_Manager.fightOrderPowerUp.Length)
        {
            turnsLeft = fighting_Manager.fightOrderPowerUp[fighterSlot];
        }

        text_Turns_Text.text = turnsLeft.ToString();
        if (turnsLeft <= 0)
        {
            Destroy(gameObject);
        }
    }
}
