/*
 * Plays named sound clips through a pool of AudioSource components kept on one GameObject under
 * the UI root, and Init must run before any other call. A clip not yet cached in dict_audio is
 * requested once from the download manager. Its loop flag waits in dict_audioData until
 * CallBackPlayMusic caches the clip and replays it. Background tracks are tracked by name so that
 * starting one stops the others, and each play first stops an earlier instance of the same clip.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : HotFix_Project.ManagerBase<AudioManager> {

    /// <summary>
    /// Loaded clips keyed by clip name, which is also the enum name used to look them up.
    /// </summary>
    private Dictionary<string, AudioClip> dict_audio;
    private List<string> list_BGMusic;
    private List<AudioSource> list_audioSource;
    /// <summary>
    /// Pending downloads, mapping clip name to the requested loop flag; an entry means a request is
    /// already in flight, so repeat calls before the clip arrives are dropped along with their loop
    /// flag.
    /// </summary>
    private Dictionary<string, bool> dict_audioData;
    private AudioSource audioSource;

    public override void Init() {
        base.Init();
        dict_audio = new Dictionary<string, AudioClip>();
        list_BGMusic = new List<string>();
        GameObject go = new GameObject("AudioSource");
        audioSource = go.AddComponent<AudioSource>();
        go.transform.SetParent(HotFix_Project.GameRoot.uiroot.transform, false);
        this.list_audioSource = new List<AudioSource>(audioSource.priority);
        this.dict_audioData = new Dictionary<string, bool>();
    }

    public void PlayMusicStr(string audioName, bool isLoop = false) {
        StopMusicStr(audioName);
        if (this.dict_audio.ContainsKey(audioName)) {
            AudioSource source = GetAudioSource();
            source.clip = dict_audio[audioName];
            source.loop = isLoop;
            source.Play();
        } else {
            Debug.LogError("播放音乐异常:" + audioName);
        }
    }

    public void PlayMusic(HotFix_Project.Enum_audio audio, bool isLoop = false, bool isBackGround = false) {
        string audioName = audio.ToString();

        if (isBackGround) {
            // Every previously used background track other than this one is stopped, and then an
            // earlier instance of this one; names are never removed from the list, so it grows by
            // one per distinct track.
            for (int i = 0; i < list_BGMusic.Count; i++) {
                if (list_BGMusic[i] != audioName) {
                    StopMusic((HotFix_Project.Enum_audio)System.Enum.Parse(typeof(HotFix_Project.Enum_audio), list_BGMusic[i]));
                }
            }
            if (!list_BGMusic.Contains(audioName)) list_BGMusic.Add(audioName);
            StopMusic(audio);
        } else {
            StopMusic(audio);
        }
        if (this.dict_audio.ContainsKey(audioName)) {
            AudioSource source = GetAudioSource();
            source.clip = dict_audio[audioName];
            source.loop = isLoop;
            source.Play();
        } else {
            if (!dict_audioData.ContainsKey(audioName)) {
                dict_audioData.Add(audioName, isLoop); 
                HotFix_Project.ManagerBase<HotFix_Project.DownLoadManager>.instance.AddDown(audioName, HotFix_Project.Enum_abType.audio, CallBackPlayMusic);
            }
        }
    }

    private void CallBackPlayMusic(object[] objs) {
        AudioClip audioClip = objs[0] as AudioClip;
        string audioName = audioClip.name;
        if (!dict_audio.ContainsKey(audioName)) {
            dict_audio.Add(audioName, audioClip);
            bool isLoop = false;
            if (dict_audioData.ContainsKey(audioName)) {
                isLoop = dict_audioData[audioName];
                dict_audioData.Remove(audioName);
            }
            // Replays as a non-background track, so a clip arriving by download does not stop
            // other background music.
            PlayMusic((HotFix_Project.Enum_audio)System.Enum.Parse(typeof(HotFix_Project.Enum_audio), audioName), isLoop);
        }
    }

    public void StopMusic(HotFix_Project.Enum_audio audio) {
        string audioName = audio.ToString();
        if (dict_audio.ContainsKey(audioName)) {
            for (int i = 0; i < list_audioSource.Count; i++) {
                // Only the first playing source with this clip is stopped, because of the return;
                // a clip playing on two sources keeps one of them running.
                if (list_audioSource[i].isPlaying && list_audioSource[i].clip.name == audioName) {
                    list_audioSource[i].Stop();
                    return;
                }
            }
        } else {
            Debug.Log("暂停音乐:" + audioName);
            
        }
      
    }

    public void StopMusicStr(string audioName) {
        if (dict_audio.ContainsKey(audioName)) {
            for (int i = 0; i < list_audioSource.Count; i++) {
                if (list_audioSource[i].isPlaying && list_audioSource[i].clip.name == audioName) {
                    list_audioSource[i].Stop();
                    return;
                }
            }
        } else {
            Debug.LogError("暂停音乐异常:" + audioName);

        }
    }
    private AudioSource GetAudioSource() {
        for (int i = 0; i < list_audioSource.Count; i++) {
            if (!list_audioSource[i].isPlaying) {
                return list_audioSource[i];
            }
        }
        // No idle source was found. The list starts empty, so the first call takes the original
        // source, and later calls add another AudioSource to the same GameObject; three
        // overlapping clips give three components.
        AudioSource source = list_audioSource.Contains(this.audioSource) ? this.audioSource.gameObject.AddComponent<AudioSource>() : this.audioSource;
        list_audioSource.Add(source);
        return source;
    }
}
