/*
 * Keeps a single skill tip: Show destroys the previous one and builds a new label of name and
 * description; a null skill changes nothing.
 */
using UnityEngine;

// 技能提示：名字和描述，同时只有一个
public static class SkillTip
{
	static GameObject mGo;

	public static void Show(GameObject parent, Skill skill)
	{
		if (skill == null) return;
		if (mGo) NGUITools.Destroy(mGo);
		mGo = AssetBundleLoader.AddChild(parent, "DynamicPrefabs/UIUnit/SkillTip", null, null);
		mGo.GetComponentInChildren<UILabel>().text = Converter.RealTrim(ref skill.Base.szName) + "\n" + Converter.RealTrim(ref skill.Base.szDesc);
	}
}
