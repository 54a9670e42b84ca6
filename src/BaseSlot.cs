/*
 * A slot holds at most one BaseObj in Obj, builds it from the strObj prefab and can drag an Item
 * out of it. OnDrag moves the item, or a copy of it, under goTemp and records it as the dragged
 * object; OnPress on release clears that record and passes the item to ReleaseItem with the
 * collider under the pointer. The dragged object and the pressed unit are static, so one drag is
 * shared across all slots.
 */
using UnityEngine;

/////////////////////////////////////////////////////
// 格子：放一个 BaseObj，可开关，可拖出物品
/////////////////////////////////////////////////////
public abstract class BaseSlot : Unit
{
	public enum MoveToggle
	{
		None,			// 按下即可拖
		OnLongpressed,	// 长按后才可拖
	}

	public enum DragType
	{
		Move,
		Copy,	// 拖出同样的物品，原物品留下
	}

	// 格子预制体（默认是背包格子）和大小：窗口按大小排列格子，子类各有其值
	public const string Prefab = "DynamicPrefabs/UIUnit/SiftSlot";
	public const float Width = 80;
	public const float Height = 80;

	public BaseObj Obj;
	public UISprite Back;
	public bool bActivate = true;
	public Vector3 ObjPosition;
	public UIDragObject dragObj;
	public DragType dragType;
	protected MoveToggle mvToggle;
	protected Unit.STToggleSkin skin;
	bool bLongpressed;

	public MoveToggle MvToggle
	{
		get { return mvToggle; }
		set { mvToggle = value; }
	}

	public abstract string strObj { get; }

	/// <summary>
	/// Static, so while one slot is dragging, every slot's OnDrag returns without starting another
	/// drag.
	/// </summary>
	static GameObject mDragging;
	public virtual GameObject GetDragging
	{
		get { return mDragging; }
		protected set { mDragging = value; }
	}

	static Unit mPressed;
	public virtual Unit GetPressed
	{
		get { return mPressed; }
		protected set { mPressed = value; }
	}

	// 在格子（或 parent）下创建 strObj，替换原有的
	public virtual BaseObj AddObj(ValueType val, GameObject parent = null)
	{
		// The old object is destroyed first, so the slot never holds two.
		RemoveObj();
		Obj = AssetBundleLoader.AddChild(parent != null ? parent : gameObject, strObj, null, null).GetComponent<BaseObj>();
		Obj.transform.localPosition = ObjPosition;
		Obj.Init(val);
		return Obj;
	}

	// 默认删除格子里的
	public void RemoveObj(BaseObj obj = null)
	{
		if (obj == null) obj = Obj;
		if (obj == null) return;
		// Removing an object other than Obj leaves Obj set.
		if (obj == Obj) Obj = null;
		NGUITools.Destroy(obj.gameObject);
	}

	public void PutObj(BaseObj obj)
	{
		// Putting back the same object keeps it; a different one destroys the current one first.
		if (Obj != obj) RemoveObj();
		Obj = obj;
		obj.transform.SetParent(cachedTransform, false);
		obj.transform.localPosition = ObjPosition;
	}

	public virtual void Toggle(bool bToggle)
	{
		// The skin is looked up once, by the sprite name Back shows at that moment, and cached for
		// later toggles.
		if (skin == null) skin = (Unit.STToggleSkin)Unit.dictSkin[Back.spriteName];
		Back.spriteName = bToggle ? skin.toggle : skin.normal;
	}

	protected virtual void OnClick()
	{
		if (bActivate) Toggle(true);
	}

	// 默认放回
	protected virtual void ReleaseItem(Item it, Collider col)
	{
		PutObj(it);
	}

	void OnLongpressed()
	{
		bLongpressed = true;
	}

	void OnDrag(Vector2 delta)
	{
		Item it = Obj as Item;
		// No drag without a drag component, without an item in the slot, while another drag runs,
		// or, in long-press mode, before OnLongpressed has fired.
		if (dragObj == null || it == null || GetDragging != null || (mvToggle == MoveToggle.OnLongpressed && !bLongpressed))
			return;
		if (dragType == DragType.Copy)
		{
			it = AssetBundleLoader.AddChild(goTemp, strObj, null, null).GetComponent<Item>();
			it.Init(((Item)Obj).Data);
		}
		else
		{
			// In move mode the slot is emptied before the item leaves it, so ReleaseItem's default
			// PutObj can put it back.
			Obj = null;
			it.transform.SetParent(goTemp.transform, false);
		}
		GetDragging = it.gameObject;
	}

	// 松开拖着的物品：col 是松开处的碰撞框
	void OnPress(bool pressed)
	{
		GameObject go = GetDragging;
		// Every press and release resets the long-press flag, so each drag needs a new long press.
		bLongpressed = false;
		if (pressed || go == null)
			return;
		GetDragging = null;
		// The hit collider comes from UICamera's last raycast; subclasses choose where the item
		// goes, and the default puts it back here.
		ReleaseItem(go.GetComponent<Item>(), UICamera.lastHit.collider);
	}
}
