/*
 * Plays background music and short sounds through AudioSource components on this manager's own
 * GameObject. Looping music always goes through the single AudioSource returned by GetComponent.
 * The two-part variant adds a temporary non-looping source for the intro and then hands over to
 * that looping source. Each PlayBGM call stores a fresh serial in m_BGMSerial, and the intro
 * coroutine compares the serial it captured, so a later call cancels an earlier intro. Each sound
 * gets its own added AudioSource, kept in the sounds list while it plays. On/off settings live in
 * PlayerPrefs, where 0 means on, and they turn volume into 0.75 or 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : GeneralWnd<AudioManager>
{
    // 当前BGM的唯一申请序号
    protected long m_BGMSerial;
    // Intro source of the two-part BGM while it is still the current music.
    private AudioSource m_BGMIntro;
    /// <summary>
    /// These volumes are shared by every source and recomputed from the settings before each play:
    /// 0.75 when enabled and 0 when disabled, so disabled audio still plays, only silently.
    /// </summary>
    static float g_fBGMValue = 0.75f;
    static float g_fSoundValue = 0.75f;

    private List<AudioSource> sounds = new List<AudioSource>();
    public static string BGM_Prefs { get { return "bOpenBGM"; } }
    public static string Sound_Prefs { get { return "bOpenSound"; } }

    public static bool IsOpenBGM
    {
        get
        {
            // GetInt returns 0 for a missing key, so music counts as on until OpenBGM(false)
            // stores 1.
            return PlayerPrefs.GetInt(BGM_Prefs) == 0;
        }
    }

    public static bool IsOpenSound
    {
        get
        {
            return PlayerPrefs.GetInt(Sound_Prefs) == 0;
        }
    }

    public void OpenBGM(bool open)
    {
        PlayerPrefs.SetInt(BGM_Prefs, open ? 0 : 1);
    }
    public void OpenSound(bool open)
    {
        PlayerPrefs.SetInt(Sound_Prefs, open ? 0 : 1);
    }

    /// <summary>
    /// 播放BGM
    /// </summary>
    /// <param name="pPath"></param>
    public void PlayBGM(string pPath)
    {
        // A new serial makes any running PlayBGMCo intro see that it was superseded.
        m_BGMSerial = Jalbevo.Utility.lUnique;

        g_fBGMValue = IsOpenBGM ? 0.75f : 0f;
        // If the clip fails to load, nothing changes and the current music keeps playing.
        AudioClip ac = GameMainObj.Load<AudioClip>(pPath);
        if (ac != null)
            PlayBGM(ac);        
    }


    /// <summary>
    /// 播放特殊BGM(可设置循环，如果BGM2不为空，BGM1播放一遍后，播放BGM2)
    /// </summary>
    /// <param name="bgm1"></param>
    /// <param name="bgm2"></param>
    public void PlayBGM(string bgm1, string bgm2)
    {
        m_BGMSerial = Jalbevo.Utility.lUnique;

        StartCoroutine(PlayBGMCo(bgm1, bgm2, m_BGMSerial));
    }

    protected IEnumerator PlayBGMCo(string bgm1, string bgm2, long serial)
    {
        g_fBGMValue = IsOpenBGM ? 0.75f : 0f;

        // Stops the looping source and any earlier intro, so only the new intro is heard.
        StopBGM();
        AudioClip ac = GameMainObj.Load<AudioClip>(bgm1);
        AudioSource audio = null;
        if(ac != null)
        {
            audio = gameObject.AddComponent<AudioSource>();
            audio.volume = g_fBGMValue;
            audio.loop = false;
            audio.clip = ac;
            audio.Play();
            m_BGMIntro = audio;

            // The wait ends when the intro stops, when a newer call changes the serial, or when
            // under half a second remains. For a 30 s intro the loop starts once time passes 29.5
            // s, overlapping the intro's tail.
            while (audio.isPlaying && serial == m_BGMSerial && (ac.length - audio.time) > 0.5f)
                yield return null;

            // Stops the intro when it was superseded, so it does not play over the new music.
            if (serial != m_BGMSerial)
                audio.Stop();
        }
            
        // Skips bgm2 if another PlayBGM or StopBGM call took over during the intro.
        if (serial == m_BGMSerial && m_BGMIntro == audio)
        {
            m_BGMIntro = null;
            g_fBGMValue = IsOpenBGM ? 0.75f : 0f;
            // If bgm2 fails to load, StopBGM leaves silence instead of a stale loop.
            ac = GameMainObj.Load<AudioClip>(bgm2);
            if (ac != null)
            {
                PlayBGM(ac);
            }
            else
                StopBGM();
        }

        // Lets the intro finish its last half second before its component is destroyed.
        while (audio != null && audio.isPlaying)
            yield return null;

        if(audio != null)
            Destroy(audio);
    }

    /// <summary>
    /// 播放特定声音
    /// </summary>
    /// <param name="pPath"></param>
    public void PlaySound(string pPath)
    {
        // Only the empty string is rejected here; any other path goes to Load.
        if (pPath == string.Empty) return;
        AudioClip ac = GameMainObj.Load<AudioClip>(pPath);
        if (ac != null)
            PlaySound(ac, 0);
    }
    public void PlaySound(AudioClip ac, float delay)
    {
        g_fSoundValue = IsOpenSound ? 0.75f : 0f;

        StartCoroutine(PlaySoundCo(ac, delay));
    }

    /// <summary>
    /// Returns an unplayed source holding the clip, which may be null if loading failed. It is not
    /// added to sounds, so StopAllSound does not reach it and the caller owns it.
    /// </summary>
    public AudioSource LoadSound(string pPath)
    {
        if (pPath == string.Empty)
            return null;

        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        g_fSoundValue = IsOpenSound ? 0.75f : 0f;
        audioSource.volume = g_fSoundValue;
        AudioClip ac = GameMainObj.Load<AudioClip>(pPath);
        audioSource.clip = ac;

        return audioSource;
    }

    public void StopAllSound()
    {
        foreach(AudioSource source in sounds)
        {
            // Unity's null test is also true for sources already destroyed.
            if(null != source)
                source.Stop();
        }
    }
    private IEnumerator PlaySoundCo(AudioClip ac, float delay)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);

        AudioSource audio = gameObject.AddComponent<AudioSource>();
        audio.clip = ac;
        audio.volume = g_fSoundValue;
        audio.Play();
        sounds.Add(audio);

        // Polls once per frame until the sound ends or its component has been destroyed elsewhere.
        while (audio != null && audio.isPlaying)
            yield return new WaitForEndOfFrame();

        if (sounds.Contains(audio))
            sounds.Remove(audio);

        if (audio != null)
            DestroyImmediate(audio);
    }

    /// <summary>
    /// 播放BGM
    /// </summary>
    /// <param name="ac"></param>
    private void PlayBGM(AudioClip ac)
    {
        // Uses the AudioSource already on the GameObject; this is the one StopBGM clears.
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.volume = g_fBGMValue;
        audioSource.loop = true;

        // Restarts only for a different clip, so asking again for the current track keeps its play
        // position.
        if (audioSource.clip != ac  || audioSource.volume != g_fBGMValue)
        {
            audioSource.clip = ac;
            audioSource.Play();
        }
    }

    public void StopBGM()
    {
        AudioSource audio = GetComponent<AudioSource>();
        audio.Stop();
        // Clearing the clip makes the next PlayBGM with the same clip restart it.
        audio.clip = null;
        if (m_BGMIntro != null)
            m_BGMIntro.Stop();
        m_BGMIntro = null;
    }
}
