using UnityEngine;

/// <summary>
/// SmoothInterpolator1D lets you interpolate between two floating point values using a variety of algorithms. Call Interpolate with a "delta time" value (generally Time.deltatime from an Update() call) to generate interpolated values
/// </summary>
public class SmoothInterpolator1D
{
    private INTERP	m_Type;
	private float	m_InitialValue;
	private float	m_TargetValue;
	private float	m_CurrentValue;
	private float 	m_TotalTime;
	private float	m_CurrentTime;
    private float   m_DelayTime;

	/// <summary>
	/// current_time lets the interpolation start part way in; with interp_time 0 the first
	/// Interpolate(0) snaps straight to the target.
	/// </summary>
	public void Setup( float initial, float target, float interp_time, INTERP itype = INTERP.Linear, float current_time = 0 )
	{
		m_Type = itype;
		m_InitialValue = initial;
		m_TargetValue = target;
		m_TotalTime = interp_time;
		m_CurrentTime = current_time;
        m_DelayTime = 0;

		// Fills m_CurrentValue so GetValue is correct before the first real tick.
		Interpolate (0);
	}

	/// <summary>
	/// Derives elapsed time from where current lies between initial and target, e.g. initial 0,
	/// current 5, target 10, total 2 gives time 1. Equal initial and target count as already at the
	/// end.
	/// </summary>
	public void Setup( float initial, float current, float target, float total_interp_time, INTERP itype = INTERP.Linear )
	{
		m_Type = itype;
		m_InitialValue = initial;
		m_TargetValue = target;
		m_TotalTime = total_interp_time;
		m_CurrentValue = current;
        m_DelayTime = 0;

		float t = m_TargetValue != m_InitialValue ? (m_CurrentValue - m_InitialValue) / (m_TargetValue - m_InitialValue) : 1;
		m_CurrentTime = t * m_TotalTime;
	}

	public float Target
	{
		get { return m_TargetValue; }
		set { m_TargetValue = value; }
	}
    
    public float DelayTime
    {
        set { m_DelayTime = value; }
    }

    /// <summary>
    /// True once elapsed time passes SMALL_FLOAT, so a freshly set up interpolator reads as not
    /// started.
    /// </summary>
    public bool HasStarted
    {
        get
        {
            // some small value that we can differentiate from 0
            return m_CurrentTime > TSMath.SMALL_FLOAT;
        }
    }

	public bool Interpolate( float DeltaTime )
	{
        // While delayed, the call returns false and time does not advance; leftover delay is not
        // carried into the first step.
        if (m_DelayTime > 0)
        {
            m_DelayTime -= DeltaTime;
            return false;
        }
        
        // At the end time the value is set exactly to the target, with no rounding from the easing
        // curve.
        m_CurrentTime += DeltaTime;
		
		// check end condition
		if( m_CurrentTime >= m_TotalTime )
		{
			m_CurrentTime = m_TotalTime;
			m_CurrentValue = m_TargetValue;
			return true;
		}			
		
		float difference = m_TargetValue - m_InitialValue;
		float percent_distance = m_CurrentTime / m_TotalTime;
		
		switch( m_Type )
		{	
			case INTERP.Linear:
				// just use percent distance as is
				break;
			case INTERP.Cosine:
				// Maps 0..1 onto half a cosine wave: 0 stays 0, 0.5 stays 0.5, 1 stays 1, slow at
				// both ends.
				percent_distance = -Mathf.Cos( percent_distance * Mathf.PI ) * 0.5f + 0.5f;
				m_CurrentValue = m_InitialValue + difference * percent_distance;
				break;
			case INTERP.SmoothStep:
				// Smoothstep 3t^2 - 2t^3; at t 0.25 this gives 0.15625.
				percent_distance = percent_distance * percent_distance * (3.0f - 2.0f * percent_distance );
				break;
			case INTERP.Acceleration:
				percent_distance = percent_distance * percent_distance;
				break;
			case INTERP.Deceleration:
				percent_distance = 1.0f - (1.0f - percent_distance) * (1.0f - percent_distance);
				break;
		}
	
		m_CurrentValue = m_InitialValue + difference * percent_distance;
		
		return m_CurrentTime >= m_TotalTime;
	}
	
	public bool IsAtTarget()
	{
		return m_CurrentTime >= m_TotalTime;
	}

	public float GetValue()
	{
		return m_CurrentValue;
	}
}
