// 登录的玩家
public static class PlayerInfo
{
	/// <summary>
	/// Game ID of the logged-in player, held statically.
	/// </summary>
	public static uint m_dwGameID;
}
