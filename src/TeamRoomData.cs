/*
 * Keeps room membership as a list of user ids, checked by linear scan.
 */
using System.Collections.Generic;

// 自己所在的组队房间
public class TeamRoomData
{
	public List<uint> mMembers = new List<uint>();

	public bool UserInRoom(uint userId)
	{
		return mMembers.Contains(userId);
	}
}
