// Stand-in for LeanTween (LeanTween, LTDescr; global namespace): tweens of position, scale, colour and alpha
// run over the engine's frames (Engine.FrameUpdate), linear in Time.deltaTime; cancel drops a tween without
// its onComplete; setLoopPingPong(n) goes there and back n times (n <= 0: forever).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each LTDescr is one tween in LeanTween's static list. On its first engine frame it reads its
/// start value, then each frame applies the ratio of elapsed to set time, reversed on the back legs
/// of a ping-pong. It leaves the list when its legs run out, when it is cancelled or once its
/// target is destroyed, and the list empties when the engine resets.
/// </summary>
public class LTDescr
{
    internal GameObject target;
    internal float time, passed;
    internal Action start;
    internal Action<float> apply;
    internal Action onComplete;
    internal int legsLeft = 1;
    internal bool started, reverse;

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setLoopPingPong(int loops)
    {
        legsLeft = loops <= 0 ? -1 : loops * 2;
        return this;
    }

    /// <summary>Advances one frame; true when the tween has ended.</summary>
    internal bool Update(float dt)
    {
        if (!started) { started = true; start(); }
        passed += dt;
        float ratio = time <= 0 ? 1 : Math.Min(passed / time, 1);
        apply(reverse ? 1 - ratio : ratio);
        if (ratio < 1) return false;
        if (legsLeft != -1 && --legsLeft <= 0) return true;
        reverse = !reverse;
        passed = 0;
        return false;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        Engine.FrameUpdate += Update;
        Engine.Resetting += tweens.Clear;
    }

    static void Update()
    {
        foreach (var t in tweens.ToArray())
        {
            if (!tweens.Contains(t)) continue;
            if (!t.target) { tweens.Remove(t); continue; }
            if (!t.Update(Time.deltaTime)) continue;
            tweens.Remove(t);
            try { t.onComplete?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    static LTDescr Add(GameObject target, float time, Action start, Action<float> apply)
    {
        var t = new LTDescr { target = target, time = time, start = start, apply = apply };
        tweens.Add(t);
        return t;
    }

    public static void cancel(GameObject gameObject) => tweens.RemoveAll(t => t.target == gameObject);
    public static void cancel(RectTransform rectTransform) => cancel(rectTransform.gameObject);
    public static bool isTweening(GameObject gameObject) => tweens.Exists(t => t.target == gameObject);

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        var tr = gameObject.transform;
        Vector3 from = default;
        return Add(gameObject, time, () => from = tr.localPosition, r => tr.localPosition = from + (to - from) * r);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        var tr = gameObject.transform;
        float from = 0;
        return Add(gameObject, time, () => from = tr.localPosition.y,
            r => tr.localPosition = new Vector3(tr.localPosition.x, from + (to - from) * r, tr.localPosition.z));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        var tr = gameObject.transform;
        Vector3 from = default;
        return Add(gameObject, time, () => from = tr.localScale, r => tr.localScale = from + (to - from) * r);
    }

    public static LTDescr scale(RectTransform rectTransform, Vector3 to, float time) => scale(rectTransform.gameObject, to, time);

    /// <summary>Fades the alpha of every Graphic on the object and its children, from the first one's alpha.</summary>
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        var graphics = Graphics(gameObject);
        float from = 0;
        return Add(gameObject, time, () => from = graphics.Count > 0 ? graphics[0].color.a : 1, r =>
        {
            foreach (var g in graphics) { var c = g.color; c.a = from + (to - from) * r; g.color = c; }
        });
    }

    public static LTDescr alpha(RectTransform rectTransform, float to, float time) => alpha(rectTransform.gameObject, to, time);

    /// <summary>Tints every Graphic on the object and its children, from the first one's colour.</summary>
    public static LTDescr color(RectTransform rectTransform, Color to, float time)
    {
        var graphics = Graphics(rectTransform.gameObject);
        Color from = default;
        return Add(rectTransform.gameObject, time, () => from = graphics.Count > 0 ? graphics[0].color : to, r =>
        {
            foreach (var g in graphics) g.color = Color.LerpUnclamped(from, to, r);
        });
    }

    static List<Graphic> Graphics(GameObject go)
    {
        var list = new List<Graphic>();
        var own = go.GetComponent<Graphic>();
        if (own) list.Add(own);
        for (int i = 0; i < go.transform.childCount; i++) list.AddRange(Graphics(go.transform.GetChild(i).gameObject));
        return list;
    }
}
