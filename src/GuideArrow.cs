/*
 * Points a guide arrow at one object at a time. Point destroys any earlier arrow, builds a new one
 * under the target and adds this component, whose Start coroutine waits Duration seconds and then
 * destroys it; Pause only hides the current arrow.
 */
using System.Collections;
using UnityEngine;

// 引导箭头：指向一个对象，几秒后消失
public class GuideArrow : MonoBehaviour
{
	public const float Duration = 3f;
	public static GameObject mArrow;

	public static void Point(GameObject target)
	{
		if (mArrow != null)
			Destroy(mArrow);
		mArrow = AssetBundleLoader.AddChild(target, "DynamicPrefabs/Guide/GuideArrow", null, null);
		// Adding the component schedules its Start, which runs as a coroutine because it returns
		// IEnumerator.
		mArrow.AddComponent<GuideArrow>();
	}

	// 暂停引导：箭头不再显示
	public static void Pause()
	{
		if (mArrow != null)
			mArrow.SetActive(false);
	}

	IEnumerator Start()
	{
		yield return new WaitForSeconds(Duration);
		Destroy(gameObject);
	}
}
