using UnityEngine;

// 剩余时间：倒计时显示在同一对象的标签上
public class CityTime : MonoBehaviour
{
	public E_TimeType m_eTimeType;

	float m_fLeft;
	bool m_bPause;

	// bPause 为真时只显示不倒计时
	public void SetTime(long lSeconds, bool bPause)
	{
		m_fLeft = lSeconds;
		m_bPause = bPause;
		Show();
	}

	void Update()
	{
		if (m_bPause || m_fLeft <= 0)
			return;
		m_fLeft = Mathf.Max(0, m_fLeft - Time.deltaTime);
		Show();
	}

	void Show()
	{
		int iMinutes = Mathf.CeilToInt(m_fLeft / 60);
		GetComponent<UILabel>().text = string.Format("{0:D2}:{1:D2}", iMinutes / 60, iMinutes % 60);
	}
}
