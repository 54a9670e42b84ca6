/*
 * Lays children out left to right one cellWidth apart, and pages the whole grid left one cell at a
 * time.
 */
using UnityEngine;

// 网格：子对象排成一行，每格 cellWidth，可向右翻一格
public class MyGrid : MonoBehaviour
{
	public float cellWidth = 120;

	int m_iPage;

	public void SetUpdate()
	{
		int i = 0;
		foreach (Transform t in transform)
			t.localPosition = new Vector3(cellWidth * i++, 0, 0);
	}

	// 后面还有内容时，内容左移一格
	public void ToRight()
	{
		float fRight = 0;
		foreach (Transform t in transform)
			fRight = Mathf.Max(fRight, t.localPosition.x);
		// With cellWidth 120 and children at 0 to 360, pages 0, 1 and 2 each move. At page 3, 480
		// > 360, so it stops.
		if ((m_iPage + 1) * cellWidth > fRight)
			return;
		m_iPage++;
		transform.localPosition -= new Vector3(cellWidth, 0, 0);
	}
}
