/*
 * Two parallel abstract bases, one generic over IxPathInfoMapAction<T> and one over
 * IxDiagramObjectPathsAction, both limit their targets to repeaters through SpecialSelectable and
 * a Filter holding only "RepeaterPath". IxRefreshRepeaterAction is the concrete action built on
 * the non-generic base. Before base mapping runs, it may replace one of its diagram object paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using DiagramObjectPath = global::CF6.oFZ;

namespace Quaratia.DocumentModel.Interaction
{
    public abstract class IxRepeaterAction<T> : IxPathInfoMapAction<T> where T : ActionInfo
    {
        /// <summary>
        /// The array is static, so every instance returns the same array instead of allocating one
        /// per call.
        /// </summary>
        private static readonly string[] _filter = { "RepeaterPath" };

        /// <summary>
        /// When mapVersions is omitted, null is passed on to the base constructor.
        /// </summary>
        public IxRepeaterAction(gzw.qzn options, Dictionary<string, double> mapVersions = null)
            : base(options, mapVersions)
        {
        }

        public IxRepeaterAction(gzw.qzn options, Guid id)
            : base(options, id)
        {
        }

        public override Quaratia.Platform.Containers SpecialSelectable { get { return Quaratia.Platform.Containers.Repeater; } }

        protected override IEnumerable<string> Filter
        {
            get { return _filter; }
        }
    }

    public abstract class IxRepeaterAction : IxDiagramObjectPathsAction
    {
        private static readonly string[] _filter = { "RepeaterPath" };

        protected IxRepeaterAction(gzw.qzn options)
            : base(options)
        {
        }

        protected IxRepeaterAction(gzw.qzn options, Guid id)
            : base(options, id)
        {
        }

        public override Quaratia.Platform.Containers SpecialSelectable { get { return Quaratia.Platform.Containers.Repeater; } }

        protected override IEnumerable<string> Filter
        {
            get { return _filter; }
        }
    }

    public class IxRefreshRepeaterAction : IxRepeaterAction
    {
        public override string EditorText
        {
            // The fixed prefix is followed by the base class's text for the targeted paths.
            get { return String.Format("Refresh Repeater {0}", DiagramObjectPathsText); }
        }
        public override string TypeName
        {
            get { return "RefreshRepeater"; }
        }

        public IxRefreshRepeaterAction(gzw.qzn options)
            : base(options)
        {
        }

        public IxRefreshRepeaterAction(gzw.qzn options, Guid id)
            : base(options, id)
        {
        }

        protected override void OnIxMapMappedObject()
        {
            // Only the first path that passes f0Jl is replaced. If none passes, the paths stay as
            // they are and mapping still goes on.
            var controlPath = DiagramObjectPaths.FirstOrDefault(path => path.f0Jl());
            if (controlPath != null)
                ReplacePath(controlPath, GetActualPath(DiagramObjectPath.e0Bz(Vmsi())));

            // The base call runs after the replacement, so base mapping sees the rewritten path.
            base.OnIxMapMappedObject();
        }
    }
}
