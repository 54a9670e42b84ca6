using System.Collections.Generic;

// 字典：索引器在键不存在时抛出异常
public class XMap<K, V> : Dictionary<K, V>
{
	public XMap() { }
	public XMap(IDictionary<K, V> other) : base(other) { }
}
