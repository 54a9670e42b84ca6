using System.Collections;
using UnityEngine;

/////////////////////////////////////////////////////
// 主窗口：同一时间只开一个
/////////////////////////////////////////////////////
public class MasterWnd : MonoBehaviour
{
	public static MasterWnd Wnd;
	// 当前窗口关闭后打开的窗口
	public static string lastWindow;

	public string strPath;

	// 已打开同名窗口时只刷新它
	public static MasterWnd Create(string name, object param = null, AssetBundleLoader.DelegateAdded onFinish = null)
	{
		if (Wnd != null && Wnd.strPath == name)
		{
			Wnd.UpdateDisplay(param);
			if (onFinish != null)
				onFinish(Wnd.gameObject);
			return Wnd;
		}
		return CreateNew(name, param, onFinish);
	}

	// 关闭当前窗口，打开 DynamicPrefabs/name
	public static MasterWnd CreateNew(string name, object param = null, AssetBundleLoader.DelegateAdded onFinish = null)
	{
		if (Wnd != null)
			Destroy(Wnd.gameObject);
		lastWindow = null;
		GameObject go = AssetBundleLoader.AddChild(null, "DynamicPrefabs/" + name, param, null);
		MasterWnd wnd = go.GetComponent<MasterWnd>();
		if (wnd == null)
			wnd = go.AddComponent<MasterWnd>();
		wnd.strPath = name;
		Wnd = wnd;
		wnd.StartCoroutine(wnd.InitDisplay());
		if (onFinish != null)
			onFinish(go);
		return wnd;
	}

	public static T GetInstance<T>() where T : MasterWnd
	{
		return Wnd as T;
	}

	public static void UpdateDisplay<T>(object obj) where T : MasterWnd
	{
		T wnd = GetInstance<T>();
		if (wnd != null)
			wnd.UpdateDisplay(obj);
	}

	static GameObject goTip;

	// 物品或技能格子的提示，同时只有一个
	public void ShowItemTip(Unit unit)
	{
		if (unit is SkillSlot)
		{
			SkillTip.Show(Unit.goTemp, ((SkillSlot)unit).Obj as Skill);
			return;
		}
		Item it = unit as Item;
		if (it == null) return;
		if (goTip) NGUITools.Destroy(goTip);
		goTip = AssetBundleLoader.AddChild(Unit.goTemp, "DynamicPrefabs/UIUnit/ItemTip", null, null);
		goTip.GetComponentInChildren<UILabel>().text = Item.ColorName(ref it.Base, int.MaxValue) + " X " + it.Data.iCount;
	}

	protected virtual IEnumerator InitDisplay()
	{
		yield break;
	}

	public virtual void UpdateDisplay(object obj)
	{
	}

	public virtual void OnClose()
	{
		Destroy(gameObject);
		if (Wnd == this)
			Wnd = null;
		if (lastWindow != null)
		{
			string name = lastWindow;
			lastWindow = null;
			Create(name);
		}
	}
}
