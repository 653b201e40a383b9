// Small working replacement for the parts of NGUI that the scripts use: UISlider's value, TweenPosition
// and the AnimationOrTween enums. Tween, the moving part, also serves the iTween replacement.
using UnityEngine;

namespace AnimationOrTween
{
    public enum Trigger { OnClick }
    public enum Direction { Reverse = -1, Forward = 1 }
}

public class UISlider : MonoBehaviour
{
    public float sliderValue;
}

// Moves a vector of its object from where it is to a target over a duration, a step each frame, and
// ends exactly on the target. A new tween of the same kind on an object replaces the one running there.
public abstract class Tween : MonoBehaviour
{
    Vector3 from, to;
    float duration, elapsed;

    protected abstract Vector3 Value { get; set; }

    protected static void Run<T>(GameObject target, float duration, Vector3 to) where T : Tween, new()
    {
        T tween = target.GetComponent<T>() ?? target.AddComponent<T>();
        tween.from = tween.Value;
        tween.to = to;
        tween.duration = duration;
        tween.elapsed = 0f;
        tween.enabled = true;
    }

    protected void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0f ? elapsed / duration : 1f;
        if (t >= 1f)
        {
            Value = to;
            enabled = false;
            return;
        }
        Value = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
    }
}

public class TweenPosition : Tween
{
    protected override Vector3 Value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    public static void Begin(GameObject go, float duration, Vector3 pos)
    {
        Run<TweenPosition>(go, duration, pos);
    }
}
