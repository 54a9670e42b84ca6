/*
 * Builds UI object trees in code from a table of builders keyed by path. Helpers make a root
 * (Root), attach named children (Child, Add, Label) and add collider buttons (Button, MainButton).
 * Builders add the component and assign its fields to the new children. Some nest slot prefabs
 * through AssetBundleLoader.AddChild by path. The visit builders read PlayerData.GlobalData while
 * building, so their rows show the data as it was then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/////////////////////////////////////////////////////
// 预制体：路径到构建方法。构建时根对象不激活，连好字段后由 AssetBundleLoader 激活。
// 表中没有的路径是本代码之外的窗口：给一个以路径末段命名的空对象。
/////////////////////////////////////////////////////
public static class Prefabs
{
	/// <summary>
	/// Keys are full paths, several taken from each type's Prefab constant. A value is called on
	/// every Build, so each request gets a fresh tree. A duplicate key would throw when the static
	/// table initialises.
	/// </summary>
	static readonly Dictionary<string, Func<GameObject>> dictPrefab = new Dictionary<string, Func<GameObject>>
	{
		{ "DynamicPrefabs/MainUI", BuildMainUI },
		{ Toast.Prefab, BuildToast },
		{ MessageBox.Prefab, BuildMessageBox },
		// 商店、背包、技能格子
		{ ShopSlot.Prefab, BuildShopSlot },
		{ SkillSlot.Prefab, BuildSkillSlot },
		{ SiftSlot.Prefab, Slot<SiftSlot> },
		{ "DynamicPrefabs/UIUnit/InheritSlot", Slot<InheritSlot> },
		{ "DynamicPrefabs/UIUnit/GemSlot", Slot<GemSlot> },
		{ "DynamicPrefabs/UIUnit/Item", BuildObj<Item> },
		{ "DynamicPrefabs/UIUnit/Skill", BuildObj<Skill> },
		{ "DynamicPrefabs/UIUnit/ItemTip", () => Tip("ItemTip") },
		{ "DynamicPrefabs/UIUnit/SkillTip", () => Tip("SkillTip") },
		{ BuyDialog.Prefab, BuildBuyDialog },
		{ "DynamicPrefabs/WndMall", () => BuildShop<ShopWnd>("WndMall", ShopWnd.ShopType.Mall) },
		{ "DynamicPrefabs/WndBlack", () => BuildShop<BlackShop>("WndBlack", ShopWnd.ShopType.Black) },
		// 背包、技能、继承、镶嵌窗口
		{ "DynamicPrefabs/WndBag", () => BuildList<MasterWnd>("WndBag").gameObject },
		{ "DynamicPrefabs/WndSkill", () => BuildList<MasterSkill>("WndSkill").gameObject },
		{ "DynamicPrefabs/WndInherit", BuildInherit },
		{ "DynamicPrefabs/WndEmbed", BuildEmbed },

		// VIP
		{ "DynamicPrefabs/VIP/VIPPayPanel", BuildVIPPayPanel },
		{ "DynamicPrefabs/VIP/VIPPrivilegesPanel", BuildVIPPrivilegesPanel },
		{ "DynamicPrefabs/VIP/VIPPrivilegeItem", BuildVIPPrivilegeItem },
		{ "DynamicPrefabs/VIP/VIPTimePanel", BuildVIPTimePanel },
		{ "DynamicPrefabs/VIP/VIPUpgradePanel", BuildVIPUpgradePanel },
		{ "DynamicPrefabs/VIP/VIPItem", BuildVIPItem },
		{ "DynamicPrefabs/VIP/VIPCheckPanel", BuildVIPCheckPanel },
		{ PressTip.Prefab, () => { GameObject go = BuildToast(); go.name = "PressTip"; return go; } },

		// 社交
		{ "DynamicPrefabs/Social/WndSocial", BuildWndSocial },
		{ "DynamicPrefabs/Social/FriendList", Row<UserList> },
		{ "DynamicPrefabs/Visit/FriendButton", BuildFriendButton },
		// 探访与探访记录
		{ "DynamicPrefabs/Visit/VisitWnd", BuildVisitWnd },
		{ "DynamicPrefabs/Visit/VisitRecordWnd", BuildVisitRecordWnd },

		// 组队副本
		{ "DynamicPrefabs/WndTeamDuplicate", BuildWndTeamDuplicate },
		{ "DynamicPrefabs/WndTeamRoom", () => Root("WndTeamRoom").AddComponent<WndTeamRoom>().gameObject },
		{ "DynamicPrefabs/WndInvite", BuildWndInvite },
		{ "DynamicPrefabs/Social/InviteList", Row<InviteList> },
	};

	public static GameObject Build(string path)
	{
		Func<GameObject> build;
		if (dictPrefab.TryGetValue(path, out build))
			return build();
		// The name is the text after the last '/', so DynamicPrefabs/VIP/X gives X. A path with no
		// '/' keeps the whole string, since -1 + 1 = 0.
		return Root(path.Substring(path.LastIndexOf('/') + 1));
	}

	static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		// Because the root is inactive, Awake on the components builders add waits until the
		// object is activated.
		go.SetActive(false);
		return go;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		// Passing false keeps the new object's identity local transform, so it sits at the
		// parent's origin.
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}

	static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel lb = Add<UILabel>(parent, name);
		lb.text = text;
		return lb;
	}

	// 带碰撞框的按钮；handler 不为空时按钮向 target 发送该消息
	static T Button<T>(GameObject parent, string name, float w, float h, GameObject target = null, string handler = null) where T : Component
	{
		T b = Add<T>(parent, name);
		// A zero-depth collider of w by h is the button's click area.
		b.gameObject.AddComponent<BoxCollider>().size = new Vector3(w, h, 0);
		if (handler != null)
		{
			UIButtonMessage msg = b.gameObject.AddComponent<UIButtonMessage>();
			msg.target = target;
			msg.functionName = handler;
		}
		return b;
	}

	static T MainButton<T>(GameObject parent, string name, float size, GameObject target = null, string handler = null) where T : UIButton
	{
		// Makes a square button of side size. Only when T is UIMainButton does it get a child Tip
		// label in lbTip.
		T b = Button<T>(parent, name, size, size, target, handler);
		UIMainButton mb = b as UIMainButton;
		if (mb != null)
			mb.lbTip = Label(b.gameObject, "Tip");
		return b;
	}

	// 格子：底图 Back 和碰撞框
	static GameObject Slot<T>() where T : BaseSlot
	{
		GameObject go = Root(typeof(T).Name);
		// Every slot's collider is 80 by 80. Skill slots get the jn_kuang frame and all others
		// wp_kuang.
		go.AddComponent<BoxCollider>().size = new Vector3(80, 80, 0);
		T slot = go.AddComponent<T>();
		slot.Back = Add<UISprite>(go, "Back");
		slot.Back.spriteName = slot is SkillSlot ? "jn_kuang" : "wp_kuang";
		return go;
	}

	static GameObject BuildShopSlot()
	{
		// Adds three icon sprites, three labels, a GOMark child with a label, and a 100 by 40 buy
		// button whose image target is its Background sprite. None of these are assigned to
		// ShopSlot fields here.
		GameObject go = Slot<ShopSlot>();
		foreach (string n in new[] { "icoMoney", "icoNowMoney", "icoDiscount" })
			Add<UISprite>(go, n);
		foreach (string n in new[] { "lbPrice", "lbName", "lbNowPrice" })
			Label(go, n);
		Label(Child(go, "GOMark"), "Label");
		UIImageButton btn = Button<UIImageButton>(go, "btnBuy", 100, 40);
		btn.target = Add<UISprite>(btn.gameObject, "Background");
		return go;
	}

	static GameObject BuildSkillSlot()
	{
		GameObject go = Slot<SkillSlot>();
		// The skill slot also gets a lock sprite in spLock.
		go.GetComponent<SkillSlot>().spLock = Add<UISprite>(go, "spLock");
		return go;
	}

	static GameObject BuildObj<T>() where T : BaseObj
	{
		GameObject go = Root(typeof(T).Name);
		// Item and Skill both get an Icon sprite in spIcon. Only Item also gets the Count label,
		// found through GetComponent after T is added.
		go.AddComponent<T>().spIcon = Add<UISprite>(go, "Icon");
		Item it = go.GetComponent<Item>();
		if (it != null)
			it.lbCount = Label(go, "Count");
		return go;
	}

	static GameObject Tip(string name)
	{
		GameObject go = Root(name);
		// The tip's one label is the one ShowItemTip finds through GetComponentInChildren to write
		// the name and count.
		Label(go, "Label");
		return go;
	}

	static GameObject BuildBuyDialog()
	{
		GameObject go = Root("BuyDialog");
		BuyDialog dlg = go.AddComponent<BuyDialog>();
		dlg.lbAmount = Label(go, "lbAmount");
		dlg.lbPrice = Label(go, "lbPrice");
		// Four 80 by 50 buttons, named "Button - Add" and so on, send OnAdd, OnSub, OnOK and
		// OnCancel to the dialog root.
		foreach (string n in new[] { "Add", "Sub", "OK", "Cancel" })
			Button<UIButton>(go, "Button - " + n, 80, 50, go, "On" + n);
		return go;
	}

	static GameObject BuildShop<T>(string name, ShopWnd.ShopType type) where T : ShopWnd
	{
		T wnd = BuildList<T>(name);
		// Sets the shop type on the list window before returning its root.
		wnd.Type = type;
		return wnd.gameObject;
	}

	// 带格子列表的窗口
	static T BuildList<T>(string name) where T : MasterWnd
	{
		T wnd = Root(name).AddComponent<T>();
		// goList is a UIDraggablePanel child named List, which AddSlot fills later.
		wnd.goList = Add<UIDraggablePanel>(wnd.gameObject, "List").gameObject;
		return wnd;
	}

	// 继承窗口：背包列表和继承格
	static GameObject BuildInherit()
	{
		GameObject go = BuildList<MasterInherit>("WndInherit").gameObject;
		// The inherit slot is added as a direct child of the window, beside List.
		AssetBundleLoader.AddChild(go, "DynamicPrefabs/UIUnit/InheritSlot", null, null);
		return go;
	}

	// 镶嵌窗口：背包列表和三个宝石孔
	static GameObject BuildEmbed()
	{
		GameObject go = BuildList<MasterEmbed>("WndEmbed").gameObject;
		// The loop index is appended to each slot's name and stored as slotIndex 0 to 2, which
		// CheckEmbedType uses to skip the slot being filled.
		for (int i = 0; i < 3; i++)
		{
			GemSlot gem = AssetBundleLoader.AddChild(go, "DynamicPrefabs/UIUnit/GemSlot", null, null).GetComponent<GemSlot>();
			gem.name += i;
			gem.slotIndex = i;
		}
		return go;
	}

	static GameObject BuildMainUI()
	{
		GameObject go = Root("MainUI");
		MainUI ui = go.AddComponent<MainUI>();
		// The portrait and btnHide send ShowOverview and OnBtnHide to the MainUI root. Buttons
		// given no handler get only a collider.
		ui.goPortrait = Button<UISprite>(go, "Portrait", 100, 100, go, "ShowOverview").gameObject;
		ui.spPortrait = Add<UISprite>(ui.goPortrait, "spPortrait");
		ui.goTask = Add<TaskListPanel>(go, "Task").gameObject;
		ui.btnHide = Button<UIButton>(go, "btnHide", 70, 70, go, "OnBtnHide");
		ui.btnBuyStamina = Button<UIButton>(go, "btnBuyStamina", 40, 40);
		ui.btnBuffList = MainButton<UIButton>(go, "btnBuffList", 60);
		Add<UISprite>(ui.btnBuffList.gameObject, "Icon");
		ui.btnPetBuffList = MainButton<UIButton>(go, "btnPetBuffList", 60);
		Add<UISprite>(ui.btnPetBuffList.gameObject, "Icon");
		ui.btnFirstCharge = MainButton<UIButton>(go, "btnFirstCharge", 60);
		ui.btnVIP = MainButton<UIButton>(go, "btnVIP", 60);
		ui.btnActivity = MainButton<UIButton>(go, "btnActivity", 60, go, "ClickActivity");
		ui.ActivityNoctice = MainButton<UIButton>(go, "ActivityNoctice", 60);
		// The setting, bag, skill, array, chat, mall, dungeon and team buttons all send the same
		// OnButtonPrefabWindow message.
		ui.btnSetting = MainButton<UIButton>(go, "Button - Setting", 60, go, "OnButtonPrefabWindow");
		ui.btnLimitGift = MainButton<UIButton>(go, "btnLimitGift", 60);
		// Only the bag, clan and friend buttons are UIMainButton and so get a Tip label.
		ui.btnBag = MainButton<UIMainButton>(go, "Button - Bag", 80, go, "OnButtonPrefabWindow");
		ui.btnSkill = MainButton<UIButton>(go, "Button - Skill", 80, go, "OnButtonPrefabWindow");
		ui.btnArray = MainButton<UIButton>(go, "Button - Array", 80, go, "OnButtonPrefabWindow");
		ui.btnClan = MainButton<UIMainButton>(go, "btnClan", 80);
		ui.btnFriend = MainButton<UIMainButton>(go, "btnFriend", 80);
		ui.btnFriend.gameObject.AddComponent<btEntrySocial>();
		// FriendButtonList is a 60 by 60 collider with an empty DragItem child as m_objDragItem.
		FriendButtonList friends = Button<FriendButtonList>(go, "FriendButtonList", 60, 60);
		friends.m_objDragItem = Child(friends.gameObject, "DragItem").transform;
		ui.btnChat = MainButton<UIButton>(go, "Button - Chat", 80, go, "OnButtonPrefabWindow");
		ui.btnElmPower = MainButton<UIButton>(go, "btnElmPower", 80);
		ui.btnMall = MainButton<UIButton>(go, "Button - Mall", 70, go, "OnButtonPrefabWindow");
		ui.btnDungeon = MainButton<UIButton>(go, "Button - Dungeon", 70, go, "OnButtonPrefabWindow");
		ui.btnTeamDuplicate = MainButton<UIButton>(go, "Button - TeamDuplicate", 70, go, "OnButtonPrefabWindow");
		ui.btnLeaderBoard = MainButton<UIButton>(go, "btnLeaderBoard", 70);
		ui.m_lbGold = Label(go, "lbGold");
		ui.m_lbDiamond = Label(go, "lbDiamond");
		ui.m_lbWorker = Label(go, "lbWorker");
		ui.m_lbFood = Label(go, "lbFood");
		ui.m_lbName = Label(go, "lbName");
		ui.m_lbVipGrade = Label(go, "lbVipGrade");
		ui.m_numGrade = Add<Number>(go, "numGrade");
		ui.sldStamina = Add<UISlider>(go, "sldStamina");
		// The stamina slider gets a TextObj and a Label child, while the exp slider gets neither.
		Add<TextObj>(ui.sldStamina.gameObject, "TextObj");
		Label(ui.sldStamina.gameObject, "Label");
		ui.sldExp = Add<UISlider>(go, "sldExp");
		ui.btnCharge = Button<UIImageButton>(go, "btnCharge", 40, 40);
		// The charge button draws its Background sprite with bt_charge as the normal sprite.
		ui.btnCharge.target = Add<UISprite>(ui.btnCharge.gameObject, "Background");
		ui.btnCharge.normalSprite = "bt_charge";
		ui.spBRLine = Add<UISprite>(go, "spBRLine");
		return go;
	}

	static GameObject BuildVIPPayPanel()
	{
		GameObject go = Root("VIPPayPanel");
		VIPPayPanel wnd = go.AddComponent<VIPPayPanel>();
		wnd.m_btBuy = Button<UIButton>(go, "btBuy", 120, 50).gameObject;
		wnd.m_btClose = Button<UIButton>(go, "btClose", 50, 50).gameObject;
		wnd.m_spIcon = Add<UISprite>(go, "Icon");
		wnd.m_lbName = Label(go, "lbName");
		// The name sits 60 and the normal cost 30 above the centre. The activity cost and time tip
		// start hidden.
		wnd.m_lbName.transform.localPosition = new Vector3(0, 60, 0);
		wnd.m_lbNomalCost = Label(go, "lbNomalCost");
		wnd.m_lbNomalCost.transform.localPosition = new Vector3(0, 30, 0);
		wnd.m_lbActivityCost = Label(go, "lbActivityCost");
		wnd.m_lbTimeTip = Label(go, "lbTimeTip");
		wnd.m_lbActivityCost.gameObject.SetActive(false);
		wnd.m_lbTimeTip.gameObject.SetActive(false);
		return go;
	}

	static GameObject BuildVIPPrivilegesPanel()
	{
		GameObject go = Root("VIPPrivilegesPanel");
		VIPPrivilegesPanel wnd = go.AddComponent<VIPPrivilegesPanel>();
		wnd.m_btExit = Button<UIButton>(go, "btExit", 50, 50).gameObject;
		wnd.m_btRightArrow = Button<UIButton>(go, "btRightArrow", 50, 50).gameObject;
		// The privilege list is a MyGrid, so its items can be placed by SetUpdate and paged by
		// ToRight.
		wnd.m_PrivilegeList = Add<MyGrid>(go, "PrivilegeList").gameObject;
		return go;
	}

	static GameObject BuildVIPPrivilegeItem()
	{
		GameObject go = Root("VIPPrivilegeItem");
		VIPPrivilegeItem item = go.AddComponent<VIPPrivilegeItem>();
		item.m_spIcon = Add<UISprite>(go, "Icon");
		item.m_lbDesc = Label(go, "lbDesc");
		return go;
	}

	static GameObject BuildVIPTimePanel()
	{
		GameObject go = Root("VIPTimePanel");
		VIPTimePanel wnd = go.AddComponent<VIPTimePanel>();
		wnd.m_btRenew = Button<UIButton>(go, "btRenew", 120, 50).gameObject;
		wnd.m_btShowOtherVIP = Button<UIButton>(go, "btShowOtherVIP", 120, 50).gameObject;
		// btGet sends ClickGet to the panel root and is not kept in a field.
		Button<UIButton>(go, "btGet", 120, 50, go, "ClickGet");
		// LeftTime carries a CityTime and a UILabel on one object.
		wnd.m_cLeftTime = Add<CityTime>(go, "LeftTime");
		wnd.m_cLeftTime.gameObject.AddComponent<UILabel>();
		wnd.m_lbVipName = Label(go, "lbVipName");
		wnd.m_lbPrivilege = Label(go, "lbPrivilege");
		wnd.m_itemSlot = Add<ItemSlot>(go, "GiftSlot");
		// The diamond PropItem gets its own Icon and Count children.
		wnd.m_propDiamond = Add<PropItem>(go, "Diamond");
		wnd.m_propDiamond.m_spIcon = Add<UISprite>(wnd.m_propDiamond.gameObject, "Icon");
		wnd.m_propDiamond.m_lbCount = Label(wnd.m_propDiamond.gameObject, "Count");
		wnd.m_priCount = Add<Number>(go, "PriCount");
		return go;
	}

	static GameObject BuildVIPUpgradePanel()
	{
		GameObject go = Root("VIPUpgradePanel");
		VIPUpgradePanel wnd = go.AddComponent<VIPUpgradePanel>();
		wnd.m_btOpen = Button<UIButton>(go, "btOpen", 120, 50).gameObject;
		wnd.m_vipItemList = Add<MyGrid>(go, "VipItemList").gameObject;
		// VipItemList has MyGrid for layout and MarkControl, which shows the Mark of the chosen
		// VIPItem child.
		wnd.m_vipItemList.AddComponent<MarkControl>();
		wnd.m_numPri = Add<Number>(go, "numPri");
		wnd.m_oldPrice = Add<Number>(go, "oldPrice");
		wnd.m_newPrice = Add<Number>(go, "newPrice");
		wnd.m_giftSlot = Add<ItemSlot>(go, "GiftSlot");
		wnd.m_lbVipName = Label(go, "lbVipName");
		wnd.m_lbPriInfo = Label(go, "lbPriInfo");
		wnd.m_lbDiamond = Label(go, "lbDiamond");
		wnd.m_lbPlayerName = Label(go, "lbPlayerName");
		return go;
	}

	static GameObject BuildVIPItem()
	{
		GameObject go = Root("VIPItem");
		go.AddComponent<BoxCollider>().size = new Vector3(120, 50, 0);
		go.AddComponent<VIPItem>().m_lbName = Label(go, "lbName");
		// Mark starts hidden until MarkControl.SelectedOne matches this item's name.
		Add<UISprite>(go, "Mark").gameObject.SetActive(false);
		return go;
	}

	static GameObject BuildVIPCheckPanel()
	{
		GameObject go = Root("VIPCheckPanel");
		go.AddComponent<VIPCheckPanel>().m_vipItemList = Add<MyGrid>(go, "VipItemList").gameObject;
		// The close button sends OnClose to the panel root.
		Button<UIButton>(go, "btClose", 50, 50, go, "OnClose");
		return go;
	}

	static GameObject BuildWndSocial()
	{
		GameObject go = Root("WndSocial");
		WndSocial wnd = go.AddComponent<WndSocial>();
		UIPanel panel = Add<UIPanel>(go, "UserList");
		// In NGUI the clip range is centre x, centre y, width and height, so rows are clipped to a
		// 440 by 340 area centred at (206, -160).
		panel.clipRange = new Vector4(206, -160, 440, 340);
		wnd.mUserList = panel.gameObject;
		wnd.mUserList.AddComponent<UIDraggablePanel>();
		string[] names = { "ButtonPush", "ButtonFind", "ButtonAcceptAll", "ButtonRefuseAll", "ButtonTeamChat", "ButtonAddBackList" };
		// The first six texts label the lower buttons, and texts 6 to 9 label the four upper tabs
		// through 6 + i. The tab objects are named "0" to "3".
		string[] texts = { "推送", "查找", "全部接受", "全部拒绝", "队伍聊天", "加入黑名单", "好友", "黑名单", "好友请求", "公会" };
		for (int i = 0; i < 6; i++)
			Label(wnd.mButtonsDown[i] = Button<UIButton>(go, names[i], 120, 50).gameObject, "Label", texts[i]);
		for (int i = 0; i < 4; i++)
		{
			wnd.mButtonsUp[i] = Button<UIButton>(go, i.ToString(), 100, 50).gameObject;
			Add<UISprite>(wnd.mButtonsUp[i], "Background");
			Label(wnd.mButtonsUp[i], "Label", texts[6 + i]);
		}
		return go;
	}

	static GameObject BuildFriendButton()
	{
		GameObject go = Root("FriendButton");
		go.AddComponent<BoxCollider>().size = new Vector3(64, 64, 0);
		go.AddComponent<FriendButton>().m_spIcon = Add<UISprite>(go, "Icon");
		return go;
	}

	// 探访窗口：今天可探访的玩家，每人一行探访按钮
	static GameObject BuildVisitWnd()
	{
		GameObject go = Root("VisitWnd");
		int i = 0;
		// Friend rows come first, then spite rows. i keeps counting across both types, so rows
		// stack without a gap. Each table is picked as SEEK_FRIEND plus the numeric SeekType.
		foreach (SeekType type in new[] { SeekType.SeekType_Friend, SeekType.SeekType_Spite })
			foreach (UserInfo info in PlayerData.GlobalData.GetDict((int)DATA_ID_INDEX.SEEK_FRIEND + (int)type).Values)
			{
				GameObject row = VisitRow(go, info, i++);
				row.AddComponent<UIImageButton>();
				row.AddComponent<BtSeekItem>().Init(type, info);
			}
		return go;
	}

	// 探访与探访记录窗口的一行：名字和等级，第 i 行排在上一行之下
	static GameObject VisitRow(GameObject parent, UserInfo info, int i)
	{
		GameObject row = Child(parent, info.dwUserID.ToString());
		// Each row sits 53 below the previous one, so i = 3 gives y = -159. The 50-high collider
		// leaves a 3-unit gap.
		row.transform.localPosition = new Vector3(0, -53 * i, 0);
		row.AddComponent<BoxCollider>().size = new Vector3(420, 50, 0);
		Label(row, "LabelName", info.cUserName);
		Label(row, "LabelLevel", "Lv." + info.iLevel);
		return row;
	}

	// 探访记录窗口：今天的来访者，每人一行
	static GameObject BuildVisitRecordWnd()
	{
		GameObject go = Root("VisitRecordWnd");
		int i = 0;
		foreach (UserInfo info in PlayerData.GlobalData.GetDict((int)DATA_ID_INDEX.SEEK_RECORD).Values)
		{
			GameObject row = VisitRow(go, info, i);
			BtnSeekInfo seek = row.AddComponent<BtnSeekInfo>();
			seek.mSpSeekBg = Add<UISprite>(row, "SeekBg");
			seek.mLbSeek = Label(row, "LbSeek", "已探访");
			// i advances only after SetPlayerInfo, so the first row passes 0 and matches its
			// VisitRow position.
			seek.SetPlayerInfo(info, i++);
		}
		return go;
	}

	static GameObject BuildWndTeamDuplicate()
	{
		GameObject go = Root("WndTeamDuplicate");
		WndTeamDuplicate wnd = go.AddComponent<WndTeamDuplicate>();
		wnd.mSortRoom = Add<SortRoom>(go, "SortRoom");
		// SortRoom starts with mSceneID -1, and its 160 by 40 LimitList popup shows its choice in
		// a child Label. RoomList is an empty child.
		wnd.mSortRoom.mSceneID = -1;
		wnd.mSortRoom.mLimitList = Button<UIPopupList>(wnd.mSortRoom.gameObject, "LimitList", 160, 40);
		wnd.mSortRoom.mLimitList.textLabel = Label(wnd.mSortRoom.mLimitList.gameObject, "Label");
		Add<RefreshRoomList>(go, "RefreshRoomList");
		wnd.mRoomList = Child(go, "RoomList");
		return go;
	}

	static GameObject BuildWndInvite()
	{
		GameObject go = Root("WndInvite");
		// The invite window holds only a UIPanel named UserList for its rows.
		go.AddComponent<WndInvite>().mUserList = Add<UIPanel>(go, "UserList").gameObject;
		return go;
	}

	// 社交列表的一行：名字、选中框和按钮栏
	static GameObject Row<T>() where T : UserList
	{
		GameObject go = Root(typeof(T).Name);
		// Rows use the same 420 by 50 size as VisitRow. Select starts hidden, and Buttons is an
		// empty container.
		go.AddComponent<BoxCollider>().size = new Vector3(420, 50, 0);
		T row = go.AddComponent<T>();
		row.mLbName = Label(go, "Name");
		row.mSelect = Add<UISprite>(go, "Select").gameObject;
		row.mSelect.SetActive(false);
		row.mButtons = Child(go, "Buttons");
		return go;
	}

	static GameObject BuildToast()
	{
		GameObject go = Root("Toast");
		// The toast tree is also reused, renamed, for PressTip.
		go.AddComponent<Toast>().lbText = Label(go, "Label");
		return go;
	}

	static GameObject BuildMessageBox()
	{
		GameObject go = Root("MessageBox");
		MessageBox box = go.AddComponent<MessageBox>();
		box.lbTitle = Label(go, "Title");
		box.lbText = Label(go, "Text");
		// OK's label goes to lbOK. Cancel's whole object goes to btnCancel so Show can hide it for
		// OK boxes. Both buttons send to the box root.
		box.lbOK = Label(Button<UIButton>(go, "Button - OK", 120, 50, go, "OnOK").gameObject, "Label");
		box.btnCancel = Button<UIButton>(go, "Button - Cancel", 120, 50, go, "OnCancel").gameObject;
		box.lbCancel = Label(box.btnCancel, "Label");
		return go;
	}
}
