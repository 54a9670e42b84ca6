/*
 * Drives the main town HUD: resource labels, stamina and experience bars, and the edge button bars
 * with their badges and glow effects. A static registry, dictAllFunc, maps each FUNC value to a
 * FuncInfo holding its button object and an unlocked flag, and it survives scene reloads. Awake
 * publishes the Singleton, seeds the registry on first use and binds the buttons; Start wires
 * click handlers, fills the labels and then runs the town-entry coroutine. AdjustLayout refreshes
 * badges and unlock flags, shows or hides each registered button through GetFunc, and packs the
 * visible buttons along their edges. The hide button slides four button groups off screen, and
 * nTween blocks a new toggle until every slide has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/////////////////////////////////////////////////////
// 主界面
/////////////////////////////////////////////////////
public class MainUI : MonoBehaviour
{
	// 功能信息
	public struct FuncInfo
	{
		public FUNC	func;
	    /// <summary>
	    /// Null until SyncFuncInfo binds a button, and it stays null for FUNC values that have no
	    /// main-bar button, such as Talent.
	    /// </summary>
	    public GameObject go;
	    /// <summary>
	    /// Unlocked flag read by GetFunc in the player's own town and written by both SetFunc
	    /// overloads.
	    /// </summary>
	    public bool Visible;
		
		
		/// <summary>
		/// FuncInfo is a struct stored boxed in dictAllFunc, so changing a flag or a button means
		/// writing a whole new FuncInfo back into the dictionary.
		/// </summary>
		public FuncInfo( FUNC f, GameObject g, bool b ) { func = f; go = g; Visible = b; }
	}
	
	// 按钮功能
	public enum FUNC
	{
		/// <summary>
		/// These numeric values are compared with server data (srv.iType in SyncFunc and
		/// iOpenFunction in GetFunc), so existing members must keep their values.
		/// </summary>
		None = 0,
		FirstCharge,
		VIPReward,
		Activity,
		Daily,
		Dungeon,
		Master = 6,
		Bag,
		Skill,
		Array,
		Clan,
		Mall,
		Setting,
		Chat,
		BuffList,
		Friend,
		TeamDuplicate,
		OnlineGift,
		LeaderBoard,
        ElmPower,
		LimitGift,
        PetBuffList,


		

		// 背包功能
		_Bag = 100,
		
		/// <summary>
		/// Each group starts from its underscore marker, so Talent is 101, Rank 102, Enchant 103
		/// and Pet 104, followed by the explicit Title 105 and Detail 106.
		/// </summary>
		Talent,
		Rank,
		Enchant,
		Pet,
		Title = 105,
		Detail = 106,

		// 装备功能
		_Equip = 200,
		
		Smithing,
		Forge,
		Embed,
		Design,
		
		// 主城功能
		_Building = 300,
		
		TotemImage = 301,
		
		// 签到
        _Sign = 400, 
        SignIn = 401,
        Active = 402,
		
		// npc功能
		_Role = 500,
		
		Sage = 501,
		ProfiteerModel = 502,
		Saintess = 503,
		Blacksmith = 504,
		
		//活动
		_Activity = 600,
		
		TurnTable = 601,
		
		
		
	}
	
	// 功能提示
	static readonly Dictionary< int, string >	dictFuncPrompt = new Dictionary< int, string >{
		{ (int)FUNC.Talent,	"神器" },
		{ (int)FUNC.Rank,	"称号" },
		{ (int)FUNC.Enchant,			"附魔" },
		{ (int)FUNC.Detail,			"详细" },
		{ (int)FUNC.Title,	"称号" },
		
		{ (int)FUNC.Smithing,		"铁匠铺－强化" },
		{ (int)FUNC.Forge,		"铁匠铺－洗炼" },
		{ (int)FUNC.Embed,			"铁匠铺－镶嵌" },
		{ (int)FUNC.Design,			"铁匠铺－合成" },
		
		{ (int)FUNC.Pet,			"宠物" },
	};

	/// <summary>
	/// Portrait block, moved with the top group by goListUp when the bar is hidden or shown.
	/// </summary>
	public GameObject	goPortrait;
	public GameObject	goTask;
	// 界面元素
	public UISprite		spPortrait;
	/// <summary>
	/// Its collider size sets the bottom-right origins in AdjustLayout, keeping the packed rows
	/// clear of this button.
	/// </summary>
	public UIButton		btnHide;
	public UIButton		btnBuyStamina;
	public UIButton		btnBuffList;
	/// <summary>
	/// Set active only when the pet buff set is not empty, and placed after the buff list button
	/// when that button is showing.
	/// </summary>
	public UIButton		btnPetBuffList;
	public UIButton 	btnFirstCharge;
	public UIButton 	btnVIP;
	public UIButton 	btnActivity;
	public UIButton 	ActivityNoctice;
	public UIButton 	btnSetting;
	public UIButton		btnLimitGift;
	public UIButton 	btnBag;
	public UIButton 	btnSkill;
	public UIButton 	btnArray;
	public UIButton 	btnClan;
	public UIButton 	btnFriend;

	public UIButton 	btnMall;
	public UIButton 	btnDungeon;
	public UIButton		btnTeamDuplicate;
	public UIButton 	btnLeaderBoard;
	public UIButton 	btnChat;

	public UILabel 		m_lbGold;
	public UILabel 		m_lbDiamond;	
	public UILabel 		m_lbWorker;			// 劳动力
	public UILabel 		m_lbFood;
	public UILabel 		m_lbName;
	public UILabel 		m_lbVipGrade;
	/// <summary>
	/// Receives the master grade as a string in UpdateDisplay.
	/// </summary>
	public Number 		m_numGrade;

	public UISlider 	sldStamina;			// 精力		
	public UISlider 	sldExp;				// 经验

	public UIImageButton btnCharge;
	/// <summary>
	/// Bottom-right strip whose x scale grows with the width of the active bottom-row buttons in
	/// AdjustLayout.
	/// </summary>
	public UISprite 	spBRLine;
	
	public UIButton		btnElmPower;
	
	/// <summary>
	/// Starts true; flipped by OnBtnHide and forced back to true by UnlockFunc.
	/// </summary>
	bool bBarVisible = true;
	
	// 静态
	public static MainUI	Singleton;
	
	/// <summary>
	/// Seed list for InitLayout. Any FUNC missing here makes SetFunc(FUNC, GameObject) throw on the
	/// dictionary lookup, and makes SetFunc(FUNC, bool) log an error instead of storing the flag.
	/// </summary>
	static	readonly List< FUNC >	funcList = new List< FUNC >()
	{
			FUNC.FirstCharge, FUNC.VIPReward, FUNC.Activity, FUNC.Daily, FUNC.Dungeon, FUNC.Bag, FUNC.Skill, 
			FUNC.Array, FUNC.Clan, FUNC.Mall, FUNC.Setting, FUNC.Chat, FUNC.BuffList, FUNC.Friend, FUNC.TeamDuplicate, FUNC.OnlineGift,
			 FUNC.LeaderBoard, FUNC.ElmPower, FUNC.LimitGift,FUNC.PetBuffList, FUNC.Talent, FUNC.Rank, FUNC.Pet, FUNC.Enchant, FUNC.Detail, FUNC.Title,
			FUNC.Smithing, FUNC.Forge, FUNC.Embed, FUNC.Design, FUNC.TotemImage, FUNC.SignIn, FUNC.Active, FUNC.Sage, FUNC.ProfiteerModel,
			FUNC.Saintess, FUNC.Blacksmith, FUNC.TurnTable
	};

	/// <summary>
	/// Static, so unlock flags outlive a destroyed MainUI. Awake rebuilds it only when it is empty
	/// and otherwise just rebinds the button objects.
	/// </summary>
	static Dictionary< int, object >	dictAllFunc = new Dictionary< int,object >();

	
	/// <summary>
	/// Each group property builds a new list on every read. This one moves vertically when Visible
	/// slides the bar.
	/// </summary>
	private List<GameObject> goListUp
	{
		get 
		{
			List<GameObject> goList = new List<GameObject>();

			goList.Add (btnSetting.gameObject);
			goList.Add (btnActivity.gameObject);
			goList.Add (ActivityNoctice.gameObject);
			goList.Add (btnVIP.gameObject);
			goList.Add (btnFirstCharge.gameObject);

			goList.Add(goPortrait);
			goList.Add (btnBuffList.gameObject);
			goList.Add (btnPetBuffList.gameObject);
			goList.Add (btnLimitGift.gameObject);
			
			return goList;
		}
	}
	
	/// <summary>
	/// Slid vertically, opposite to goListUp, by Visible.
	/// </summary>
	private List<GameObject> goListDown
	{
		get 
		{
			List<GameObject> goList = new List<GameObject>();
			
			goList.Add (btnClan.gameObject);
			goList.Add (btnArray.gameObject);
			goList.Add (btnSkill.gameObject);
			goList.Add (btnBag.gameObject);
			goList.Add (btnChat.gameObject);
			goList.Add (btnFriend.gameObject);
			goList.Add (btnElmPower.gameObject);
			
			return goList;
		}
	}

	/// <summary>
	/// Slid horizontally by Visible, in the opposite direction to goListLeft.
	/// </summary>
	private List<GameObject> goListRight
	{
		get 
		{
			List<GameObject> goList = new List<GameObject>();
		
			goList.Add (btnMall.gameObject);
			goList.Add (btnDungeon.gameObject);
			goList.Add (btnTeamDuplicate.gameObject);
			goList.Add (btnLeaderBoard.gameObject);

			return goList;
		}
	}
	
	private List<GameObject> goListLeft
	{
		get 
		{
			List<GameObject> goList = new List<GameObject>();
			
			goList.Add (goTask);

			return goList;
		}
	}
	
	/// <summary>
	/// List order is layout order: AlignFuncButton places the first entry next to the origin, so
	/// Setting sits furthest right and each later button goes further left.
	/// </summary>
	private List< GameObject > goTopRight2Left
	{
		get 
		{
			List< GameObject > goList = new List<GameObject>();
			
			goList.Add( btnSetting.gameObject );
			goList.Add( btnActivity.gameObject );
			goList.Add (ActivityNoctice.gameObject);
			goList.Add( btnVIP.gameObject );
			goList.Add( btnFirstCharge.gameObject );
			goList.Add( btnLimitGift.gameObject );
			return goList;
		}
	}
	
	/// <summary>
	/// Packing order for the bottom row, starting from ElmPower next to the hide button and moving
	/// left. It also sizes spBRLine.
	/// </summary>
	private List< GameObject > goBottomRight2Left
	{
		get 
		{
			List< GameObject > goList = new List<GameObject>();

			goList.Add( btnElmPower.gameObject );
			goList.Add( btnFriend.gameObject );
			goList.Add( btnClan.gameObject );
			goList.Add( btnArray.gameObject );
			goList.Add( btnSkill.gameObject );
			goList.Add( btnBag.gameObject );
	
			return goList;
		}
	}
	
	/// <summary>
	/// Packed upward from the bottom-right corner, with Mall lowest.
	/// </summary>
	private List< GameObject > goBottomRight2Up
	{
		get 
		{
			List< GameObject > goList = new List<GameObject>();

			goList.Add( btnMall.gameObject );
			goList.Add( btnDungeon.gameObject );
			goList.Add( btnTeamDuplicate.gameObject );
			goList.Add( btnLeaderBoard.gameObject );
			return goList;
		}
	}
	
	// Use this for initialization
	void Awake() 
	{
		// Static callers such as UpdateLayout, UnlockFunc and external code reach the live HUD
		// through this reference.
		MainUI.Singleton = this;
		
		// A null atlas is the signal UpdateDisplay uses to load the occupation portrait, and this
		// makes that load happen once per instance.
		spPortrait.atlas = null;
		if(dictAllFunc.Count == 0)
		{
			MainUI.InitLayout();
		}
		
		// Must run after InitLayout, because SetFunc(FUNC, GameObject) reads the existing entry to
		// keep its unlocked flag.
		SyncFuncInfo();
	}
	
	/// <summary>
	/// Runs as a coroutine so the town-entry sequence can start one frame after the first
	/// UpdateDisplay.
	/// </summary>
	private IEnumerator Start()
	{
		// Handlers are bound by method name, so each string must match a method of this class
		// exactly.
		GlobalMethod.RegistObjectMessage(btnClan.gameObject, 		gameObject, 		"OnButtonClan", 			UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(btnBuyStamina.gameObject,  gameObject,			"OnButtonBuyStamina", 		UIButtonMessage.Trigger.OnClick, true );
		GlobalMethod.RegistObjectMessage( btnCharge.gameObject,		gameObject,			"OnButtonCharge", 			UIButtonMessage.Trigger.OnClick, true); 
		GlobalMethod.RegistObjectMessage(btnFirstCharge.gameObject,  gameObject,			"ClickFirstCharge", 			UIButtonMessage.Trigger.OnClick, true );
		GlobalMethod.RegistObjectMessage(btnLeaderBoard.gameObject,  gameObject,			"OnButtonLeaderBoard", 			UIButtonMessage.Trigger.OnClick, true );
		GlobalMethod.RegistObjectMessage(btnVIP.gameObject,  gameObject,			"OnButtonReward", 			UIButtonMessage.Trigger.OnClick, true );
		GlobalMethod.RegistObjectMessage(btnElmPower.gameObject,  gameObject,			"OnButtonElmPower", 			UIButtonMessage.Trigger.OnClick, true );
		GlobalMethod.RegistObjectMessage(btnLimitGift.gameObject,  gameObject,			"OnButtonLimitGift", 			UIButtonMessage.Trigger.OnClick, true );
		GlobalMethod.RegistObjectMessage(ActivityNoctice.gameObject,  gameObject,			"OnButtonActivityNoctice", 			UIButtonMessage.Trigger.OnClick, true );
		G_ValueRange vrInterval = new G_ValueRange();
		G_ValueRange vrRestore = new G_ValueRange();
		ScriptInfo.GetValueRange(29, ref vrInterval);
		ScriptInfo.GetValueRange(30, ref vrRestore);
		// The interval value is divided by 60 for a minutes display, so an interval of 300 reads
		// as every 5 minutes.
		sldStamina.GetComponentInChildren<TextObj>().text = "体力，用于副本消耗。\n" + "每" + vrInterval.fMinVal/60f + "分钟恢复" + vrRestore.fMinVal + "点。";
		
		UpdateDisplay();
		// Waits one frame before starting OnEnterTown.
		yield return 1;

		StartCoroutine(OnEnterTown());
	}
	

	
    // Update is called once per frame
   	void Update() 
   	{
	}
	
	void OnDestroy()
	{
		// Clears the static reference only if it still points here, so a newer MainUI that
		// registered itself first is not unset.
		if( MainUI.Singleton == this )
			MainUI.Singleton = null;
	}
	
	/// <summary>
	/// Binds each main-bar button to its FUNC entry while keeping the flag already stored. FUNC
	/// values not listed here keep a null button.
	/// </summary>
	void SyncFuncInfo()
	{
		SetFunc( MainUI.FUNC.Activity,			btnActivity.gameObject );
		SetFunc( MainUI.FUNC.Array,				btnArray.gameObject );
		SetFunc( MainUI.FUNC.Bag,				btnBag.gameObject );
		SetFunc( MainUI.FUNC.Chat,				btnChat.gameObject );
		SetFunc( MainUI.FUNC.Clan,				btnClan.gameObject );
		SetFunc( MainUI.FUNC.Dungeon,			btnDungeon.gameObject );
		SetFunc( MainUI.FUNC.FirstCharge,		btnFirstCharge.gameObject );
		SetFunc( MainUI.FUNC.Mall,				btnMall.gameObject );
		SetFunc( MainUI.FUNC.Setting,			btnSetting.gameObject );
		SetFunc( MainUI.FUNC.Skill,				btnSkill.gameObject );
		SetFunc( MainUI.FUNC.VIPReward,			btnVIP.gameObject );
		SetFunc( MainUI.FUNC.BuffList,			btnBuffList.gameObject );
		SetFunc( MainUI.FUNC.Friend,			btnFriend.gameObject );
		SetFunc( MainUI.FUNC.TeamDuplicate,		btnTeamDuplicate.gameObject );
		SetFunc( MainUI.FUNC.ElmPower,			btnElmPower.gameObject );
		SetFunc( MainUI.FUNC.LimitGift,			btnLimitGift.gameObject );
		SetFunc( MainUI.FUNC.PetBuffList,		btnPetBuffList.gameObject );
	}
	
	/// <summary>
	/// Packs buttons along direction from Origin in list order. Each active button, or go even when
	/// inactive, is centred half its collider size past the running offset. Only buttons other than
	/// go advance the offset, so go shares a slot that InsertNewFuncButton then opens with tweens.
	/// Example with direction (-1,0), origin (-5,-40) and widths 80 then 60: the centres land at x
	/// -45 and x -115.
	/// </summary>
	void AlignFuncButton(List<GameObject> goList, GameObject go, Vector2 direction, Vector2 Origin ) //direction should be (0, 1) or (-1, 0)
	{
		Vector2 pos = Vector2.zero;

		bool first = true;
		// 调整坐标
		foreach( GameObject o in goList )
		{
			if( o.activeSelf || o == go )
			{
				Transform tf = o.transform;
				BoxCollider collider = o.GetComponent<BoxCollider>();
				Vector3 v = collider.size;
				// When the bar is hidden, the origin is re-derived from the first placed button's
				// current, slid-away position, so the row stays packed off screen.
				if(!bBarVisible && first)
				{
					first = false;
					Origin = new Vector2(tf.localPosition.x - direction.x * (v.x/2.0f) , tf.localPosition.y - direction.y *(v.y/2.0f));
				}
				tf.localPosition = new Vector3( Origin.x + pos.x + direction.x*(v.x/2.0f), Origin.y + pos.y + direction.y*(v.y/2.0f), 0 );
				
				if( o != go )
					pos += new Vector2( direction.x*v.x, direction.y*v.y );
			}
		}
	}
	
	/// <summary>
	/// For a go that belongs to goList, tweens every active button after it by go's collider size
	/// along direction, which frees the slot AlignFuncButton gave to go. Buttons before go stay
	/// where they are.
	/// </summary>
	void InsertNewFuncButton(List<GameObject> goList, GameObject go, Vector2 direction )
	{
		// 位移其他按钮
		if( goList.Contains(go) ) // inList
		{
			bool bShiftButton = false;	// 因子是否开始移位
			foreach( GameObject o in goList )
			{
				if( o == go )
					bShiftButton = true;
				else if( bShiftButton && o.activeInHierarchy )
				{
				    BoxCollider box = go.GetComponent<BoxCollider>();
					Vector3 pos = o.transform.localPosition;
					TweenPosition tween = TweenPosition.Begin( o, 1.0f, pos + new Vector3(box.size.x*direction.x, box.size.y*direction.y, 0) );
					// When each shift ends, OnAdjustTweenFinished runs a full relayout with no go.
					tween.onFinished = OnAdjustTweenFinished;
				}
			}
		}
	}
	
	/// <summary>
	/// go names a button being introduced. Its active state is left to the caller, and the buttons
	/// after it slide aside instead of jumping. With go null, the layout snaps into place and the
	/// bottom line is resized.
	/// </summary>
	void AdjustLayout( GameObject go = null )
	{
		// The Calc steps run first because some of them call SetFunc(FUNC, bool), changing the
		// flags that GetFunc reads in the loop below.
		CalcBagStatus();
		CalcClanStatus();
		CalcFriendStatus();
		CalcFirstChargeStatus();
		CalcRewardsStatus();
		CalcLimitGiftStatus();
		CalcActivityNoticeStatus();
        // 显示参数
		foreach( FuncInfo info in dictAllFunc.Values )
		{
			if( info.go )
			{
				if( info.go != go )
				{
					info.go.SetActive( MainUI.GetFunc(info.func) );
				}
                // The buff buttons override the GetFunc result: they show only when their buff set
                // is not empty, and the icon comes from the first buff in enumeration order only.
                if( info.go == btnBuffList.gameObject )
				{
					Dictionary<long,ValueType> dict = PlayerData.MyData.GetDict((int)DATA_ID_INDEX.BUFFLIST);
					if(dict != null && dict.Count > 0)
					{
						btnBuffList.gameObject.SetActive(true);
						foreach (CMD_G_BuffData p in dict.Values) 
						{
							Transform t = info.go.transform.Find("Icon");
							if (t) 
							{
								if(p.iGroup == BuffSlot.sStaintessBuffGroup)
								{
									t.GetComponent<UISprite>().spriteName = "gd_698";
								}else
								{
									t.GetComponent<UISprite>().spriteName = Converter.Bytes2String (Item.GetBase (p.iID).szIcon);

                                }
							}
						break;
						}
					}
					else
					{
						btnBuffList.gameObject.SetActive(false);
					}
				}
				if( info.go == btnPetBuffList.gameObject )
				{
					Dictionary<long,ValueType> dict = PlayerData.MyData.GetDict((int)DATA_ID_INDEX.PANDORA_BUFFLIST);
					if(dict != null && dict.Count > 0)
					{
						btnPetBuffList.gameObject.SetActive(true);
						foreach (CMD_G_BuffData p in dict.Values) 
						{
							Transform t = info.go.transform.Find("Icon");
							if (t) 
							{
								t.GetComponent<UISprite>().spriteName = Converter.Bytes2String (Item.GetBase (p.iID).szIcon);
								// The pet buff button takes x 388 beside a visible buff list
								// button, and x 312 otherwise, to fill the gap.
								if(btnBuffList.gameObject.activeInHierarchy)
								{
									btnPetBuffList.gameObject.transform.localPosition = new Vector3(388,-40,0);
								}
								else
								{
									btnPetBuffList.gameObject.transform.localPosition = new Vector3(312,-40,0);
								}
							}
						break;
						}
					}
					else
					{
						btnPetBuffList.gameObject.SetActive(false);
					}
				}
			}
		}
		// 左上
		List< GameObject > goList = goTopRight2Left;
		AlignFuncButton( goList, go, new Vector2( -1, 0 ), new Vector2( -5, -40 ) );
		InsertNewFuncButton( goList, go, new Vector2( -1, 0 ) );
		// 右下
		goList = goBottomRight2Left;
		AlignFuncButton( goList, go, new Vector2( -1, 0 ), new Vector2( -10-btnHide.GetComponent<BoxCollider>().size.x, 55 ) );
		InsertNewFuncButton( goList, go, new Vector2( -1, 0 ) );
		
		// The line width starts at 115 and adds each active bottom-row collider width. Two 80-wide
		// buttons give a target x scale of 275.
		if( go == null )
		{
			Vector3 size = new Vector3( 115, 24, 1 );
			foreach( GameObject o in goList )
			{
				if( o.activeInHierarchy )
				{
					BoxCollider box = o.GetComponent<BoxCollider>();
					if( box )
						size.x += box.size.x;
				}
			}
			TweenScale.Begin( spBRLine.gameObject, 1, size );
		}
		
		goList = goBottomRight2Up;
		AlignFuncButton( goList, go, new Vector2( 0, 1 ), new Vector2( -40, btnHide.GetComponent<BoxCollider>().size.y+40 ) );
		InsertNewFuncButton( goList, go, new Vector2( 0, 1 ) );
	}
	/// <summary>
	/// Destroys the spent TweenPosition after relaying out, so later TweenPosition.Begin calls
	/// start from a fresh component.
	/// </summary>
	void OnAdjustTweenFinished( UITweener tween )
	{
		AdjustLayout();
		GameObject.Destroy( tween );		
	}
	
	/// <summary>
	/// Colliders are re-enabled only when the bar ended up visible, so hidden buttons stay
	/// unclickable.
	/// </summary>
	void OnTweenFinish( UITweener tween )
	{
		Collider col = tween.GetComponent<Collider>();
		if(bBarVisible && col != null)
		{
			col.enabled = true;
		}
		nTween--;
	}
	
	/// <summary>
	/// Ignored while any slide tween is still running or a guide arrow is showing, so a
	/// half-finished slide cannot be reversed.
	/// </summary>
	void OnBtnHide()
	{
		if(nTween == 0 && GuideArrow.mArrow == null)
		{
			bBarVisible = !bBarVisible;
			Visible( bBarVisible, 0.5f );
			if(!bBarVisible)
				ActivityButtonList.ForcusHideButtons();
		}
	}

    /// <summary>
    /// Count of slide tweens in flight: TweenFuncButton increments it and OnTweenFinish decrements
    /// it.
    /// </summary>
    int nTween = 0;
	/// <summary>
	/// Moves each button by 80 times sign. Visible passes a sign of plus or minus 1.5, so each step
	/// is 120 units. tweenStep is zero, so every tween uses the same duration.
	/// </summary>
	void TweenFuncButton( List< GameObject > list, Vector3 sign, float tweenDura )
	{
		float tweenStep = 0.0f;
		int c = 0;
        foreach( GameObject o in list )
        {
        	Transform tf = o.transform;
            Vector3 pos = new Vector3( sign.x*80, sign.y*80, 0 );
			if( o.activeInHierarchy )
			{
	            TweenPosition tween = TweenPosition.Begin( o, tweenDura + (c++) * tweenStep, tf.localPosition + pos );
	            tween.onFinished = OnTweenFinish;
				// Disables clicks for the length of the slide. OnTweenFinish restores them.
				Collider collider = tween.GetComponent<Collider>();
				if(collider != null)
				{
					collider.enabled = false;
				}
				nTween++;
			}else
			{
				// Inactive buttons jump at once, so they keep the same offset as their group if
				// they are later shown.
				tf.localPosition += pos;
			}
        }
	}
	
	/// <summary>
	/// Hiding moves the top group 120 up, the bottom group 120 down, the right group 120 right and
	/// the left group 120 left. Showing reverses each move.
	/// </summary>
	void Visible( bool bVisible, float dura = 0.5f )
	{
		float phase = bVisible ? 1.5f : -1.5f;
		
		TweenFuncButton( goListUp, new Vector3(0, -phase, 0), dura );
		TweenFuncButton( goListDown, new Vector3(0, phase, 0), dura );
		TweenFuncButton( goListRight, new Vector3(-phase, 0, 0), dura );
		TweenFuncButton( goListLeft, new Vector3(phase, 0, 0), dura );
	}

	void OnButtonPrefabWindow( GameObject go )
	{
		MasterArray.mIsWallArmy = false;
		// Removes the first nine characters without checking them, so "Button - Bag" opens
		// "WndBag". The name must be at least that long.
		MasterWnd.Create( "Wnd" + go.name.Remove( 0, "Button - ".Length ), null, null );
	}

	void OpenMasterWnd( string path )
	{
		MasterWnd.CreateNew(path, null, null);
	}

	void ShowOverview()
	{
		MasterWnd.Create( "WndTalent", null, null );
	}
	
	public void UpdateDisplay()
	{
		// Returns early until master data has arrived, because the reads below depend on it.
		if( !MasterData.IsReady )
			return;
		
		CMD_G_MasterData srv = PlayerData.MyData.GetData< CMD_G_MasterData >( (int)DATA_ID_INDEX.ME );
		
		
		G_ValueRange vrRestore = new G_ValueRange();
		ScriptInfo.GetValueRange(28, ref vrRestore);
		if(vrRestore.fMaxVal > 0)
		{
			// For example, 60 stamina against a maximum of 120 gives 0.5, and the label reads
			// "60/120". A maximum of zero or less leaves the bar empty.
			sldStamina.sliderValue =  srv.iStamina/vrRestore.fMaxVal;
		}else
		{
			sldStamina.sliderValue = 0;
		}
		sldStamina.GetComponentInChildren<UILabel>().text = srv.iStamina.ToString() + "/" + (int)(vrRestore.fMaxVal);
		
		G_MasterExperience tempInfo = new G_MasterExperience();
		// Reads the experience table for the next grade, as the bar's denominator.
		ScriptInfo.GetMasterExperience( TownMain.MasterInfo.iGrade + 1, ref tempInfo );
		if(tempInfo.iMaxExp != 0)
		{
			sldExp.sliderValue = (float)TownMain.MasterInfo.iGradeXp / -tempInfo.iMaxExp;
		}else
		{
			sldExp.sliderValue = 0;
		}
		
		if( m_numGrade != null )
			m_numGrade.SetValue( srv.iGrade.ToString() );
		
		if( m_lbWorker != null )
			m_lbWorker.text = srv.iWorker.ToString() + "/" + srv.iMaxWorker;
		
		if( m_lbDiamond != null )
			m_lbDiamond.text = GlobalMethod.FormatValue( srv.iDiamond );
		
		if( m_lbGold != null )
			m_lbGold.text = GlobalMethod.FormatValue( srv.iGold );	
		
		if( m_lbFood != null )
			m_lbFood.text = GlobalMethod.FormatValue( srv.iFood );
		
		if( m_lbName != null )
			m_lbName.text = TownMain.MasterName;
		
		if(m_lbVipGrade)
			m_lbVipGrade.text = "VIP" + VIPData.GetGrade();
		
		// Loaded only while the atlas is still null, and skipped while the occupation is 0. The
		// sprite name is cleared before the asynchronous load, and the callback resizes the sprite
		// to its native pixels.
		if( spPortrait.atlas == null )
		{
			if( TownMain.MasterInfo.iOccupation != 0 )
			{
				spPortrait.spriteName = null;
				AssetBundleLoader.LoadAtlas( "DynamicPrefabs/BattleUnitAvatar/tx_" + TownMain.MasterInfo.iOccupation, spPortrait, (atlas, sp)=>{
					// 如果需要大小为原始
					sp.MakePixelPerfect();
				});
			}
		}
	}
	
	void OnButtonBuyStamina()
	{
		CMD_G_DailyQuestData questData = PlayerData.MyData.GetData<CMD_G_DailyQuestData>((int)DATA_ID_INDEX.DEALY_QUEST,100);

		G_ValueRange itemCost = new G_ValueRange();
		ScriptInfo.GetValueRange(802, ref itemCost);
		
		// The price grows linearly with the purchase count: with iCurrent 2 and fMinVal 50, the
		// price is 2*50+50 = 150.
		int iCostPrime = (int)(questData.iCurrent * itemCost.fMinVal + itemCost.fMinVal);
		// itemCost is reused: after this read, fMinVal holds the amount of stamina shown in the
		// prompt.
		ScriptInfo.GetValueRange(804, ref itemCost);
		// The computed price is passed along as the argument when MasterMessage's SendBuyStamina
		// handler is called on confirm.
		MessageBox.Show (MessageBox.MB.CONFIRM, UILabelEx.Format("购买体力&是否花费{0}个钻石购买{1}点体力？", new object[]{-iCostPrime,itemCost.fMinVal}), MasterMessage.Instance.gameObject, "SendBuyStamina", iCostPrime);
	}
	
	void OnButtonCharge()
	{
		MasterWnd.CreateNew("WndCharge",null, null);
	}

	void ClickFirstCharge()
	{
		// The button does nothing but show a toast when there is no current activity of type 19.
		if(ActivitiesData.GetCurDataByType(19) == null)
		{
			Toast.Show("亲，首充礼包活动已经结束啦", null, "DynamicPrefabs/UIToast/Toast");
			return;
		}
		FirstChargePanel.Create();
	}
	
	void ClickActivity()
	{
		if(ActivitiesData.HasActivity())
		{
			ActivitiesMainPanel.Create();
		}
		else
		{
			Toast.Show("暂时没有活动", null, "DynamicPrefabs/UIToast/Toast");
		}
	}
	
	void OnButtonClan()
	{
		// A player with clan data opens the clan info window. Anyone else gets the recruit window,
		// with the clan list recorded as the window to return to.
		if(ClanData.MyData != null)
		{
			MasterWnd.Create( "WndClanInfo",null, null );
		}else 
		{
			MasterWnd.Create( "WndClanRecruit", null, null );
			MasterWnd.lastWindow = "WndClanList";
		}
	}
	
	void OnButtonLeaderBoard()
	{
		MasterWnd.CreateNew ("Leaderboard/WndLeaderboard", null, null);
	}
	
	void OnButtonReward()
	{
		// Checks run in order: VIP gift window, then rank reward window, then pushed present, then
		// a toast. The first that matches wins.
		CMD_G_DailyQuestData _iCurEliteStage = PlayerData.MyData.GetData<CMD_G_DailyQuestData>( (int)DATA_ID_INDEX.DEALY_QUEST,99 );
		if(VIPData.IsVIP() && VIPData.GetGiftID() != 0)
		{
			MasterWnd.CreateNew ("WndRewardVIP", null, null);
		}else if(GetFunc(FUNC.Rank) && (_iCurEliteStage.iFinish == 0 || _iCurEliteStage.iCurrent < _iCurEliteStage.iFinish))
		{
			MasterWnd.CreateNew ("WndRewardRank", null, null);
		}else if(ActivitiesData.hasPresent())
		{
			MasterWnd.CreateNew ("WndRewardPush", null, null);
		}else
		{
			Toast.Show("现在没有可领取的奖励", null, "DynamicPrefabs/UIToast/Toast");
		}
	}
	void OnButtonElmPower()
	{
		MasterWnd.CreateNew ("WndElmPower", null, null);
	}
	void OnButtonLimitGift()
	{
		BuyGiftBagPanel.Create(20);
	}
	
	void OnButtonActivityNoctice()
	{
		MasterWnd.CreateNew ("WndActiveNoctice", null, null);
		SetActivityNocticeEffect(ActivityNoctice.gameObject, false);
		// Stores 1 as the seen flag that CalcActivityNoticeStatus reads to decide whether the glow
		// stays on.
		byte[] b = new byte[1];
		b[0] = 1;
		ToolFile.SaveByte("", "ActivityNoticeInfo", b);
	}
	
	/// <summary>
	/// Idempotent: an effect is created only when no UISpriteAnimationEx exists under go, and it is
	/// removed by destroying that component's object.
	/// </summary>
	void SetButtonEffect( GameObject go, bool bEffect )
	{
		UISpriteAnimationEx spEx = go.GetComponentInChildren<UISpriteAnimationEx>();
		if( bEffect )
		{
			if( !spEx )
			{
				GlobalMethod.CreateEffectAnimation( go, "DynamicPrefabs/UIEffects/ui_5026", "5026_",false, 1, "_UniqueAnimation");
			}
		}
		else
		{
			if( spEx )
			{
				GameObject.Destroy( spEx.gameObject );
			}
		}
	}
	
	void SetActivityNocticeEffect( GameObject go, bool bEffect )
	{	
		// Removes any child named "_UniqueAnimation" before applying the requested state.
		Transform temp = go.transform.Find("_UniqueAnimation");
		if(temp != null)
		{
			GameObject.Destroy(temp.gameObject);
		}
			
		UISpriteAnimationEx spEx = go.GetComponentInChildren<UISpriteAnimationEx>();
		if( bEffect )
		{
			if( !spEx )
			{
				GlobalMethod.CreateEffectAnimation( go, "DynamicPrefabs/UIEffects/ui_5026", "5026_",false, 1, "_UniqueAnimation");
			}
		}
		else
		{
			if( spEx )
			{
				GameObject.Destroy( spEx.gameObject );
			}
		}
	}
	
	void CalcBagStatus()
	{
		// The cast requires btnBag to be a UIMainButton. Free pack slots map to tips: more than 4
		// gives a blank, 1 to 4 gives "!", and 0 gives "full". Three free slots show "!".
		UIMainButton b = btnBag as UIMainButton;
		int free = MasterItem.CalcEmptySlot((int)ENUM_EQUIPPOS.PACK);
		if( free > 4 )
			b.Tip = " ";
		else if( free > 0 )
			b.Tip = "!";
		else
			b.Tip = "full";
	}
	
	void CalcFriendStatus()
	{
		UIMainButton b = btnFriend as UIMainButton;
		int count = SocialData.mFriendsRequest.Count;
		// A zero count shows a single space rather than "0".
		b.Tip = count == 0 ? " " : count.ToString();
	}
	
	void CalcClanStatus()
	{
		UIMainButton b = btnClan as UIMainButton;
		
		Dictionary< long,ValueType > dict = null;
		// A clan leader sees the pending invite count, a player without a clan sees the clan
		// record count, and an ordinary member sees no count.
		if(ClanData.MyData != null)
		{	
			if(ClanData.MyData.IsClanLeader(PlayerInfo.m_dwGameID))
			{
				dict = ClanData.MyData.GetDict((int)DATA_ID_INDEX.CLAN_INVITE);
			}
		}else 
		{
			dict = ClanData.GlobalData.GetDict((int)DATA_ID_INDEX.CLAN_RECORD);	
		}
		int count = (dict != null ? dict.Count : 0);
		b.Tip = count == 0 ? " " : count.ToString();
	}
	
	void CalcFirstChargeStatus()
	{
		bool bNow = false;
		ActivitiesData act =ActivitiesData.GetCurDataByType(19);
		if(act != null)
		{
			// Only the uncomplete and completed states show the first-charge button with its glow.
			// Any other state, or no activity of type 19, hides it through its unlocked flag.
			switch((ENUM_ActiveStatus)(act.GetCompeleteState()))
			{
			case ENUM_ActiveStatus.ACTIVE_UNCOMPLETE:
			case ENUM_ActiveStatus.ACTIVE_COMPLETED:
				bNow = true;
				break;
			default:
				break;
			}
		}
		SetButtonEffect(btnFirstCharge.gameObject, bNow);
		
		SetFunc( FUNC.FirstCharge, bNow);
	}
	
	void CalcRewardsStatus()
	{
		bool bNow = false;	
		CMD_G_DailyQuestData _iCurEliteStage =PlayerData.MyData.GetData<CMD_G_DailyQuestData>( (int)DATA_ID_INDEX.DEALY_QUEST,99 );
		if(VIPData.GetGiftID() != 0 ||(GetFunc(FUNC.Rank) && (_iCurEliteStage.iFinish == 0 || _iCurEliteStage.iCurrent < _iCurEliteStage.iFinish))||ActivitiesData.hasPresent())
		{
			bNow = true;
		}
		
		SetButtonEffect(btnVIP.gameObject, bNow);

		SetFunc( FUNC.VIPReward, bNow);
	}
	
	void CalcLimitGiftStatus()
	{
		bool bNow = false;
		ActivitiesData act = ActivitiesData.GetCurDataByType(20);
		if(act != null)
		{
			ENUM_ActiveStatus estate = (ENUM_ActiveStatus)(act.GetCompeleteState());
			// Unlike first charge, only the completed state counts here.
			bNow = estate == ENUM_ActiveStatus.ACTIVE_COMPLETED;
		}
		SetButtonEffect(btnLimitGift.gameObject, bNow);
		
		SetFunc( FUNC.LimitGift, bNow);
	}
	
	/// <summary>
	/// True when the daily login reward is unclaimed, or when any active reward slot below iLevel
	/// still holds 0. Otherwise false.
	/// </summary>
	public bool CalcDailyStatus()
	{
		CMD_G_DailyLogin Daily = PlayerData.MyData.GetData< CMD_G_DailyLogin >( (int)DATA_ID_INDEX.DAILY_LOGIN );
		CMD_G_ActiveData ActData = PlayerData.MyData.GetData< CMD_G_ActiveData >((int)DATA_ID_INDEX.ACTIVE_DATA);
		bool bNow = false;
		if(Daily.bReward == 0)
		{
			bNow = true;
		}
		if(!bNow)
		{
			for(int i = 0; i<ActData.iLevel; i++)
			{
				if(ActData.bReward[i] == 0)
				{
					bNow = true;
					break; 
				}
			}
		}
		return bNow;
	}
	
	/// <summary>
	/// Builds a signature from every current announcement plus the user ID and compares it with the
	/// stored copy. A changed or first-seen signature is saved, turns the glow on and resets the
	/// seen flag to 0. An unchanged signature keeps the glow on until the seen flag is 1. It always
	/// returns true.
	/// </summary>
	public bool CalcActivityNoticeStatus()
	{
		//判断是否点击信息
		byte[] b = ToolFile.ReadByte("", "ActivityNoticeInfo");
		string content = string.Empty;
		bool bEqual = false;
		 
		Dictionary< long,ValueType > dict = PlayerData.GlobalData.GetDict ((int)DATA_ID_INDEX.CUR_ACTIVE_DATA);
		
		foreach(CMD_G_Announcement p in dict.Values) 
        {
        	content += p.cContent;
       	}
		CMD_G_MasterData srv = TownMain.GetMasterInfo();
		// Appending the user ID keeps the signature separate per account on a shared device.
		content = content + srv.dwUserID.ToString();
		
		
		byte[] cByteContent = System.Text.Encoding.UTF8.GetBytes(content); 
		byte[] cByteSrcContent = ToolFile.ReadByte("", "ActivityNoticeDesc");		
		if(cByteSrcContent != null)
		{
			string SrcContent = ChatInput.BytesToString(cByteSrcContent);
			if(string.Compare(SrcContent, content) != 0)
			{
				ToolFile.SaveByte("", "ActivityNoticeDesc", cByteContent);
				bEqual = false;
			}
			else 
			{
				bEqual = true;
			}
		}
		else 
		{
			ToolFile.SaveByte("", "ActivityNoticeDesc", cByteContent);
		}
		if(bEqual == true)
		{
			//判断是否查看
			if(b == null)
			{
				SetActivityNocticeEffect(ActivityNoctice.gameObject, true);
			}
			else if(b[0] == 0)
			{
				SetActivityNocticeEffect(ActivityNoctice.gameObject, true);
			}
			else
			{
				SetActivityNocticeEffect(ActivityNoctice.gameObject, false);
			}
		}
		else
		{
			SetActivityNocticeEffect(ActivityNoctice.gameObject, true);
			byte[] a = new byte[1];
			a[0] = 0;
			ToolFile.SaveByte("", "ActivityNoticeInfo", a);
		}
		
		return true;
	}
	
	public static void UpdateLayout( GameObject go = null )
	{
		// Does nothing before login succeeds or when no HUD instance exists.
		if( MainUI.Singleton && EnterGame.LoginSuc )
		{
			MainUI.Singleton.AdjustLayout( go );
		}
	}
	
	public static void UnlockFunc( FUNC func )
	{
		if( MainUI.Singleton )
		{
			// ProfiteerModel opens its window instead of showing an unlock toast.
			if(func == FUNC.ProfiteerModel)
			{
				MasterWnd.CreateNew("WndBlack", null, null);
				return;
			}
			if( !MainUI.Singleton.bBarVisible )
			{
				MainUI.Singleton.bBarVisible = true;
				// Shows the bar again with a short 0.1 s slide so the unlocked button can be seen.
				MainUI.Singleton.Visible( MainUI.Singleton.bBarVisible, 0.1f );
			}
			// The func must be in dictAllFunc with a bound button, because the cast and the
			// GetComponent call rely on both.
			FuncInfo info = (FuncInfo)dictAllFunc[(int)func];
			
			Toast.FuncUnlock( info.go.GetComponent< UIButton >() );
		}	
	}

	public static void InitLayout()
	{
		// Every entry starts with no button and with Visible set to true.
		dictAllFunc.Clear();
		foreach( FUNC f in funcList )
		{
			dictAllFunc.Add( (int)f, new FuncInfo( f, null, true ) );
		}
	}
	
	public static void SetFunc( MainUI.FUNC f, GameObject go )
	{
		// Keeps the stored unlocked flag and swaps in the button. The key must already exist.
		dictAllFunc[ (int)f ] = new FuncInfo( f, go, ((FuncInfo)dictAllFunc[ (int)f ]).Visible );
	}
	
	public static void SetFunc( MainUI.FUNC f, bool b )
	{
		if( dictAllFunc.ContainsKey( (int)f ) )
		{
			Debug.Log( "Set: " + f + " "+ b );
			// Keeps the bound button and replaces only the flag.
			dictAllFunc[ (int)f ] = new FuncInfo( f, ((FuncInfo)dictAllFunc[ (int)f ]).go, b );
			// Enabling a func sets its entry in the player's FUNC data to null.
			if( b )
				PlayerData.MyData[ (int)DATA_ID_INDEX.FUNC, (long)f ] = null;
		}else if( f != MainUI.FUNC.None )
		{
			Debug.LogError( "No this func: " + f );
		}
	}
	
	public static bool GetFunc( MainUI.FUNC f )
	{
		if(BuildingManager.GetTownType() == BuildingManager.TownType.Own)
		{
			// In the player's own town, every func reports unlocked while GlobalMethod.bLockFunc
			// is false. Otherwise the stored flag decides, and unknown funcs report false.
			return !GlobalMethod.bLockFunc || (dictAllFunc.ContainsKey( (int)f )  && ((FuncInfo)dictAllFunc[ (int)f ]).Visible);
		}
		// In another player's town, a func is open only if that town's open-function list contains
		// its value. Sage is always open.
		CMD_G_EnterTown_Others_Suc srv = (CMD_G_EnterTown_Others_Suc)PlayerData.GlobalData[ (int)DATA_ID_INDEX.OTHERTOWNINFO ];
		foreach( int v in srv.iOpenFunction)
		{
			if ((int)f == v)
				return true;
		}
		if(f == MainUI.FUNC.Sage)
			return true;
		return false;
	}
	
	/// <summary>
	/// Unlocks each func whose FUNC record matches iTaskID and whose grade requirement is at or
	/// below the master grade. It shows a prompt for funcs with prompt text, and spawns the NPC or
	/// starts the guide tied to certain funcs.
	/// </summary>
	public static void SyncFunc( int iTaskID )
	{
		int iMasterGrade = TownMain.GetMasterInfo().iGrade;
		
		Dictionary< long,ValueType > dictFunc = PlayerData.MyData.GetDict( (int)DATA_ID_INDEX.FUNC );
		
		// Iterates a copy, because SetFunc(FUNC, true) writes back into the same FUNC data during
		// the loop.
		List< CMD_G_FunctionOpen > listFInfo = new List< CMD_G_FunctionOpen >();
		foreach( CMD_G_FunctionOpen srv in dictFunc.Values )
			listFInfo.Add( srv );
		foreach( CMD_G_FunctionOpen srv in listFInfo )
		{
			if( srv.iGrade <= iMasterGrade && srv.iTaskID == iTaskID )
			{
				SetFunc( (FUNC)srv.iType, true );
				string strPrompt;
				// Only funcs listed in dictFuncPrompt get a toast, so most unlocks give no prompt.
				if( dictFuncPrompt.TryGetValue( srv.iType, out strPrompt ) )
				{
					ToastSingle.Show( UILabelEx.Format( "开启了[00FF00]{0}[-]功能", UILabelEx.Get(strPrompt) ), false );
				}
				if (srv.iType == (int)FUNC.Sage)
				{
					NPCRole.Born("Sage");
				}
				else if (srv.iType == (int)FUNC.Saintess)
				{
					NPCRole.Born("Saintess");
				}
				else if (srv.iType == (int)FUNC.Blacksmith)
				{
					NPCRole.Born("Blacksmith");
				}
				else if (srv.iType == (int)FUNC.ProfiteerModel)
				{
					NPCRole.Born("ProfiteerModel");
				}
				else if (srv.iType == (int)FUNC.TotemImage)
				{
					GuideConfig.GuideTotemImage();
				}
				
				Debug.Log( "Func Unlock: " + (MainUI.FUNC)srv.iType );
				
			}
		}
    }
	
	IEnumerator OnEnterTown()
	{
		// Runs only when the town level is being entered after a successful login. Each step waits
		// one frame after the one before.
		if( Loading.NextLevelName == "Town" )
        {
        	if( EnterGame.LoginSuc )
        	{
		        if( EnterGame.mIsFirstEntry )
		        {
					// The announcement panel opens only on the first entry of the session.
					GameAnnouncementPanel.Create( true );
					yield return 0;
				}
				
				MainUI.UpdateLayout();
				yield return 0;
				
				TaskListPanel.m_hinstance.DuplicateTaskLoad();
				
				yield return 0;
				GuidePrompt.StartCheckPrompt();
				yield return 0;
				EnterGame.EnterGuide();
				yield return 0;
				// Town music starts unless a dungeon reopen flag is set.
				if(!DuplicateMessage.m_ReOpen)
				{
					AudioMain.PlayMusicAudio( Loading.PreloadSceneMusic( "Town" ) );
				}
			}
		}
	}

	// 创建
	public static void Create( GameObject parent )
		{
		// Loads the HUD prefab under parent asynchronously, renames it "PanelUI" and sets its z to
		// -0.2. The new MainUI's Awake then sets the Singleton.
		AssetBundleLoader.AddChild( parent, "DynamicPrefabs/MainUI", null, (go)=>{
			go.name = "PanelUI";
			go.transform.position = new Vector3( 0, 0, -0.2f );
		});
	}
}
