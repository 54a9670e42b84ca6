/*
 * Fills the skill window with one slot per skill-table entry. When the master has no record for a
 * skill, a default record carrying only that ID fills the slot.
 */
using System.Collections;

// 技能窗口（WndSkill）：技能表的每个技能一个格子，显示主角的技能，格子同属一组单选
public class MasterSkill : MasterWnd
{
	protected override IEnumerator InitDisplay()
	{
		foreach (G_SkillBase skill in ScriptInfo.Table<G_SkillBase>())
		{
			SkillSlot slot = AddSlot<SkillSlot>(SkillSlot.Prefab, SkillSlot.Width, SkillSlot.Height);
			slot.ckRoot = goList;
			CMD_G_SkillData data = PlayerData.MyData.GetData<CMD_G_SkillData>((int)DATA_ID_INDEX.SKILL, skill.iID);
			data.iID = skill.iID;
			slot.AddObj(data);
		}
		yield break;
	}
}
