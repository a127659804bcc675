namespace EdgeCrossings {
    internal class EdgeCrossing {
        internal readonly nA0X.BA0W CrossEdge;
        internal readonly nA0X.BA0W Edge;

        internal Quaratia.Platform.Drawing.Elbow ElbowKind;

        internal EdgeCrossing(nA0X.BA0W edge, nA0X.BA0W crossEdge) {
            Edge = edge;
            CrossEdge = crossEdge;
            ElbowKind = GetElbow(edge, crossEdge);
        }

        public override string ToString() {
            return $"edge {Edge.YAJV} cross edge {CrossEdge.YAJV}";
        }

        /// <summary>
        /// Compares the cross edge's direction at cAWM with the edge's direction at tAWq. Parallel
        /// directions with a positive dot product form a straight elbow.
        /// </summary>
        internal Quaratia.Platform.Drawing.Elbow GetElbow(nA0X.BA0W edge, nA0X.BA0W crossEdge) {
            var crossDirection = crossEdge.WAeo(crossEdge.cAWM);
            var direction = edge.WAeo(edge.tAWq);
            var parallel = direction.IsParallel(crossDirection, 0.0005);
            if (parallel && direction * crossDirection > 0.0) {
                return Quaratia.Platform.Drawing.Elbow.Straight;
            }

            var forward = crossEdge.side != -1;
            // When the directions are parallel, the BFNT values replace them, since the cross
            // product of parallel vectors is zero. The sign of the cross product, flipped when
            // side is -1, separates outer from inner.
            var positive = ((parallel?crossEdge.BFNT(crossEdge.cAWM):crossDirection) ^ (parallel?edge.BFNT(edge.tAWq):direction)) > 0.0;
            if (forward ^ positive) {
                return Quaratia.Platform.Drawing.Elbow.Outer;
            }

            return Quaratia.Platform.Drawing.Elbow.Inner;
        }
    }
}
