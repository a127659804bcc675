/*
 * Builds a convex hull from 2D points with a gift-wrapping walk, then answers whether a point lies
 * inside the hull or within a distance of its edges. The constructor drops NaN and duplicate
 * points. It then walks the hull by taking, at each step, the point whose direction turns least
 * counterclockwise from the previous edge. The resulting cycle is stored in Points, with one
 * Segment per edge in Segments. DirectionVector supplies the angular order the walk relies on,
 * ranking vectors by quadrant and then by tangent. IsNear and Contains reuse the stored segments,
 * assigning the query point to each segment before asking it for a distance or a side.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Geometry.Hull
{
    using Geometry.Vectors;
    using Geometry.Lines;
    using dAPE = global::Quaratia.Geometry.Vector2D;

    public class ConvexHull
    {
        // Внутренняя структура, которая задает контур
        // Предоставляет все необходимые функции для проверки
        // на пересечение и проч.

        //  Конструктор преобразует входные точки в точки выпуклой
        //  оболочки, используя алгоритм Джарвиса.

        public readonly dAPE[] Points;
        /// <summary>
        /// Segment i runs from Points[i] to Points[i + 1], and the last segment wraps back to
        /// Points[0].
        /// </summary>
        public readonly List<Segment> Segments;


        public ConvexHull(IEnumerable<dAPE> points)
        {
            // Сначала удаляем все пустые точки и дубликаты.
            dAPE[] distinct = points.Where(x => !x.IsNaN)
                .GroupBy(z => z)
                .Select(y => y.Key)
                .ToArray();

            // Up to three points are kept in input order without a walk, so their winding is not
            // fixed; Contains accepts either winding.
            if (distinct.Length <= 3) { Points = distinct; } // Если же осталось меньше 4 точек, составлять оболочку нет смысла
            else
            {
                dAPE reference;
                dAPE nextPoint;

                // The walk starts at the first distinct point, which may lie inside the hull;
                // points visited before the walk enters the hull cycle are trimmed off after the
                // loop.
                reference = distinct[0];

                // формируем выпуклую оболочку
                List<dAPE> resultList = new List<dAPE>();
                // This is the direction of the previous edge; the first step measures from
                // straight up, (0, 1).
                dAPE resultBegin = new dAPE(0, 1);

                while (true)
                {

                    DirectionVector[] interceptions = distinct.Select(t => new DirectionVector(t - reference)).ToArray();

                    DirectionVector maxIntercept = new DirectionVector(resultBegin);
                    DirectionVector minBigIntercept = null, mixBigIntercept = null;
                    int mixArg = -1, minArg = -1;

                    for (int i = 0; i < interceptions.Length; i++)
                    {
                        if (distinct[i] != reference) // пропускаем точку с которой начинается итерация
                        {
                            int sign = interceptions[i].CompareTo(maxIntercept);

                            // Candidates at or past the previous edge direction compete for the
                            // smallest angle. Ties go to the farther point by |X|+|Y|, so
                            // collinear points are passed over in favour of the far end.
                            if (sign == 1 || sign == 0)
                            {
                                if (minBigIntercept == null)
                                {
                                    minBigIntercept = interceptions[i];
                                    minArg = i;
                                }
                                else
                                {
                                    int newMin = interceptions[i].CompareTo(minBigIntercept);

                                    if (newMin == -1 || (newMin == 0 &&
                                        Math.Abs(interceptions[i].X) + Math.Abs(interceptions[i].Y) >
                                        Math.Abs(minBigIntercept.X) + Math.Abs(minBigIntercept.Y)))
                                    {
                                        minBigIntercept = interceptions[i];
                                        minArg = i;
                                    }
                                }
                            }

                            // The smallest angle over all points is also tracked. It is used when
                            // no point lies at or past the previous direction, which happens when
                            // the sweep wraps past the end of the angular order.
                            if (mixBigIntercept == null)
                            {
                                mixBigIntercept = interceptions[i];
                                mixArg = i;
                            }
                            else
                            {
                                int newMax = interceptions[i].CompareTo(mixBigIntercept);

                                if (newMax == -1 || (newMax == 0 &&
                                    Math.Abs(interceptions[i].X) + Math.Abs(interceptions[i].Y) >
                                    Math.Abs(mixBigIntercept.X) + Math.Abs(mixBigIntercept.Y)))
                                {
                                    mixBigIntercept = interceptions[i];
                                    mixArg = i;
                                }
                            }
                        }
                    }

                    nextPoint = minBigIntercept != null ? distinct[minArg] : distinct[mixArg];

                    // The walk stops on reaching a point it has already taken; the cycle closes at
                    // that point.
                    if (resultList.Contains(nextPoint)) break;

                    resultList.Add(nextPoint);

                    // The direction of the new edge becomes the baseline for the next step's angle
                    // comparison.
                    resultBegin = nextPoint - reference;
                    reference = nextPoint;
                }

                // This counts the points visited before the repeated one. For example, a walk A,
                // B, C, D that returns to B gives 1, so Points becomes B, C, D.
                int nullsCount = resultList.TakeWhile(point => point != nextPoint).Count();

                Points = resultList.Skip(nullsCount).ToArray();
            }

            Segments = new List<Segment>();

            // Формирование отрезков
            for (int i = 0; i < Points.Length - 1; i++)
            {
                Segments.Add(new Segment(Points[i], Points[i + 1]));
            }

            // This is the closing edge; with a single point it joins that point to itself.
            Segments.Add(new Segment(Points[Points.Length - 1], Points[0]));
        }

        /// <summary>
        /// Returns true when any edge is closer than distance to the point, as measured by each
        /// Segment once the point has been assigned to it. The point stays stored on the segments
        /// afterwards.
        /// </summary>
        public bool IsNear(dAPE point, double distance)
        {
            bool result = false;

            foreach (Segment segment in Segments)
            {
                segment.Point = point;
                result = result || segment.GetDistanceToSegment() < distance;
            }

            return result;
        }

        public bool Contains(dAPE point)
        {
            // Проверка принадлежности

            // Если точек меньше трёх, оболочка не имеет площади
            if (Points.Length <= 2) return false;

            // A point is inside unless different edges place it on opposite sides. A side result
            // of 0 sets neither flag, so it never rules a point out.
            bool leftSeen = false;
            bool rightSeen = false;

            for (int i = 0; i < Points.Length; i++)
            {
                Segments[i].Point = point;
                int offset = Segments[i].GetSide();

                if (offset == 1)
                {
                    //лежит ли точка слева хотя бы от одного отрезка
                    if (rightSeen) return false;
                    leftSeen = true;
                    continue;
                }

                if (offset == -1)
                {
                    //лежит ли точка справа хотя бы от одного отрезка
                    if (leftSeen) return false;
                    rightSeen = true;
                }
            }

            return true;
        }

    }
}

namespace Geometry.Vectors
{
    using dAPE = global::Quaratia.Geometry.Vector2D;

    /// <summary>
    /// Orders 2D vectors by counterclockwise angle from the positive X axis: first by quadrant,
    /// then by tangent within the quadrant.
    /// </summary>
    public class DirectionVector : IComparable
    {
        // Описание 2д вектора

        internal readonly double X;
        internal readonly double Y;

        public DirectionVector(dAPE vector)
        {
            X = vector.X;
            Y = vector.Y;
        }

        public int CompareTo(object obj)
        {
            // Any object that is not a DirectionVector compares as equal.
            if (!(obj is DirectionVector other)) return 0;

            int quadrant = GetQuadrant(this);
            int otherQuadrant = GetQuadrant(other);

            if (quadrant != otherQuadrant)
            {
                if (quadrant > otherQuadrant) return 1;
                return -1;
            }

            // Значит угол лежит в одном квадранте, значит можно сравнять по тангенсу
            // Вычисляем и сравниваем тангенсы

            double tangent = Y / X;
            double otherTangent = other.Y / other.X;

            if (global::Utilities.Numerics.NumericExtensions.IsNear(tangent, otherTangent, 1e-05)) return 0;

            // When both X values are near zero the tangents are infinite or undefined, so the two
            // vectors are treated as equal.
            if (global::Utilities.Numerics.NumericExtensions.IsZero(X, 1e-05) && global::Utilities.Numerics.NumericExtensions.IsZero(other.X, 1e-05)) return 0;

            if (tangent > otherTangent) return 1;
            else return -1;
        }

        /// <summary>
        /// Quadrants are numbered counterclockwise: 0 for X&gt;0,Y&gt;0; 1 for X&lt;=0,Y&gt;0; 2
        /// for X&lt;=0,Y&lt;=0; 3 for X&gt;0,Y&lt;=0. Axis vectors follow these strict tests, so
        /// (1, 0) falls in 3 and (0, 1) in 1.
        /// </summary>
        private int GetQuadrant(DirectionVector vector)
        {
            // Вычисляем в каком квадранте вектор

            if (vector.X > 0)
                if (vector.Y > 0) return 0;
                else return 3;

            if (vector.Y > 0) return 1;

            return 2;

        }
    }
}
