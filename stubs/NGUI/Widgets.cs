// Stand-in for the NGUI widget library: only what Program calls; widgets draw nothing. See README.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
    public float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }
    public int depth;
    public bool isPixelPerfect { get; protected set; }
    /// <summary>
    /// Only sets the flag; NGUI's version also snaps the widget's position and scale to whole
    /// pixels.
    /// </summary>
    public virtual void MakePixelPerfect() { isPixelPerfect = true; }
    // NGUI 2.x: a widget's size is its transform's scale.
    public int width
    {
        get => Mathf.RoundToInt(transform.localScale.x);
        set { var s = transform.localScale; s.x = value; transform.localScale = s; }
    }
    public int height
    {
        get => Mathf.RoundToInt(transform.localScale.y);
        set { var s = transform.localScale; s.y = value; transform.localScale = s; }
    }
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
    public bool supportEncoding = true;
    public int lineWidth, maxLineCount;
}

public class UISprite : UIWidget
{
    public UIAtlas atlas { get; set; }
    public string spriteName { get; set; }
}

public class UIAtlas : MonoBehaviour { }

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
}

public class UISlider : MonoBehaviour
{
    float value = 1f;
    public Transform foreground;
    public int numberOfSteps;
    public float sliderValue
    {
        get => value;
        set
        {
            // Stores the clamped value, rounded to the nearest step when there are steps; unlike
            // NGUI, the foreground is not resized and no change event is sent.
            this.value = Mathf.Clamp01(value);
            if (numberOfSteps > 1) this.value = Mathf.Round(this.value * (numberOfSteps - 1)) / (numberOfSteps - 1);
        }
    }
}

public class UIButtonColor : MonoBehaviour
{
    /// <summary>
    /// Holds the target only: the button does not tint it on hover or press as NGUI's does.
    /// </summary>
    public GameObject tweenTarget;
}

public class UIButton : UIButtonColor
{
    public bool isEnabled
    {
        get { var c = GetComponent<Collider>(); return c != null && c.enabled; }
        set { var c = GetComponent<Collider>(); if (c != null) c.enabled = value; }
    }
}

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite, hoverSprite, pressedSprite, disabledSprite;

    public bool isEnabled
    {
        get { var c = GetComponent<Collider>(); return c != null && c.enabled; }
        set { var c = GetComponent<Collider>(); if (c != null) c.enabled = value; UpdateImage(); }
    }

    void OnEnable() => UpdateImage();
    void Start() => UpdateImage();
    void OnPress(bool pressed) => Show(pressed ? pressedSprite : normalSprite);
    void OnHover(bool over) => Show(over ? hoverSprite : normalSprite);

    void UpdateImage()
    {
        var c = GetComponent<Collider>();
        Show(c != null && !c.enabled && !string.IsNullOrEmpty(disabledSprite) ? disabledSprite : normalSprite);
    }

    void Show(string sprite)
    {
        if (target != null && !string.IsNullOrEmpty(sprite)) target.spriteName = sprite;
    }
}

public class UIPopupList : MonoBehaviour
{
    public delegate void OnSelectionChange(string item);

    public List<string> items = new List<string>();
    public OnSelectionChange onSelectionChange;
    public GameObject eventReceiver;
    public string functionName = "OnSelectionChange";
    public UILabel textLabel;
    string selected;

    public string selection
    {
        get => selected;
        set
        {
            if (selected == value) return;
            selected = value;
            if (textLabel != null) textLabel.text = value;
            onSelectionChange?.Invoke(value);
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    // As NGUI: with no selection the first item is selected once the list starts.
    void Start()
    {
        if (string.IsNullOrEmpty(selected) && items.Count > 0) selection = items[0];
    }

    readonly List<GameObject> entries = new List<GameObject>();

    // As NGUI: a click opens the items, each a clickable label named after it; a second click closes them.
    void OnClick()
    {
        if (entries.Count > 0) { Close(); return; }
        foreach (var item in items)
        {
            var entry = NGUITools.AddChild<UILabel>(gameObject);
            entry.name = entry.text = item;
            NGUITools.AddWidgetCollider(entry.gameObject);
            var message = entry.gameObject.AddComponent<UIButtonMessage>();
            message.target = gameObject;
            message.functionName = "OnItemClick";
            entries.Add(entry.gameObject);
        }
    }

    void OnItemClick(GameObject entry)
    {
        Close();
        selection = entry.name;
    }

    void Close()
    {
        foreach (var entry in entries) NGUITools.Destroy(entry);
        entries.Clear();
    }
}

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren;

    void OnClick() { if (trigger == Trigger.OnClick) Send(); }
    void OnDoubleClick() { if (trigger == Trigger.OnDoubleClick) Send(); }
    void OnPress(bool pressed) { if (trigger == (pressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }
    void OnHover(bool over) { if (trigger == (over ? Trigger.OnMouseOver : Trigger.OnMouseOut)) Send(); }

    void Send()
    {
        if (!enabled || string.IsNullOrEmpty(functionName)) return;
        var to = target != null ? target : gameObject;
        if (!includeChildren) { to.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver); return; }
        foreach (var t in to.GetComponentsInChildren<Transform>())
            t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
