using UnityEngine;

/// <summary>
/// Fades the SpriteRenderer's alpha from fromAlpha to toAlpha in fadeTime seconds.
/// </summary>
public class TweenFade : Tween
{
    public float fromAlpha;
    public float toAlpha;
    public float fadeTime;

    protected override float Rate
    {
        get { return 1f / fadeTime; }
    }

    protected override void Apply(float progress)
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        Color color = sprite.color;
        color.a = Mathf.Lerp(fromAlpha, toAlpha, progress);
        sprite.color = color;
    }
}
