/// <summary>
/// Stun badge on an enemy's panel (prefab Fighting/FT/FT_Goblin_a_Stunned), following
/// Fighting_Manager.fightOrderSkipTurn.
/// </summary>
public class FT_SkipTurn : FT_TurnBadge
{
    protected override int[] TurnsLeft()
    {
        return fighting_Manager.fightOrderSkipTurn;
    }
}
