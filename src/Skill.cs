// 技能
public class Skill : BaseObj
{
	public CMD_G_SkillData Data;
	public G_SkillBase Base;

	public override void Init(ValueType val)
	{
		// The cast throws unless val is a CMD_G_SkillData; a missing base row leaves Base
		// unchanged.
		Data = (CMD_G_SkillData)val;
		ScriptInfo.GetSkillBase(Data.iID, ref Base);
		AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOSkill", spIcon, null);
		spIcon.spriteName = Converter.RealTrim(ref Base.szIcon);
	}
}
