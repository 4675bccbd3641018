using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A badge on a fighter's panel that shows the turns left of an effect, following one of
/// Fighting_Manager's fightOrder arrays for its fight-order slot, and goes when no turn is left.
/// </summary>
public abstract class FT_TurnBadge : MonoBehaviour
{
    protected Fighting_Manager fighting_Manager;

    // Prefab child: one Text (named "Text_Turns") that shows the turns left.
    private Text text_Turns_Text;

    protected int fighterSlot;

    /// <summary>The Fighting_Manager array that counts this effect's turns per fight-order slot.</summary>
    protected abstract int[] TurnsLeft();

    private void Awake()
    {
        fighting_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Fighting_Manager>();
        text_Turns_Text = GetComponentInChildren<Text>();
    }

    public virtual void StartNow(int fighterSlot, int count, int level)
    {
        this.fighterSlot = fighterSlot;
        text_Turns_Text.text = count.ToString();
    }

    private void Update()
    {
        // The arrays are rebuilt for the next battle; a slot outside them counts as 0.
        int[] turns = TurnsLeft();
        int turnsLeft = 0;
        if (fighterSlot < turns.Length)
        {
            turnsLeft = turns[fighterSlot];
        }

        text_Turns_Text.text = turnsLeft.ToString();
        if (turnsLeft <= 0)
        {
            Destroy(gameObject);
        }
    }
}
