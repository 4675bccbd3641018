using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A party member's number in battle with its maximum (the life and energy widgets). Fighting_Manager
/// passes the numbers again and calls SetTexts after every change.
/// </summary>
public abstract class FT_PartyStat : MonoBehaviour
{
    // Prefab children: Text "Text_Value" shows the number, Text "Text_Max" shows "/" + max.
    private Text text_Value_Text;
    private Text text_Max_Text;

    private int value;
    private int max;

    private void Awake()
    {
        foreach (Text text in GetComponentsInChildren<Text>())
        {
            if (text.gameObject.name == "Text_Value")
            {
                text_Value_Text = text;
            }
            else if (text.gameObject.name == "Text_Max")
            {
                text_Max_Text = text;
            }
        }
    }

    public void ManualStart(int value, int max)
    {
        this.value = value;
        this.max = max;
    }

    public void SetTexts()
    {
        text_Value_Text.text = value.ToString();
        text_Max_Text.text = "/" + max.ToString();
    }
}
