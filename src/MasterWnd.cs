/*
 * Keeps one main window in the static Wnd. Create reuses it when the path matches. Otherwise
 * CreateNew destroys it, builds the prefab, records the path and starts InitDisplay. Subclasses
 * override InitDisplay and UpdateDisplay and fill goList through AddSlot, which lays the slots out
 * in a grid. OnClose clears Wnd and reopens lastWindow when one was set after the window opened.
 */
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
	// 格子列表：没有子类另列时，列出背包物品
	public GameObject goList;

	// 已打开同名窗口时只刷新它
	public static MasterWnd Create(string name, object param = null, AssetBundleLoader.DelegateAdded onFinish = null)
	{
		// Reusing the window skips InitDisplay, so only UpdateDisplay sees param.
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
		// lastWindow is cleared here, so a window to return to must be set after CreateNew
		// returns.
		lastWindow = null;
		GameObject go = AssetBundleLoader.AddChild(null, "DynamicPrefabs/" + name, param, null);
		MasterWnd wnd = go.GetComponent<MasterWnd>();
		if (wnd == null)
			wnd = go.AddComponent<MasterWnd>();
		wnd.strPath = name;
		Wnd = wnd;
		// StartCoroutine runs InitDisplay up to its first yield at once. The base and skill
		// versions only yield break at the end, so their lists are full before onFinish gets the
		// root.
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
		// Skill slots show a SkillTip and return before the shared ItemTip is touched. Units that
		// are neither skill slots nor items show nothing.
		if (unit is SkillSlot)
		{
			SkillTip.Show(Unit.goTemp, ((SkillSlot)unit).Obj as Skill);
			return;
		}
		Item it = unit as Item;
		if (it == null) return;
		// The previous tip is destroyed first, which keeps at most one ItemTip alive.
		if (goTip) NGUITools.Destroy(goTip);
		goTip = AssetBundleLoader.AddChild(Unit.goTemp, "DynamicPrefabs/UIUnit/ItemTip", null, null);
		// Gives the full name, never truncated, then the count, as in "name X 5".
		goTip.GetComponentInChildren<UILabel>().text = Item.ColorName(ref it.Base, int.MaxValue) + " X " + it.Data.iCount;
	}

	// 背包窗口：每个背包物品一个格子
	protected virtual IEnumerator InitDisplay()
	{
		// Without goList nothing is listed, and only pack-position items get a SiftSlot.
		if (goList != null)
			foreach (CMD_G_ItemData item in PlayerData.MyData.GetDict((int)DATA_ID_INDEX.ITEM).Values)
				if (item.iPos == (int)ENUM_EQUIPPOS.PACK)
					AddSlot<SiftSlot>(SiftSlot.Prefab, SiftSlot.Width, SiftSlot.Height).AddObj(item);
		yield break;
	}

	// 在 goList 下添加格子，以序号命名，逐行排列，每行最宽 400
	protected T AddSlot<T>(string prefab, float width, float height) where T : BaseSlot
	{
		// Columns are 400 / width rounded down, and the index is the current child count. With
		// width 80 there are 5 columns, so slot 7 sits at (160, -height).
		int i = goList.transform.childCount, columns = (int)(400 / width);
		GameObject go = AssetBundleLoader.AddChild(goList, prefab, null, null);
		go.name = i.ToString();
		go.transform.localPosition = new Vector3(i % columns * width, -(i / columns) * height, 0);
		return go.GetComponent<T>();
	}

	public virtual void UpdateDisplay(object obj)
	{
	}

	/// <summary>
	/// Wnd is cleared only when it still points here, so closing an older window does not drop a
	/// newer one. lastWindow is cleared before Create so the reopened window does not reopen
	/// itself, and because Destroy is deferred, Create then goes through CreateNew.
	/// </summary>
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
