using UnityEngine;

/// <summary>
/// Runs while enabled: takes its object from the start to the end value frame by frame, then
/// switches itself off.
/// </summary>
public abstract class Tween : MonoBehaviour
{
    float m_progress;

    // Part of the way covered per second; zero or less arrives at once.
    protected abstract float Rate { get; }

    protected abstract void Apply(float progress);

    protected void Update()
    {
        m_progress = Rate > 0f ? Mathf.Clamp(m_progress + Rate * Time.deltaTime, 0f, 1f) : 1f;
        Apply(m_progress);
        if (m_progress >= 1f)
        {
            m_progress = 0f;
            enabled = false;
        }
    }
}
