/*
 * Counts how often closed paths wind around a point by tracking the quadrant, relative to the
 * point, where each segment starts and ends. GetTurns folds a path's per-segment sweeps with Add,
 * which sums signed quadrant deltas and splices in a one-quadrant Bridge where sweeps meet at one
 * point in different quadrants. ContainsPoint treats a nonzero total over all paths as inside.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Geometry
{
    class QuadrantSweep
    {
	    internal int Turns;
	    int startQuadrant;
	    int endQuadrant;
	    bool counterClockwise;
	    
	    internal int QuadrantDelta;
	    
	    global::Quaratia.Geometry.Vector2D startPoint;
	    global::Quaratia.Geometry.Vector2D endPoint;
	    
	    internal QuadrantSweep(global::Quaratia.Geometry.Vector2D a, global::Quaratia.Geometry.Vector2D b, bool c, bool d = true)
	    {
		    Turns = 0;
		    startQuadrant = GetQuadrant(a);
		    endQuadrant = GetQuadrant(b);
		    startPoint = a;
		    endPoint = b;
		    if (c)
		    {
			    // Binary minus binds tighter than ^, so this is the sign of a ^ (b - a); zero
			    // counts as counterclockwise.
			    counterClockwise = (a ^ b - a) >= 0;		    
		    }
		    else
		    {
			    counterClockwise = d;
		    }
		    
		    int fromQuadrant = startQuadrant;
		    int toQuadrant = endQuadrant;
		    // Shifting by four makes the delta's sign follow the direction: start 3, end 0
		    // counterclockwise gives 4 - 3 = 1, and start 0, end 3 clockwise gives -1.
		    if (endQuadrant < startQuadrant && counterClockwise)
		    {
			    toQuadrant += 4;
		    }
		    if (endQuadrant > startQuadrant && !counterClockwise)
		    {
			    toQuadrant -= 4;
		    }
		    
		    QuadrantDelta = toQuadrant - fromQuadrant;
	    }
	    
	    /// <summary>
	    /// Used by the object initializers in Bridge and Add, which set every field.
	    /// </summary>
	    QuadrantSweep() {}
	    
	    /// <summary>
	    /// A Y of 0 counts as below and an X of 0 as left, so the origin falls in quadrant 2.
	    /// </summary>
	    internal static int GetQuadrant(global::Quaratia.Geometry.Vector2D a){
		    if (a.Y > 0)
		    {
			    if (a.X > 0)
			    {
				    return 0;
			    }
			    return 1;
		    }
		    
		    if (a.X > 0)
		    {
			    return 3;
		    }
		    else
		    {
			    return 2;
		    }
	    }

        internal bool IsWholeTurn()
        {
            return startQuadrant == endQuadrant || QuadrantDelta % 4 == 0;
	    }

	    internal QuadrantSweep Bridge(QuadrantSweep a){
	        // Counterclockwise steps from this end to the other's start: end 3, start 0 gives 1.
	        // Only a single step either way is bridged; 0 or 2 yields null.
	        int b = global::Utilities.Numerics.NumericExtensions.PositiveModulo(a.startQuadrant + 4 - this.endQuadrant, 4);
	        
	        if (b == 1)
	        {
	        	return new QuadrantSweep
	        	{
	        		startQuadrant = this.endQuadrant,
	        		endQuadrant = a.startQuadrant,
	        		QuadrantDelta = 1,
	        		Turns = 0,
	        		counterClockwise = true,
	        		endPoint = a.startPoint,
	        		startPoint = this.endPoint
	        	};
	        }
	        
	        if (b == 3)
	        {
	        	return new QuadrantSweep
		    	{
		    		startQuadrant = this.endQuadrant,
		    		endQuadrant = a.startQuadrant,
		    		QuadrantDelta = -1,
		    		Turns = 0,
		    		counterClockwise = false,
		    		endPoint = a.startPoint,
		    		startPoint = endPoint
		    	};
	        }
	        
	        return null;
	    }
	    
	    internal QuadrantSweep Add(QuadrantSweep other)
	    {
	        if (other.startQuadrant != this.endQuadrant && this.endPoint == other.startPoint)
	        {
	        	return Add(Bridge(other).Add(other));
	        }
	        
			int totalLength = QuadrantDelta + other.QuadrantDelta;
			// Turns are recomputed from the summed delta, truncating toward zero: 4 gives 1, -5
			// gives -1.
			int totalPasses = (int) Math.Truncate(totalLength / 4d);
                
            return new QuadrantSweep
            {
            	startQuadrant = startQuadrant,
            	endQuadrant = other.endQuadrant,
            	QuadrantDelta = totalLength,
            	Turns = totalPasses,
            	counterClockwise = totalLength >= 0 ? true : false,
            	startPoint = startPoint,
            	endPoint = other.endPoint
            };
        }
        
        internal static bool ContainsPoint<TSegment>(global::Quaratia.Geometry.Vector2D a, IEnumerable<List<TSegment>> b) where TSegment : iA8Z.nA8X
        {
	        // Nonzero winding rule: turns from separate paths may cancel.
	        return b.Sum(path => QuadrantSweep.GetTurns(a, path)) != 0;
	    }

		internal static int GetTurns<TSegment>(global::Quaratia.Geometry.Vector2D a, List<TSegment> b) where TSegment : iA8Z.nA8X
		{
			QuadrantSweep c = null;
			foreach (TSegment segment in b)
			{
				QuadrantSweep d = segment.RFNw(a);
				// An empty path leaves c null, giving 0 turns.
				c = c != null ? c.Add(d) : d;
			}

			if (c == null)
			{
				return 0;
			}
			
			return c.Turns;
	    }
	}
}
