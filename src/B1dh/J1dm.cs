/*
 * Works through the cells of the current selection and a map of their earlier values. Commit
 * visits every cell of every selected range through j1do and passes F1dj an empty value with that
 * cell's stored value. vLCy passes F1dj each stored value with an empty one, in the reverse order.
 * The stored values come in through h1dv and must be set before Commit, because each cell is
 * looked up in that map.
 */
using System;
using System.Collections.Generic;
using RepeaterValues;
using hUXG;
using MV8j;
using RIkh;
using YUlT;

namespace B1dh
{
    public class J1dm : t1dH.n1d9
    {
        /// <summary>
        /// Keyed by (row, column); the ClearCell indexer throws KeyNotFoundException for any
        /// selected cell that has no entry here.
        /// </summary>
        private Dictionary<(int, int), CellValue> previousValues;
        private readonly global::Quaratia.Geometry.Vector2D scrollLocation;
        private readonly TUXY<KUlH>.KMJB selection;

        public Dictionary<(int, int), CellValue> M1df()
        {
            return previousValues;
        }

        public void h1dv(Dictionary<(int, int), CellValue> values)
        {
            previousValues = values;
        }

        public global::Quaratia.Geometry.Vector2D ScrollLocation
        {
            get
            {
                return scrollLocation;
            }
            private init
            {
                scrollLocation = value;
            }
        }

        private TUXY<KUlH>.KMJB Selection
        {
            get
            {
                return selection;
            }
            init
            {
                selection = value;
            }
        }

        public TUXY<KUlH>.KMJB K1dS()
        {
            return Selection.dMJG();
        }

        /// <summary>
        /// Orders two bounds ascending, so Sort(5, 2) gives (2, 5); equal inputs come back
        /// unchanged.
        /// </summary>
        public static (int, int) Sort(int first, int second)
        {
            if (first >= second)
            {
                return (second, first);
            }
            else
            {
                return (first, second);
            }
        }

        /// <summary>
        /// A range's corners may be given in any order, so both axes are sorted first; bounds are
        /// inclusive, so a range from (3,1) to (2,2) visits (2,1), (2,2), (3,1) and (3,2).
        /// </summary>
        public void j1do(Action<int, int> action)
        {
            foreach (var cell in Selection.lMJX())
            {
                cell.Deconstruct(out ValueTypes.ValuePair<int, int> start, out ValueTypes.ValuePair<int, int> end);
                start.Deconstruct(out int r1, out int c1);
                end.Deconstruct(out int r2, out int c2);
                (r1, r2) = Sort(r1, r2);
                (c1, c2) = Sort(c1, c2);
                for (int r = r1; r <= r2; r++)
                {
                    for (int c = c1; c <= c2; c++)
                    {
                        action(r, c);
                    }
                }
            }
        }

        public override void Commit()
        {
            base.Commit();
            j1do(ClearCell);
            // NI7Y runs once after all the selected cells have been handled, and only when g1dt is
            // set.
            if (g1dt)
            {
                Data.NI7Y();
            }
        }

        public override void vLCy()
        {
            base.vLCy();
            foreach (var patch in M1df())
            {
                (int r, int c) = patch.Key;
                var before = patch.Value;
                F1dj(before, new CellValue(""), r, c, false, g1dt);
            }
        }

        private void ClearCell(int row, int column)
        {
            F1dj(new CellValue(""), M1df()[(row, column)], row, column, false, g1dt);
        }
    }
}
