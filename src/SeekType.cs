// 探访方式
public enum SeekType
{
	SeekType_Friend,	// 善意
	SeekType_Spite,		// 恶意
}
