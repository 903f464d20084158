/*
 * Plays the clips in clipList one after another in an endless loop, using the AudioSource
 * components on this object, and sets every playing AudioSource in the scene to
 * Global.soundVolume. Start makes sure there is at least one AudioSource per clip and starts clip
 * 0 on the first source. Update then watches the source that is currently tracked. While that
 * source plays, Update records the clip's name and looks up the clip that follows it. Once the
 * source stops, Update hands that next clip to a source that is not playing. GetNextAudioInList
 * wraps from the last clip back to the first.
 */
using System;
using UnityEngine;

public class Audio : MonoBehaviour
{
    public AudioClip[] clipList;

    public AudioClip btnClickClip;

    private AudioSource[] sourceComponents;

    private AudioSource bgAudioSource;

    private AudioClip nextClip;

    /// <summary>
    /// Number of AudioSource components that Start adds so that the source count reaches the clip
    /// count. For example, 3 clips and 1 existing source give 2. It stays 0 when there are already
    /// enough sources.
    /// </summary>
    private int addSourceNum;

    private AudioSource idleAudioSource;

    private string curAudioName;

    private void Start()
    {
        // Start needs clipList to hold at least one clip, because index 0 is read after the
        // sources are created.
        Component[] components = base.GetComponents(typeof(AudioSource));
        if (components.Length < this.clipList.Length)
        {
            this.addSourceNum = this.clipList.Length - components.Length;
        }
        for (int i = 0; i < this.addSourceNum; i++)
        {
            base.gameObject.AddComponent<AudioSource>();
        }
        // The components are queried again after adding them, so the array includes the new
        // sources.
        Component[] components2 = base.GetComponents(typeof(AudioSource));
        this.sourceComponents = new AudioSource[components2.Length];
        for (int j = 0; j < components2.Length; j++)
        {
            this.sourceComponents[j] = (components2[j] as AudioSource);
        }
        // The first source plays the first clip and is also the first source that Update tracks.
        this.bgAudioSource = this.sourceComponents[0];
        this.bgAudioSource.clip = this.clipList[0];
        this.bgAudioSource.playOnAwake = true;
        this.bgAudioSource.Play();
        this.idleAudioSource = this.bgAudioSource;
    }

    private void Update()
    {
        if (this.clipList.Length > 0)
        {
            for (int i = 0; i < this.clipList.Length; i++)
            {
                // While the tracked source plays, the following clip is worked out ahead of time
                // from the current clip's name. For example, while clipList[2] of 3 clips plays,
                // nextClip becomes clipList[0].
                if (this.idleAudioSource.isPlaying)
                {
                    Debug.Log(this.idleAudioSource.clip.name);
                    this.curAudioName = this.idleAudioSource.clip.name;
                    this.nextClip = this.GetNextAudioInList(this.curAudioName);
                }
                // nextClip is tested through UnityEngine.Object's implicit bool conversion, which
                // is false for null or destroyed clips.
                if (!this.idleAudioSource.isPlaying && this.nextClip)
                {
                    // Takes a free source; the one that just finished is free.
                    this.idleAudioSource = this.GetIdleAudioSource();
                    this.idleAudioSource.clip = this.nextClip;
                    this.idleAudioSource.playOnAwake = true;
                    this.idleAudioSource.Play();
                }
            }
        }
    }

    /// <summary>
    /// Finds the first clip whose name equals curName and returns the clip after it, or clipList[0]
    /// if the match is the last entry. It returns null when no name matches. If clips share a name,
    /// the first one wins.
    /// </summary>
    private AudioClip GetNextAudioInList(string curName)
    {
        for (int i = 0; i < this.clipList.Length; i++)
        {
            if (this.clipList[i].name == curName)
            {
                if (i < this.clipList.Length - 1)
                {
                    return this.clipList[i + 1];
                }
                return this.clipList[0];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first source in array order that is not playing. It returns null when every
    /// source is playing or the array has not been built yet.
    /// </summary>
    private AudioSource GetIdleAudioSource()
    {
        if (this.sourceComponents != null)
        {
            for (int i = 0; i < this.sourceComponents.Length; i++)
            {
                if (!this.sourceComponents[i].isPlaying)
                {
                    return this.sourceComponents[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Scans all AudioSources in the scene, not only those on this object, and changes only the
    /// ones that are playing. A stopped source keeps its old volume until a later pass after it
    /// starts.
    /// </summary>
    private void OnGUI()
    {
        AudioSource[] array = UnityEngine.Object.FindObjectsOfType<AudioSource>();
        for (int i = 0; i < array.Length; i++)
        {
            AudioSource audioSource = array[i];
            if (audioSource.isPlaying)
            {
                audioSource.volume = Global.soundVolume;
            }
        }
    }

    /// <summary>
    /// Sets btnClickClip as the clip on obj's UIPlaySound component, so obj must carry that
    /// component.
    /// </summary>
    private void BtnClickPlaySound(GameObject obj)
    {
        if (null == obj.GetComponent<UIPlaySound>())
        {
            UIPlaySound uIPlaySound = obj.GetComponent<UIPlaySound>();
        }
        else
        {
            obj.GetComponent<UIPlaySound>();
        }
        print("click coming");
        obj.GetComponent<UIPlaySound>().audioClip = this.btnClickClip;
    }
}
