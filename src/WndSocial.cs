/*
 * Shows one of the social lists (friends, friend requests, clan members or blacklist) in a tabbed
 * window and wires up its buttons. InterfaceInit sets the tab, enables the bottom buttons for that
 * type and usually calls UpdateDisplay. UpdateDisplay deselects the current row and starts a
 * chain: InitDisplay, then PrepareInit loading the row prefab, then the initDisplay coroutine,
 * which builds one row per frame. Rows are pooled in liUser and reused across rebuilds, and
 * switching tabs stops the running build by name and destroys the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class WndSocial : SocialWnd
{
	public GameObject mUserList;

	/// <summary>
	/// Bottom button slots are fixed by type: Friend uses 0 and 1, FriendRequest 2 and 3, Team 4,
	/// and BlackList 5.
	/// </summary>
	public GameObject[] mButtonsDown = new GameObject[BUTTON_DOWN_COUNT];

	/// <summary>
	/// Indexed by SocialType value, so tab i is highlighted for type i; each tab's name must parse
	/// to that value for ButtonChangeType.
	/// </summary>
	public GameObject[] mButtonsUp = new GameObject[BUTTON_UP_COUNT];

	[HideInInspector]
	private Vector3 mUserListPos;

	[HideInInspector]
	private Vector4 mUserListClipRange;

	[HideInInspector]
	public SocialType mType;

	/// <summary>
	/// Maps a type to the handler method names its bottom buttons send on click; a type missing
	/// from this map gets no bottom buttons and no list build from InterfaceInit.
	/// </summary>
	[HideInInspector]
	private Dictionary<int, List<string>> mTypeButtonsDown = new Dictionary<int, List<string>>
	{

		{
			(int)SocialType.Friend,
			new List<string> { "ButtonPush", "ButtonFind" }
		},

		{
			(int)SocialType.FriendRequest,
			new List<string> { "ButtonAcceptAll", "ButtonRefuseAll" }
		},

		{
			(int)SocialType.Team,
			new List<string> { "ButtonTeamChat" }
		},

		{
			(int)SocialType.BlackList,
			new List<string> { "ButtonAddBackList" }
		}

	};

	/// <summary>
	/// Index 0 is the normal tab sprite and index 1 the selected one.
	/// </summary>
	[HideInInspector]
	private readonly string[] mButtonUpSpriteName = new string[] { "bt_biaoqian2", "bt_biaoqian1" };

	[HideInInspector]
	private List<UserList> liUser = new List<UserList>();

	/// <summary>
	/// Set after the first online-status request, so later Friend views build the list directly.
	/// </summary>
	[HideInInspector]
	private bool linkFriend;

	private const int BUTTON_DOWN_COUNT = 6;

	private const int BUTTON_UP_COUNT = 4;


	private void Start()
	{
		Unit.CreateSubPanel(gameObject);
		mUserListPos = mUserList.transform.localPosition;
		mUserListClipRange = mUserList.GetComponent<UIPanel>().clipRange;
	}

	private void Update()
	{
	}


	public static void Create(SocialType type)
	{
		SocialWnd.Create("Social/WndSocial", true, 0f, (GameObject go) => {
			go.GetComponent<WndSocial>().InterfaceInit(type);
		});
	}

	public void InterfaceInit(SocialType type)
	{
		mType = type;
		// Every bottom button is hidden first, then only the current type's slots are turned back
		// on.
		for (int i = 0; i < mButtonsDown.Length; i++)
		{
			mButtonsDown[i].SetActive(false);
		}
		int num = 0;
		if (mTypeButtonsDown.ContainsKey((int)mType))
		{
			switch (mType)
			{
				case SocialType.Friend:
				{
						foreach (string handler in mTypeButtonsDown[(int)mType])
						{
							mButtonsDown[num].SetActive(true);
							GlobalMethod.RegistObjectMessage(mButtonsDown[num], gameObject, handler, UIButtonMessage.Trigger.OnClick);
							num++;
						}

						// On the first Friend view with friends present, a status request is sent
						// instead, and the list is not built here in that case.
						if(linkFriend)
                        {
							UpdateDisplay();
						}
						else
						{
							if(SocialData.mFriends.Count > 0)
							{
								CMD_G_Friend_ARG arg = default(CMD_G_Friend_ARG);
								arg.dwUserID = PlayerInfo.m_dwGameID;
								arg.dwF_UID = 0u;
								arg.cF_NickName = string.Empty;
								byte[] buffer = Converter.Struct2Bytes(arg);
								HandleGameNetMessage.SendNetData(buffer, CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_LINE);
								linkFriend = true;
							}
							else
                            {
								UpdateDisplay();
							}
						}
						break;
				}
				case SocialType.FriendRequest:
				{
						foreach (string handler in mTypeButtonsDown[(int)mType])
						{
							mButtonsDown[2 + num].SetActive(true);
							GlobalMethod.RegistObjectMessage(mButtonsDown[2 + num], gameObject, handler, UIButtonMessage.Trigger.OnClick);
							num++;
						}
						UpdateDisplay();
						break;
				}
				case SocialType.Team:
					mButtonsDown[4].SetActive(true);
					GlobalMethod.RegistObjectMessage(mButtonsDown[4], gameObject, mTypeButtonsDown[(int)SocialType.Team][0], UIButtonMessage.Trigger.OnClick);
					// When clan member data is still missing, GetClanData requests it and the list
					// is not built here.
					if (btEntrySocial.GetClanData())
					{
						UpdateDisplay();
					}
					break;
				case SocialType.BlackList:
					mButtonsDown[5].SetActive(true);
					GlobalMethod.RegistObjectMessage(mButtonsDown[5], gameObject, mTypeButtonsDown[(int)SocialType.BlackList][0], UIButtonMessage.Trigger.OnClick);
					UpdateDisplay();
					break;
			}
		}
		foreach (GameObject go in mButtonsUp)
		{
			GlobalMethod.RegistObjectMessage(go, gameObject, "ButtonChangeType", UIButtonMessage.Trigger.OnClick);
			go.transform.FindChild("Background").GetComponent<UISprite>().spriteName = mButtonUpSpriteName[0];
		}
		// After every tab is reset to the normal sprite, the current type's tab is marked as
		// selected.
		mButtonsUp[(int)mType].transform.FindChild("Background").GetComponent<UISprite>().spriteName = mButtonUpSpriteName[1];
	}

	private void PrepareInit(bool isReset)
	{
		AssetBundleLoader.LoadPrefab("DynamicPrefabs/Social/FriendList", delegate
		{
			// Started by method name so that ButtonChangeType can stop it with StopCoroutine using
			// the same name.
			StartCoroutine("initDisplay", isReset);
		});
	}

	private IEnumerator initDisplay(bool isReset)
	{
		UserList.mSelectUserList = null;
		Dictionary<uint, object> friendsData = new Dictionary<uint, object>();
		switch (mType)
		{
			case SocialType.Friend:
				friendsData = SocialData.mFriends;
				break;
			case SocialType.BlackList:
				friendsData = SocialData.mBlacklist;
				break;
			case SocialType.FriendRequest:
				friendsData = SocialData.mFriendsRequest;
				break;
			case SocialType.Team:
				friendsData = SocialData.mClan;
				break;
		}
		// Friends are split into two buckets indexed directly by iF_Status, so only statuses 0 and
		// 1 fit; the loop below lists bucket 1 first.
		Dictionary<uint, object>[] namesByStatus = new Dictionary<uint, object>[2] { new Dictionary<uint, object>(), new Dictionary<uint, object>() };
		foreach (KeyValuePair<uint, object> item in friendsData)
		{
			CMD_G_FriendData friend = (CMD_G_FriendData)item.Value;
			namesByStatus[friend.iF_Status].Add(item.Key, friend.cF_NickName);
		}
		int pos = 0;
		int index = 0;
		for (int i = 1; i >= 0; i--)
		{
			List<ValueType> sortIdList = SortPinYin(namesByStatus[i]);
			int j = 0;
			while (j < sortIdList.Count)
			{
				UserList user;
				// Pooled rows from an earlier build are reused before any new ones are
				// instantiated.
				if (index < liUser.Count)
				{
					liUser[index].gameObject.SetActive(true);
					user = liUser[index];
				}
				else
				{
					user = AssetBundleLoader.AddChild("DynamicPrefabs/Social/FriendList", mUserList).GetComponent<UserList>();
					liUser.Add(user);
				}
				uint id = (uint)sortIdList[j];
				user.name = ((CMD_G_FriendData)friendsData[id]).dwF_UID.ToString();
				user.Create(mType, (CMD_G_FriendData)friendsData[id], ((CMD_G_FriendData)friendsData[id]).iF_Status > 0);
				index++;
				if (user.gameObject.activeSelf)
				{
					// Rows stack downward 53 units apart starting at y = -25, so the third row
					// sits at -131.
					user.cachedTransform.localPosition = new Vector3(206f, -25 - pos++ * 53, 0f);
				}
				// Yields one frame per row, which spreads the build across frames.
				yield return 1;
				j++;
			}
		}
		// Pooled rows beyond this build's count are hidden rather than destroyed.
		for (int k = index; k < liUser.Count; k++)
		{
			liUser[k].gameObject.SetActive(false);
		}
		liUser.Sort();
		if (isReset)
		{
			mUserList.GetComponent<UIDraggablePanel>().ResetPosition();
		}
	}

	private IEnumerator InitDisplay(bool isReset = true)
	{
		PrepareInit(isReset);
		yield return 1;
	}

	public override void UpdateDisplay(object obj = null)
	{
		bool isReset = true;
		if (obj != null)
		{
			// A passed object is read as a type value; an update for another list is ignored, and
			// a matching one keeps the scroll position.
			if ((int)mType != (int)obj)
			{
				return;
			}
			isReset = false;
		}
		if (null != UserList.mSelectUserList)
		{
			UserList.mSelectUserList.Toggle(false);
		}
		StartCoroutine(InitDisplay(isReset));
	}


	private void ButtonPush()
	{
		SocialWnd.Destroy();
		SocialWnd.Create("Social/WndFriendPush", false);
	}

	private void ButtonFind()
	{
		WndFindFriend.Show(SocialType.Friend);
	}

	private void ButtonAcceptAll()
	{
		AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_TAG_SHIFT, AudioMain.STYLE.New);
		// Plays the tab sound even when the list is empty; the request is sent with friend id 0
		// instead of a single user.
		if (SocialData.mFriendsRequest.Count <= 0)
		{
			Toast.Show(UILabelEx.Get("当前无好友请求"));
			return;
		}
		CMD_G_Friend_ARG arg = default(CMD_G_Friend_ARG);
		arg.dwUserID = PlayerInfo.m_dwGameID;
		arg.dwF_UID = 0u;
		arg.cF_NickName = string.Empty;
		byte[] buffer = Converter.Struct2Bytes(arg);
		HandleGameNetMessage.SendNetData(buffer, CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_ACCEPT);
	}

	private void ButtonRefuseAll()
	{
		AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_TAG_SHIFT, AudioMain.STYLE.New);
		if (SocialData.mFriendsRequest.Count <= 0)
		{
			Toast.Show(UILabelEx.Get("当前无好友请求"));
			return;
		}
		CMD_G_Friend_ARG arg = default(CMD_G_Friend_ARG);
		arg.dwUserID = PlayerInfo.m_dwGameID;
		arg.dwF_UID = 0u;
		arg.cF_NickName = string.Empty;
		byte[] buffer = Converter.Struct2Bytes(arg);
		HandleGameNetMessage.SendNetData(buffer, CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_REJECT);
	}

	private void ButtonTeamChat()
	{
		SocialWnd.Destroy();
		MasterChat.SetChatType(ChatChannelType.TEAM, string.Empty);
		MasterWnd2.Create("WndChat");
		AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_TAG_SHIFT, AudioMain.STYLE.New);
	}

	private void ButtonAddBackList()
	{
		WndFindFriend.Show(SocialType.BlackList);
	}

	private void ButtonChangeType(GameObject go)
	{
		int result = 0;
		// A tab name that does not parse leaves result at 0.
		int.TryParse(go.name, out result);
		if ((int)mType != result)
		{
			// The running build is stopped and the pool cleared first, so rows of the old type are
			// neither reused nor still placed.
			StopCoroutine("initDisplay");
			GlobalMethod.DestroyChildren(mUserList.transform);
			liUser.Clear();
			AudioMain.PlaySoundAudio(AudioMain.AUDIO_NAME_TAG_SHIFT, AudioMain.STYLE.New);
			mType = (SocialType)result;
			InterfaceInit(mType);
		}
	}

	/// <summary>
	/// This returns ids ordered by name under zh-CN culture comparison. Entries that share a name
	/// are all kept, in the order they were seen.
	/// </summary>
	public static List<ValueType> SortPinYin(Dictionary<uint, object> idToNames)
	{
		if (idToNames.Count <= 0)
		{
			return new List<ValueType>();
		}
		// Ids are grouped by name because only the distinct names are sorted, and each group is
		// then expanded in place.
		Dictionary<object, List<ValueType>> idsByName = new Dictionary<object, List<ValueType>>();
		foreach (KeyValuePair<uint, object> idToName in idToNames)
		{
			if (!idsByName.ContainsKey(idToName.Value)) idsByName[idToName.Value] = new List<ValueType>();
			idsByName[idToName.Value].Add(idToName.Key);
		}
		string[] names = new string[idsByName.Count];
		int num = 0;
		foreach (KeyValuePair<object, List<ValueType>> item in idsByName)
		{
			names[num++] = (string)item.Key;
		}
		// The comparer is case-sensitive, since ignoreCase is false.
		Array.Sort(names, StringComparer.Create(CultureInfo.GetCultureInfo("zh-CN"), false));
		List<ValueType> list = new List<ValueType>();
		foreach (string key in names)
		{
			list.AddRange(idsByName[key]);
		}
		return list;
	}
}
