/*
 * Holds per-character stats for a party and writes life and energy into UI Text labels found by
 * name. Characters are numbered from 1, so element 0 of each array goes unused.
 */
using UnityEngine;
using UnityEngine.UI;

public class Group_Manager : MonoBehaviour {
	private Text[] group_Life;
	private Text[] group_Energy;
	private Text[] group_LifeMax;
	private Text[] group_EnergyMax;

	public int[] charLife;
	public int[] charEnergy;
	public int[] charAttack;
	public int[] charEndurance;
	public int[] charLife_Max;
	public int[] charEnergy_Max;

	void Awake() {
		// Size 3 gives indices 0 to 2; the loop fills 1 and 2 from objects such as Group_Life_1
		// and Group_Life_2.
		group_Life = new Text[3];
		group_Energy = new Text[3];
		group_LifeMax = new Text[3];
		group_EnergyMax = new Text[3];

		for (int i=1; i<= group_Life.Length-1; i++)
		{
			group_Life[i] = GameObject.Find("Group_Life_" + i).GetComponent<Text>();
			group_Energy[i] = GameObject.Find("Group_Energy_" + i).GetComponent<Text>();
			group_LifeMax[i] = GameObject.Find("Group_LifeMax_" + i).GetComponent<Text>();
			group_EnergyMax[i] = GameObject.Find("Group_EnergyMax_" + i).GetComponent<Text>();
		}
	}


	void Start () {
		// Lowers current values above their maximum, e.g. life 120 with max 100 becomes 100.
		if (charLife[1] > charLife_Max[1])
		{
			charLife[1] = charLife_Max[1];
		}
		if (charLife[2] > charLife_Max[2])
		{
			charLife[2] = charLife_Max[2];
		}
		if (charEnergy[1] > charEnergy_Max[1])
		{
			charEnergy[1] = charEnergy_Max[1];
		}
		if (charEnergy[2] > charEnergy_Max[2])
		{
			charEnergy[2] = charEnergy_Max[2];
		}
	}

	/// <summary>
	/// Writes values such as "85" and "/100"; nothing in this class calls it, so the labels only
	/// change when another script calls RefreshStats.
	/// </summary>
	public void RefreshStats () {
		for (int i=1; i<= group_Life.Length-1; i++)
		{
			group_Life[i].text = charLife[i].ToString();
			group_LifeMax[i].text = "/" + charLife_Max[i].ToString();
			group_Energy[i].text = charEnergy[i].ToString();
			group_EnergyMax[i].text = "/" + charEnergy_Max[i].ToString();
		}
	}
}
