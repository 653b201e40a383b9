// Small working replacement for iTween's ScaleTo, on the Tween of NGUI.cs.
using UnityEngine;

public class iTween : Tween
{
    protected override Vector3 Value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Run<iTween>(target, time, scale);
    }
}
