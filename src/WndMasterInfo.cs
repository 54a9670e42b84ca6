using UnityEngine;

// 主角信息窗口：打开时 mGo 是它的对象
public class WndMasterInfo : MasterWnd
{
	public static GameObject mGo;

	void Awake()
	{
		mGo = gameObject;
	}
}
