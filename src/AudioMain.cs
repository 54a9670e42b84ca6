/*
 * Plays music and sound effects through one AudioSource that is created on first use. A sound
 * effect plays once on that source while any music keeps going.
 */
using UnityEngine;

// 声音
public static class AudioMain
{
	static AudioSource mMusic;

	public static AudioSource Music
	{
		get
		{
			// Also rebuilds the source if its object has been destroyed.
			if (mMusic == null)
				mMusic = new GameObject("AudioMain").AddComponent<AudioSource>();
			return mMusic;
		}
	}

	public static void PlayMusicAudio(AudioClip clip)
	{
		Music.clip = clip;
		Music.loop = true;
		Music.Play();
	}

	public const string AUDIO_NAME_TAG_SHIFT = "Sound/tag_shift";

	public enum STYLE { New }

	// 音效：与音乐同时播放一次
	public static void PlaySoundAudio(string name, STYLE style)
	{
		Music.PlayOneShot(AudioClip.Create(name));
	}
}
