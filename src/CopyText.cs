using UnityEngine;
using UnityEngine.UI;

public class CopyText : MonoBehaviour
{
    public Text textToCopy;

    private Text thisText;

	void Awake ()
	{
        thisText = GetComponent<Text>();
	}
	
	/// <summary>
	/// LateUpdate runs after all Update calls, so this frame's source text changes get copied.
	/// </summary>
	void LateUpdate ()
	{
        thisText.text = textToCopy.text;
	}
}
