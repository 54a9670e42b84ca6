/*
 * Base UI component with shared helpers: toggle skins keyed by background sprite name, a lazily
 * created Temp parent object, a cached transform, and a helper returning the object's UIPanel,
 * adding one if it is missing.
 */
using System.Collections.Generic;
using UnityEngine;

/////////////////////////////////////////////////////
// 界面单元
/////////////////////////////////////////////////////
public class Unit : MonoBehaviour
{
	// 开关皮肤：按底图精灵名查找
	public class STToggleSkin
	{
		public string normal;
		public string toggle;

		public STToggleSkin(string n, string t) { normal = n; toggle = t; }
	}

	public static Dictionary<string, object> dictSkin = new Dictionary<string, object>
	{
		{ "wp_kuang", new STToggleSkin("wp_kuang", "wp_kuang_xz") },
		{ "jn_kuang", new STToggleSkin("jn_kuang", "jn_kuang_xz") },
	};

	// 放置提示等临时界面的父对象
	static GameObject mTemp;
	public static GameObject goTemp
	{
		get
		{
			// Unity's null check also catches a destroyed object, so a new Temp is made then.
			if (mTemp == null)
				mTemp = new GameObject("Temp");
			return mTemp;
		}
	}

	Transform mTrans;
	public Transform cachedTransform
	{
		get
		{
			if (mTrans == null)
				mTrans = transform;
			return mTrans;
		}
	}

	// 窗口的控件画在自己的面板里
	public static UIPanel CreateSubPanel(GameObject go)
	{
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel == null)
			panel = go.AddComponent<UIPanel>();
		return panel;
	}
}
