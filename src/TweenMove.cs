using UnityEngine;

/// <summary>
/// Moves the transform from fromPosition to toPosition, objSpeed of the way per second.
/// </summary>
public class TweenMove : Tween
{
    public float objSpeed;
    public Vector3 fromPosition;
    public Vector3 toPosition;

    protected override float Rate
    {
        get { return objSpeed; }
    }

    protected override void Apply(float progress)
    {
        transform.position = Vector3.Lerp(fromPosition, toPosition, progress);
    }
}
