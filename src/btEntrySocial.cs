using UnityEngine;

public class btEntrySocial : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Pending requests take priority, so the window opens on that tab when any exist.
	/// </summary>
	private void OnClick()
	{
		if (SocialData.mFriendsRequest.Count > 0)
		{
			WndSocial.Create(SocialType.FriendRequest);
		}
		else
		{
			WndSocial.Create(SocialType.Friend);
		}
	}

	/// <summary>
	/// Returns false only while clan data exists but lacks member data, and sends a
	/// request for it. A null ClanData.MyData counts as ready.
	/// </summary>
	public static bool GetClanData()
	{
		if (null != ClanData.MyData && !ClanData.MyData.hasData((int)DATA_ID_INDEX.CLAN_MEMBER))
		{
			ClanEventSender.Sender.SendClanListMember();
			return false;
		}
		return true;
	}
}
