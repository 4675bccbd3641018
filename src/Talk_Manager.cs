using UnityEngine;

/// <summary>
/// The dialogue now shown: TalkActivation fills talker and talk for talkNumber, and the action key
/// moves to the next line.
/// </summary>
public class Talk_Manager : MonoBehaviour
{
    public static string talk;
    public static string talker;
    public static bool changeTalker;
    public static bool endOfTalk;
    public static int numberOfTalks;
    public static int talkNumber;

    string lastTalker;

    Game_Manager game_Manager;
    Music_Manager music_Manager;

    void Awake()
    {
        game_Manager = GetComponent<Game_Manager>();
        music_Manager = GetComponent<Music_Manager>();
    }

    void Update()
    {
        if (talker != lastTalker)
        {
            lastTalker = talker;
            changeTalker = true;
        }

        // Out of dialogue the next talk starts again at its first line.
        if (game_Manager.stage != 3)
        {
            talkNumber = 0;
            endOfTalk = false;
            talker = lastTalker = null;
        }
    }

    public void NextTalk()
    {
        music_Manager.PlaySound(music_Manager.pageSound);

        if (talkNumber < numberOfTalks)
        {
            talkNumber++;
        }
        else
        {
            endOfTalk = true;
        }
    }
}
