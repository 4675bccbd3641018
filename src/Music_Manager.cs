using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Fades and switches music; audioSource[0] plays free-roam music, [1] plays one-shot sounds and
/// [2] plays battle music.
/// </summary>
public class Music_Manager : MonoBehaviour
{

    public AudioSource[] audioSource;
    public float musicVolume;
    [HideInInspector]
    public AudioClip buttonClick;
    [HideInInspector]
    public AudioClip doorSound;
    [HideInInspector]
    public AudioClip pageSound;

    bool fadeVolume;
    bool fadeVolumeUp;

    public bool changeMusicFreeRoam;
    public bool changeMusicBattle;

    Game_Manager game_Manager;

    void Awake()
    {
        game_Manager = GetComponent<Game_Manager>();
        buttonClick = (AudioClip)Resources.Load("Sounds/buttonClick");
        doorSound = (AudioClip)Resources.Load("Sounds/doorSound");
        pageSound = (AudioClip)Resources.Load("Sounds/pageSound");
    }

    // Update is called once per frame
    void Update()
    {
        FadeVolumeUpdate();

        FadeVolumeByStage();

        ChangeMusicBattle();
        ChangeMusicFreeRoam();
    }

    void FadeVolumeUpdate() //Fades music volume
    {
        if (fadeVolume == true)
        {
            // The fade moves the volume by 1 per second between 0 and 0.4.
            if (fadeVolumeUp == false && audioSource[0].volume > 0f)
            {
                audioSource[0].volume -= Time.deltaTime;
            }
            else if (fadeVolumeUp == true && audioSource[0].volume < 0.4f)
            {
                audioSource[0].volume += Time.deltaTime;
            }
            else if (fadeVolumeUp == true && audioSource[0].volume > 0f)
            {
                fadeVolume = false;
            }
            else if (fadeVolumeUp == false && audioSource[0].volume < 0.4f)
            {
                fadeVolume = false;
            }
        }
    }

    public void FadeVolume(bool fadeUp) //called by objects
    {
        fadeVolumeUp = fadeUp;
        fadeVolume = true;
    }

    void FadeVolumeByStage() //fades volume by the stage you are: talking, etc
    {
        // During dialogue the volume drops to 0.3 below musicVolume; in any other stage it is set
        // straight back.
        if (game_Manager.stage == 3) //talking to NPC
        {
            if (audioSource[0].volume > musicVolume - 0.3f)
            {
                audioSource[0].volume -= Time.deltaTime;
            }
        }
        else if (game_Manager.stage != 3)
        {
            // This runs every frame outside dialogue, so it overrides any fade started through
            // FadeVolume; it waits while the music changes between free roam and battle.
            if (audioSource[0].volume != musicVolume && !changeMusicBattle && !changeMusicFreeRoam)
            {
                audioSource[0].volume = musicVolume;
            }
        }
    }

    public void ButtonClick()
    {
        audioSource[1].PlayOneShot(buttonClick);
    }

    public void PlaySound(AudioClip sound)
    {
        audioSource[1].PlayOneShot(sound);
    }

    public void ChangeMusicBattle()
    {
        if (changeMusicBattle == true)
        {
            //Changes the music from audioSource1 to audioSource3, one fade step a frame
            if (audioSource[0].volume > 0f)
            {
                audioSource[0].volume -= 0.2f * Time.deltaTime;
                return;
            }
            audioSource[0].Stop();
            if (!audioSource[2].isPlaying)
            {
                audioSource[2].Play();
            }
            // The new track ends at 0.4 volume or just above it, since the last step can
            // overshoot.
            if (audioSource[2].volume < 0.4f)
            {
                audioSource[2].volume += 0.2f * Time.deltaTime;
                return;
            }

            changeMusicBattle = false;
        }
    }

    public void ChangeMusicFreeRoam()
    {
        if (changeMusicFreeRoam == true)
        {
            // A battle change still fading (a run right after the start) gives way to this one.
            changeMusicBattle = false;
            if (audioSource[2].volume > 0f)
            {
                audioSource[2].volume -= 0.2f * Time.deltaTime;
                return;
            }
            audioSource[2].Stop();
            if (!audioSource[0].isPlaying)
            {
                audioSource[0].Play();
            }
            if (audioSource[0].volume < 0.4f)
            {
                audioSource[0].volume += 0.2f * Time.deltaTime;
                return;
            }

            changeMusicFreeRoam = false;
        }
    }

}
