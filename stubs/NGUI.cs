// Stand-in for NGUI, the user-interface kit, which cannot be had here: the widgets, the button click that NGUI
// sends ("OnClick") and the tweens the game uses, which interpolate over duration from ResetToBeginning and stop.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
    public int width;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class EventDelegate
{
    public delegate void Callback();
    private Callback m_callback;

    public EventDelegate(Callback call)
    {
        m_callback = call;
    }

    public void Execute()
    {
        m_callback();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (isActiveAndEnabled)
        {
            onClick.ToList().ForEach(d => d.Execute());
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    private float m_factor;

    public void ResetToBeginning()
    {
        // Unlike NGUI, there is no delay or play direction here: the tween always runs forward
        // from its start.
        m_factor = 0f;
        OnUpdate(0f);
    }

    void Update()
    {
        m_factor = Math.Min(1f, m_factor + Time.deltaTime / duration);
        OnUpdate(m_factor);
        enabled = m_factor < 1f;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

public class TweenAlpha : UITweener
{
    public float from;
    public float to;

    protected override void OnUpdate(float factor)
    {
        GetComponent<UIWidget>().alpha = from * (1f - factor) + to * factor;
    }
}
