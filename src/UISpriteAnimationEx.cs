/*
 * Advances at most one frame per Update once 1/fps seconds have built up, dropping any leftover
 * time; looping wraps with mIndex % frameCount, otherwise it stops on the last frame.
 */
using UnityEngine;

// 序列帧动画：逐帧切换精灵 namePrefix0、namePrefix1...
public class UISpriteAnimationEx : MonoBehaviour
{
	public string namePrefix;
	public bool loop = true;
	public int frameCount = 8;
	public int fps = 12;
	float mDelta;
	int mIndex;

	void Update()
	{
		UISprite sp = GetComponent<UISprite>();
		if (sp == null || (!loop && mIndex >= frameCount))
			return;
		mDelta += Time.deltaTime;
		if (mDelta < 1f / fps)
			return;
		mDelta = 0;
		sp.spriteName = namePrefix + (mIndex % frameCount);
		mIndex++;
	}
}
