/*
 * A click passes this component to m_initFun when one is set.
 */
using UnityEngine;

// 弹出列表：点击时先调用 m_initFun，选中一项时调用 m_clickFun
public class MyPopupList : MonoBehaviour
{
	public System.Action<object> m_clickFun;
	public System.Action<MyPopupList> m_initFun;
	public string m_prefabPath;
	public string m_bgName;

	void OnClick()
	{
		if (m_initFun != null)
			m_initFun(this);
	}
}
