/*
 * Instantiates a prefab with a Toast on its root, sets its label, and lets Start destroy it after
 * Duration seconds. Error maps a code to a message through the given dictionary, falling back to a
 * formatted code, and FuncUnlock also points a guide arrow at the button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/////////////////////////////////////////////////////
// 提示：显示几秒后消失
/////////////////////////////////////////////////////
public class Toast : MonoBehaviour
{
	public const string Prefab = "DynamicPrefabs/UIToast/Toast";
	public const float Duration = 2f;

	public UILabel lbText;

	public static Toast Show(string text, GameObject parent = null, string prefab = Prefab)
	{
		Toast toast = AssetBundleLoader.AddChild(parent, prefab, null, null).GetComponent<Toast>();
		toast.lbText.text = text;
		return toast;
	}

	// 按错误码提示
	public static Toast Error(Dictionary<int, string> dict, int code)
	{
		string text;
		return Show(dict.TryGetValue(code, out text) ? UILabelEx.Get(text) : UILabelEx.Format("错误 {0}", code));
	}

	// 新功能开启：提示并指向该按钮
	public static void FuncUnlock(UIButton button)
	{
		Show(UILabelEx.Get("新功能开启"));
		GuideArrow.Point(button.gameObject);
	}

	IEnumerator Start()
	{
		yield return new WaitForSeconds(Duration);
		Destroy(gameObject);
	}
}
