using System;
using System.Collections.Generic;
using UnityEngine;

public class InviteList : UserList
{
	public Dictionary<int, List<string>> mFuncNames = new Dictionary<int, List<string>>
	{

		{
			(int)SocialType.InviteFriend,
			new List<string> { "ButtonInviteFighting" }
		},

		{
			(int)SocialType.InviteClan,
			new List<string> { "ButtonInviteFighting" }
		}

	};

	public Dictionary<int, List<string>> mButtonNames = new Dictionary<int, List<string>>
	{

		{
			(int)SocialType.InviteFriend,
			new List<string> { "邀请" }
		},

		{
			(int)SocialType.InviteClan,
			new List<string> { "邀请" }
		}

	};

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// The func and button list arguments are ignored; names are always taken from the maps keyed
	/// by type. A type other than InviteFriend or InviteClan throws on lookup.
	/// </summary>
	public override void Create(SocialType type, CMD_G_FriendData friendData, bool bLine = true, List<string> funcNameList = null, List<string> buttonNameList = null)
	{
		base.Create(type, friendData, bLine, mFuncNames[(int)type], mButtonNames[(int)type]);
	}

	private void ButtonInviteFighting()
	{
		// The invite is refused locally when the friend is already in the room, so no message is
		// sent.
		if (TeamDuplicateData.mTeamRoomData.UserInRoom(mUserData.dwF_UID))
		{
			Toast.Show("玩家" + ChatMessage.GetUserName(mUserData.dwF_UID) + "已在您的房间里!");
			return;
		}
		CMD_G_TeamDuplicateInvitePlayer invite = default(CMD_G_TeamDuplicateInvitePlayer);
		invite.dwUserID = PlayerInfo.m_dwGameID;
		invite.dwFirendID = mUserData.dwF_UID;
		invite.iRoomID = WndInvite.mRoomID;
		invite.iSceneID = WndInvite.mSceneID;
		invite.iDifficulty = WndInvite.mDifficulty;
		// The current list type is sent with the invite, since both the InviteFriend and InviteClan
		// lists use this button.
		invite.iType = (int)mType;
		byte[] buffer = Converter.Struct2Bytes(invite);
		HandleGameNetMessage.SendNetData(buffer, CMD_GAME.MAIN_G_TEAM_DUPLICATE, CMD_GAME.SUB_G_TEAMDUPLICATE_INVITEPLAYER);
	}
}
