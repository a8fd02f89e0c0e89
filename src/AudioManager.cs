using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;
    public static AudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Lets static calls work before Awake, and returns null when no AudioManager is in
                // the scene.
                instance = FindObjectOfType<AudioManager>();
            }
            return instance;
        }
        private set
        {
            instance = value;
        }
    }

    [System.Serializable]
    private class GameSound
    {
        [SerializeField]
        private ESounds m_eSound = ESounds.NONE;
        [SerializeField]
        private AudioSource m_eAudioSourceRef = null;

        public ESounds Sound
        {
            get
            {
                return m_eSound;
            }
            set
            {
                m_eSound = value;
            }
        }

        public AudioSource AudioSourceRef
        {
            get
            {
                return m_eAudioSourceRef;
            }
            set
            {
                m_eAudioSourceRef = value;
            }
        }
    }

    //!Different Game Sounds list of Game
    [SerializeField]
    private List<GameSound> m_lstGameSound;

    //!Different Game Music list of Game
    [SerializeField]
    private List<GameSound> m_lstGameMusic;

    //! Mute sound for the level
    [SerializeField]
    private bool isMuteSound = false;

    //! Mute music for the level
    [SerializeField]
    private bool isMuteMusic = false;

    public bool IsMuteSound
    {
        get
        {
            // An unset key reads as an empty string, so it is first seeded with "false" and then
            // parsed.
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("Pref_Sound_IsMute")))
            {
                PlayerPrefs.SetString("Pref_Sound_IsMute", "false");
            }

            // The getter reloads from PlayerPrefs every time, so the serialized field is only a
            // cache.
            isMuteSound = bool.Parse(PlayerPrefs.GetString("Pref_Sound_IsMute"));
            return isMuteSound;
        }
        set
        {
            isMuteSound = value;
            PlayerPrefs.SetString("Pref_Sound_IsMute", isMuteSound.ToString());

            // Entries without an AudioSource are skipped, here and in the play methods below.
            for (int i = 0; i < m_lstGameSound.Count; i++)
            {
                if (m_lstGameSound[i].AudioSourceRef != null)
                {
                    m_lstGameSound[i].AudioSourceRef.mute = isMuteSound;
                }
            }
        }
    }

    public bool IsMuteMusic
    {
        get
        {
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("Pref_Music_IsMute")))
            {
                PlayerPrefs.SetString("Pref_Music_IsMute", "false");
            }

            isMuteMusic = bool.Parse(PlayerPrefs.GetString("Pref_Music_IsMute"));
            return isMuteMusic;
        }
        set
        {
            isMuteMusic = value;
            PlayerPrefs.SetString("Pref_Music_IsMute", isMuteMusic.ToString());

            for (int i = 0; i < m_lstGameMusic.Count; i++)
            {
                if (m_lstGameMusic[i].AudioSourceRef != null)
                {
                    m_lstGameMusic[i].AudioSourceRef.mute = isMuteMusic;
                }
            }
        }
    }

    // Use this for intialization
    void Awake()
    {
        instance = this;
        // Applies the saved mute settings to the sources.
        IsMuteSound = IsMuteSound;
        IsMuteMusic = IsMuteMusic;
    }

    /// <summary>
    /// Used to play the different sounds of game based on the enum ESounds
    /// </summary>
    /// <param name="a_eSound"></param>
    public static void PlaySound(ESounds a_eSound)
    {
        if (Instance == null)
        {
            Debug.LogWarning(":: AudioManager.cs :: PlaySound :: AudioManager Instance not found.");
            return;
        }

        for (int i = 0; i < Instance.m_lstGameSound.Count; i++)
        {
            // Only the first entry with a matching sound plays, because of the break.
            if (Instance.m_lstGameSound[i].Sound == a_eSound)
            {
                if (Instance.m_lstGameSound[i].AudioSourceRef != null && Instance.m_lstGameSound[i].AudioSourceRef.clip != null)
                {
                    Instance.m_lstGameSound[i].AudioSourceRef.Play();
                }
                else
                {
                    Debug.LogWarning(":: AudioManager :: PlaySound :: Audio clip for " + a_eSound + " not found.");
                }
                break;
            }
        }
    }

    /// <summary>
    /// Used to play Music from music list
    /// </summary>
    /// <param name="a_eMusic"></param>
    public static void PlayMusic(ESounds a_eMusic)
    {
        if (Instance == null)
        {
            Debug.LogWarning(":: AudioManager.cs :: PlayMusic :: AudioManager Instance not found.");
            return;
        }

        for (int i = 0; i < Instance.m_lstGameMusic.Count; i++)
        {
            // Entries without a source or clip log a warning that names the requested music even
            // when they are other tracks, and they are not stopped.
            if (Instance.m_lstGameMusic[i].AudioSourceRef == null || Instance.m_lstGameMusic[i].AudioSourceRef.clip == null)
            {
                Debug.LogWarning(":: AudioManager :: PlaySound :: Audio clip for " + a_eMusic + " not found.");
                continue;
            }

            // Playing one track stops every other track that has a clip, so only one plays at a
            // time.
            if (Instance.m_lstGameMusic[i].Sound == a_eMusic)
            {
                Instance.m_lstGameMusic[i].AudioSourceRef.Play();
            }
            else
            {
                Instance.m_lstGameMusic[i].AudioSourceRef.Stop();
            }
        }
    }

    public static void StopMusic()
    {
        if (Instance == null)
        {
            Debug.LogWarning(":: AudioManager.cs :: PlayMusic :: AudioManager Instance not found.");
            return;
        }

        // Muted music is stopped too, so it stays silent when unmuted.
        for (int i = 0; i < Instance.m_lstGameMusic.Count; i++)
        {
            if (Instance.m_lstGameMusic[i].AudioSourceRef != null)
            {
                Instance.m_lstGameMusic[i].AudioSourceRef.Stop();
            }
        }
    }
}
