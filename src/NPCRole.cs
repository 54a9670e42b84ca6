/*
 * Instantiates the NPC prefab under DynamicPrefabs/NPC by name, with no parent.
 */
using UnityEngine;

// 主城NPC
public static class NPCRole
{
	// 在主城生成该NPC
	public static GameObject Born(string name)
	{
		return AssetBundleLoader.AddChild(null, "DynamicPrefabs/NPC/" + name, null, null);
	}
}
