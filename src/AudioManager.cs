/*
 * Plays sound effects and music from two clip arrays, looked up by clip name. Sound goes to this
 * object's AudioSource, to musicAudio, or to pooled sources spawned from audioSpwan.
 * GameAttribute.MuteBool holds the mute state, with true meaning sound is on. SetVolume and
 * OpenVolume flip it together with the menu and pause buttons and the stored volumes. isPlayVolume
 * is a separate gate, checked only by the two effect methods and PlayMusicSound.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class AudioManager : MonoBehaviour {

	public AudioClip [] fxClip;
	//用于存储音效  
	public AudioClip [] musicClip;
	//用于存储音乐 
	public SpawnPool audioSpwan;

	private List<AudioSource> fxAudioList;
	private List<AudioSource> musicAudioList;
	
	public AudioSource musicAudio;

	private bool isPlayVolume = true;
	
	/// <summary>
	/// Assigned in every Awake, so the last AudioManager to wake wins.
	/// </summary>
	public static AudioManager instance;
	private int audioCount = 0;

	private float fxVolume;
	private float musicVolume;

	public UIButton misButton;
	public UIButton pauseMisOnButton;
	public UIButton pauseMisOffButton;


	public void Awake () {
		fxAudioList = new List<AudioSource>();
		musicAudioList = new List<AudioSource>();
		instance = this;

		fxVolume = 0.6f;
		musicVolume = 0.3f;
	}

	//播放音效 不允许重叠
	public void PlayFxSound(string name) {
		// Stops at the first clip with a matching name; an unknown name plays nothing.
		if (isPlayVolume) {	
			for (int i = 0; i < fxClip.Length; i++) {
				if (name == fxClip[i].name)
				{
					GetComponent<AudioSource>().PlayOneShot(fxClip[i],fxVolume);
					return;
				}
			}
		}
	}

	/*****关闭音频*******/
	public void SetVolume(){
		// The click plays before the mute check. It is heard even when the call changes nothing,
		// and at the volume in effect before muting.
		instance.PlayFxSound ("buttonfx");
		// Goes on only while MuteBool is true, that is, while sound is on.
		if(!GameAttribute.gameAttribute.MuteBool)
			return;
		MemuPanelCon.instance.buttonOn.SetActive(false);
		MemuPanelCon.instance.buttonOff.SetActive(true);
		pauseMisOnButton.gameObject.SetActive(false);
		pauseMisOffButton.gameObject.SetActive(true);

		fxVolume = 0.0f;
		musicVolume = 0.0f;


		MusicClose ();

		GameAttribute.gameAttribute.MuteBool = false;
	}
	
	public void OpenVolume()
	{
		instance.PlayFxSound ("buttonfx");
		if(GameAttribute.gameAttribute.MuteBool)
			return;
		MemuPanelCon.instance.buttonOn.SetActive(true);
		MemuPanelCon.instance.buttonOff.SetActive(false);
		pauseMisOnButton.gameObject.SetActive(true);
		pauseMisOffButton.gameObject.SetActive(false);

		fxVolume = 0.6f;
		// Music comes back at 0.4, not the 0.3 set in Awake.
		musicVolume = 0.4f;


		StartMusic ();

		GameAttribute.gameAttribute.MuteBool = true;	
	}

	//播放音效 允许叠加
	public void PlayFxSoundOverlap(string name) {
		if(fxClip == null)
			return;
		if (isPlayVolume) {
			for (int i = 0; i < fxClip.Length; i++) {
				if (name == fxClip[i].name)
				{
					// Each effect gets its own pooled source, so effects can stack. A pooled
					// object is named only on its first spawn, so fxAudioList holds each pooled
					// source once. The first three fresh spawns are named 0, 1 and 2, and a reused
					// object keeps its name and is not added again.
					Transform trans = audioSpwan.Spawn("AudioShotGame");
					trans.GetComponent<AudioSource>().clip = fxClip[i];
					trans.GetComponent<AudioSource>().volume = fxVolume;
					trans.GetComponent<AudioSource>().Play();
					AudioShot audioShot = trans.GetComponent<AudioShot>();
					if(string.IsNullOrEmpty(audioShot.audioName))
					{
						audioShot.audioName = audioCount + string.Empty;
						audioCount++;
						fxAudioList.Add(trans.GetComponent<AudioSource>());
					}
					return;
				}
			}
		}
	}

	//播放音乐
	public void PlayMusicSound(string name, bool loop) {

		if (isPlayVolume) {	
			for (int i = 0; i < musicClip.Length; i++) {
				if (name == musicClip[i].name){
					// Uses the same source as PlayFxSound and replaces the clip already set on it.
					GetComponent<AudioSource>().clip = musicClip[i];
					GetComponent<AudioSource>().volume = musicVolume;
					GetComponent<AudioSource>().loop = loop;
					GetComponent<AudioSource>().Play();
					return;
				}
			}
		}
	}

	//关闭音乐
	public void CloseMusicSound(string name) {
		// Stops this object's source whenever the name exists in musicClip, whichever clip is
		// actually playing.
		for (int i = 0; i < musicClip.Length; i++) {
			if (name == musicClip[i].name){
				GetComponent<AudioSource>().Stop();
				return;
			}
		}
	}


	//播放mis音乐
	public void PlayMisSound(string name, bool loop) {
		// There is no return after a match and no isPlayVolume check. If several clips share the
		// name, the last one is the one left playing.
		for (int i = 0; i < musicClip.Length; i++) {
			if (name == musicClip[i].name){
				musicAudio.clip = musicClip[i];
				musicAudio.volume = musicVolume;
				musicAudio.loop = loop;
				musicAudio.Play();
			}
		}
	}
	
	//播放音乐 允许叠加
	public void PlayMusicSoundOverlap(string name, bool loop) {

		for (int i = 0; i < musicClip.Length; i++) {
			if (name == musicClip[i].name){
				musicAudio.clip = musicClip[i];
				musicAudio.volume = musicVolume;
				musicAudio.loop = loop;
				musicAudio.Play();
			}
		}
	}

	/// <summary>
	/// Changes the volume only on pooled sources in fxAudioList. musicAudio and this object's own
	/// source keep their volume.
	/// </summary>
	public void IsPlayVolume(bool isPlay)
	{
		isPlayVolume = isPlay;
		if(isPlay == false)
		{
			foreach(AudioSource audio in fxAudioList)
			{
				audio.volume = 0;
			}
		}
		else
		{
			foreach(AudioSource audio in fxAudioList)
			{
				audio.volume = fxVolume;
			}
		}
	}

	public void ClearAudioSource()
	{
		for (int i = 0; i < musicAudioList.Count; i++) {
			//停止播放音效  
			musicAudioList[i].Stop();
			
			//移除要删除的音效  
			musicAudioList.Remove(musicAudioList[i]);
		}
	}

	public void MusicClose(){
		musicAudio.Stop ();
	}

	/// <summary>
	/// Replays whatever clip musicAudio already holds, always looped, at the current musicVolume.
	/// </summary>
	public void StartMusic ()
	{
		musicAudio.volume = musicVolume;
		musicAudio.loop = true;
		musicAudio.Play();
	}
}



/// <summary>
/// Component on the pooled prefab. An empty audioName marks an instance that AudioManager has not
/// registered yet.
/// </summary>
public class AudioShot : MonoBehaviour
{
	public AudioSource audioSource;
	public string audioName;
}
