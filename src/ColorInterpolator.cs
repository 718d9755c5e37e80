/*
 * Moves a color from a start value to a target over a fixed time, advanced by calls to Interpolate
 * with elapsed seconds. Setup must run first because it stores both colors, the step between them
 * and the clock. Each Interpolate call turns elapsed time over total time into a fraction,
 * reshapes it by the chosen curve and moves that share of the step from the start color. When the
 * clock reaches the total, the value snaps to the target.
 */
using UnityEngine;

/// <summary>
/// ColorInterpolator lets you interpolate between two color values using a variety of algorithms. Call Interpolate with a "delta time" value (generally Time.deltatime from an Update() call) to generate interpolated values
/// </summary>
public class ColorInterpolator
{
    private INTERP  m_Type;
    private Vector4 m_InitialValue;
    private Vector4 m_TargetValue;
    private Vector4 m_CurrentValue;
    private float   m_TotalTime;
    private float   m_CurrentTime;
    private Vector4 m_Direction;

    public void Setup( Color initial, Color target, float interp_time, INTERP itype = INTERP.Linear, float current_time = 0 )
    {
        m_Type = itype;
        m_InitialValue = new Vector4( initial.r, initial.g, initial.b, initial.a );
        m_TargetValue = new Vector4( target.r, target.g, target.b, target.a );
        m_TotalTime = interp_time;
        m_CurrentTime = current_time;
        // Storing the colors as Vector4 lets one multiply-and-add move r, g, b and a together.
        m_Direction = m_TargetValue - m_InitialValue;

        // Evaluates once without advancing the clock, so GetValue is valid straight after Setup;
        // an interp_time of 0 makes 0 >= 0 true and lands on the target at once.
        Interpolate (0);
    }
    
    public Vector4 Target
    {
        get
        {
            return m_TargetValue;
        }
        set
        { 
            m_TargetValue = value;
            // The direction is rebuilt from the initial color, not the current one, so the
            // following steps run from the start color toward the new target.
            m_Direction = m_TargetValue - m_InitialValue;
        }
    }

    public bool Interpolate( float DeltaTime )
    {
        m_CurrentTime += DeltaTime;
        
        // check end condition
        if( m_CurrentTime >= m_TotalTime )
        {
            m_CurrentTime = m_TotalTime;
            m_CurrentValue = m_TargetValue;
            return true;
        }           
        
        // Reshaping example at fraction 0.25: Cosine gives about 0.146, SmoothStep gives 0.15625,
        // Acceleration gives 0.0625 and Deceleration gives 0.4375.
        float percent_distance = m_CurrentTime / m_TotalTime;
        
        switch( m_Type )
        {   
            case INTERP.Linear:
                // just use percent distance as is
                break;
            case INTERP.Cosine:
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
                percent_distance = 1.0f - (1.0f - percent_distance) * (1.0f - percent_distance);
                break;
        }
    
        m_CurrentValue = m_InitialValue + m_Direction * percent_distance;
        
        return m_CurrentTime >= m_TotalTime;
    }
    
    public bool IsAtTarget()
    {
        return m_CurrentTime >= m_TotalTime;
    }

    public Color GetValue()
    {
        return new Color( m_CurrentValue.x, m_CurrentValue.y, m_CurrentValue.z, m_CurrentValue.w );
    }
}
