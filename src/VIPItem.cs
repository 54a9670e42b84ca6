/*
 * CreateItem passes the grade as the new item's param; Ready casts it back to int, names the
 * object like VIP3 and shows the trimmed name from that grade's VIP table row.
 */
using UnityEngine;

// VIP等级列表中的一项
public class VIPItem : MonoBehaviour
{
	public UILabel m_lbName;

	int m_iVipGrade;

	public static void CreateItem(GameObject go, int iVipGrade, AssetBundleLoader.DelegateAdded onFinish)
	{
		AssetBundleLoader.AddChild(go, "DynamicPrefabs/VIP/VIPItem", iVipGrade, onFinish);
	}

	void Ready(object param)
	{
		m_iVipGrade = (int)param;
		gameObject.name = "VIP" + m_iVipGrade;
		G_VipType kVipType = new G_VipType();
		ScriptInfo.GetVipTypeInfo(m_iVipGrade, ref kVipType);
		m_lbName.text = UILabelEx.Get(Converter.RealTrim(kVipType.cName));
	}

	public int GetVipGrade()
	{
		return m_iVipGrade;
	}
}
