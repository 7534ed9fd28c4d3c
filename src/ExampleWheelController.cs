/*
 * Spins a Rigidbody wheel by torque from the arrow keys and passes its spin rate to a material as
 * a clamped motion amount.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    public float acceleration;
    public Renderer motionVectorRenderer;
    Rigidbody m_Rigidbody;


    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        // Up wins when both arrows are held; torque is about the local X axis, negative for Up and
        // positive for Down.
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);

        // Scaled and sign-flipped: an X spin of -20 gives 0.2, and -50 gives 0.5, which the clamp
        // below cuts to 0.25.
        float motionAmount = -m_Rigidbody.angularVelocity.x / 100f;
        
        // Feed motion vectors shader with the current wheel angular velocity
        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(motionAmount, -0.25f, 0.25f));
    }
}
