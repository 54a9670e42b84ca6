// Stand-in for the NGUI widget library: only what Program calls; widgets draw nothing. See README.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    public enum DragEffect { None, Momentum, MomentumAndSpring }

    public Vector3 scale = Vector3.one;
    public bool restrictWithinPanel = true;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    /// <summary>
    /// Not an NGUI field: it counts ResetPosition calls. Nothing in this stub reads scale,
    /// restrictWithinPanel or dragEffect, which steer drags in NGUI.
    /// </summary>
    public int resetCount;
    Vector3 home;
    bool awake;

    void Awake() { home = transform.localPosition; awake = true; }

    // Puts the panel back where it was when it woke (there is no content bounds here).
    public void ResetPosition()
    {
        resetCount++;
        if (awake) transform.localPosition = home;
    }
}

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;

    /// <summary>
    /// In NGUI these contents pass press, drag and scroll on to the panel; this stub only finds the
    /// panel, so dragging them moves nothing.
    /// </summary>
    void Start() { if (draggablePanel == null) draggablePanel = GetComponentInParent<UIDraggablePanel>(); }
}

public class UIDragObject : MonoBehaviour
{
    public enum DragEffect { None, Momentum, MomentumAndSpring }

    public Transform target;
    public Vector3 scale = Vector3.one;
    public float momentumAmount = 35f;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel;

    void OnDrag(Vector2 delta)
    {
        if (!enabled) return;
        var t = target != null ? target : transform;
        // Moves by delta times scale with no momentum or panel limit, unlike NGUI; momentumAmount,
        // dragEffect and restrictWithinPanel go unread.
        t.localPosition += Vector3.Scale(delta, scale);
    }
}

public abstract class UITweener : MonoBehaviour
{
    public delegate void OnFinished(UITweener tween);

    public float duration = 1f, delay;
    public OnFinished onFinished;
    public GameObject eventReceiver;
    public string callWhenFinished;
    float factor, waited;
    bool forward = true;

    public float tweenFactor { get => factor; set => factor = Mathf.Clamp01(value); }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Reset()
    {
        factor = forward ? 0f : 1f;
        waited = 0f;
        OnUpdate(factor, false);
    }

    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    void Update()
    {
        if (waited < delay) { waited += Time.deltaTime; return; }
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        factor = Mathf.Clamp01(factor + (forward ? step : -step));
        bool done = forward ? factor >= 1f - 1e-5f : factor <= 1e-5f;
        if (done) factor = forward ? 1f : 0f;
        OnUpdate(factor, done);
        if (!done) return;
        enabled = false;
        onFinished?.Invoke(this);
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    // As NGUI: gets or adds the tween, restarts it from the beginning and clears the old callbacks.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        var t = go.GetComponent<T>();
        if (t == null) t = go.AddComponent<T>();
        t.duration = duration;
        t.factor = t.waited = 0f;
        t.forward = true;
        t.onFinished = null;
        t.eventReceiver = null;
        t.callWhenFinished = null;
        t.enabled = true;
        return t;
    }

    // A tween of no duration shows its end at once; it finishes (onFinished) on the next Update.
    protected static T Started<T>(T t) where T : UITweener
    {
        if (t.duration <= 0f) t.OnUpdate(1f, true);
        return t;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    public Vector3 position { get => transform.localPosition; set => transform.localPosition = value; }
    protected override void OnUpdate(float f, bool isFinished) => position = from * (1f - f) + to * f;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var t = Begin<TweenPosition>(go, duration);
        t.from = t.position;
        t.to = pos;
        return Started(t);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    public Vector3 scale { get => transform.localScale; set => transform.localScale = value; }
    protected override void OnUpdate(float f, bool isFinished) => scale = from * (1f - f) + to * f;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var t = Begin<TweenScale>(go, duration);
        t.from = t.scale;
        t.to = scale;
        return Started(t);
    }
}
