/*
 * Setting Tip shows the badge only when its text has non-whitespace characters.
 */
using UnityEngine;

// 主界面按钮：带角标
public class UIMainButton : UIButton
{
	public UILabel lbTip;

	// 空白表示没有角标
	public string Tip
	{
		get { return lbTip.text; }
		set
		{
			lbTip.text = value;
			lbTip.gameObject.SetActive(value.Trim().Length > 0);
		}
	}
}
