// Stand-in for the two effect controllers of an effects package: no particles are drawn, only the effect's state is kept.
using UnityEngine;

public class ProgressControlV3D : MonoBehaviour
{
    public Color finalColor = Color.white;

    Color m_color = Color.white;
    bool m_playing;

    /// <summary>
    /// How far the beam has grown, 0 to 1: what the screen would show.
    /// </summary>
    public float progress { get; private set; }

    public void Init()
    {
        progress = 0;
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
            progress = Mathf.Min(progress + Time.deltaTime, 1f);
        }
    }

    public void End()
    {
        m_playing = false;
        progress = 0;
    }
}

public class SmartWaveParticlesControllerV3D : MonoBehaviour
{
    public bool isPlaying { get; private set; }

    public void Play()
    {
        isPlaying = true;
    }
}
