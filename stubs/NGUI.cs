// Stand-in for NGUI, the UI toolkit of the game's screens (global namespace, as NGUI's is):
// widgets, buttons, inputs, click delivery and tweens. Written for this project; not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public int fontSize = 20;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UIProgressBar : MonoBehaviour
{
    private float mValue;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    public Color defaultColor = Color.white;
    public bool isEnabled = true;
}

public class UIInput : MonoBehaviour
{
    public string value = "";
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    public void Submit()
    {
        foreach (EventDelegate d in onSubmit.ToArray()) d.Execute();
    }
}

public class EventDelegate
{
    private readonly MonoBehaviour target;
    private readonly string methodName;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        Messages.Call(target, methodName, null);
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }
}

/// <summary>NGUI's event system: a click on an object sends it OnClick; a disabled button takes none.</summary>
public static class UICamera
{
    public static bool Click(GameObject go)
    {
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled) return false;
        go.SendMessage("OnClick");
        return true;
    }
}

/// <summary>Plays once from its start to its end over the duration, in scaled time, then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    private float factor;

    void Update()
    {
        factor = duration > 0f ? Mathf.Clamp01(factor + Time.deltaTime / duration) : 1f;
        Sample(factor);
        if (factor >= 1f) enabled = false;
    }

    protected abstract void Sample(float factor);

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        return tween;
    }

    /// <summary>Starts again; a duration of 0 sets the end value at once.</summary>
    protected void Play()
    {
        factor = 0f;
        enabled = duration > 0f;
        if (!enabled) Sample(1f);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.Play();
        return tween;
    }
}

/// <summary>Fades the label on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    public float value = 1f;

    protected override void Sample(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
        UILabel label = GetComponent<UILabel>();
        if (label != null) label.color = new Color(label.color.r, label.color.g, label.color.b, value);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        tween.from = tween.value;
        tween.to = alpha;
        tween.Play();
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor)
    {
        transform.localEulerAngles = Vector3.Lerp(from, to, factor);
    }
}
