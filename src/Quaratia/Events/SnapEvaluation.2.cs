using System;

using Rect = global::gxqi.Qxqy;

namespace Quaratia.Events
{
    public partial class SnapEvaluation
    {
        private partial struct Snap
        {
            /// <summary>An edge snap at the given value, for the given side of the rect.</summary>
            public Snap(Rect rect, SnapToLocation location, double value, bool copy)
            {
                Rect = rect;
                SnapLocation = location;
                Value = value;
                IsCopy = copy;
                IsVertical = false;
            }
        }

        /// <summary>
        /// The scope TargetBake gives out: it turns Bake over while it lives and gives the old
        /// value back when it is disposed, so adds made inside a using block are sorted once at
        /// its end.
        /// </summary>
        private sealed class BakeScope : IDisposable
        {
            private SnapEvaluation owner;
            private readonly bool value;

            public BakeScope(SnapEvaluation owner, bool value)
            {
                this.owner = owner;
                this.value = value;
                owner.SetBakeSnaps(!value);
            }

            public void Dispose()
            {
                if (owner != null)
                {
                    owner.SetBakeSnaps(value);
                    owner = null;
                }
            }
        }
    }
}
