// 时间显示格式
public enum E_TimeType
{
	ett_ss_ff,		// 时:分
}
