/*
 * Slot whose object comes from the Item prefab path and is exposed typed as Item, which reads null
 * when the slot is empty or holds another type.
 */
using UnityEngine;

// 物品格子
public class ItemSlot : BaseSlot
{
	public override string strObj
	{
		get { return "DynamicPrefabs/UIUnit/Item"; }
	}

	public new Item Obj
	{
		get { return base.Obj as Item; }
	}

	// ID为0时清空格子
	public virtual void AddObj(CMD_G_ItemData data, GameObject parent = null)
	{
		if (data.iID == 0) RemoveObj();
		else base.AddObj(data, parent);
	}
}
