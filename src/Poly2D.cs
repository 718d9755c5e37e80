using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Poly2D
{
	private List<Vector2>	m_Verts;
	private Vector2			m_Min;
	private Vector2			m_Max;
	private float			m_CachedArea;
	/// <summary>
	/// Set by every vertex change so the next read of Area recomputes it.
	/// </summary>
	private bool			m_CachedAreaDirty;
	
	public Poly2D()
	{
		Init( Vector2.zero, Vector2.zero, 0 );
	}
	
	public Poly2D( Vector2 min, Vector2 max )
	{
		Init( min, max, 0 );
	}
		
	/// <summary>
	/// cachedArea is stored, but the dirty flag is still set, so the first read of Area recomputes
	/// it.
	/// </summary>
	public Poly2D( Vector2 min, Vector2 max, float cachedArea )
	{
		Init( min, max, cachedArea );
	}
	
	public int NumVerts
	{
		get { return m_Verts.Count; }	
	}
	
	public List<Vector2> Verts
	{
		get { return m_Verts; }	
	}
	
	/// <summary>
	/// Fans triangles out from the first vertex and adds each one by Heron's formula. This is exact
	/// for convex polygons only. Needs at least one vertex.
	/// </summary>
	public float Area
	{
		get
		{
			// not dirty, just return the cached area
			if( m_CachedAreaDirty == false )
				return m_CachedArea;

			// compute the area
			float fTotalArea = 0;
			
			Vector2 firstP = m_Verts[0];
			
			for( int index1 = 1; index1 < this.NumVerts-1; index1++ )
			{
				Vector2 p2 = m_Verts[index1];
				Vector2 p3 = m_Verts[index1+1];
	
				float a = ( p2 - firstP ).magnitude;
				float b = ( p3 - p2     ).magnitude;
				float c = ( firstP - p3).magnitude;
				
				float s = (a + b + c) * 0.5f;
				// Rounding can make this slightly negative for flat triangles, so it is held at zero
				// before Sqrt.
				float finalS = s * (s-a) * (s-b) * (s-c);
				
				float area = Mathf.Sqrt( Mathf.Max( 0, finalS ) );
				fTotalArea += area;
			}
			
			m_CachedAreaDirty = false;
			m_CachedArea = fTotalArea;
			
			return m_CachedArea;
		}
	}

	/// <summary>
	/// The verts list is always replaced, so the Area stays dirty until read.
	/// </summary>
	private void Init( Vector2 min, Vector2 max, float cachedArea = 0)
	{
		m_CachedAreaDirty = true;
		m_Min = min;
		m_Max = max;
		m_CachedArea = cachedArea;
		m_Verts = new List<Vector2>();
	}

	// Add a new vert to the polygon
	public void AddVert( Vector2 a )
	{
		m_Verts.Add( a );
		
		// The first vertex replaces the min and max given to the constructor, so those only hold
		// until a vertex is added.
		if( m_Verts.Count == 1 )
		{
			m_Min = a;
			m_Max = a;
		}
		else
		{
			if( a.x < m_Min.x )
				m_Min.x = a.x;
			if( a.x > m_Max.x )
				m_Max.x = a.x;
			
			if( a.y < m_Min.y )
				m_Min.y = a.y;
			if( a.y > m_Max.y )
				m_Max.y = a.y;
		}
		
		m_CachedAreaDirty = true;
	}
	
	public bool Contains( Vector2 pt )
	{
		// A bounding box test first rejects most points before the per-edge loop.
		if( ( pt.x < m_Min.x ) || ( pt.x > m_Max.x ) || ( pt.y < m_Min.y ) || ( pt.y > m_Max.y ) )
		{
			return false;	
		}
		
		// Complex Collision - this implementation requires exactly convex adjacent lines with calculable normals
	   	int mult = NumVerts;
		for (int i = 0; i < mult; ++i)
	    {
	    	Vector2 normal;
		 	// Edge normal (dy, -dx); the point passes when it is on or inside every edge with this
		 	// sign, which depends on the vertex winding order.
		 	normal.x = (m_Verts[(i + 1) % mult].y - m_Verts[i].y);
		  	normal.y = (m_Verts[i].x - m_Verts[(i + 1) % mult].x);
	
		  	Vector2 cur;
		  	cur.x = pt.x - m_Verts[i].x;
		  	cur.y = pt.y - m_Verts[i].y;
	
		  	float dot = Vector2.Dot(cur, normal);
		  	// The SMALL_FLOAT tolerance keeps points lying on an edge counted as inside.
		  	if (dot < -TSMath.SMALL_FLOAT)
		  	{ 
		    	return false;
		  	}
		}
	
		return true;
	}

	/// <summary>
	/// Checks vertices only, which is enough for a convex container. An empty test_poly is always
	/// contained.
	/// </summary>
	public bool Contains( Poly2D test_poly )
	{
		for( int index1 = 0; index1 < test_poly.NumVerts; index1++ )
		{
			if( this.Contains( test_poly.Verts[index1] ) == false )
				return false;
		}
		
		return true;
	}

	// return the center of the poly
	public Vector2 GetCenter()
	{
		Vector2 Center = Vector2.zero;
		for( int i = 0; i < this.NumVerts; i++ )
		{
			Center += m_Verts[i];
		}
		
		// Average of the vertices, not the area centroid; with no vertices this divides by zero.
		Center /= (float)this.NumVerts;
		return Center;
	}

	// grow the polygon by pushing each point out
	public void Grow( float size )
	{
		// this expensive but meh for now, same with normalization stuff
		Vector2 Center = GetCenter();
		
		// The bounding box is rebuilt from scratch, since growing moves every vertex.
		m_Min = new Vector2( Mathf.Infinity, Mathf.Infinity );
		m_Max = new Vector2( Mathf.NegativeInfinity, Mathf.NegativeInfinity );

		// GROW
		for( int i = 0; i < this.NumVerts; i++ )
		{
			Vector2 vert = m_Verts[i];
			Vector2 new_normal = vert - Center;
			// A vertex at the centre normalizes to zero and does not move.
			new_normal.Normalize();
			new_normal *= size;
			vert += new_normal;
				
			if( vert.x < m_Min.x )
				m_Min.x = vert.x;
			if( vert.x > m_Max.x )
				m_Max.x = vert.x;

			if( vert.y < m_Min.y )
				m_Min.y = vert.y;
			if( vert.y > m_Max.y )
				m_Max.y = vert.y;
			
			m_Verts[i] = vert;
		}
		
		m_CachedAreaDirty = true;
	}

	public void GetBBox( out Vector2 min, out Vector2 max )
	{
		min = m_Min;
		max = m_Max;
	}

	// returns true if the polygon is convex, false otherwise
	public bool IsConvex()
	{
		int i, 
	        j,
	        k;
        int flag = 0;
        double z;

		int count = m_Verts.Count;
		if( count < 3 )
			return false;

      	// The sign of the cross product at each corner; seeing both signs means a turn in both
      	// directions, so not convex.
      	for (i = 0; i < count; i++)
	    {
	        j = (i + 1) % count;
	        k = (i + 2) % count;
	        z = (m_Verts[j].x - m_Verts[i].x) * (m_Verts[k].y - m_Verts[j].y);
	        z -= (m_Verts[j].y - m_Verts[i].y) * (m_Verts[k].x - m_Verts[j].x);
	        if (z < 0)
	            flag |= 1;
	        else if (z > 0)
	            flag |= 2;
	        if (flag == 3)
	            return false;
        }
	        
        // All collinear (flag 0) counts as not convex.
        if (flag != 0)
            return true;
        else
            return false;
    }
    
    public bool CollidesWith( LineSegment test_line, out Vector2 hit_loc )
    {
    	hit_loc = Vector2.zero;
    	
    	// Early outs are key to this, and the method keeps the intersection closest to the start of the test segment among all poly segments
    	if( ( test_line.A.x < m_Min.x && test_line.B.x < m_Min.x ) ||
    		( test_line.A.x > m_Max.x && test_line.B.x > m_Max.x ) ||
    		( test_line.A.y < m_Min.y && test_line.B.y < m_Min.y ) ||
    		( test_line.A.y > m_Max.y && test_line.B.y > m_Max.y ) )
		{
			return false;
		}

		bool bIntersect = false;
		// This value is replaced at the first hit; until then bIntersect guards its use.
		float min_dist_sq = TSMath.SMALL_FLOAT;
    	for( int i = 0, ct = NumVerts; i < ct; i++ )
    	{
    		Vector2 seg_start = m_Verts[i];
    		// Wraps to close the polygon, from the last vertex back to the first.
    		Vector2 seg_end = m_Verts[(i+1)%ct];
    		LineSegment seg = new LineSegment( seg_start, seg_end );
    		
    		Vector2 out_pt = Vector2.zero;
    		if( TSMath.LineSegmentIntersect( test_line, seg, out out_pt ) == true )
    		{
    			// The nearest hit is kept, measured from test_line.A.
    			float dist_sq = ( test_line.A - out_pt ).SqrMagnitude();
    			if( bIntersect == false )
				{
					bIntersect = true;
					min_dist_sq = dist_sq;
					hit_loc = out_pt;
				}
				else if( dist_sq < min_dist_sq )
				{
					min_dist_sq = dist_sq;
					hit_loc = out_pt;
				}
    		}
    	}
	
		return bIntersect;
    }
}
