/// <summary>
/// Life widget of a party member in battle (prefab Fighting/FT/FT_Life).
/// </summary>
public class FT_Life_Player : FT_PartyStat
{
}
