/*
 * Only the child named name shows its Mark, and children without a Mark are skipped.
 */
using UnityEngine;

// 选中标记：只显示选中子对象的 Mark
public class MarkControl : MonoBehaviour
{
	public void SelectedOne(string name)
	{
		foreach (Transform t in transform)
		{
			Transform mark = t.Find("Mark");
			if (mark != null)
				mark.gameObject.SetActive(t.name == name);
		}
	}
}
