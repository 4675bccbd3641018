/*
 * Shows the saved BouncyBalls best score, or 0 if none is saved, when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class BouncyBalls_BestScore : MonoBehaviour
{
	void Start ()
    {
        GameObject.Find("Text_BouncyBalls_BestScore").GetComponent<Text>().text = PlayerPrefs.GetInt("BouncyBalls_BestScore").ToString();
	}
}
