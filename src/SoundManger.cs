/*
 * Plays background music, sound effects and a second scene track through three AudioSources, found
 * by object name and cached in static fields on first use. Two flags gate playback: isMusicEnabled
 * for the background and isButtonSound for effects and the scene track. Both are loaded from
 * DataSaveManager the first time the background source is looked up. Setters write them back when
 * they change them. Clips load from Resources under "Music/".
 */
using UnityEngine;

public class SoundManger
{

    public static bool isButtonSound = true;                            //是否需要开启按钮声音

    public static bool isMusicEnabled = true;                           //是否需要开启背景声音

    protected static AudioSource bgSource;                              //背景

    protected static AudioSource soundSource;                           //音效

    protected static AudioSource sceneSource;                           //场景

    /// <summary>
    /// Reads the saved flags only on this first lookup, overwriting whatever the two flags held
    /// before. If the source is destroyed, Unity's null check makes the next call look it up and
    /// read the flags again.
    /// </summary>
    static public AudioSource m_GetBgSource()
    {
        if (bgSource == null)
        {
            bgSource = GameObject.Find("bgSource").GetComponent<AudioSource>();
            m_ReadEnble();
            
        }
        return bgSource;
    }

    static public AudioSource m_GetScensSource()
    {
        if (sceneSource == null)
        {
            sceneSource = GameObject.Find("sceneSource").GetComponent<AudioSource>();
        }
        return sceneSource;
    }

    static public AudioSource m_GetSoundSource()
    {
        if (soundSource == null)
        {
            soundSource = GameObject.Find("Camera").GetComponent<AudioSource>();
        }
        return soundSource;
    }

    static public void m_setSoundEnabled(bool isEnabled)
    {
        // The first lookup loads the saved flags, so it comes before the new value is set.
        m_GetBgSource();
        isButtonSound = isEnabled;
        m_SaveEnble();
    }

    /// <summary>
    /// Logs a warning and still returns a null or empty clip. playOneShot then skips it, while
    /// m_playMusic assigns it anyway.
    /// </summary>
    static public AudioClip m_LoadMusic(string name)
    {
        string path = "Music/" + name;
        AudioClip audioClip = Resources.Load(path) as AudioClip;
        if (audioClip == null || audioClip.length <= 0)
        {
            Debug.LogWarning("cannot load sfx:" + path);
        }

        return audioClip;
    }
    static public void m_playOneShot(string name, float volum = 0.5f)
    {
        if(name == Comm.SOUND_BTN)
        {
            volum = 0.2f;
        }
        AudioClip audioClip = m_LoadMusic(name);
        playOneShot(audioClip, volum);
    }

    /// <summary>
    /// Does nothing for a null clip or when isButtonSound is false; otherwise it sets the shared
    /// effect source's volume first.
    /// </summary>
    static public void playOneShot(AudioClip audioClip, float volum)
    {
        if (audioClip != null)
        {
            if (isButtonSound)
            {
                AudioSource audioSource = m_GetSoundSource();
                audioSource.volume = volum;
                audioSource.PlayOneShot(audioClip);
            }
        }
    }

    /// <summary>
    /// Disabling the component silences effects until m_PlaySound, without touching or saving
    /// isButtonSound.
    /// </summary>
    static public void m_PaseSound()
    {
        m_GetSoundSource().enabled = false;
    }

    static public void m_PlaySound()
    {
        m_GetSoundSource().enabled = true;
    }
    
    /// <summary>
    /// When the value is unchanged, nothing is stopped, resumed or saved. Turning music off stops
    /// the source rather than pausing it.
    /// </summary>
    static public void m_setMusicEnabled(bool isEnabled)
    {
        m_GetBgSource();
        if (isMusicEnabled == isEnabled) return;
        isMusicEnabled = isEnabled;

        if (!isMusicEnabled)
        {
            m_stopMusic();
        }
        else
        {
            m_resumeMusic();
        }
        m_SaveEnble();

    }

    /// <summary>
    /// The clip is assigned even while music is disabled, so a later m_setMusicEnabled(true) starts
    /// it.
    /// </summary>
    static public void m_playMusic(string name, bool loop, float volume = 0.5f)
    {
        

        AudioClip audioClip = m_LoadMusic(name);
        AudioSource audioSource = m_GetBgSource();
        audioSource.clip = audioClip;
        audioSource.loop = loop;
        audioSource.volume = volume;
        m_resumeMusic();
    }

    static public void m_stopMusic()
    {
        m_GetBgSource().Stop();
    }

    static public void m_pauseMusic()
    {
        m_GetBgSource().Pause();
    }

    static public void m_resumeMusic()
    {
        if (isMusicEnabled)
        {
            m_GetBgSource().Play();
        }


       
    }

    /// <summary>
    /// bool.ToString stores "True" or "False".
    /// </summary>
    static public void m_SaveEnble()
    {
        SingletonNoMono<DataSaveManager>.Instance.Save<string>("m_strMusic", isMusicEnabled.ToString());
        SingletonNoMono<DataSaveManager>.Instance.Save<string>("m_strSound", isButtonSound.ToString());
    }

    /// <summary>
    /// With nothing saved the default is "true". Any string other than "True" or "true" counts as
    /// false.
    /// </summary>
    static public void m_ReadEnble()
    {
        string music = SingletonNoMono<DataSaveManager>.Instance.Get<string>("m_strMusic", "true");
        string sound = SingletonNoMono<DataSaveManager>.Instance.Get<string>("m_strSound", "true");
        if (music == "True" || music == "true")
        {
            isMusicEnabled = true;
        }
        else
        {
            isMusicEnabled = false;
        }

        if (sound == "True" || sound =="true")
        {
            isButtonSound = true;
        }
        else
        {
            isButtonSound = false;
        }
    }

    /// <summary>
    /// The scene track is gated by isButtonSound, not isMusicEnabled.
    /// </summary>
    static public void m_playAnotherMusic(string name, bool loop, float volume = 1.0f)
    {


        AudioClip audioClip = m_LoadMusic(name);
        AudioSource audioSource = m_GetScensSource();
        audioSource.clip = audioClip;
        audioSource.loop = loop;
        audioSource.volume = volume;
        if(isButtonSound)
        {
            m_GetScensSource().Play();
        }
    }

    static public void m_StopAnotherMusic()
    {
        m_GetScensSource().Stop();
        m_GetScensSource().clip = null;
    }

    static public void PauseAnotherMusic()
    {
        m_GetScensSource().Pause();
    }
}
