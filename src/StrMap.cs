// 以字符串为键的字典
public class StrMap<V> : XMap<string, V>
{
}
