/*
 * Shows a string as one sprite per character, reusing or creating children named by index, and
 * hides surplus children. For example, "42" uses num_4 and num_2.
 */
using UnityEngine;

// 数字：每位一个精灵
public class Number : MonoBehaviour
{
	public string prefix = "num_";

	public void SetValue(string value)
	{
		for (int i = 0; i < value.Length; i++)
		{
			Transform t = transform.Find(i.ToString());
			if (t == null)
			{
				t = new GameObject(i.ToString()).transform;
				t.SetParent(transform, false);
				t.gameObject.AddComponent<UISprite>();
			}
			t.gameObject.SetActive(true);
			t.GetComponent<UISprite>().spriteName = prefix + value[i];
		}
		for (int i = value.Length; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActive(false);
	}
}
