// Replacement for the LeanTween tweening library, written from the game's calls: move, moveY, color and alphaText,
// advanced once a frame by the engine (Engine.OnFrame) on scaled time, or on unscaled time with
// setUseEstimatedTime; a tween whose object was destroyed is dropped, a finished one calls its completion.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only two ease types here; LeanTween itself defines many more, such as easeInQuad and
/// easeOutBounce.
/// </summary>
public enum LeanTweenType
{
    linear,
    easeOutQuad
}

public class LTDescr
{
    internal GameObject target;
    internal float time;
    internal float delay;
    internal float passed;
    internal bool started;
    internal bool useEstimatedTime;
    internal LeanTweenType ease = LeanTweenType.linear;
    internal Action onComplete;
    internal Action begin;          // reads the start value when the delay is over
    internal Action<float> apply;   // sets the value for an eased ratio 0..1

    public LTDescr setEase(LeanTweenType easeType)
    {
        ease = easeType;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setUseEstimatedTime(bool useEstimatedTime)
    {
        this.useEstimatedTime = useEstimatedTime;
        return this;
    }

    // Advances by this frame's time; true when finished.
    internal bool Step()
    {
        float dt = useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return false;
            }
            dt = -delay;
            delay = 0f;
        }
        if (!started)
        {
            started = true;
            begin();
        }
        passed += dt;
        float t = time > 0f ? Mathf.Clamp01(passed / time) : 1f;
        if (ease == LeanTweenType.easeOutQuad)
        {
            t = t * (2f - t);
        }
        apply(t);
        return passed >= time;
    }
}

public static class LeanTween
{
    /// <summary>
    /// This list grows without limit, unlike LeanTween, whose tween pool has a fixed size set by
    /// LeanTween.init.
    /// </summary>
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Vector3 from = default(Vector3);
        Transform tr = gameObject.transform;
        return Add(gameObject, time,
            () => from = tr.position,
            t => tr.position = from + (to - from) * t);
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        float from = 0f;
        Transform tr = gameObject.transform;
        return Add(gameObject, time,
            () => from = tr.position.y,
            t => tr.position = new Vector3(tr.position.x, from + (to - from) * t, tr.position.z));
    }

    // Tweens the colour of the object's sprite, or else of its UI graphic.
    public static LTDescr color(GameObject gameObject, Color to, float time)
    {
        Color from = to;
        SpriteRenderer sprite = gameObject.GetComponent<SpriteRenderer>();
        Graphic graphic = gameObject.GetComponent<Graphic>();
        return Add(gameObject, time,
            () => from = sprite != null ? sprite.color : graphic != null ? graphic.color : to,
            t =>
            {
                Color c = Color.Lerp(from, to, t);
                if (sprite != null)
                {
                    sprite.color = c;
                }
                else if (graphic != null)
                {
                    graphic.color = c;
                }
            });
    }

    public static LTDescr alphaText(RectTransform rectTransform, float to, float time)
    {
        float from = to;
        Text text = rectTransform.gameObject.GetComponent<Text>();
        return Add(rectTransform.gameObject, time,
            () => from = text != null ? text.color.a : to,
            t =>
            {
                if (text != null)
                {
                    Color c = text.color;
                    text.color = new Color(c.r, c.g, c.b, from + (to - from) * t);
                }
            });
    }

    static LTDescr Add(GameObject target, float time, Action begin, Action<float> apply)
    {
        var d = new LTDescr { target = target, time = time, begin = begin, apply = apply };
        tweens.Add(d);
        Engine.OnFrame -= Update;
        Engine.OnFrame += Update;
        return d;
    }

    static void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.target == null)
            {
                tweens.Remove(d);
                continue;
            }
            if (d.Step())
            {
                tweens.Remove(d);
                if (d.onComplete != null)
                {
                    d.onComplete();
                }
            }
        }
    }
}
