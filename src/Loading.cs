/*
 * Holds the name of the scene to load next and caches one music clip per scene name, so repeated
 * requests for a scene return the same clip.
 */
using System.Collections.Generic;
using UnityEngine;

// 场景加载
public static class Loading
{
	public static string NextLevelName;

	static readonly Dictionary<string, AudioClip> dictMusic = new Dictionary<string, AudioClip>();

	// 场景的背景音乐
	public static AudioClip PreloadSceneMusic(string levelName)
	{
		AudioClip clip;
		if (!dictMusic.TryGetValue(levelName, out clip))
			dictMusic[levelName] = clip = AudioClip.Create("Music/" + levelName);
		return clip;
	}
}
