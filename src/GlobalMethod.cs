/*
 * Shared helpers for NGUI objects: registering button messages, clearing children, formatting
 * numbers, sizing sprites, building colour tags, setting button skins and adding or removing
 * sprite-animation effects. Each helper works on the objects passed in and keeps no state beyond
 * the two flags.
 */
using UnityEngine;

// 通用方法
public static class GlobalMethod
{
	// 功能默认锁定，需解锁才开放
	public static bool bLockFunc = true;

	// 给按钮注册消息：bReplace 为真时替换该触发方式的原有消息，否则相同的消息只注册一次
	public static UIButtonMessage RegistObjectMessage(GameObject go, GameObject target, string functionName, UIButtonMessage.Trigger trigger, bool bReplace = false)
	{
		foreach (UIButtonMessage m in go.GetComponents<UIButtonMessage>())
		{
			if (m.trigger != trigger)
				continue;
			// With bReplace every message on this trigger is removed; DestroyImmediate removes it
			// at once, where Destroy would leave it able to fire until the frame ends.
			if (bReplace)
				Object.DestroyImmediate(m);
			else if (m.target == target && m.functionName == functionName)
				return m;
		}
		UIButtonMessage msg = go.AddComponent<UIButtonMessage>();
		msg.target = target;
		msg.functionName = functionName;
		msg.trigger = trigger;
		return msg;
	}

	public static void DestroyChildren(Transform t)
	{
		// Destroy waits for the end of the frame, so the children stay in place while the loop
		// walks them.
		foreach (Transform child in t)
			Object.Destroy(child.gameObject);
	}

	// 大数以“万”为单位显示
	public static string FormatValue(int value)
	{
		// 123456 shows as 12万, the division dropping the rest; 99999 stays as it is, and -150000
		// shows as -15万.
		return Mathf.Abs(value) >= 100000 ? (value / 10000) + "万" : value.ToString();
	}

	// 图标缩放为 size 见方
	public static void ScaleSprite(UISprite sp, int size)
	{
		AdjustIconSize(sp, size, size);
	}

	public static void AdjustIconSize(UISprite sp, int width, int height)
	{
		sp.width = width;
		sp.height = height;
	}

	// 调试时在文字前显示表中的ID
	public static bool bShowID;

	public static string getIDStr(int id)
	{
		return bShowID ? "[" + id + "]" : string.Empty;
	}

	// NGUI颜色标签，不含透明度
	public static string SetStringColor(string text, string hex)
	{
		return "[" + hex + "]" + text + "[-]";
	}

	public static string SetStringColor(string text, int r, int g, int b, int a)
	{
		// Only r, g and b enter the tag: 255, 0, 128 gives [ff0080]text[-].
		return SetStringColor(text, string.Format("{0:x2}{1:x2}{2:x2}", r, g, b));
	}

	public static void SetImageButtonSkin(UIImageButton btn, string normal, string hover, string pressed)
	{
		btn.normalSprite = normal;
		btn.hoverSprite = hover;
		btn.pressedSprite = pressed;
		// The target sprite is switched to the normal one at once.
		btn.target.spriteName = normal;
	}

	// go 及其子对象上所有控件的颜色
	public static void SetGameObjectColor(GameObject go, Color color)
	{
		// The true argument includes inactive children.
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
			w.color = color;
	}

	public static void DeleteEffectAnimation(GameObject go)
	{
		foreach (UISpriteAnimationEx ani in go.GetComponentsInChildren<UISpriteAnimationEx>(true))
			NGUITools.Destroy(ani.gameObject);
	}

	// 在 go 下加一个名为 name 的序列帧特效
	public static GameObject CreateEffectAnimation(GameObject go, string atlasPath, string namePrefix, bool bOnce, int depth, string name)
	{
		GameObject effect = new GameObject(name);
		effect.transform.SetParent(go.transform, false);
		UISprite sp = effect.AddComponent<UISprite>();
		sp.depth = depth;
		// LoadAtlas sets the sprite's atlas before returning.
		AssetBundleLoader.LoadAtlas(atlasPath, sp, null);
		UISpriteAnimationEx ani = effect.AddComponent<UISpriteAnimationEx>();
		ani.namePrefix = namePrefix;
		ani.loop = !bOnce;
		return effect;
	}
}
