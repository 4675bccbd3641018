/*
 * Empty component whose constructor, Start and Update contain no code.
 */
using UnityEngine;

public class QuestPanel_Controller : MonoBehaviour
{
    public QuestPanel_Controller()
    {

    }

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
