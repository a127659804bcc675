/*
 * Routes an orthogonal connector across a grid of horizontal and vertical lines built around the
 * shapes, then turns the route it finds into corner points. FindPath calls FindShortestPath, which
 * sets up the grid and runs a best-first search over immutable Path states. PickSteps expands each
 * state into one-line moves, and CostHorizontal or CostVertical prices each move by the shape
 * edges it crosses. Score combines crossings, segment lengths and turn penalties, and shares the
 * best result per grid point with later paths through the minScore array; ManhattanDistance adds
 * the remaining distance. The static ConstructBlackoutPoint, CanGo and BlackoutDestination test a
 * start or end point against a shape's bounding rectangle without using the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using Quaratia.Utility;
using Quaratia.Utils;
using Wintellect.PowerCollections;

namespace Quaratia.DocumentModel.Objects
{
  internal class FindPathGrid : ConnectorGrid
  {
    //
    // For the connectors
    //
    private static bool CanGoInOpposite(Direction last, Direction first)
    {
      // Returns true only when both directions lie on the same axis, so Down after Up or Left
      // after Left counts. FindPath uses this to decide whether the last run needs an extra corner
      // before End.
      if (last == Direction.None || first == Direction.None)
      {
        return false;
      }
      if (last == Direction.Up || last == Direction.Down)
      {
        return first == Direction.Up || first == Direction.Down;
      }
      return first == Direction.Left || first == Direction.Right;
    }

    // penalty for each further turn of the path
    private static readonly int[] Balance = { 250, 500, 1000, 1000, 1000, 2000, 10000, 10000 };

    //
    // For the shapes
    //
    private struct InflectionPoint
    {
      /// <summary>
      /// Index into vLines; together with y it names a grid crossing rather than a coordinate, and
      /// -1 marks a value that matched no line.
      /// </summary>
      public short x;
      public short y;

      private uint Int32Val
      {
        // Packs x into the upper 16 bits and y into the lower 16. The cast to ushort stops a
        // negative y from spreading sign bits, e.g. x 2 and y 3 give 0x00020003.
        get => (uint) (x << 16 | (ushort) y);
      }

      public static bool operator ==(InflectionPoint a, InflectionPoint b)
      {
        // Compares both indices. Equal pairs also give equal Int32Val, which keeps equality and
        // GetHashCode consistent for the dictionary in FindShortestPath.
        unchecked
        {
          if (a.y != b.y)
          {
            return false;
          }
          return a.x == b.x;
        }
      }

      public static bool operator !=(InflectionPoint a, InflectionPoint b)
      {
        return !(a == b);
      }

      public override bool Equals(object obj)
      {
        if (!(obj is InflectionPoint))
        {
          return false;
        }
        var other = (InflectionPoint) obj;
        return this == other;
      }

      public override int GetHashCode()
      {
        var val = Int32Val;
        return val.GetHashCode();
      }

      public override string ToString()
      {
        // Prints the row index before the column index.
        return $"[{y}, {x}]";
      }
    }

    /// <summary>
    /// One move of a route: the grid crossing it reaches and the direction travelled to reach it.
    /// </summary>
    private struct PathStep
    {
      public Direction Arrival;

      public InflectionPoint Location;

      // number of crossings caused by this step
      public short Movement;

      /// <summary>
      /// Number of moves from the start; PickSteps sets it to the previous step's Depth plus one.
      /// </summary>
      public short Depth;

      public override string ToString()
      {
        return $"({Location.y}, {Location.x}), {Arrival}, Cost = {Movement}";
      }
    }

    /// <summary>
    /// A search state. A queued Path is never changed afterwards, because AddStep returns a copy
    /// with a fresh, longer array.
    /// </summary>
    private class Path
    {
      public PathStep[] steps;

      // Cumulated score
      public int AccumulatedCost;

      /// <summary>
      /// Index of the step where the current straight run began, i.e. its corner; it is 0 while the
      /// run starts at the first step.
      /// </summary>
      public int Always_The_Last_One;

      /// <summary>
      /// Sum of Movement over the steps of the current straight run only.
      /// </summary>
      public int movementCost;

      public Path AddStep(PathStep step)
      {
        // MemberwiseClone copies AccumulatedCost and the run fields. The steps reference is
        // replaced next, so the parent's array is left untouched.
        var newVersion = (Path)MemberwiseClone();
        newVersion.steps = new PathStep[steps.Length + 1];
        for (var k = 0; k < steps.Length; k++)
        {
          newVersion.steps[k] = steps[k];
        }
        // A change of direction starts a new run: the previous last step becomes the corner, and
        // the crossing count restarts with this step. Example: arrivals Right, Right followed by a
        // Down step give Always_The_Last_One = 1.
        if (steps.Any() && step.Arrival != steps.Last().Arrival)
        {
          newVersion.Always_The_Last_One = steps.Length - 1;
          newVersion.movementCost = step.Movement;
        }
        else
        {
          newVersion.movementCost += step.Movement;
        }
        newVersion.steps[steps.Length] = step;
        return newVersion;
      }
    }

    internal IEnumerable<global::Geometry.Vector2D> FindPath(Query parameters)
    {
      var path = FindShortestPath(parameters);
      // The first and last points are the exact Start and End. In between, a point is emitted
      // wherever the arrival changes from one step to the next, with None arrivals ignored.
      yield return parameters.Start;

      // steps[0] is the start state; its arrival is the start side's direction, or None.
      var previous = path.steps[0];
      for (var index = 1; index < path.steps.Length; index++)
      {
        var current = path.steps[index];
        if (current.Arrival != previous.Arrival && previous.Arrival != Direction.None && current.Arrival != Direction.None)
        {
          yield return PointFor(previous.Location);
        }
        previous = current;
      }

      var lastStep = path.steps[path.steps.Length - 1];
      // When the end side is a single side and the last run is not on its axis, the last grid
      // point is emitted, so the final leg to End turns there.
      var endDirection = RefinePositionToDirection(parameters.EndSide);
      if (endDirection != Direction.None && !CanGoInOpposite(lastStep.Arrival, endDirection))
      {
        yield return PointFor(lastStep.Location);
      }
      yield return parameters.End;
    }

    private InflectionPoint InflectionFor(global::Geometry.Vector2D point)
    {
      var inflection = new InflectionPoint();
      // Looks up the line indices whose coordinates match within 0.01; either index is -1 when no
      // line matches.
      inflection.y = IndexOfY(point.Y);
      inflection.x = IndexOfX(point.X);
      return inflection;
    }

    private global::Geometry.Vector2D PointFor(InflectionPoint inflection)
    {
      return new global::Geometry.Vector2D(vLines[inflection.x].X, hLines[inflection.y].Y);
    }

    private short IndexOfY(double y)
    {
      for (var i = 0; i < hLines.Count; i++)
      {
        // The first match wins, so of two lines closer together than 0.01 the lower index is
        // returned.
        if (Math.Abs(hLines[i].Y - y) < 0.01)
        {
          return (short) i;
        }
      }
      return -1;
    }

    private short IndexOfX(double x)
    {
      for (var i = 0; i < vLines.Count; i++)
      {
        if (Math.Abs(vLines[i].X - x) < 0.01)
        {
          return (short) i;
        }
      }
      return -1;
    }

    /// <summary>
    /// Prices a path from its last corner onward instead of summing every step. It reuses the best
    /// cost and turn count recorded at that corner, charges 5000 per crossing in the current run,
    /// and raises the run's length on each axis to the power 1.1, so a 100-unit run costs 158. A
    /// new turn adds Balance[turns]; e.g. the third turn adds Balance[2] = 1000.
    /// </summary>
    private int Score(Path path, int[,] minScore)
    {
      var steps = path.steps;
      var lastStep = steps[steps.Length - 1];
      var turnIndex = path.Always_The_Last_One;
      var turnStep = steps[turnIndex];
      var cost = 0;
      var turns = 0;
      var turnPoint = turnStep.Location;
      // Paths of one or two steps have no earlier corner and start from zero. Otherwise minScore
      // holds cost << 3 | turns at the corner.
      if (steps.Length > 2)
      {
        var recorded = minScore[turnPoint.y, turnPoint.x];
        // The upper bits hold the cost and the low three bits a turn count from 0 to 7, e.g. 8010
        // unpacks to cost 1001 and 2 turns.
        cost = recorded >> 3;
        turns = recorded & 7;
      }
      cost += path.movementCost * 5000;
      var point = lastStep.Location;
      if (point.y != turnPoint.y)
      {
        cost += (int) Math.Pow(Math.Abs(hLines[point.y].Y - hLines[turnPoint.y].Y), 1.1);
      }
      if (point.x != turnPoint.x)
      {
        cost += (int) Math.Pow(Math.Abs(vLines[point.x].X - vLines[turnPoint.x].X), 1.1);
      }
      // A run that leaves the start in a new direction (turnIndex 0) is not charged a turn. The
      // turn count stops at 7, the last index of Balance.
      if (turnStep.Arrival != lastStep.Arrival && turnIndex != 0)
      {
        cost += Balance[turns];
        if (turns < 7)
        {
          turns++;
        }
      }
      var best = minScore[point.y, point.x] >> 3;
      // A stored 0 means the point has not been scored yet; after that, only a cheaper cost
      // replaces the entry. Later paths that turn here therefore build on the best known prefix,
      // not on their own.
      if (best == 0 || cost < best)
      {
        minScore[point.y, point.x] = cost << 3 | turns;
      }
      return cost;
    }

    /// <summary>
    /// Counts what a horizontal move from left to step passes and stores the total in
    /// step.Movement. Each shape line (one with no ConnectorIds) between the two columns adds 1 per
    /// edge spanning this row, unless the edge belongs to an exempt object on an exempt side. Edges
    /// lying on the row itself and overlapping the move add 2 each. Columns run over [x0, x1), or
    /// [x0, x1] when inclusive.
    /// </summary>
    private void CostHorizontal(PathStep left, ref PathStep step, bool inclusive, List<ValueTypes.ValuePair<Guid, Position>> exemption)
    {
      var higherOriginalIndex = left.Location.y;
      // Edges are bounded in Index values, so the row's Index is compared, not its position in
      // hLines.
      var higherY = hLines[higherOriginalIndex].Index;
      short newMovement = 0;
      global::Shared.Numerics.NumberExtensions.Order(left.Location.x, step.Location.x, out var x0, out var x1);
      var incX = inclusive ? x1 + 1 : x1;
      for (var i = x0; i < incX; i++)
      {
        var line1 = vLines[i];
        if (line1.ConnectorIds == null)
        {
          foreach (var edge in line1.Edges)
          {
            if (edge.StartLine <= higherY && edge.EndLine >= higherY
                && !exemption.Where(pair => pair.First.Equals(edge.ObjectId) && (pair.Second & edge.Side) != 0).Any())
            {
              newMovement++;
            }
          }
        }
      }
      var yOfIt = hLines[higherOriginalIndex];
      var x1Side = vLines[x1].Index;
      var x0Side = vLines[x0].Index;
      ExpandAt(yOfIt.Edges, x1Side, x0Side, ref newMovement);
      // For each exemption, a row within 10 units below or above counts as lying on the turning
      // point. Its Bottom or Top edges of the exempt object that overlap the move also add 2 each.
      foreach (var exemption1 in exemption)
      {
        var higher1 = higherOriginalIndex + 1;
        if (hLines.Count > higher1 && hLines[higher1].Y < hLines[higherOriginalIndex].Y + 10 + 0.01) // because it is now on the turning point
        {
          ExpandAt(hLines[higher1].Edges.Where(edge =>
            edge.ObjectId.Equals(exemption1.First) && edge.Side == Position.Bottom), x1Side, x0Side, ref newMovement);
        }
        if (0 < higherOriginalIndex && hLines[higherOriginalIndex].Y < hLines[higherOriginalIndex - 1].Y + 10 + 0.01) // because it is now on the turning point
        {
          ExpandAt(hLines[higherOriginalIndex - 1].Edges.Where(edge =>
            edge.ObjectId.Equals(exemption1.First) && edge.Side == Position.Top), x1Side, x0Side, ref newMovement);
        }
      }
      step.Movement = newMovement;
    }

    private static void ExpandAt(IEnumerable<HEdge> edges, int higherOriginalIndex, int lowerOriginalIndex, ref short newMovement)
    {
      // Adds 2 for each edge whose StartLine is below the upper bound and whose EndLine is at or
      // above the lower bound; e.g. bounds 3 and 5 match an edge from 4 to 6 but not one from 5 to
      // 9.
      newMovement = edges.Where(edge => higherOriginalIndex > edge.StartLine && lowerOriginalIndex <= edge.EndLine)
        .Aggregate(newMovement, (current, edge) => (short) (current + 2));
    }

    /// <summary>
    /// Vertical twin of CostHorizontal with rows and columns swapped; the nearby-line rule uses
    /// Right edges on the next column and Left edges on the previous one.
    /// </summary>
    private void CostVertical(PathStep left, ref PathStep step, bool inclusive, List<ValueTypes.ValuePair<Guid, Position>> exemption)
    {
      var higherOriginalIndex = left.Location.x;
      var higherX = vLines[higherOriginalIndex].Index;
      short newMovement = 0;
      global::Shared.Numerics.NumberExtensions.Order(left.Location.y, step.Location.y, out var y0, out var y1);
      var incY = inclusive ? y1 + 1 : y1;
      for (var i = y0; i < incY; i++)
      {
        var line1 = hLines[i];
        if (line1.ConnectorIds == null)
        {
          foreach (var edge in line1.Edges)
          {
            if (edge.StartLine <= higherX && edge.EndLine >= higherX
                && !exemption.Where(pair => pair.First.Equals(edge.ObjectId) && (pair.Second & edge.Side) != 0).Any())
            {
              newMovement++;
            }
          }
        }
      }
      var xOfIt = vLines[higherOriginalIndex];
      var y1Side = hLines[y1].Index;
      var y0Side = hLines[y0].Index;
      ExpandAt(xOfIt.Edges, y1Side, y0Side, ref newMovement);
      foreach (var exemption1 in exemption)
      {
        var higher1 = higherOriginalIndex + 1;
        if (vLines.Count > higher1 && vLines[higher1].X < vLines[higherOriginalIndex].X + 10 + 0.01) // because it is now on the turning point
        {
          ExpandAt(vLines[higher1].Edges.Where(edge =>
            edge.ObjectId.Equals(exemption1.First) && edge.Side == Position.Right), y1Side, y0Side, ref newMovement);
        }
        if (0 < higherOriginalIndex && vLines[higherOriginalIndex].X < vLines[higherOriginalIndex - 1].X + 10 + 0.01) // because it is now on the turning point
        {
          ExpandAt(vLines[higherOriginalIndex - 1].Edges.Where(edge =>
            edge.ObjectId.Equals(exemption1.First) && edge.Side == Position.Left), y1Side, y0Side, ref newMovement);
        }
      }
      step.Movement = newMovement;
    }

    private static void ExpandAt(IEnumerable<VEdge> edges, int higherOriginalIndex, int lowerOriginalIndex, ref short newMovement)
    {
      // Same overlap rule as the HEdge overload.
      newMovement = edges.Where(edge => higherOriginalIndex > edge.StartLine && lowerOriginalIndex <= edge.EndLine)
        .Aggregate(newMovement, (current, edge) => (short) (current + 2));
    }

    /// <summary>
    /// Yields up to four one-line moves from the path's last point and never goes straight back the
    /// way it came. Edges of the start object on its start sides are exempt while the point shares
    /// the origin's row or column. Edges of the end object on its end sides are exempt while the
    /// point shares the target's row or column.
    /// </summary>
    private IEnumerable<PathStep> PickSteps(Path p, InflectionPoint blackoutPoint, Query parameters)
    {
      var count = p.steps.Length;
      var left = p.steps[count - 1];
      var depth = (short) (left.Depth + 1);
      // When moving left or up, only the very first move from the start includes the far line in
      // its crossing count.
      var isFirst = count == 1;
      var origin = p.steps[0].Location;
      var current = left.Location;
      var exemptions = new List<ValueTypes.ValuePair<Guid, Position>>();
      if (parameters.StartObject != null)
      {
        if (origin.y == current.y)
        {
          exemptions.Add(new ValueTypes.ValuePair<Guid, Position>(parameters.StartObject.EmsJ(), parameters.StartSide & Position.FillHorizontal));
        }
        if (origin.x == current.x)
        {
          exemptions.Add(new ValueTypes.ValuePair<Guid, Position>(parameters.StartObject.EmsJ(), parameters.StartSide & Position.FillVertical));
        }
      }
      if (parameters.EndObject != null)
      {
        if (blackoutPoint.y == current.y)
        {
          exemptions.Add(new ValueTypes.ValuePair<Guid, Position>(parameters.EndObject.EmsJ(), parameters.EndSide & Position.FillHorizontal));
        }
        if (blackoutPoint.x == current.x)
        {
          exemptions.Add(new ValueTypes.ValuePair<Guid, Position>(parameters.EndObject.EmsJ(), parameters.EndSide & Position.FillVertical));
        }
      }

      if (left.Arrival != Direction.Right)
      {
        var index = current.x;
        // NextVLine only decides whether a usable column exists further left; the step itself
        // always moves to the adjacent column index.
        if (NextVLine(parameters.Id, -1, 0, ref index))
        {
          var step = new PathStep { Depth = depth, Location = current, Arrival = Direction.Left };
          step.Location.x--;
          CostHorizontal(left, ref step, isFirst, exemptions);
          yield return step;
        }
      }

      if (left.Arrival != Direction.Left)
      {
        var index = current.x;
        if (NextVLine(parameters.Id, 1, (short) (vLines.Count - 1), ref index))
        {
          var step = new PathStep { Depth = depth, Location = current, Arrival = Direction.Right };
          step.Location.x++;
          // Right and down moves include the far line only when the next usable line is the
          // target's and the move stays in the target's row or column.
          CostHorizontal(left, ref step, index == blackoutPoint.x && left.Location.y == blackoutPoint.y, exemptions);
          yield return step;
        }
      }

      if (left.Arrival != Direction.Down)
      {
        var index = current.y;
        if (NextHLine(parameters.Id, -1, 0, ref index))
        {
          var step = new PathStep { Depth = depth, Location = current, Arrival = Direction.Up };
          step.Location.y--;
          CostVertical(left, ref step, isFirst, exemptions);
          yield return step;
        }
      }

      if (left.Arrival != Direction.Up)
      {
        var index = current.y;
        if (NextHLine(parameters.Id, 1, (short) (hLines.Count - 1), ref index))
        {
          var step = new PathStep { Depth = depth, Location = current, Arrival = Direction.Down };
          step.Location.y++;
          CostVertical(left, ref step, index == blackoutPoint.y && left.Location.x == blackoutPoint.x, exemptions);
          yield return step;
        }
      }
    }

    private bool NextHLine(Guid owner, short step, short limit, ref short index)
    {
      // Steps index toward limit and stops at the first shape line or line owned by this
      // connector. It returns false without moving when index already equals limit.
      while (index != limit)
      {
        index += step;
        var line = hLines[index];
        if (line.ConnectorIds == null || line.ConnectorIds.Contains(owner))
        {
          return true;
        }
      }
      return false;
    }

    private bool NextVLine(Guid owner, short step, short limit, ref short index)
    {
      // Column twin of NextHLine.
      while (index != limit)
      {
        index += step;
        var line = vLines[index];
        if (line.ConnectorIds == null || line.ConnectorIds.Contains(owner))
        {
          return true;
        }
      }
      return false;
    }

    private int ManhattanDistance(Path path, InflectionPoint inflectionTo)
    {
      // Heuristic part of the priority: the distance from the path's end to the target along the
      // grid, rounded away from zero, e.g. 30.5 and 0 give 31.
      var lastMove = path.steps[path.steps.Length - 1].Location;
      return (int) Math.Round(Math.Abs(vLines[lastMove.x].X - vLines[inflectionTo.x].X)
             + Math.Abs(hLines[lastMove.y].Y - hLines[inflectionTo.y].Y), 0, MidpointRounding.AwayFromZero);
    }

    // Each single direction to the side of the same name; None and combined directions have no
    // entry.
    private static readonly Dictionary<Direction, Position> DirectionToPosition = new Dictionary<Direction, Position>
    {
      { Direction.Up, Position.Top },
      { Direction.Down, Position.Bottom },
      { Direction.Left, Position.Left },
      { Direction.Right, Position.Right }
    };

    static internal Direction RefinePositionToDirection(Position value)
    {
      // Only the four single sides map to a direction. Any combined or empty Position gives None,
      // which FindPath and the start state treat as no fixed direction.
      switch (value)
      {
        case Position.Left: return Direction.Left;
        case Position.Top: return Direction.Up;
        case Position.Right: return Direction.Right;
        case Position.Bottom: return Direction.Down;
        default: return Direction.None;
      }
    }

    private double MiddleOffset(Query parameters)
    {
      // Returns half the gap when start and end sides face each other across it; e.g. StartSide
      // Left at X 300 and EndSide Right at X 100 give 100. All other cases give 0.
      if (parameters.EndSide == Position.Right && parameters.StartSide == Position.Left
          && parameters.Start.X > parameters.End.X)
      {
        return Math.Abs(parameters.End.X - parameters.Start.X) / 2;
      }
      if (parameters.EndSide == Position.Left && parameters.StartSide == Position.Right
          && parameters.Start.X < parameters.End.X)
      {
        return Math.Abs(parameters.End.X - parameters.Start.X) / 2;
      }
      if (parameters.EndSide == Position.Top && parameters.StartSide == Position.Bottom
          && parameters.Start.Y < parameters.End.Y)
      {
        return Math.Abs(parameters.End.Y - parameters.Start.Y) / 2;
      }
      if (parameters.EndSide == Position.Bottom && parameters.StartSide == Position.Top
          && parameters.Start.Y > parameters.End.Y)
      {
        return Math.Abs(parameters.End.Y - parameters.Start.Y) / 2;
      }
      return 0;
    }

    /// <summary>
    /// Best-first search over grid points. pathRanks is the closed set: a point closes when a path
    /// ending there is first taken from the queue, and later paths to it are skipped, both when
    /// generated and when taken. The queue orders paths by Score plus ManhattanDistance. The first
    /// path taken whose end is the target is returned; an empty queue throws.
    /// </summary>
    private Path FindShortestPath(Query parameters)
    {
      // Both calls run before InflectionFor, which searches hLines and vLines as these calls leave
      // them.
      Initialize(parameters.GetObjects(), MiddleOffset(parameters));
      AddConnectorPoints(parameters.Start, parameters.End, parameters.Id);
      var startPosition = InflectionFor(parameters.Start);
      var inflectionTo = InflectionFor(parameters.End);

      var startState = new Path();
      startState.steps = new[] {new PathStep
      {
        Depth = 0,
        Arrival = RefinePositionToDirection(parameters.StartSide),
        Location = startPosition
      }};
      // Only the keys are used; the stored byte is always default.
      var pathRanks = new Dictionary<InflectionPoint, byte>();
      var minScore = new int[hLines.Count, vLines.Count];
      var priorityQueue = new OrderedBag<Path>((first, second) =>
      {
        // Scores lazily on the first comparison. Because Score writes to minScore, the table
        // changes when paths are compared, not when they are built.
        if (first.AccumulatedCost == 0 && first.steps.Any())
        {
          first.AccumulatedCost = Score(first, minScore) + ManhattanDistance(first, inflectionTo);
        }
        return first.AccumulatedCost - second.AccumulatedCost;
      }) { startState };

      while (priorityQueue.Count > 0)
      {
        var pickedPath = priorityQueue.RemoveFirst();
        var point = pickedPath.steps[pickedPath.steps.Length - 1].Location;

        if (pathRanks.ContainsKey(point))
        {
          continue;
        }
        if (point == inflectionTo)
        {
          return pickedPath;
        }
        pathRanks.Add(point, default);
        foreach (var step in PickSteps(pickedPath, inflectionTo, parameters))
        {
          if (pathRanks.ContainsKey(step.Location))
          {
            continue;
          }
          var newVersion = pickedPath.AddStep(step);
          // The clone carries the parent's cost, so the cost is cleared to be scored afresh.
          newVersion.AccumulatedCost = 0;
          // Adding to an empty bag compares nothing, and the comparer scores only its first
          // argument. A lone path is therefore scored here, so it is never ranked later with a
          // cost of 0.
          if (priorityQueue.Count == 0)
          {
            newVersion.AccumulatedCost = Score(newVersion, minScore) + ManhattanDistance(newVersion, inflectionTo);
          }
          priorityQueue.Add(newVersion);
        }
      }
      throw new Exception("Can't find the Destination!!");
    }

    public static bool ConstructBlackoutPoint(object debugId, global::Geometry.Vector2D sourceRefinedPoint, global::Geometry.Vector2D destinationRefinedPoint, Direction shouldMoveIntoDirection, Position sourceBlackoutFilter, ref global::Geometry.Vector2D blackoutPoint)
    {
      // Checks the start point against the source shape's bounding rectangle; a null or Connector
      // source returns false at once. Candidate points 5 units outside a side, aligned with the
      // destination, are tested with CanGo. The first candidate is the side matching
      // shouldMoveIntoDirection, if the filter contains it. Then come Bottom, Top, Left and Right,
      // each when its filter test passes and the direction is not the one excluded. The first
      // rejected candidate stays in blackoutPoint and false is returned; otherwise blackoutPoint
      // becomes sourceRefinedPoint and true is returned.
      if (debugId == null || debugId is Connector)
      {
        return false;
      }

      var sourceRect = ((YJv.oJ2) debugId).BoundingRect;
      // The map has no None entry, so shouldMoveIntoDirection must be a single direction here.
      var mainSide = DirectionToPosition[shouldMoveIntoDirection];

      if ((mainSide & sourceBlackoutFilter) != 0)
      {
        var nearest = FindNearestInflection(mainSide, sourceRect, destinationRefinedPoint);
        if (!CanGo(sourceRefinedPoint, nearest, sourceRect))
        {
          blackoutPoint = nearest;
          return false;
        }
      }

      if (G2e.a2K.HvxA(sourceBlackoutFilter) && shouldMoveIntoDirection != Direction.Down)
      {
        blackoutPoint = FindNearestInflection(Position.Bottom, sourceRect, destinationRefinedPoint);
        if (!CanGo(sourceRefinedPoint, blackoutPoint, sourceRect))
        {
          return false;
        }
      }

      if (G2e.a2K.Rvx6(sourceBlackoutFilter) && shouldMoveIntoDirection != Direction.Up)
      {
        blackoutPoint = FindNearestInflection(Position.Top, sourceRect, destinationRefinedPoint);
        if (!CanGo(sourceRefinedPoint, blackoutPoint, sourceRect))
        {
          return false;
        }
      }

      if (G2e.a2K.HvxU(sourceBlackoutFilter) && shouldMoveIntoDirection != Direction.Left)
      {
        blackoutPoint = FindNearestInflection(Position.Left, sourceRect, destinationRefinedPoint);
        if (!CanGo(sourceRefinedPoint, blackoutPoint, sourceRect))
        {
          return false;
        }
      }

      if (G2e.a2K.ivxp(sourceBlackoutFilter) && shouldMoveIntoDirection != Direction.Right)
      {
        blackoutPoint = FindNearestInflection(Position.Right, sourceRect, destinationRefinedPoint);
        if (!CanGo(sourceRefinedPoint, blackoutPoint, sourceRect))
        {
          return false;
        }
      }

      blackoutPoint = sourceRefinedPoint;
      return true;
    }

    private static global::Geometry.Vector2D FindNearestInflection(Position sourceBlackoutFilter, global::gxqi.Qxqy sourceRect, global::Geometry.Vector2D mostConcerned)
    {
      // Places a point 5 units outside the given side and keeps the other coordinate of
      // mostConcerned; e.g. Left at 100 with Y 40 gives (95, 40). Any other Position returns
      // mostConcerned unchanged.
      switch (sourceBlackoutFilter)
      {
        case Position.Left:
          return new global::Geometry.Vector2D(sourceRect.Left - 5, mostConcerned.Y);
        case Position.Top:
          return new global::Geometry.Vector2D(mostConcerned.X, sourceRect.Top - 5);
        case Position.Right:
          return new global::Geometry.Vector2D(sourceRect.Right + 5, mostConcerned.Y);
        case Position.Bottom:
          return new global::Geometry.Vector2D(mostConcerned.X, sourceRect.Bottom + 5);
        default:
          return mostConcerned;
      }
    }

    private static bool CanGo(global::Geometry.Vector2D start, global::Geometry.Vector2D destination, global::gxqi.Qxqy mustDodge)
    {
      // which side is closer to the destination, left or right?
      var rightness = destination.X - mustDodge.Left;
      // Picks the rectangle edge nearest to the destination, then tests whether start lies past
      // the destination toward the rectangle. Outside the rectangle a distance turns negative, so
      // that axis wins. Example: for a 100 by 100 rectangle at the origin and destination (-5,
      // 50), the left edge is chosen, and any start with X above -5 passes.
      var nearLeft = rightness < mustDodge.Width / 2;
      var horizontalDistance = nearLeft ? rightness : mustDodge.Width - rightness;

      // which side is closer to the destination, top or bottom?
      var topness = destination.Y - mustDodge.Top;
      var nearTop = topness < mustDodge.Height / 2;
      var verticalDistance = nearTop ? topness : mustDodge.Height - topness;

      if (horizontalDistance < verticalDistance)
      {
        return nearLeft ? start.X > destination.X : start.X < destination.X;
      }
      return nearTop ? start.Y > destination.Y : start.Y < destination.Y;
    }

    public static bool BlackoutDestination(object debugId, global::Geometry.Vector2D start, global::Geometry.Vector2D destination, bool toRight)
    {
      // Returns true for the overlap cases below and false for a null or Connector object. For
      // toRight, either the destination inside the rectangle's X range or the start inside its Y
      // range is tested against the other coordinates. Example: rectangle 0..100 both ways, start
      // (-50, 50), destination (150, 50). Start.Y is inside, 150 exceeds Left and -50 is under
      // Right, so the result is true.
      if (debugId == null || debugId is Connector)
      {
        return false;
      }

      var destinationRect = ((YJv.oJ2) debugId).BoundingRect;

      // from left to right   ----->
      if (toRight)
      {
        // Comparisons are strict, so a coordinate exactly on an edge counts as outside.
        if (destination.X > destinationRect.Left && destination.X < destinationRect.Right)
        {
          if (destination.Y < destinationRect.Bottom && start.Y > destinationRect.Top)
          {
            return true;
          }
          if (destination.Y > destinationRect.Top && start.Y < destinationRect.Bottom)
          {
            return true;
          }
        }
        if (start.Y > destinationRect.Top && start.Y < destinationRect.Bottom)
        {
          if (destination.X > destinationRect.Left && start.X < destinationRect.Right)
          {
            return true;
          }
          if (destination.X < destinationRect.Right && start.X > destinationRect.Left)
          {
            return true;
          }
        }
        return false;
      }

      // from top to bottom
      if (destination.Y > destinationRect.Top && destination.Y < destinationRect.Bottom)
      {
        if (destination.X > destinationRect.Left && start.X < destinationRect.Right)
        {
          return true;
        }
        if (destination.X < destinationRect.Right && start.X > destinationRect.Left)
        {
          return true;
        }
      }
      // Mirrors the second toRight test with axes swapped: a start inside the rectangle's X range
      // is checked against the Y values.
      if (start.X > destinationRect.Left && start.X < destinationRect.Right)
      {
        if (destination.Y < destinationRect.Bottom && start.Y > destinationRect.Top)
        {
          return true;
        }
        if (destination.Y > destinationRect.Top && start.Y < destinationRect.Bottom)
        {
          return true;
        }
      }
      return false;
    }
  }
}
