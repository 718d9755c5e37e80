using UnityEngine;

public enum INTERP
{
	Linear,
	Cosine,
	SmoothStep,
	Acceleration,
	Deceleration
}

/// <summary>
/// SmoothInterpolator2D lets you interpolate between two vector values using a variety of algorithms. Call Interpolate with a "delta time" value (generally Time.deltatime from an Update() call) to generate interpolated values
/// </summary>
public class SmoothInterpolator2D
{
    private INTERP	m_Type;
	private Vector2	m_InitialValue;
	private Vector2	m_TargetValue;
	private Vector2	m_CurrentValue;
	private float 	m_TotalTime;
	private float	m_CurrentTime;
	private Vector2	m_Direction;

	public void Setup( Vector2 initial, Vector2 target, float interp_time, INTERP itype = INTERP.Linear, float current_time = 0 )
	{
		m_Type = itype;
		m_InitialValue = initial;
		m_TargetValue = target;
		m_TotalTime = interp_time;
		m_CurrentTime = current_time;
		m_Direction = m_TargetValue - m_InitialValue;

		Interpolate (0);
	}
	
	/// <summary>
	/// Elapsed time comes from distance along the path, so a current point off the line still gets
	/// a time by its distance alone. Equal initial and target count as already at the end.
	/// </summary>
	public void Setup( Vector2 initial, Vector2 current, Vector2 target, float total_interp_time, INTERP itype = INTERP.Linear )
	{
		m_Type = itype;
		m_InitialValue = initial;
		m_TargetValue = target;
		m_TotalTime = total_interp_time;
		m_CurrentValue = current;
		m_Direction = m_TargetValue - m_InitialValue;

		float mag_current = (m_CurrentValue - m_InitialValue).magnitude;
		float mag_target = m_Direction.magnitude;
		float t = mag_target > 0 ? mag_current / mag_target : 1;
		m_CurrentTime = t * m_TotalTime;
	}

	public Vector2 Target
	{
		get { return m_TargetValue; }
		// Direction is rebuilt from m_InitialValue, so later steps run from the initial point to the
		// new target.
		set
        { 
            m_TargetValue = value;
            m_Direction = m_TargetValue - m_InitialValue;
        }
	}

	public bool Interpolate( float DeltaTime )
	{
        // Unlike the 1D version there is no start delay here.
        m_CurrentTime += DeltaTime;
		
		// check end condition
		if( m_CurrentTime >= m_TotalTime )
		{
			m_CurrentTime = m_TotalTime;
			m_CurrentValue = m_TargetValue;
			return true;
		}			
		
		float percent_distance = m_CurrentTime / m_TotalTime;
		
		switch( m_Type )
		{	
			case INTERP.Linear:
				// just use percent distance as is
				break;
			case INTERP.Cosine:
				// Cosine ease: 0 maps to 0, 1 to 1, and the middle matches linear at 0.5.
				percent_distance = -Mathf.Cos( percent_distance * Mathf.PI ) * 0.5f + 0.5f;
				m_CurrentValue = m_InitialValue + m_Direction * percent_distance;
				break;
			case INTERP.SmoothStep:
				percent_distance = percent_distance * percent_distance * (3.0f - 2.0f * percent_distance );
				break;
			case INTERP.Acceleration:
				percent_distance = percent_distance * percent_distance;
				break;
			case INTERP.Deceleration:
				// Deceleration 1 - (1 - t)^2; at t 0.5 this gives 0.75.
				percent_distance = 1.0f - (1.0f - percent_distance) * (1.0f - percent_distance);
				break;
		}
	
		// Every easing type ends up here, so the result is always initial + direction * eased
		// fraction.
		m_CurrentValue = m_InitialValue + m_Direction * percent_distance;
		
		return m_CurrentTime >= m_TotalTime;
	}
	
	public bool IsAtTarget()
	{
		return m_CurrentTime >= m_TotalTime;
	}

	public Vector2 GetValue()
	{
		return m_CurrentValue;
	}
	
	/// <summary>
	/// bumps the interpolater to the end of the interpolation.  mostly useful if you want the values to move on a different axis.
	/// while still using the interpolation for other properties.  should restart your interpolation when you call this function.
	/// </summary>
	public void MoveToEnd(){
		// Later Interpolate calls return true at once until Setup is called again.
		m_CurrentTime = m_TotalTime;
		m_CurrentValue = m_TargetValue;
	}
}
