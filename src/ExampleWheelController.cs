/*
 * Spins a Rigidbody about its local x axis with the arrow keys and writes its spin rate, scaled
 * and clamped, to a shader property on an optional renderer.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class ExampleWheelController : MonoBehaviour
{
    public Renderer motionVectorRenderer;

    public float acceleration;
    private Rigidbody m_Rigidbody;

    static class Uniforms
    {
        /// <summary>
        /// The property ID is looked up once, so Update does not hash the name every frame.
        /// </summary>
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises the spin cap well above Unity's default of 7 so that the division by 100 has a
        // useful range.
        m_Rigidbody.maxAngularVelocity = 100;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1 * acceleration, 0, 0), ForceMode.Acceleration);
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1 * acceleration, 0, 0), ForceMode.Acceleration);

        // For example, an angular velocity x of -30 gives 0.3, which is clamped to 0.25 before it
        // is sent.
        var amount = -m_Rigidbody.angularVelocity.x / 100;

        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(amount, -0.25f, 0.25f));
    }
}
