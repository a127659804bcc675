/*
 * Each text interaction is stored as an offset point with optional rotation and scaling points,
 * plus a flag that marks whether a later segment follows. A zero rotation or scaling point means
 * that component is absent: MovePoint leaves it at zero, and the interaction checks treat it like
 * a point equal to the offset. Static builders turn flat point streams or MoveInfo lists into
 * interaction lists. Other helpers reorder those lists or reassign their flags. The type is a
 * struct, so list helpers must copy an element, change the copy and write it back.
 */
using System.Collections.Generic;
using System.Linq;
using Types.Coordinates;

namespace Types.Text
{
    /// <summary>
    /// Value type, so a copy read from a list or indexer never changes the stored element.
    /// </summary>
    public struct TextInteractionStyle
    {
        public Point Offset;

        public Point Rotation;

        public Point Scaling;

        /// <summary>
        /// Backing field of HigherSegmentExists.
        /// </summary>
        private bool _isLastSegment;

        /// <summary>
        /// Never assigned, so it keeps the default value: every point at its default and the flag
        /// false.
        /// </summary>
        public static readonly TextInteractionStyle Default;

        public bool HigherSegmentExists
        {
            get => _isLastSegment;
            set
            {
                _isLastSegment = value;
            }
        }

        /// <summary>
        /// True when the offset is zero; rotation and scaling are not checked.
        /// </summary>
        public bool IsZeroTransform() => Offset.IsZero();

        /// <summary>
        /// True only when both rotation and scaling are non-zero.
        /// </summary>
        public bool IsDefaultTransform() => !Rotation.IsZero() && !Scaling.IsZero();

        public TextInteractionStyle(Point offset, bool isLastSegment)
        {
            Scaling = Point.Zero;
            Rotation = Point.Zero;
            Offset = offset;
            // The field is assigned first because a struct constructor must set every field before
            // it can call the property setter.
            _isLastSegment = false;
            HigherSegmentExists = isLastSegment;
        }

        public TextInteractionStyle(Point offset, Point rotation, Point scaling, bool isLastSegment)
        {
            Offset = offset;
            Rotation = rotation;
            Scaling = scaling;
            _isLastSegment = false;
            HigherSegmentExists = isLastSegment;
        }

        public static bool operator ==(TextInteractionStyle a, TextInteractionStyle b)
        {
            // Offset is compared with ==, while rotation and scaling use Point.EqualsTo. The flag
            // must also match.
            return a.Offset == b.Offset && a.Rotation.EqualsTo(b.Rotation) &&
                   a.Scaling.EqualsTo(b.Scaling)
                   && a.HigherSegmentExists == b.HigherSegmentExists;
        }

        public static bool operator !=(TextInteractionStyle a, TextInteractionStyle b)
        {
            return !(a == b);
        }


        public bool Equals(TextInteractionStyle other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is TextInteractionStyle interaction && Equals(interaction);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the four compared members with the usual multiply-by-397 and XOR steps.
                // The unchecked block lets the multiplications wrap on overflow.
                int hashCode = Offset.GetHashCode();
                hashCode = (hashCode * 397) ^ Rotation.GetHashCode();
                hashCode = (hashCode * 397) ^ Scaling.GetHashCode();
                hashCode = (hashCode * 397) ^ HigherSegmentExists.GetHashCode();
                return hashCode;
            }
        }

        public void Translate(Point value)
        {
            // Moves the offset to value and shifts rotation and scaling by the same delta, so
            // their positions relative to the offset stay the same. For example, offset (1,1) and
            // value (4,5) give diff (3,4), which is added to both other points.
            var diff = value - Offset;
            Offset = value;
            Scaling += diff;
            Rotation += diff;
        }

        public void SortTextStyle(Point value)
        {
            // Adds value to all three points, including rotation and scaling points that are zero.
            Offset = Offset + value;
            Rotation = Rotation + value;
            Scaling = Scaling + value;
        }
        
        public static bool IsOneTransformInteraction(IList<TextInteractionStyle> list)
        {
            // Accepts at most two elements; an empty list gets through both loops with index -1
            // and returns true.
            if (list.Count > 2)
                return false;
            int index = -1;
            for (int i = 0; i < list.Count; i++)
            {
                var seg = list[i];
                if (!seg.HigherSegmentExists) 
                    continue;
                // A second flagged element fails the check.
                if (index > -1)
                {
                    return false;
                }

                index = i;
            }

            if (index == -1)
                return true;

            var higherSegment = list[index];

            // The flagged element passes only if its scaling is zero or equals its offset.
            if (!higherSegment.IsZeroTransformInteraction())
                return false;

            // Moves to the element that IndexCycle.Next picks, which must then have a zero
            // rotation or one equal to its offset.
            IndexCycle.Next(list.Count, ref index);
            higherSegment = list[index];

            return higherSegment.IsDefaultInteraction();
        }

        public TextInteractionStyle MovePoint(Mapping<Point, Point> move)
        {
            Point newPoint = move.Invoke(Offset);

            Point newScalling;
            // Zero components are not passed to move, so an absent point stays absent after the
            // mapping.
            if (!Scaling.IsZero())
            { 
                newScalling = move.Invoke(Scaling);
            }
            else
            {
                newScalling = Point.Zero;
            }


            Point newRotation;
            if (!Rotation.IsZero())
            { 
                newRotation = move.Invoke(Rotation);
            }
            else
            {
                newRotation = Point.Zero;
            }

            return new TextInteractionStyle(newPoint, newRotation, newScalling, HigherSegmentExists);
        }

        public bool IsZeroTransformInteraction()
        {
            // A scaling point on the offset counts the same as no scaling point.
            return Scaling.IsZero() || Scaling == Offset;
        }

        public bool IsDefaultInteraction()
        {
            return Rotation.IsZero() || Rotation == Offset;
        }

        public static bool CheckSelfDefaultInteraction(TextInteractionStyle first, TextInteractionStyle second)
        {
            return first.Offset == second.Offset && first.IsZeroTransformInteraction() && second.IsDefaultInteraction();
        }

        public static IEnumerable<TextInteractionStyle> GetTransformInteractions(IEnumerable<Point> points)
        {
            using IEnumerator<Point> enumerator = points.GetEnumerator();
            
            // Reads the points in threes after a leading offset and scaling. For a, b, c, d, e, f
            // the first pass gives (a, rotation 0, b), then (d, c, e), and f ends the loop as the
            // last rotation.
            enumerator.MoveNext();
            var offsetPoint = enumerator.Current;
            enumerator.MoveNext();
            Point scalingPoint = enumerator.Current;
            var interactions = new List<TextInteractionStyle>
                {new TextInteractionStyle(offsetPoint, Point.Zero, scalingPoint, true)};
            Point rotationPoint;
            while (true)
            {
                enumerator.MoveNext();
                rotationPoint = enumerator.Current;
                if (!enumerator.MoveNext())
                    break;
                var offset = enumerator.Current;
                enumerator.MoveNext();
                var scaling = enumerator.Current;
                interactions.Add(new TextInteractionStyle(offset, rotationPoint, scaling, true));
            }

            // The first element is rebuilt with the final rotation point, so for the example it
            // becomes (a, f, b) and the sequence closes back on its start.
            interactions[0] = new TextInteractionStyle(offsetPoint, rotationPoint, scalingPoint, true);
            return interactions;
        }

        public static IEnumerable<TextInteractionStyle> GetInteractions(IEnumerable<Point> points)
        {
            using IEnumerator<Point> enumerator = points.GetEnumerator();
            
            // For a, b, c, d, e, f, g this yields (a, 0, b, true), then (d, c, e, true), then (g,
            // f, 0, false). The last offset has no scaling and clears the flag.
            enumerator.MoveNext();
            var offset = enumerator.Current;
            enumerator.MoveNext();
            var point = enumerator.Current;
            var interactions = new List<TextInteractionStyle> {new TextInteractionStyle(offset, Point.Zero, point, true)};
            while (true)
            {
                enumerator.MoveNext();
                var rotationPoint = enumerator.Current;
                enumerator.MoveNext();
                var offsetPoint = enumerator.Current;
                if (!enumerator.MoveNext())
                {
                    interactions.Add(new TextInteractionStyle(offsetPoint, rotationPoint, Point.Zero, false));
                    break;
                }
                interactions.Add(new TextInteractionStyle(offsetPoint, rotationPoint, enumerator.Current, true));
            }

            return interactions;
        }

        public static IEnumerable<TextInteractionStyle> GetInteractions(List<MoveInfo> inputPoints, bool isFirstPointLocalSpace)
        {
            // Each item's rotation comes from the previous item's P1. The first item wraps around
            // and takes the last item's P1.
            var addLast = inputPoints.Last();
            var result = new List<TextInteractionStyle>();
            foreach (var item in inputPoints)
            {
                var p0 = item.P0;
                var p2 = item.P2;
                var p1 = addLast.P1;
                // In this mode, a control point equal to P0 is replaced by zero so it counts as
                // absent.
                if (isFirstPointLocalSpace)
                {
                    if (p0 == p1)
                        p1 = Point.Zero;
                    if (p0 == p2)
                        p2 = Point.Zero;
                }

                result.Add(new TextInteractionStyle(p0, p1, p2, item.HigherSegmentExists));
                addLast = item;
            }

            return result;
        }

        /// <summary>
        /// Copies this interaction with the given flag.
        /// </summary>
        public TextInteractionStyle CreateLastCopy(bool v)
        {
            return new TextInteractionStyle(Offset, Scaling, Rotation, v);
        }
        
        /// <summary>
        /// Меняет порядок элементов на обратный; последний становится первым и наоборот
        /// </summary>
        public static IEnumerable<TextInteractionStyle> Swap(List<TextInteractionStyle> list)
        {
            // Reverses the order, and each copy takes the flag of the element before it in the
            // original order. The original first element, now last, takes the flag of the original
            // last element.
            var lastIndex = list.Count;
            var result = new TextInteractionStyle[lastIndex];

            var lastItem = list[lastIndex - 1];
            for (int i = lastIndex - 1; i >= 0; i--)
            {
                var value = list[lastIndex - i - 1];
                result[i] = value.CreateLastCopy(lastItem.HigherSegmentExists);
                lastItem = value;
            }

            return result;
        }

        public static void SwapInteractions(List<TextInteractionStyle> list)
        {
            // Because the list holds structs, the element is removed, changed as a local copy and
            // added back. The last element loses the flag and the first gains it. Throws on an
            // empty list.
            var lastItem = list.Last();
            list.RemoveAt(list.Count - 1);

            lastItem.HigherSegmentExists = false;
            list.Add(lastItem);
            var firstItem = list.First();
            list.RemoveAt(0);

            firstItem.HigherSegmentExists = true;
            list.Insert(0, firstItem);
        }

        public static void MakeMatrixSegments(List<TextInteractionStyle> interactions)
        {
            int index = -1;
            // Finds the last unflagged element, skipping the final element.
            for (int i = 0; i < interactions.Count - 1; i++)
            {
                var list = interactions[i];
                if (!list.HigherSegmentExists)
                {
                    index = i;
                }
            }

            if (index < 0)
                return;

            // Moves everything up to and including that element to the end. For flags [T, F, T,
            // T], index 1 gives the order 2, 3, 0, 1, so the list now ends on the unflagged
            // element.
            var temp = interactions.GetRange(0, index + 1);
            interactions.RemoveRange(0, index + 1);
            interactions.AddRange(temp);
        }
    }
}
