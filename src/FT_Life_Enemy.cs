using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Life widget of an enemy in battle (prefab Fighting/FT/FT_Life_Enemy). Fighting_Manager passes
/// the life again and calls SetTexts after every change.
/// </summary>
public class FT_Life_Enemy : MonoBehaviour
{
    // Prefab child: Text "Text_Value" shows the life.
    private Text text_Value_Text;

    private int value;

    private void Awake()
    {
        foreach (Text text in GetComponentsInChildren<Text>())
        {
            if (text.gameObject.name == "Text_Value")
            {
                text_Value_Text = text;
            }
        }
    }

    public void ManualStart(int value)
    {
        this.value = value;
    }

    public void SetTexts()
    {
        text_Value_Text.text = value.ToString();
    }
}
