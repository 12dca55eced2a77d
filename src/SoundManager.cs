using System;
using UnityEngine;

/// <summary>
/// Plays the game's clips by name: the music looping on one player, the effects once each on the
/// other. Each player is muted on its own.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public class BGMusicPlayer
	{
		public AudioSource mSource;

		public bool MuteStatus { get { return mSource.mute; } }

		public void ToggleMusic() { mSource.mute = !mSource.mute; }
	}

	public class SoundFXPlayer
	{
		public AudioSource mSource;

		public bool MuteStatus { get { return mSource.mute; } }

		public void ToggleSFX() { mSource.mute = !mSource.mute; }
	}

	public static SoundManager Instance = null;

	public AudioClip[] _Clips;

	public BGMusicPlayer mBGMusicPlayer;
	public SoundFXPlayer mSoundFXPlayer;

	void Awake()
	{
		Instance = this;
		mBGMusicPlayer = new BGMusicPlayer { mSource = gameObject.AddComponent<AudioSource>() };
		mSoundFXPlayer = new SoundFXPlayer { mSource = gameObject.AddComponent<AudioSource>() };
	}

	public void PlaySFX(string pName, float pVolume = 1f)
	{
		mSoundFXPlayer.mSource.PlayOneShot(GetClip(pName), pVolume);
	}

	public void PlayBGMusic(string pName, float pVolume)
	{
		AudioSource sSource = mBGMusicPlayer.mSource;
		sSource.clip = GetClip(pName);
		sSource.volume = pVolume;
		sSource.loop = true;
		sSource.Play();
	}

	AudioClip GetClip(string pName)
	{
		return Array.Find(_Clips, pClip => pClip.name == pName);
	}
}
