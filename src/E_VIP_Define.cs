// VIP特权类型
public enum E_VIP_Define
{
	VIP_PRIVILEGE_BUILD = 1,	// 开放建筑
}
