/*
 * Runs a laser effect: Begin starts both effect controllers, then Update drives the progress
 * controller each frame until End, after which it calls End on it every frame.
 */
using UnityEngine;

public class LaserController : MonoBehaviour
{
    public SmartWaveParticlesControllerV3D smartWaveParticlesControllerV3D;
    public ProgressControlV3D progressControlV3D;

    private bool isPlaying;

    public void Begin()
    {
        isPlaying = true;
        smartWaveParticlesControllerV3D.Play();
        progressControlV3D.Play();
    }

    public void End()
    {
        isPlaying = false;
    }

    private void Update()
    {
        if (isPlaying)
        {
            progressControlV3D.Playing();
            return;
        }

        // Runs every frame while not playing, including before the first Begin.
        progressControlV3D.End();
    }
}
