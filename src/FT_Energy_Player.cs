/// <summary>
/// Energy widget of a party member in battle (prefab Fighting/FT/FT_Energy).
/// </summary>
public class FT_Energy_Player : FT_PartyStat
{
}
