// 自己的组队房间状态
public enum TeamRoomEnum
{
	NULL,
}

// 打开着的组队窗口
public enum TeamWindowEnum
{
	NULL,
	RoomList,
	Room,
}

// 房间列表的刷新：等待、计时、发送
public enum RefreshRoomState
{
	NULL,
	/// <summary>
	/// WndTeamDuplicate sets RefreshRoomList.mState to WaitMessage one frame after opening.
	/// </summary>
	WaitMessage,
	CountTime,
	SendRefresh,
}
