using UnityEngine;

/// <summary>
/// Holds a night colour and a day flag; nothing here applies them.
/// </summary>
public class DayNight_Manager : MonoBehaviour
{
    public Color nightColor;

    public bool day = true;

	// Use this for initialization
	void Start () 
	{
	}	
}
