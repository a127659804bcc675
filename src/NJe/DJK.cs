namespace NJe
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A fragment of a diagram's annotation tree: top-level annotations and the replies of each,
    /// with the id of the note it hangs under (Root). Build A holds it as KIK0.AnnotationCollection;
    /// the copy and the id maps are in DJK.2.cs.
    /// </summary>
    public partial class DJK
    {
        private Guid root;

        private readonly List<YJW.mJD> annotations;

        private readonly Dictionary<YJW.mJD, List<YJW.mJD>> children;

        /// <summary>The given annotations become top-level ones with no replies.</summary>
        public DJK(params YJW.mJD[] anns)
        {
            annotations = new List<YJW.mJD>();
            children = new Dictionary<YJW.mJD, List<YJW.mJD>>();
            annotations.AddRange(anns);
        }

        public Guid Root
        {
            get => root;
            set => root = value;
        }

        /// <summary>The top-level annotations.</summary>
        public IEnumerable<YJW.mJD> yTXw()
        {
            return annotations;
        }

        /// <summary>True when there is any top-level annotation.</summary>
        public bool vTXh()
        {
            return Wgh.zgc.tTqa(annotations);
        }

        /// <summary>Adds an annotation under the parent, or at the top when the parent is null.</summary>
        public void yTpS(YJW.mJD annotation, YJW.mJD parent)
        {
            if (parent == null)
            {
                annotations.Add(annotation);
                return;
            }

            // A reply list is made only when the first reply is added.
            if (!children.ContainsKey(parent)) children[parent] = new List<YJW.mJD>();
            children[parent].Add(annotation);
        }

        /// <summary>The replies of an annotation; a new empty array when it has none.</summary>
        public IEnumerable<YJW.mJD> mTpn(YJW.mJD annotation)
        {
            return children.ContainsKey(annotation)
                ? children[annotation]
                : new YJW.mJD[0];
        }
    }
}
