/*
 * Rotates its object each frame by RotationSpeed degrees per second on each axis, optionally
 * easing in from standstill.
 */
using UnityEngine;

public class vp_Spin : MonoBehaviour
{

	public Vector3 RotationSpeed = new Vector3(0, 90, 0);
	public bool Accelerate = false;
	public float Acceleration = 1.0f;

	protected Transform m_Transform;
	protected float m_CurrentRotationSpeed = 0.0f;


	/// <summary>
	/// caches the component transform
	/// </summary>
	protected virtual void Start()
	{
		m_Transform = transform;
	}


	private void OnEnable()
	{
		m_CurrentRotationSpeed = 0.0f;
	}


	/// <summary>
	/// rotates the object every frame
	/// </summary>
	protected virtual void Update()
	{
		if (Accelerate)
			m_CurrentRotationSpeed = Mathf.Lerp(m_CurrentRotationSpeed, 1, Time.deltaTime * Acceleration);
		else
			m_CurrentRotationSpeed = 1;

		m_Transform.Rotate(RotationSpeed * m_CurrentRotationSpeed * Time.deltaTime);
	}

}
