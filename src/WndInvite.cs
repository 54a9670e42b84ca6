/*
 * Rebuilds the invite list from SocialData each time UpdateDisplay runs, including on open:
 * friends first, then clan members, one InviteList row each, named by user id and marked online
 * when iF_Status is positive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 组队邀请窗口：邀请进入的房间，列出好友和公会成员，每行一个“邀请”按钮
public class WndInvite : MasterWnd
{
	public static int mRoomID;
	public static int mSceneID;
	public static int mDifficulty;

	public GameObject mUserList;

	protected override IEnumerator InitDisplay()
	{
		UpdateDisplay(null);
		yield break;
	}

	// 好友（22）在前，公会成员（23）在后
	public override void UpdateDisplay(object obj)
	{
		GlobalMethod.DestroyChildren(mUserList.transform);
		int pos = 0;
		foreach (SocialType type in new[] { SocialType.InviteFriend, SocialType.InviteClan })
		{
			foreach (KeyValuePair<uint, object> item in type == SocialType.InviteFriend ? SocialData.mFriends : SocialData.mClan)
			{
				CMD_G_FriendData data = (CMD_G_FriendData)item.Value;
				InviteList row = AssetBundleLoader.AddChild("DynamicPrefabs/Social/InviteList", mUserList).GetComponent<InviteList>();
				row.name = data.dwF_UID.ToString();
				row.Create(type, data, data.iF_Status > 0);
				// pos runs across both groups: with two friends, the first clan member sits at y =
				// -25 - 2*53 = -131.
				row.cachedTransform.localPosition = new Vector3(206f, -25 - pos++ * 53, 0f);
			}
		}
	}
}
