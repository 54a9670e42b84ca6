/*
 * fPressed counts seconds since the press began and is -1 while idle, so releasing before duration
 * cancels it and each press fires at most once.
 */
using UnityEngine;

// 按住 duration 秒后发送 OnLongpressed
public class Longpress : MonoBehaviour
{
	public float duration = 0.5f;
	float fPressed = -1;

	void OnPress(bool pressed)
	{
		fPressed = pressed ? 0 : -1;
	}

	void Update()
	{
		if (fPressed < 0) return;
		fPressed += Time.deltaTime;
		if (fPressed >= duration)
		{
			fPressed = -1;
			SendMessage("OnLongpressed", SendMessageOptions.DontRequireReceiver);
		}
	}
}
