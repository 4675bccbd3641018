/// <summary>
/// Power-up badge on a party member's panel (prefab Fighting/FT/FT_PowerUp), following
/// Fighting_Manager.fightOrderPowerUp; Fighting_Manager puts the power back to 1 when it runs out.
/// </summary>
public class FT_PowerUp : FT_TurnBadge
{
    protected override int[] TurnsLeft()
    {
        return fighting_Manager.fightOrderPowerUp;
    }

    // fighterSlot is the party slot (charNumber): also its fight-order slot and playerPower index.
    public override void StartNow(int fighterSlot, int count, int level)
    {
        fighting_Manager.playerPower[fighterSlot] = level;
        base.StartNow(fighterSlot, count, level);
    }
}
