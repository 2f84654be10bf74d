/*
 * Plays music and sound effects from child objects created once in Init: one listener, one BGM
 * source and a pool of 100 effect sources. Clips are loaded through bdFramework.LoadSound the
 * first time a name is played and then cached by name. Effects go to the next idle pooled source.
 * Music uses the single source, with isPaused, isBGMPlaying and bgmTime tracking pause and resume.
 * A playlist mode plays trackList entries in turn, polling every 5 seconds to start the next one
 * when the current one ends.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    const int SFX_BUFFER_COUNT = 100;

    private AudioSource bgmSource;
    private AudioSource[] sfxSource = new AudioSource[SFX_BUFFER_COUNT];
    private AudioListener audioListener;

    // Clip cache
    private class AudioClipCache
    {
        public AudioClip audioClip;
        public string audioName;
    }

    private List<AudioClipCache> bgmList = new List<AudioClipCache>();
    [SerializeField]
    private List<AudioClipCache> sfxList = new List<AudioClipCache>();
    private List<string> trackList = new List<string>();

    // Setting...
    public bool useSound = true;
    public bool useBGM = true;

    float bgmTime;

    public bool isBGMPlaying;
    public bool isPaused;

    private string lastMode = "BGM";
    private string lastBGMName = string.Empty;

    private int sfxIndex = 0;
    bool isInit;

    int trackNo;

    float timedelay;

    void Awake()
    {
        Init();
    }

    /// <summary>
    /// isInit makes later calls return at once, so the listener and 101 sources are created only
    /// once however often Init is called.
    /// </summary>
    public void Init()
    {
        if (isInit == true) return;
        
        audioListener = new GameObject("audioLisenter").AddComponent<AudioListener>();
        audioListener.transform.parent = this.transform;
        audioListener.name = "audioListener";

        bgmSource = new GameObject("bgmSource").AddComponent<AudioSource>();
        bgmSource.transform.parent = this.transform;
        bgmSource.name = "bgmSource";
        bgmSource.volume = 0.5f; // default volume

        for(int i = 0; i < SFX_BUFFER_COUNT; i++)
        {
            sfxSource[i] = new GameObject("sfxSource" + (i + 1)).AddComponent<AudioSource>();
            sfxSource[i].transform.parent = this.transform;
            sfxSource[i].volume = 0.5f; // default volume
        }

        isInit = true;
    }

    private System.Random rng = new System.Random();

    /// <summary>
    /// There is no duplicate check: preloading a name twice adds a second entry, and lookups by
    /// name find the first. The returned value is the list index.
    /// </summary>
    public int PreloadSFX(string soundName)
    {
        AudioClipCache audioCache = new AudioClipCache();

        audioCache.audioClip = GameManager.Instance.bdFramework.LoadSound(soundName);
        audioCache.audioName = soundName;
        sfxList.Add(audioCache);
        return sfxList.Count - 1;
    }

    public int PreloadBGM(string soundName)
    {
        AudioClipCache audioCache = new AudioClipCache();
        audioCache.audioClip = GameManager.Instance.bdFramework.LoadSound(soundName);
        audioCache.audioName = soundName;
        bgmList.Add(audioCache);
        return bgmList.Count - 1;
    }

    //Sfx ==========================================

    public void PlaySFXDelay(string soundName, float delay)
    {
        StartCoroutine(_PlaySFXDelay(soundName, delay));
    }

    IEnumerator _PlaySFXDelay(string soundName, float delay)
    {
        yield return new WaitForSeconds(delay);

        PlaySFX(soundName, false);
    }

    /// <summary>
    /// Returns the pool index of the source used, which StopSFX accepts; it stays valid only until
    /// that source is picked again.
    /// </summary>
    public int PlaySFX(string soundName, bool loop = false)
    {
        int sfxListId = -1;

        for (int i = 0; i < sfxList.Count; i++)
        {
            if (sfxList[i].audioName == soundName)
            {
                sfxListId = i;
                break;
            }
        }

        if (sfxListId == -1)
        {
            sfxListId = PreloadSFX(soundName);
        }

        // Searches forward for an idle source and wraps at 100. If all 100 are playing, it stops
        // after one full pass and reuses the source it ends on.
        int searched = 0;
        while (sfxSource[sfxIndex].GetComponent<AudioSource>().isPlaying == true && searched < SFX_BUFFER_COUNT)
        {
            searched++;
            sfxIndex++;
            if (sfxIndex >= SFX_BUFFER_COUNT) sfxIndex = 0;
        }

        sfxSource[sfxIndex].GetComponent<AudioSource>().loop = loop;
        sfxSource[sfxIndex].GetComponent<AudioSource>().clip = sfxList[sfxListId].audioClip;

        // With sound off the clip and loop are still set and the index still advances, but nothing
        // plays.
        if (useSound)
            sfxSource[sfxIndex].Play();

        int playingSFXIndex = sfxIndex;
        // Starting the next search after this source spreads effects round-robin: from index 99
        // the next call begins at 0.
        sfxIndex++;
        if (sfxIndex >= SFX_BUFFER_COUNT) sfxIndex = 0;

        return playingSFXIndex;
    }

    public void AllPauseSFX()
    {
        for (int i = 0; i < sfxSource.Length; i++)
            sfxSource[i].Pause();
    }

    public void AllPlaySFX()
    {
        // Unpauses all 100 sources, so paused effects continue from where they paused.
        for (int i = 0; i < sfxSource.Length; i++)
            sfxSource[i].UnPause();
    }

    /// <summary>
    /// Clearing clip and loop means a later Play on this source does nothing until PlaySFX assigns
    /// a new clip; indexes outside 0 to 99 throw.
    /// </summary>
    public void StopSFX(int _sfxIndex)
    {
        sfxSource[_sfxIndex].Stop();
        sfxSource[_sfxIndex].GetComponent<AudioSource>().clip = null;
        sfxSource[_sfxIndex].GetComponent<AudioSource>().loop = false;
    }

    //Bgm ============================================

    public void PauseBGM()
    {
        // isPaused makes repeat calls no-ops, so bgmTime keeps the position from the first pause.
        if (isPaused == true) return;
        isPaused = true;

        bgmTime = bgmSource.time;

        if (isBGMPlaying == true)
            bgmSource.Pause();

        isBGMPlaying = false;
    }

    public void ResumeBGM()
    {
        if (isPaused == false) return;

        // With music off, isPaused stays set, so a later ResumeBGM can still start the music.
        if (useBGM == false) return;
        isPaused = false;

        bgmSource.time = bgmTime;

        if (isBGMPlaying == false)
            bgmSource.Play();

        isBGMPlaying = true;
    }

    public void SetUseBGM(bool _useBGM)
    {
        useBGM = _useBGM;

        if (_useBGM == true)
            ResumeBGM();
        else
            PauseBGM();
    }

    /// <summary>
    /// Turning sound back on only sets the flag; effects paused here stay paused until AllPlaySFX.
    /// </summary>
    public void SetUseSound(bool _useSound)
    {
        useSound = _useSound;

        if (_useSound == false)
        {
            AllPauseSFX();
        }
            
    }

    public void ShuffleBGMTrack()
    {
    }

    public void AddBGMTrack(string newTrack)
    {
        trackList.Add(newTrack);
    }

    public void PlayBGMTrack(int newTrackNo = -1)
    {
        if (trackList.Count == 0)
            return;

        if (lastMode == "TRACK" && isBGMPlaying == true)
            return;

        // A given newTrackNo plays that entry without moving trackNo, since only the parameter is
        // incremented; otherwise with 3 tracks a trackNo of 2 plays the last track, reaches 3 and
        // wraps to 0 below.
        if (newTrackNo == -1)
            PlayBGM(trackList[trackNo++], false);
        else
            PlayBGM(trackList[newTrackNo++], false);

        if (trackNo >= trackList.Count)
        {
            trackNo = 0;
        }

        // Set after PlayBGM because PlayBGM itself sets lastMode to "BGM"; tracks play without
        // looping so their end can be detected.
        lastMode = "TRACK";

        CancelInvoke("CheckBGMFinished");
        InvokeRepeating("CheckBGMFinished", 5f, 5f);
    }

    void CheckBGMFinished()
    {
        if (bgmSource.isPlaying == false && isPaused == false)
        {
            // Clearing isBGMPlaying lets PlayBGMTrack pass its "already playing" guard; a finished
            // track can sit silent up to 5 seconds before the next starts.
            isBGMPlaying = false;
            PlayBGMTrack();
        }
    }

    public int PlayBGM(string soundName, bool loop = true)
    {
        // Asking again for the music already playing returns -1 without restarting it; after
        // StopBGM clears lastBGMName, the same name plays again.
        if (soundName == lastBGMName && isBGMPlaying == true)
            return -1;

        lastMode = "BGM";

        int bgmListId = -1;

        for (int i = 0; i < bgmList.Count; i++)
        {
            if (bgmList[i].audioName == soundName)
            {
                bgmListId = i;
                break;
            }
        }

        if (bgmListId == -1)
        {
            bgmListId = PreloadBGM(soundName);
        }

        bgmSource.loop = loop;
        bgmSource.GetComponent<AudioSource>().clip = bgmList[bgmListId].audioClip;

        // While paused or with music off the clip is only assigned; bgmTime of 0 means that once
        // ResumeBGM plays it, it starts from the beginning.
        bgmTime = 0f;
        if (isPaused == false && useBGM == true)
        {
            bgmSource.time = 0f;

            isBGMPlaying = true;
            bgmSource.Play();
        }

        lastBGMName = bgmList[bgmListId].audioName;

        return bgmListId;
    }

    public void PlayBGMTEST()
    {
        bgmSource.Play();
    }

    public void StopBGM()
    {
        bgmSource.Stop();
        isBGMPlaying = false;
        bgmSource.GetComponent<AudioSource>().clip = null;
        lastBGMName = string.Empty;
    }

    public void SetBGMVolume(float volume = 1f)
    {
        bgmSource.volume = volume;
    }

    public void SetSFXVolume(float volume = 1f)
    {
        for(int i = 0; i < sfxSource.Length; i++)
        {
            sfxSource[i].volume = volume;
        }
    }

    /// <summary>
    /// In playlist mode the finish check is stopped while the app is in the background and
    /// restarted on return.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause == true)
        {
            if (lastMode == "TRACK")
                CancelInvoke("CheckBGMFinished");
        }
        else
        {
            if (lastMode == "TRACK")
                InvokeRepeating("CheckBGMFinished", 5f, 5f);
        }
    }
}
