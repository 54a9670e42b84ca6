// 多语言文本：按语言表查找，本代码不带语言表，原样返回
public static class UILabelEx
{
	public static string Get(string text)
	{
		return text;
	}

	public static string Format(string format, params object[] args)
	{
		// The format passes through Get first; mismatched braces make string.Format throw.
		return string.Format(Get(format), args);
	}
}
