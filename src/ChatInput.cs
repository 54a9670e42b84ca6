// 聊天输入
public static class ChatInput
{
	public static string BytesToString(byte[] bytes)
	{
		// Decodes the bytes before the first zero as UTF-8; null gives an empty string.
		return Converter.Bytes2String(bytes);
	}
}
