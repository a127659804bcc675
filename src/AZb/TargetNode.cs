/*
 * Represents a diagram object as a tree node. Its flags (This, Target, Children, Descendents,
 * container, panel, widget) choose the text it shows and the target Guid it resolves to. Each flag
 * setter, and any change of DiagramObject, rebuilds Text through BuildText. GetTargetInfo builds a
 * k9T record on first use and caches it; the record combines the scope, id lists taken from the
 * parent node's own record, and the target Guid. sFmv drops the cache, the This and Target setters
 * rebuild an existing cache, and RenderString recolours nodes that the owning tree reports as out
 * of scope.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.WindowlessControls;
using Quaratia.DocumentModel.Objects;
using fraD;
using hOX;
using hUM;

namespace AZb {
    public class TargetNode : ySx.KSb {
        public override Nrec.ereL DiagramObject {
            get => base.DiagramObject;
            set {
                // Comparing first means assigning the same object again does not rebuild the text.
                if(DiagramObject != value) {
                    base.DiagramObject = value;
                    Text = BuildText();
                }
            }
        }

        public virtual string GetSourceName() => DiagramObject?.Name;

        public override jVJ.OVo GetParent() => base.GetParent();

        public override void sFmv(jVJ.OVo value) {
            base.sFmv(value);
            // The cached record depends on the parent chain, so it is cleared here and rebuilt by
            // the next GetTargetInfo call.
            targetInfo = null;
        }

        private bool isThis;
        private bool isTarget;
        private bool children;
        private bool descendents;
        private bool container;
        private bool panel;
        private bool widget;
        private SzW.rz2 scope;
        private J9E.k9T targetInfo;
        private readonly Guid id = Guid.NewGuid();
        public bool This {
            get => isThis;

            set {
                isThis = value;
                if(targetInfo != null) {
                    // An existing record keeps its two id lists and only its Guid is swapped:
                    // Guid.Empty when This is set, otherwise DiagramObject.UniqueIdentifier read
                    // directly rather than through GetTargetId.
                    targetInfo = new J9E.k9T(GetScope(), targetInfo.BgIq(), targetInfo.cgIO(), This ? Guid.Empty : DiagramObject.UniqueIdentifier);
                }
                Text = BuildText();
            }
        }
        public bool Target {
            get => isTarget;
            set {
                isTarget = value;
                if(targetInfo != null) { 
                    // Same in-place rebuild as This, using the CgIT value of k9T when Target is
                    // set.
                    targetInfo = new J9E.k9T(GetScope(), targetInfo.BgIq(), targetInfo.cgIO(), Target ? J9E.k9T.CgIT : DiagramObject.UniqueIdentifier);
                }
                Text = BuildText();
            }
        }
        public bool Children {
            get => children;
            set {
                children = value;
                Text = BuildText();
            }
        }
        public bool Descendents {
            get => descendents;
            set {
                descendents = value;
                Text = BuildText();
            }
        }
        public bool iContainer {
            get => container;
            set {
                container = value;
                Text = BuildText();
            }
        }
        public bool iPanel {
            get => panel;
            set {
                panel = value;
                Text = BuildText();
            }
        }
        public bool iWidget {
            get => widget;
            set {
                widget = value;
                Text = BuildText();
            }
        }

        /// <summary>
        /// True when either the widget flag or the panel flag is set.
        /// </summary>
        public bool Direct {
            get {
                if (iWidget) return true;
                return iPanel;
            }
        }

        /// <summary>
        /// True only when none of Children, container, panel or widget is set; for example,
        /// Descendents alone gives true.
        /// </summary>
        public bool iRecursive {
            get {
                if (Children || iContainer || iPanel)
                    return false;

                return !iWidget;
            }
        }

        public virtual bool IsPlaceholder => false;

        /// <summary>
        /// Checks run in a fixed order and the first match wins: a reference object, This, Target,
        /// Children, Descendents, panel, widget, placeholder, container, a DiagramTargetNode's
        /// source name, and finally DisplayName. A node with both This and Children therefore shows
        /// the This text.
        /// </summary>
        public string BuildText() {
            if (DiagramObject is ReferenceDiagramObject rn) {
                // An unnamed reference shows the referred page's name; a named one joins its Name
                // and FriendlyTypeName with two fixed fragments.
                if (string.IsNullOrEmpty(rn.Name))
                    return rn.ReferredPage.Name;

                return string.Concat(rn.Name, xraI.qESJ(22062), DiagramObject.FriendlyTypeName, xraI.qESJ(22070));
            }

            if (This) return DfF.nf1.i2JE(xraI.qESJ(202124));

            if (Target) return DfF.nf1.i2JE(xraI.qESJ(80424));

            if (Children) return DfF.nf1.i2JE(xraI.qESJ(202150));
            if (Descendents) return DfF.nf1.i2JE(xraI.qESJ(202182));
            if (iPanel) return DfF.nf1.i2JE(xraI.qESJ(202204));
            if (iWidget) return DfF.nf1.i2JE(xraI.qESJ(202252));

            if (IsPlaceholder) return J9E.k9T.WgIv;

            if (iContainer) return DiagramObject.Name;

            if (this is BZn.DiagramTargetNode) {
                return GetSourceName();
            }

            return DiagramObject.DisplayName;
        }

        public SzW.rz2 GetScope() {
            return scope;
        }

        public void SetScope(SzW.rz2 value) {
            scope = value;
        }

        public J9E.k9T GetTargetInfo() {
            if(targetInfo == null) {
                var primaryIds = new List<Guid>();
                var secondaryIds = new List<Guid>();
                // A DiagramTargetNode parent is skipped and its own parent is used instead. The
                // recursion up the chain ends at a node whose parent is not a TargetNode, which
                // starts from two empty lists.
                var parent = GetParent() as TargetNode;
                if (parent != null) {
                    var diagramNode = parent as BZn.DiagramTargetNode;
                    if (diagramNode != null) {
                        parent = (TargetNode)diagramNode.GetParent();
                    }
                    var parentInfo = parent.GetTargetInfo();
                    primaryIds.AddRange(parentInfo.BgIq());
                    // What gets added depends on the kind Ogqv finds for the parent's object: the
                    // first kind adds the parent id to both lists, the second rebuilds the
                    // secondary list from the inherited primary ids plus the parent id, and the
                    // last two only carry the parent's secondary ids forward.
                    if (dRW.BR2.Ogqv(parent.DiagramObject, xraI.qESJ(18026))) {
                        primaryIds.Add(parent.DiagramObject.UniqueIdentifier);
                        secondaryIds.AddRange(parentInfo.cgIO());
                        secondaryIds.Add(parent.DiagramObject.UniqueIdentifier);
                    } else if (dRW.BR2.Ogqv(parent.DiagramObject, xraI.qESJ(16426))) {
                        secondaryIds.AddRange(primaryIds);
                        secondaryIds.Add(parent.DiagramObject.UniqueIdentifier);
                    } else if (dRW.BR2.Ogqv(parent.DiagramObject, xraI.qESJ(16486)) || dRW.BR2.Ogqv(parent.DiagramObject, xraI.qESJ(18186))) {
                        secondaryIds.AddRange(parentInfo.cgIO());
                    }
                }
                // The Guid is chosen by priority: This gives Guid.Empty, then Target gives CgIT,
                // and otherwise GetTargetId is used.
                targetInfo = new J9E.k9T(GetScope(), primaryIds, secondaryIds, This ? Guid.Empty : Target ? J9E.k9T.CgIT : GetTargetId());
            }
            return targetInfo;
        }

        /// <summary>
        /// DiagramTargetNode overrides this to return its reference's id.
        /// </summary>
        public virtual Guid GetTargetId() => DiagramObject.UniqueIdentifier;
        /// <summary>
        /// Node identity is a Guid created once per instance and does not depend on the diagram
        /// object.
        /// </summary>
        public override Guid GetId() => id;

        protected void SetText(string text, string action) {
            // When D2qK accepts the action, only plain text is set. Otherwise an attributed string
            // is built from a regular run followed by an action-styled run, with a null action
            // treated as empty.
            if (aUs.D2qK(action)) {
                Text = text;
                return;
            }
            AttributedString = P5x.t5b.iqea(new zFC.InlineElement[] { jVJ.OVo.CreateTextRun(text, TreeTextRunStyle.Regular), jVJ.OVo.CreateTextRun(action ?? "", TreeTextRunStyle.Action) });
        }

        /// <summary>
        /// A node whose tree is not a tZA counts as in scope.
        /// </summary>
        protected bool IsInScope() {
            if (GetTree() is OZk.tZA pagec) {
                return pagec.pOxI(DiagramObject);
            }
            return true;
        }

        public override t5S.a5n RenderString {
            get {
                var opss = base.RenderString;
                // The string returned by the base is changed in place, taking the colour from
                // TOf.Uqam().Bqdb().
                if (!IsInScope()) 
                    opss.Color = TOf.Uqam().Bqdb();
                return opss;
            }
        }
    }
}
