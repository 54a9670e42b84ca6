// 开放的组队副本场景
public class TeamDuplicateSceneData
{
	/// <summary>
	/// Wraps one CMD_G_TeamDuplicateScene value and holds no other state.
	/// </summary>
	public CMD_G_TeamDuplicateScene mSceneInfo;
}
