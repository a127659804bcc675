/*
 * Traces closed loops through a graph of Jx7X nodes joined by shapes. Nodes with Tmzm set act as
 * crossings where a Shape2 exit may be taken; other nodes are left by Shape1Higher in OmLJ and in
 * the first walk of wmL4. OmLJ cuts one loop into WxQQ segments at those crossings, and mmLq cuts
 * a sub-path out of an indexed list of pieces. wmL4 walks the same graph twice: the first walk
 * stores a side of +1 or -1 per exit in VmzQ, the HmzJ visited flags are then cleared, and the
 * second walk reads those sides back to build OffsetCurve lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Drawing;
using CxQ7;
using LxAn;
using lxqe;
using oP8;
using Oxq5;
using vxqL = global::Geometry.Vector2D;
using XxAm;
using Shared.Numerics;

namespace rx7U
{
    public partial class Jx7X
    {
        #region Loops

        /// <summary>
        /// Splits the loop that contains a[0] into segments that start and end at crossing nodes,
        /// marking each exit it takes in HmzJ; an empty list throws at a[0].
        /// </summary>
        private static List<WxQQ> OmLJ( List<Jx7X> a )
        {
            // Identifies the segments in a loop.
            var returnSegments = new List<WxQQ>();

            // first node.
            var firstnode = a[0];
            // Walks Shape1Higher links from the first node until it finds a crossing or comes back
            // to the start, so a loop with no crossings can be recognised.
            var node = firstnode;
            while ((node.Tmzm == false) && (node.qmzq[ExitDirection.Shape1Higher] != firstnode))
            {
                node = node.qmzq[ExitDirection.Shape1Higher];
            }

            // Is the graph loop is only for vertical edges.
            if ( node.Tmzm == false )
            {
                // the shapes on the stack.
                var shapeStack = new List<Axqg> { (Axqg)firstnode.imz4[ExitDirection.Shape1Higher] };
                // With no crossings the whole loop becomes one segment; its exits are marked in
                // HmzJ as they are collected.
                firstnode.HmzJ[ExitDirection.Shape1Higher] = true;
                node = firstnode.qmzq[ExitDirection.Shape1Higher];
                while ( node != firstnode )
                {
                    // put it on the stack
                    shapeStack.Add( (Axqg)node.imz4[ExitDirection.Shape1Higher] );
                    // mark it as visited
                    node.HmzJ[ExitDirection.Shape1Higher] = true;
                    node = node.qmzq[ExitDirection.Shape1Higher];
                }

                // Start and end are both the first node, because the segment closes on itself.
                returnSegments.Add( new WxQQ { mmYY = shapeStack, mmY6 = false, zmYp = firstnode, hmYX = firstnode } );
                return returnSegments;
            }

            // get the first direction to follow at the node.
            var shape1HigherFree = !node.HmzJ[ExitDirection.Shape1Higher];
            // A crossing whose Shape1Higher exit is already visited is left by Shape2Higher
            // instead.
            var exitDirection = shape1HigherFree ? ExitDirection.Shape1Higher : ExitDirection.Shape2Higher;
            var nextNode = node.qmzq[exitDirection];
            var segmentShapes = new List<Axqg> { (Axqg)node.imz4[exitDirection] };
            node.HmzJ[exitDirection] = true;
            // Records which curve the walk came along, so the next crossing can pick the exit that
            // continues that curve.
            var nodeEntranceCurve = (Axqg)( shape1HigherFree ? node.Fmzx : node.nmza );
            var segmentStartNode = node;
            // The walk ends when it returns to the crossing it started from, which then closes the
            // last segment.
            while ( nextNode != node )
            {
                if ( nextNode.Tmzm == true )
                {
                    // a crossing node closes the current segment.
                    returnSegments.Add( new WxQQ { mmYY = segmentShapes, mmY6 = false, zmYp = segmentStartNode, hmYX = nextNode } );
                    // The crossing just reached becomes the start of the next segment, which
                    // begins with an empty shape list.
                    segmentStartNode = nextNode;
                    segmentShapes = new List<Axqg>();
                    // A crossing that was already left by Shape1Higher must now be left by
                    // Shape2Higher; otherwise ImLu decides from the curve that was followed in.
                    if ( nextNode.HmzJ[ExitDirection.Shape1Higher] )
                        exitDirection = ExitDirection.Shape2Higher;
                    else
                        exitDirection = ImLu( nextNode, nodeEntranceCurve ) ? ExitDirection.Shape1Higher : ExitDirection.Shape2Higher;
                }
                else
                    exitDirection = ExitDirection.Shape1Higher;

                // Each step adds the shape on the chosen exit and marks that exit visited, so a
                // crossing is not left twice the same way.
                segmentShapes.Add( (Axqg)nextNode.imz4[exitDirection] );
                // mark it as visited
                nextNode.HmzJ[exitDirection] = true;
                nodeEntranceCurve = (Axqg)( exitDirection == ExitDirection.Shape1Higher ? nextNode.Fmzx : nextNode.nmza );
                nextNode = nextNode.qmzq[exitDirection];
            }

            // Closes the last segment back at the crossing the walk started from.
            returnSegments.Add( new WxQQ { mmYY = segmentShapes, mmY6 = false, zmYp = segmentStartNode, hmYX = node } );
            return returnSegments;
        }

        /// <summary>
        /// Returns true when curve b belongs to node a's Shape1 side. Checks run in order: Fmzx
        /// gives true, then Umzi (only when Tmzk is set) gives true, then nmza gives false, then
        /// Jmzg gives true. Because the parameters are typed object, each == compares references.
        /// </summary>
        private static bool ImLu( object a, object b )
        {
            if ( ( (Jx7X)a ).Fmzx == b )
                return true;
            if ( ( (Jx7X)a ).Tmzk )
            {
                if ( ( (Jx7X)a ).Umzi == b )
                    return true;
                if ( ( (Jx7X)a ).nmza == b )
                    return false;
            }
            else if ( ( (Jx7X)a ).nmza == b )
                return false;

            if ( ( (Jx7X)a ).Jmzg == b )
                return true;
            return false;
        }

        /// <summary>
        /// Cuts the path from point c on the piece indexed b to point f on the piece indexed e. For
        /// pieces indexed 0 to 3 with b=1 and e=3, the result is the part of piece 1 after c, all
        /// of piece 2, and the part of piece 3 before f.
        /// </summary>
        internal static List<mxqK> mmLq( List<mxqK> a, int b, vxqL c, double d, int e, vxqL f, double g )
        {
            var lowerIndex = b;
            // When both points lie on one piece and c comes first by parameter, the piece is split
            // at c and f and element [1] of the result, the part between the two points, is
            // returned.
            if ( b == e && d < g )
            {
                var p3 = a.First( u => u.wWTS == lowerIndex );
                var n2X = new List<vxqL> { c, f };
                var p0 = p3.SWT7( n2X, null, 0.5 )
                    .ToArray();
                return new List<mxqK> { p0[1] };
            }

            var index = 0;
            var stop = false;
            var output = new List<mxqK>();
            while ( !stop )
            {
                var p3 = a[index];
                if ( lowerIndex == p3.wWTS )
                {
                    if ( c != p3.VWT5 )
                    {
                        // Splits the start piece at c and keeps the last part, which runs from c
                        // onward, tagging it with the piece index.
                        var q4X = ( (Axqg)p3 ).bWTp( c ).Last();
                        q4X.wWTS = lowerIndex;
                        output.Add( (mxqK)q4X );
                    }

                    stop = true;
                }

                // The index is advanced past the start piece, so the second loop begins at the
                // piece after it.
                NumberExtensions.IncrementWrap( a.Count, ref index );
            }

            stop = false;
            while ( !stop )
            {
                var p3 = a[index];
                // Pieces between the start and end indices are copied whole; the piece indexed e
                // is cut at f and keeps its first part.
                if ( e == p3.wWTS )
                {
                    if ( f != p3.kWTe )
                    {
                        var m1Xg = ( (Axqg)p3 ).bWTp( f ).First();
                        m1Xg.wWTS = e;
                        output.Add( (mxqK)m1Xg );
                    }

                    stop = true;
                }
                else
                {
                    output.Add( p3 );
                }

                NumberExtensions.IncrementWrap( a.Count, ref index );
            }

            return output;
        }

        /// <summary>
        /// Converts lists of xxAf into lists of OffsetCurve, each curve given a side. Lists that
        /// form loops through the node graph get sides from two walks over it, and all other lists
        /// are wrapped unchanged.
        /// </summary>
        internal static List<List<OffsetCurve>> wmL4( IEnumerable<List<xxAf>> inputOCF )
        {
            var ocF = new List<List<xxAf>>( );
            var returnList = new List<List<OffsetCurve>>( );
            foreach ( var segElement in inputOCF )
            {
                // A list holding a null, or exactly two elements that both have kWTn set, skips
                // the graph and is wrapped as it is.
                if ( segElement.Any( s => s == null ) ||
                     ( segElement.Count == 2 && segElement.First().kWTn && segElement.Last().kWTn ) )
                    returnList.Add( segElement.Select( j => new OffsetCurve( j ) ).ToList() );
                else
                    ocF.Add( segElement );
            }

            // With nothing left to route through the graph, only the wrapped lists are returned.
            if ( !ocF.Any() )
                return returnList;

            // set1 is the node graph shared by both walks; wmLg is called again after each walk
            // and the walking stops when it returns null.
            var set1 = Wmjf<xxAf>( ocF, double.NaN );
            var node = wmLg( set1 );


            while ( node != null )
            {
                // lastOrientation and orientationSetNode remember the previous exit, so gmLR can
                // relate its side to the next exit taken.
                int lastOrientation = 0;
                xxAf linkToFollowHere = null;
                Jx7X orientationSetNode = null;
                ExitDirection directionTaken = ExitDirection.Null;
                // follow each bend link that does not have an assignemnt
                while ( true )
                {
                    ExitDirection exitDir;
                    var tmzmCond = node.Tmzm;
                    // At a crossing, Shape2Higher is taken only when Shape1Higher is already
                    // visited, or when fmjV rejects and vmj2 accepts the curve that was followed
                    // in.
                    if ( tmzmCond )
                    {
                        if ( node.HmzJ[ExitDirection.Shape1Higher] )
                        {
                            exitDir = ExitDirection.Shape2Higher;
                        }
                        else if ( linkToFollowHere == null )
                        {
                            exitDir = ExitDirection.Shape1Higher;
                        }
                        else
                        {
                            exitDir = ExitDirection.Shape1Higher;
                            if ( node.fmjV( linkToFollowHere ) )
                                exitDir = ExitDirection.Shape1Higher;
                            else if ( node.vmj2( linkToFollowHere ) )
                            {
                                exitDir = ExitDirection.Shape2Higher;
                            }
                        }
                    }
                    else
                    {
                        exitDir = ExitDirection.Shape1Higher;
                    }

                    // Get the sign of the subgraph that the exit will take us into.
                    // This is used to resolve the orientation of this segmeent at the exit node
                    var curr = node.fmzs[exitDir] == 0 ? 1 : node.fmzv[exitDir] == 0 ? -1 : Math.Abs( node.fmzs[exitDir] ) < Math.Abs( node.fmzv[exitDir] ) ? 1 : -1;
                    // with the direction being traveled for this edge being declared,
                    // get the shape that the line exit will take us to
                    linkToFollowHere = (xxAf)( exitDir == ExitDirection.Shape1Higher ? node.Fmzx : node.nmza );
                    // Here are the two post conditions/pre conditions that enable a bend lin, to
                    // be drawn into a loop
                    // check if this exit has been followed so it bridge's two polys - exit here

                    // this one checks if the exit that will be taken has been visited.
                    if ( node.VmzQ.ContainsKey( exitDir ) && node.HmzJ[exitDir] )
                    {
                        // Reaching an exit that already has a side and is visited means the loop
                        // is closed; the last pair of exits is passed to gmLR before leaving.
                        if ( orientationSetNode != null )
                        {
                            gmLR( directionTaken, orientationSetNode, node, lastOrientation, exitDir );
                        }

                        break;
                    }

                    // curr is always 1 or -1. A zero in fmzs gives 1, otherwise a zero in fmzv
                    // gives -1, otherwise the smaller magnitude decides; for example fmzs=3 and
                    // fmzv=-2 gives -1.
                    if ( curr != 0 )
                    {
                        node.VmzQ[exitDir] = curr;
                        if ( orientationSetNode != null )
                            gmLR( directionTaken, orientationSetNode, node, lastOrientation, exitDir );
                    }

                    // The current node and exit become the previous exit for the next step.
                    orientationSetNode = node;
                    directionTaken = exitDir;
                    node = node.HmLM( exitDir, true );
                    if ( curr == 0 )
                        orientationSetNode.HmzJ[directionTaken] = false;
                    lastOrientation = curr;
                }

                // find next loop...
                node = wmLg( set1 );
            }

            // Clears every visited flag so the second walk can use HmzJ afresh to track which
            // exits it has used.
            foreach ( var setNode in set1 )
            {
                setNode.HmzJ[ExitDirection.Shape1Higher] = false;
                setNode.HmzJ[ExitDirection.Shape1Lower] = false;
                if ( setNode.Tmzm )
                {
                    setNode.HmzJ[ExitDirection.Shape2Higher] = false;
                    setNode.HmzJ[ExitDirection.Shape2Lower] = false;
                }
            }

            // find next loop...
            node = wmLg( set1 );

            var loopList = new List<List<OffsetCurve>>( );
            // Set the orientation here for each non-loop edge in the graph.
            // ready for declaration of similar parrallel lines below
            while ( node != null )
            {
                // Each walk starts and ends at nodeToStart; it can leave the start because
                // nextOrientation is still 0 on the first step.
                var nodeToStart = node;
                int nextOrientation = 0;
                xxAf curveEnterShape = null;

                var shapeStack = new List<ValueTypes.ValuePair<Jx7X, OffsetCurve>>( );

                // follow each bend link
                while ( node != nodeToStart || nextOrientation == 0 )
                {
                    // First step: takes the first exit already flagged in HmzJ and reads its side
                    // from VmzQ. First throws if no exit is flagged.
                    ExitDirection chosenDirection = ExitDirection.Null;
                    if ( nextOrientation == 0 )
                    {
                        chosenDirection = node.HmzJ.Keys.First( a => node.HmzJ[a] == true );
                        nextOrientation = node.VmzQ[chosenDirection];
                    }
                    else
                    {
                        // Later steps choose only among exits not yet flagged; with none left, the
                        // walk stops early.
                        var possbileDirections = node.HmzJ.Keys.Where( a => node.HmzJ[a] == false ).ToList( );
                        if ( possbileDirections.Count == 0 )
                            break;
                        if ( node.Tmzm )
                        {
                            {
                                // we finally get to decide that the line makes this direction.
                                // check the subgraph entrance on 45 degree curve.
                                {
                                    // At a crossing, a single free exit is taken directly.
                                    // Otherwise MmLi or zmLa is chosen depending on whether the
                                    // Shape1 or the Shape2 pair of sides match, and the choice
                                    // depends on which curve the walk came in on.
                                    if ( possbileDirections.Count( ) < 2 )
                                        chosenDirection = possbileDirections[0];
                                    else if ( node.Fmzx == curveEnterShape || mmzI.Contains( chosenDirection ) && node.Tmzk && node.Umzi == curveEnterShape )
                                    {
                                        chosenDirection = node.VmzQ[ExitDirection.Shape1Higher] == node.VmzQ[ExitDirection.Shape1Lower]
                                            ? MmLi( node, nextOrientation )
                                            : zmLa( node, nextOrientation );
                                        // If the chosen exit is already used, the first free exit
                                        // outside mmzI is taken, when there is one.
                                        if ( possbileDirections.Contains( chosenDirection ) == false )
                                        {
                                            // get anyone available that is not on the curve
                                            var otherOption = possbileDirections.Where( a => mmzI.Contains( a ) == false ).ToList( );
                                            // we know there is always a lower curve left now.
                                            if ( otherOption.Any( ) )
                                                chosenDirection = otherOption.First( );
                                        }
                                    }
                                    else
                                    {
                                        chosenDirection = node.VmzQ[ExitDirection.Shape2Higher] == node.VmzQ[ExitDirection.Shape2Lower]
                                            ? zmLa( node, nextOrientation )
                                            : MmLi( node, nextOrientation );

                                        // Here the fallback keeps only exits whose mmzI membership
                                        // matches the chosen one, since KmLO is true when exactly
                                        // one of the two is in mmzI.
                                        if ( possbileDirections.Contains( chosenDirection ) == false )
                                        {
                                            // get anyone available that is not on the curve
                                            var otherOption = possbileDirections.Where( a => KmLO( a, chosenDirection ) == false ).ToList( );
                                            // we know there is always a lower curve left now.
                                            if ( otherOption.Any( ) )
                                                chosenDirection = otherOption.First( );
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // follow the 90 deg line first, unless it has been visited already.
                            chosenDirection = possbileDirections.Count( ) >= 2 ? zmLa( node, nextOrientation ) : possbileDirections[0];
                        }
                    }

                    // Each shape on the path becomes an OffsetCurve whose side is the value read
                    // at the start node; it does not change during the walk.
                    if ( node.imz4[chosenDirection] != null )
                    {
                        var rxAm = new OffsetCurve( (xxAf)node.imz4[chosenDirection] ) { side = nextOrientation };
                        shapeStack.Add( new ValueTypes.ValuePair<Jx7X, OffsetCurve>( node, rxAm ) );
                    }

                    // Records the curve that the chosen exit follows, so the next crossing can
                    // compare it with Fmzx and Umzi and the next node can avoid using it again.
                    switch ( chosenDirection )
                    {
                        case ExitDirection.Shape1Lower:
                            curveEnterShape = (xxAf)( node.Tmzk ? node.Umzi : node.Fmzx );
                            break;
                        case ExitDirection.Shape1Higher:
                            curveEnterShape = (xxAf)node.Fmzx;
                            break;
                        case ExitDirection.Shape2Higher:
                            curveEnterShape = (xxAf)node.nmza;
                            break;
                        default:
                            curveEnterShape = (xxAf)( node.Rmz3 ? node.Jmzg : node.nmza );
                            break;
                    }

                    var nextNode = node.HmLM( chosenDirection, true );
                    // At the next node one free exit is flagged as used, preferring one that does
                    // not carry the curve just followed; with a single free exit, that one is
                    // flagged.
                    var workout = ( nextNode.HmzJ.Keys.Where( a => nextNode.HmzJ[a] == false ) ).ToList( );
                    if ( workout.Any( ) )
                    {
                        var linetovisit = workout.First( );
                        if ( workout.Count( ) > 1 )
                        {
                            var enteredCurve = curveEnterShape;
                            var otherLines = workout.Where( a => nextNode.imz4[a] != enteredCurve ).ToList( );
                            linetovisit = otherLines.Any( ) ? otherLines.First( ) : workout.First( );
                        }

                        nextNode.HmzJ[linetovisit] = true;
                    }
                    node = nextNode;
                }

                // The next start node is fetched before the collected pairs are grouped by amLx
                // into curve lists.
                node = wmLg( set1 );
                if ( shapeStack.Any( ) )
                    loopList.AddRange( amLx( shapeStack ) );
            }

            // Lists wrapped without the graph come after all loop results.
            loopList.AddRange( returnList );
            return loopList;
        }

        /// <summary>
        /// True when exactly one of the two directions is in mmzI.
        /// </summary>
        private static bool KmLO( ExitDirection a, ExitDirection b )
        {
            return mmzI.Contains( a ) ^ mmzI.Contains( b );
        }

        #endregion
    }

}
