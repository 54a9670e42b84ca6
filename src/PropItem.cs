/*
 * Shows a currency icon picked by the value's iID and its formatted count, with optional icon
 * resizing and a text prefix before the number.
 */
using UnityEngine;

// 货币或物品：图标和数量
public class PropItem : MonoBehaviour
{
	public UISprite m_spIcon;
	public UILabel m_lbCount;

	// iWidth、iHeight 不为0时调整图标大小；strText 显示在数量前
	public void SetInfoNew(G_NomalValue value, int iWidth, int iHeight, string strText)
	{
		// 货币图标按ID：money_1 金币，money_2 钻石
		m_spIcon.spriteName = "money_" + value.iID;
		if (iWidth != 0 && iHeight != 0)
			GlobalMethod.AdjustIconSize(m_spIcon, iWidth, iHeight);
		m_lbCount.text = strText + GlobalMethod.FormatValue(value.iCount);
	}
}
