/*
 * Shows the main screen's friend buttons in a container that opens on click. Awake stores the
 * instance for the static ForcusHideButtons; Start creates the three buttons under m_objDragItem
 * and then hides the container, and a click on the list shows it again.
 */
using UnityEngine;

/////////////////////////////////////////////////////
// 主界面的好友按钮列表：好友、探访、探访记录
/////////////////////////////////////////////////////
public class FriendButtonList : MonoBehaviour
{
	static FriendButtonList mInstance;

	public Transform m_objDragItem;

	public static FriendButtonList GetInstance
	{
		get { return mInstance; }
	}

	void Awake()
	{
		mInstance = this;
	}

	void Start()
	{
		for (int i = (int)E_FriendBT.E_FriendBT_FRIEND; i <= (int)E_FriendBT.E_FriendBT_RECORD; i++)
		{
			// Buttons 1, 2 and 3 sit at heights 70, 140 and 210.
			float y = i * 70f;
			FriendButton.Create(m_objDragItem.gameObject, i, go => go.transform.localPosition = new Vector3(0f, y, 0f));
		}
		ForcusHideButtons();
	}

	// 收起按钮
	public static void ForcusHideButtons()
	{
		// Relies on Awake having stored an instance.
		mInstance.m_objDragItem.gameObject.SetActive(false);
	}

	// 点击列表展开按钮
	void OnClick()
	{
		m_objDragItem.gameObject.SetActive(true);
	}
}
