// 格子里放的东西：物品、技能
public abstract class BaseObj : Unit
{
	public UISprite spIcon;

	/// <summary>
	/// BaseSlot.AddObj calls this after placing the new object at ObjPosition.
	/// </summary>
	public abstract void Init(ValueType val);
}
