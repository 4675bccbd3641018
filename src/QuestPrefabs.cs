/*
 * Caches the Quest_Manager from the object tagged Manager on Awake; Update, Start and
 * SetPlayerPrefs contain no code.
 */
using UnityEngine;

public class QuestPrefabs : MonoBehaviour
{
    private Quest_Manager quest_Manager;

    private void Awake()
    {
        quest_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Quest_Manager>();
    }

    void Update()
    {
    }

    void Start()
    {
    }

    public void SetPlayerPrefs(Transform trans)
    {
    }
}
