using UnityEngine;

// 物品
public class Item : MonoBehaviour
{
	public static G_ItemBase GetBase(int id)
	{
		G_ItemBase itBase = new G_ItemBase();
		ScriptInfo.GetItemBase(id, ref itBase);
		return itBase;
	}
}
