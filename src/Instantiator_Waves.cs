using UnityEngine;

/// <summary>
/// Instantiator waves.
/// Attach to the empty GameObject that you want as a wave spawner.
/// </summary>
public class Instantiator_Waves : MonoBehaviour {
	/// <summary>
	/// Public so Unity serializes it and the value is set in the Inspector.
	/// </summary>
	public int waveCount;
}
