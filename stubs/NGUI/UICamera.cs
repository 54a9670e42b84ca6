// Stand-in for the NGUI widget library: only what Program calls; widgets draw nothing. See README.
using System.Linq;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static RaycastHit lastHit;
    public static GameObject selectedObject, hoveredObject;

    static UICamera() { EngineLoop.OnReset += Reset; }

    // Input is delivered by these helpers (there is no mouse): the example and the tests call them.
    public static bool Click(GameObject go)
    {
        if (!Press(go)) return false;
        Send(go, "OnPress", false);
        Send(go, "OnClick", null);
        Select(go);
        return true;
    }

    // hold: seconds of frames while held down before the drag (a long press).
    public static bool Drag(GameObject pressed, GameObject over, float hold = 0f)
    {
        if (!Press(pressed)) return false;
        if (hold > 0f) EngineLoop.Run(hold);
        Select(pressed);
        Send(pressed, "OnDrag", Vector2.zero);
        var target = HitCollider(over);
        lastHit = target == null ? default : new RaycastHit { collider = target, point = over.transform.position };
        Send(pressed, "OnPress", false);
        if (target != null) Send(over, "OnDrop", pressed);
        return true;
    }

    public static void Reset()
    {
        lastHit = default;
        selectedObject = hoveredObject = null;
    }

    // What NGUI's raycast can hit: a live object, active in hierarchy, with an enabled collider.
    static Collider HitCollider(GameObject go) =>
        go == null || !go.activeInHierarchy ? null : go.GetComponents<Collider>().FirstOrDefault(c => c.enabled);

    static bool Press(GameObject go)
    {
        var col = HitCollider(go);
        if (col == null) return false;
        lastHit = new RaycastHit { collider = col, point = go.transform.position };
        hoveredObject = go;
        if (selectedObject != null && selectedObject != go) Send(selectedObject, "OnSelect", false);
        Send(go, "OnPress", true);
        return true;
    }

    static void Select(GameObject go)
    {
        if (selectedObject == go) return;
        selectedObject = go;
        Send(go, "OnSelect", true);
    }

    static void Send(GameObject go, string message, object value) =>
        go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
}

public static class NGUIMath
{
    public static Color HexToColor(uint v) =>
        new Color(((v >> 24) & 0xFF) / 255f, ((v >> 16) & 0xFF) / 255f, ((v >> 8) & 0xFF) / 255f, (v & 0xFF) / 255f);

    public static uint ColorToHex(Color c) =>
        (Byte(c.r) << 24) | (Byte(c.g) << 16) | (Byte(c.b) << 8) | Byte(c.a);

    static uint Byte(float f) => (uint)Mathf.RoundToInt(Mathf.Clamp01(f) * 255f);
}

public static class NGUITools
{
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        if (go == null) return null;
        var box = go.GetComponent<BoxCollider>();
        if (box == null) box = go.AddComponent<BoxCollider>();
        var w = go.GetComponentInChildren<UIWidget>(true);
        if (w != null)
        {
            var s = w.transform.localScale;
            box.size = new Vector3(s.x, s.y, 0f);
            box.center = w.gameObject == go ? Vector3.zero : w.transform.localPosition;
        }
        return box;
    }

    public static GameObject AddChild(GameObject parent)
    {
        var go = new GameObject();
        if (parent != null)
        {
            var t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
            t.localEulerAngles = Vector3.zero;
            go.layer = parent.layer;
        }
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        var go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    public static T FindInParents<T>(GameObject go) where T : Component => go == null ? null : go.GetComponentInParent<T>();

    public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

    // As NGUI: an object is taken out of its parent at once and destroyed at the end of the frame.
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        if (obj is GameObject go) go.transform.parent = null;
        Object.Destroy(obj);
    }
}
