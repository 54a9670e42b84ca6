using UnityEngine;

// 声音
public static class AudioMain
{
	static AudioSource mMusic;

	public static AudioSource Music
	{
		get
		{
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
}
