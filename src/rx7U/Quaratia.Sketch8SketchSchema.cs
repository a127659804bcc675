/*
 * Helpers for linking Jx7X objects along shared curves. gmLR decides which exit slot of a target a
 * source's curve arrives at, then fills that slot in the target's VmzQ, qmzq, imz4 and ymzu
 * tables. amLx breaks a sequence of pairs into closed runs wherever a Tmzm element appears twice.
 * zmLa and MmLi read a stored VmzQ value back to a slot, and wmLg picks the first Tmzm element of
 * a list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Linq.Expressions;
namespace rx7U
{
    public partial class Jx7X
    {
        private static void gmLR(Quaratia.Platform.Drawing.ExitDirection direction, object other, object self, int index, Quaratia.Platform.Drawing.ExitDirection sourceDirection)
        {
            Jx7X source = (Jx7X)other;
            Jx7X target = (Jx7X)self;

            // The curve to match is the source's Fmzx for Shape1Higher and its nmza for any other
            // direction; the checks below compare references only.
            lxqe.mxqK curve = direction == Quaratia.Platform.Drawing.ExitDirection.Shape1Higher ? source.Fmzx : source.nmza;

            bool matchesFirst = false;
            bool matchesSecond = false;
            double firstPosition = Double.NaN;
            double secondPosition = Double.NaN;

            // When the Tmzk branch matches, position 1.0 is used instead of OmzO.
            if (target.Tmzk && (object)target.Umzi == (object)curve)
            {
                matchesFirst = true;
                firstPosition = 1.0;
            }
            else if ((object)target.Fmzx == (object)curve)
            {
                matchesFirst = true;
                firstPosition = target.OmzO;
            }

            if (target.Rmz3 && (object)target.Jmzg == (object)curve)
            {
                matchesSecond = true;
                secondPosition = 1.0;
            }
            else if ((object)target.nmza == (object)curve)
            {
                matchesSecond = true;
                secondPosition = target.zmzR;
            }

            Quaratia.Platform.Drawing.ExitDirection assigned;
            // If neither side matches, the else branch below falls through to Shape1Lower.
            if (matchesFirst & matchesSecond)
            {
                // A slot is taken when qmzq already holds a key for it, so a free lower slot is
                // preferred before positions are compared.
                bool firstLowerTaken = target.qmzq.ContainsKey(Quaratia.Platform.Drawing.ExitDirection.Shape1Lower);
                bool secondLowerTaken = target.qmzq.ContainsKey(Quaratia.Platform.Drawing.ExitDirection.Shape2Lower);
                if (firstLowerTaken && !secondLowerTaken)
                {
                    assigned = Quaratia.Platform.Drawing.ExitDirection.Shape2Lower;
                }
                else if (!firstLowerTaken && secondLowerTaken)
                {
                    assigned = Quaratia.Platform.Drawing.ExitDirection.Shape1Lower;
                }
                else
                {
                    // Worked case: with limit 0.5, first 0.7 and second 0.3, only the first
                    // reaches the limit and Shape1Higher is chosen. With 0.6 and 0.8, both reach
                    // it and the smaller first position also gives Shape1Higher.
                    double limit = direction == Quaratia.Platform.Drawing.ExitDirection.Shape1Higher ? source.OmzO : source.zmzR;
                    if (firstPosition >= limit && secondPosition >= limit)
                    {
                        assigned = firstPosition < secondPosition
                            ? Quaratia.Platform.Drawing.ExitDirection.Shape1Higher
                            : Quaratia.Platform.Drawing.ExitDirection.Shape1Lower;
                    }
                    else
                    {
                        assigned = firstPosition >= limit
                            ? Quaratia.Platform.Drawing.ExitDirection.Shape1Higher
                            : Quaratia.Platform.Drawing.ExitDirection.Shape1Lower;
                    }
                }
            }
            else
            {
                assigned = matchesFirst
                    ? Quaratia.Platform.Drawing.ExitDirection.Shape1Higher
                    : Quaratia.Platform.Drawing.ExitDirection.Shape1Lower;
            }

            // The index is stored negated, and zmLa and MmLi compare against this stored value.
            target.VmzQ[assigned] = -index;
            target.qmzq[assigned] = source;
            lxqe.mxqK sourceCurve = source.imz4[direction];
            // A null source curve stays null; otherwise the target gets the result of SCxP, not
            // the source's reference.
            target.imz4[assigned] = sourceCurve == null ? null : sourceCurve.SCxP();
            // Copies whatever the target already holds under sourceDirection into the newly
            // assigned slot.
            target.ymzu[assigned] = target.ymzu[sourceDirection];
        }

        private static IEnumerable<List<XxAm.OffsetCurve>> amLx(List<ValueTypes.ValuePair<Jx7X, XxAm.OffsetCurve>> a)
        {
            // Work queue, taken from the front. Every split yields two strictly shorter lists, so
            // the loop ends.
            var queue = new List<List<ValueTypes.ValuePair<Jx7X, XxAm.OffsetCurve>>> { a };
            var results = new List<List<XxAm.OffsetCurve>>();
            while (queue.Any())
            {
                var list = queue.First();
                queue.RemoveAt(0);
                int startIndex = -1;
                int endIndex = -1;
                int listCount = list.Count;
                for (int i = 0; i < listCount; i++)
                {
                    if (list[i].First.Tmzm)
                    {
                        for (int j = i + 1; j < listCount; j++)
                        {
                            // Looks for the next occurrence of the same Tmzm object, compared by
                            // reference, so the first repeated pair in list order is used.
                            if (list[j].First.Tmzm && (object)list[i].First == (object)list[j].First)
                            {
                                startIndex = i;
                                endIndex = j;
                                break;
                            }
                        }

                        if (startIndex >= 0)
                        {
                            break;
                        }
                    }
                }
                if (startIndex >= 0)
                {
                    // Example: for A,B,C,A,D with A repeated, this queues A,B,C. The line below
                    // queues A,D, the tail rotated ahead of the head, so each piece keeps one copy
                    // of A.
                    queue.Add(list.GetRange(startIndex, endIndex - startIndex));
                    var l = list.GetRange(endIndex, listCount - endIndex);
                    l.AddRange(list.GetRange(0, startIndex));
                    queue.Add(l);
                }
                else results.Add(list.Select(x => x.Second).ToList());
            }
            return results;
        }
        private static Quaratia.Platform.Drawing.ExitDirection zmLa(object a, int b)
        {
            // Any value other than the Shape1Higher entry, including one never stored, maps to
            // Shape1Lower.
            if (b == ((Jx7X)a).VmzQ[Quaratia.Platform.Drawing.ExitDirection.Shape1Higher])
                return Quaratia.Platform.Drawing.ExitDirection.Shape1Higher;
            return Quaratia.Platform.Drawing.ExitDirection.Shape1Lower;
        }
        private static Quaratia.Platform.Drawing.ExitDirection MmLi(object a, int b)
        {
            // Same rule as zmLa for the Shape2 slots: anything but the Shape2Higher entry gives
            // Shape2Lower.
            if (b == ((Jx7X)a).VmzQ[Quaratia.Platform.Drawing.ExitDirection.Shape2Higher])
                return Quaratia.Platform.Drawing.ExitDirection.Shape2Higher;
            return Quaratia.Platform.Drawing.ExitDirection.Shape2Lower;
        }
        private static Jx7X wmLg(List<Jx7X> a)
        {
            Jx7X b = null;
            // Returns null for an empty list or one with no Tmzm element.
            if (a.Where(x => x.Tmzm).Any())
                b = a.Where(x => x.Tmzm).First();
            return b;
        }
    }
}
