using UnityEngine;

/// <summary>
/// Sound effects and background music. Both switches are saved in PlayerPrefs and default to on;
/// the sources live on one object kept across scenes.
/// </summary>
public class MusicManager
{
    const string soundKey = "isSoundEnable";
    const string musicKey = "isMusicEnable";
    static AudioSource soundSource;
    static AudioSource musicSource;
    static int bgmIndex;

    public static bool isSoundEnable
    {
        get { return PlayerPrefs.GetInt(soundKey, 1) == 1; }
    }

    public static bool isMusicEnable
    {
        get { return PlayerPrefs.GetInt(musicKey, 1) == 1; }
    }

    public static void ChangeSoundEnable()
    {
        PlayerPrefs.SetInt(soundKey, isSoundEnable ? 0 : 1);
    }

    /// <summary>
    /// Turning music back on resumes the last background track.
    /// </summary>
    public static void ChangeMusicEnable()
    {
        PlayerPrefs.SetInt(musicKey, isMusicEnable ? 0 : 1);
        if (isMusicEnable)
        {
            PlayBGM(bgmIndex);
        }
        else
        {
            StopMusic();
        }
    }

    /// <summary>
    /// index >= 0 picks a numbered variant of the event's clip; -1 plays the plain one.
    /// </summary>
    public static void PlaySoundWithEvent(SoundEvent soundEvent, int index)
    {
        string path = "sound/" + soundEvent;
        if (index >= 0)
        {
            path += index;
        }
        PlaySound(path);
    }

    public static void PlaySound(string path)
    {
        if (!isSoundEnable)
        {
            return;
        }
        CheckSources();
        soundSource.PlayOneShot(Resources.Load<AudioClip>(path));
    }

    public static void StopSound()
    {
        CheckSources();
        soundSource.Stop();
    }

    public static void PlayBGM(int index)
    {
        bgmIndex = index;
        if (!isMusicEnable)
        {
            return;
        }
        CheckSources();
        musicSource.clip = Resources.Load<AudioClip>("music/bgm" + index);
        musicSource.Play();
    }

    public static void StopMusic()
    {
        CheckSources();
        musicSource.Stop();
    }

    /// <summary>
    /// Creates the audio object on first use, and again after it was destroyed.
    /// </summary>
    static void CheckSources()
    {
        if (soundSource != null)
        {
            return;
        }
        GameObject obj = new GameObject("MusicManager");
        Object.DontDestroyOnLoad(obj);
        soundSource = obj.AddComponent<AudioSource>();
        musicSource = obj.AddComponent<AudioSource>();
        musicSource.loop = true;
    }
}
