/*
 * Builds a dialog from the MessageBox prefab, splits the text into title and body and labels the
 * buttons by type. It stores a target, a method name and an argument. OnOK sends that message and
 * then closes, while OnCancel only closes.
 */
using UnityEngine;

/////////////////////////////////////////////////////
// 消息框："标题&内容"，确定时向 target 发送 functionName(param)
/////////////////////////////////////////////////////
public class MessageBox : MonoBehaviour
{
	public enum MB
	{
		OK,
		YN,
		CONFIRM,
	}

	public const string Prefab = "DynamicPrefabs/MessageBox";

	public UILabel lbTitle;
	public UILabel lbText;
	public UILabel lbOK;
	public UILabel lbCancel;
	public GameObject btnCancel;

	GameObject mTarget;
	string mFunctionName;
	object mParam;

	public static MessageBox Show(MB type, string text, GameObject target = null, string functionName = null, object param = null)
	{
		MessageBox box = AssetBundleLoader.AddChild(null, Prefab, null, null).GetComponent<MessageBox>();
		// The text before the first & is the title. With no &, IndexOf gives -1, so the title is
		// empty and Substring(0) keeps the whole text as body. For example, "提示&内容" gives 提示 and
		// 内容.
		int split = text.IndexOf('&');
		box.lbTitle.text = split < 0 ? string.Empty : text.Substring(0, split);
		box.lbText.text = text.Substring(split + 1);
		box.lbOK.text = type == MB.YN ? "是" : "确定";
		box.lbCancel.text = type == MB.YN ? "否" : "取消";
		// Only the OK type hides the cancel button.
		box.btnCancel.SetActive(type != MB.OK);
		box.mTarget = target;
		box.mFunctionName = functionName;
		box.mParam = param;
		return box;
	}

	// 钻石不足：确定后前往充值
	public static void ShowLackDiamond(string text)
	{
		MessageBox box = Show(MB.YN, "钻石不足&" + text + "，是否前往充值？");
		// The box targets itself, so OnOK calls its own OpenCharge, which replaces the main window
		// with WndCharge.
		box.mTarget = box.gameObject;
		box.mFunctionName = "OpenCharge";
	}

	void OpenCharge()
	{
		MasterWnd.CreateNew("WndCharge");
	}

	void OnOK()
	{
		// With no target or method, OK just closes the box.
		if (mTarget != null && mFunctionName != null)
			mTarget.SendMessage(mFunctionName, mParam, SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}

	void OnCancel()
	{
		Destroy(gameObject);
	}
}
