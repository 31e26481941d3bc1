using UnityEngine;

/// <summary>
/// Scales the transform from fromScale to toScale, scaleSpeed of the way per second.
/// </summary>
public class TweenScale : Tween
{
    public Vector3 fromScale;
    public Vector3 toScale;
    public float scaleSpeed;

    protected override float Rate
    {
        get { return scaleSpeed; }
    }

    protected override void Apply(float progress)
    {
        transform.localScale = Vector3.Lerp(fromScale, toScale, progress);
    }
}
