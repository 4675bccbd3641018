/// <summary>
/// Double-action badge on a party member's panel (prefab Fighting/FT/FT_DoubleAction), following
/// Fighting_Manager.fightOrderDoubleAction.
/// </summary>
public class FT_DoubleAction : FT_TurnBadge
{
    protected override int[] TurnsLeft()
    {
        return fighting_Manager.fightOrderDoubleAction;
    }
}
