/*
 * Counts a number of seconds down each frame and writes what is left as hours and minutes to the
 * UILabel on the same object. Minutes round up, so the display only reaches 00:00 when nothing is
 * left.
 */
using System;
using UnityEngine;

// 剩余时间：倒计时显示在同一对象的标签上
public class CityTime : MonoBehaviour
{
	public E_TimeType m_eTimeType;

	double m_dLeft;	// 秒；double 使长时间也能逐帧减少
	bool m_bPause;

	// bPause 为真时只显示不倒计时
	public void SetTime(long lSeconds, bool bPause)
	{
		m_dLeft = lSeconds;
		m_bPause = bPause;
		Show();
	}

	void Update()
	{
		if (m_bPause || m_dLeft <= 0)
			return;
		m_dLeft = Math.Max(0, m_dLeft - Time.deltaTime);
		Show();
	}

	void Show()
	{
		// 3601 seconds gives ceil(60.02) = 61 minutes, shown as "01:01".
		int iMinutes = (int)Math.Ceiling(m_dLeft / 60);
		GetComponent<UILabel>().text = string.Format("{0:D2}:{1:D2}", iMinutes / 60, iMinutes % 60);
	}
}
