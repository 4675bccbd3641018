/*
 * Copies the static Talk_Manager.talk string into this object's UI Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Talk_Text : MonoBehaviour
{
  private Text thisText;

  private void Awake() => this.thisText = this.GetComponent<Text>();

  private void Update() => this.thisText.text = Talk_Manager.talk;
}
