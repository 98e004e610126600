using UnityEngine;

/// <summary>
/// Background music, by clip name, through the AudioSource on this object (tagged "SoundManager");
/// kept across scene loads.
/// </summary>
public class SoundManager : MonoBehaviour {

	AudioSource _music;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		_music = GetComponent<AudioSource>();
	}

	/// <summary>
	/// Plays the clip, looped or once; with restart false the clip already playing goes on.
	/// </summary>
	public void PlayBG(string clipName, bool loop, bool restart)
	{
		if(!restart && _music.isPlaying && _music.clip.name == clipName)
			return;
		_music.clip = Resources.Load<AudioClip>(clipName);
		_music.loop = loop;
		_music.Play();
	}

	public bool IsPlaying()
	{
		return _music.isPlaying;
	}

	public void SetMusicVolume(float volume)
	{
		_music.volume = volume;
	}

	/// <summary>
	/// Sound effects are played by the SoundHandler, which takes the volume.
	/// </summary>
	public void SetSFXVolume(float volume)
	{
		GameObject.FindGameObjectWithTag("SoundHandler").GetComponent<SoundHandler>().SetSFXVolume(volume);
	}
}
