// Stand-in for the two effect controllers of an effects package: no particles are drawn, only the effect's state is kept.
using UnityEngine;

public class ProgressControlV3D : MonoBehaviour
{
    public Color finalColor = Color.white;

    Color m_color = Color.white;
    float m_progress;
    bool m_playing;

    public void Init()
    {
        m_progress = 0;
        m_playing = false;
    }

    public void ChangeColor(Color color)
    {
        m_color = color;
    }

    public void Play()
    {
        m_playing = true;
    }

    /// <summary>
    /// The beam grows a frame at a time while playing.
    /// </summary>
    public void Playing()
    {
        if (m_playing)
        {
            m_progress = Mathf.Min(m_progress + Time.deltaTime, 1f);
        }
    }

    public void End()
    {
        m_playing = false;
        m_progress = 0;
    }
}

public class SmartWaveParticlesControllerV3D : MonoBehaviour
{
    bool m_playing;

    public void Play()
    {
        m_playing = true;
    }
}
