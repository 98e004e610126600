using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sound effects, by clip name, each through its own AudioSource on this object (tagged
/// "SoundHandler"); kept across scene loads.
/// </summary>
public class SoundHandler : MonoBehaviour {

	Dictionary<string, AudioSource> _sources = new Dictionary<string, AudioSource>();
	float _sfxVolume = 1f;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void Play(string clipName)
	{
		Play(clipName, false);
	}

	public void Play(string clipName, bool loop)
	{
		AudioSource source;
		if(!_sources.TryGetValue(clipName, out source))
		{
			source = gameObject.AddComponent<AudioSource>();
			source.clip = Resources.Load<AudioClip>(clipName);
			_sources[clipName] = source;
		}
		source.volume = _sfxVolume;
		source.loop = loop;
		source.Play();
	}

	public void Stop(string clipName)
	{
		AudioSource source;
		if(_sources.TryGetValue(clipName, out source))
			source.Stop();
	}

	public void SetSFXVolume(float volume)
	{
		_sfxVolume = volume;
		foreach(AudioSource source in _sources.Values)
			source.volume = volume;
	}
}
