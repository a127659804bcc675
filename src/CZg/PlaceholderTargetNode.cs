/*
 * A node with the fixed target id UgIP and the text WgIv. Because IsPlaceholder is true, BuildText
 * also yields WgIv unless an earlier flag or a reference object takes priority.
 */
using System;
using hOX;

namespace CZg {
    public class PlaceholderTargetNode : AZb.TargetNode {
        private readonly Guid targetId = J9E.k9T.UgIP;
        public PlaceholderTargetNode() => Text = J9E.k9T.WgIv;

        public override Guid GetTargetId() => targetId;

        public override bool IsPlaceholder => true;

        public override bool IFmi() => false;

        private bool disabled = false;

        public bool Disabled {
            get => disabled;
            set {
                disabled = value;
            }
        }

        public override t5S.a5n RenderString {
            get {
                t5S.a5n mval = base.RenderString;
                t5S.a5n val = mval;
                // Disabled greys the text whatever the scope. Otherwise the normal colour is used
                // in scope and grey outside it.
                val.Color = Disabled ? TOf.Uqam().Bqdb() : (IsInScope() ? TOf.Uqam().NodeTextColor : TOf.Uqam().Bqdb());

                return val;
            }
        }

    }
}
