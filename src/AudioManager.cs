using System;
using UnityEngine;

/// <summary>
/// Single persistent player for effects, the menu track and shuffled gameplay tracks; every
/// AudioSource is added to this object.
/// </summary>
public class AudioManager : MonoBehaviour
{
    #region Variables
    //List of sounds in scene
    public Sound[] sounds;
    //List of soundtracks in scene
    public Sound[] soundtrack;
    public Sound[] noir_soundtrack;
    //Instance of the class that can be accessed by outher scripts
    public static AudioManager instance;

    //Flag that indicates if soundtrack is playing
    private int already_playing;

    /// <summary>
    /// Once set to "Gameplay", FixedUpdate moves to the next track near the end of the current one.
    /// </summary>
    private string scene;
    private float volume_fade_max;
    private string last_track_name;
    private Sound track;
    private GameObject savegame;
    #endregion

    #region Initialize
    void Awake()
    {
        // scene is always empty here, so the check below always keeps the object across loads.
        scene = "";
        //Set single class instance of AudioManager
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        //Save game object
        if (scene != "Gameplay")
        {
            DontDestroyOnLoad(gameObject);
        }
        //Load SaveGameObject
        savegame = GameObject.Find("SaveGameObject");
        //Add AudioSouce components dynamically to the current game object and set it as sounds source
        Sound.SetSourceParameters(sounds, gameObject);
        Sound.SetSourceParameters(soundtrack, gameObject);
        Sound.SetSourceParameters(noir_soundtrack, gameObject);
        // A blank Sound with no source; StopLoop and PlayLoop rely on it before any track is
        // picked.
        track = new Sound();
    }

    void Start()
    {
        already_playing = 0;
        scene = "";
    }
    #endregion
    
    #region SoundPlay

    public void PlayLoop(string name)
    {
        if (!savegame.GetComponent<SaveObj>().savegame.PlayerSettings(SettingsEnum.Music)) { return; }
        scene = name;
        // Counts calls since the last StopLoop; only the first one starts a track, so scene
        // reloads don't restart music.
        ++already_playing;
        //Play soundtrack if not already playing
        if (already_playing > 1) { return; }

        last_track_name = track.name;
        Debug.Log(last_track_name);

        //Detect scene playing
        if (name == "Gameplay")
        {//Play internal gameplay soundtrack
            // Seeded from the clock so the first track differs between runs.
            UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
            if (savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.Noir))
            {
                // Copies share the same AudioSource, so changing the copy's source volume also
                // changes the stored source.
                track = new Sound(noir_soundtrack[UnityEngine.Random.Range(0, noir_soundtrack.Length)]);
            }
            else
            {
                track = new Sound(soundtrack[UnityEngine.Random.Range(0, soundtrack.Length)]);
            }

            //Handle fade in transition
            volume_fade_max = track.source.volume;
            // Fades in only when coming from the menu track: volume steps by max/60 every 0.05 s,
            // about 3 s to full.
            if (last_track_name == "main_menu")
            {
                track.source.volume = 0;
                InvokeRepeating("FadeInTrack", 0.0f, 0.05f);
            }
            track.source.Play();
        }
        //Play main manu track if going throw main menu (first start and returning from game)
        else if (name == "MainMenu")
        {
            track = new Sound(Array.Find(sounds, sounds => sounds.name == "main_menu"));
            track.source.Play();
        }
    }

    /// <summary>
    /// Picks a random track other than the current one; with one track in the array it replays it.
    /// </summary>
    private void NextTrack()
    {
        if (!savegame.GetComponent<SaveObj>().savegame.PlayerSettings(SettingsEnum.Music)) { return; }
        last_track_name = track.name;
        UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
        int index;

        if (savegame.GetComponent<SaveObj>().savegame.ModsSettings(ModsEnum.Noir))
        {
            do
            {
                index = UnityEngine.Random.Range(0, noir_soundtrack.Length);
            } while (noir_soundtrack.Length > 1 && track.name == noir_soundtrack[index].name);
            track = new Sound(noir_soundtrack[index]);
        }
        else
        {//Recursively choose next track if it's not the same of before
            do
            {
                index = UnityEngine.Random.Range(0, soundtrack.Length);
            } while (soundtrack.Length > 1 && track.name == soundtrack[index].name);
            track = new Sound(soundtrack[index]);
        }

        //Handle transition
        volume_fade_max = track.source.volume;
        if (last_track_name == "main_menu")
        {
            track.source.volume = 0;
            InvokeRepeating("FadeInTrack", 0.0f, 0.05f);
        }
        track.source.Play();
    }

    public void StopLoop(string name)
    {
        already_playing = 0;
        scene = "";
        if(track.source != null) { track.source.Stop(); }
    }

    public void Play(string name)
    {
        if (!savegame.GetComponent<SaveObj>().savegame.PlayerSettings(SettingsEnum.SFX)) { return; }
        Sound s = Array.Find(sounds, sounds => sounds.name == name);
        s.source.Play();
    }

    public void Stop(string name)
    {
        Sound s = Array.Find(sounds, sounds => sounds.name == name);
        s.source.Stop();
    }

    public void FixedUpdate()
    {
        // Restarts the menu track 3.692 s before its set duration so it loops with no gap;
        // duration must be filled in the Inspector.
        if (track.name == "main_menu" && track.source.time > (track.duration - 3.692f))
        {
            last_track_name = track.name;
            track = new Sound(Array.Find(sounds, sounds => sounds.name == "main_menu"));
            track.source.Play();
        }

        if (scene == "Gameplay")
        {
            // Also moves on if playback stopped, such as a source that failed to start.
            if (track.source.time > (track.duration - 3.692f) || !track.source.isPlaying)
            {
                NextTrack();
            }
        }
    }

    public void FadeInTrack()
    {
        // Example: a max of 0.6 adds 0.01 per step and stops after 60 steps.
        track.source.volume += volume_fade_max / 60.0f;
        if (track.source.volume >= volume_fade_max)
        {
            CancelInvoke("FadeInTrack");
        }
    }
    #endregion
}
