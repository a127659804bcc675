namespace Trxu
{
    /// <summary>
    /// Build B's crossing on a path segment: the segment (FcO5), the curve parameter where the
    /// crossing lies on it (YcOy, 0 at the segment's start and 1 at its end) and the crossing
    /// point (pcOJ). Crossings come in pairs, one for each of the two segments that meet.
    /// </summary>
    public class xrx6
    {
        public readonly vrx0.CrxQ FcO5;

        public readonly double YcOy;

        public irxv.srxh pcOJ;

        public xrx6(vrx0.CrxQ segment, double parameter, irxv.srxh point)
        {
            FcO5 = segment;
            YcOy = parameter;
            pcOJ = point;
        }

        /// <summary>The crossing at the start of a line interval: its line, start parameter
        /// and start point.</summary>
        internal xrx6(mrKl.LineInterval interval)
            : this(interval.Line, interval.StartT, interval.Start)
        {
        }
    }
}
