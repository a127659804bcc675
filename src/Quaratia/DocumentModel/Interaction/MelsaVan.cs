namespace Quaratia.DocumentModel.Interaction {
    public class IxExprAction : IxAction {
        private Quaratia.DocumentModel.Expressions.Block action;
        private YJv.oJ2 pendingThisObject;

        public IxExprAction(gzw.qzn owner) : base(owner) {
            action = new Quaratia.DocumentModel.Expressions.Block(owner);
        }

        public IxExprAction(gzw.qzn owner, System.Guid id) : base(owner, id) {
        }

        /// <summary>
        /// Setting the this-object retargets the block's calls to the new type, but only once
        /// declarationsCollected is set (when loading completes); before that the value is parked
        /// in pendingThisObject and applied later in OnLoadComplete.
        /// </summary>
        public override YJv.oJ2 ThisObject {
            protected set {
                base.ThisObject = value;
                if (!declarationsCollected) {
                    pendingThisObject = value;
                    return;
                }
                UpdateTargetType(value != null ? value.ActualTypeName : null);
            }
        }

        /// <summary>
        /// A null action means there is nothing to retarget. When the type name fails the gVXf
        /// check and the map's mapped object is a page (yFn.SFf), the page's type name is used in its
        /// place.
        /// </summary>
        private void UpdateTargetType(string typeName) {
            if (action == null) {
                return;
            }
            if (EVXj.StringExtensions.IsNullOrEmpty(typeName)) {
                IFe.lFK map = IxMap;
                uJ0.ILifeCycleItem target = map != null ? map.MemberDiagramObjectReference : null;
                if (target is yFn.SFf) {
                    typeName = ((yFn.SFf)target).TypeName;
                }
            }
            // Every nested expression is visited, not only top-level ones. Any call that rejects
            // the type name has its target passed to ReplacePath.
            foreach (Quaratia.DocumentModel.Expressions.Expr expr in eVaz.mVap.lVD1<Quaratia.DocumentModel.Expressions.Expr>(Action.SubExpressions)) {
                Quaratia.DocumentModel.Expressions.FCall call = expr as Quaratia.DocumentModel.Expressions.FCall;
                if (call == null) {
                    continue;
                }
                if (!call.ApplyToWidgetType(typeName)) {
                    ReplacePath(GetTarget(call), CF6.oFZ.e0Bz(Vmsi()));
                }
            }
        }

        public Quaratia.DocumentModel.Expressions.Block Action {
            get {
                return action;
            }

            // OnActionChanged runs only when a different block is assigned, so setting the same block again
            // raises nothing.
            set {
                if (action != value) {
                    action = value;
                    OnActionChanged();
                }
            }
        }

        public virtual string EmptyExprDescription {
            get {
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(350428));
            }
        }

        /// <summary>
        /// When there is no block or it holds no expressions, the description falls back to
        /// EmptyExprDescription.
        /// </summary>
        protected string M1yx(bool full) {
            bool hasExpressions = action != null && action.SubExpressionCount > 0;
            if (hasExpressions) {
                return Quaratia.DocumentModel.Expressions.ExprFunctions.BlockToDisplayString(action, false, full);
            }
            return EmptyExprDescription;
        }

        public string FullDescription {
            get {
                return AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(87560), M1yx(true));
            }
        }

        public override string EditorText {
            get {
                return Y2a.I2u.nv4v(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(350484)), M1yx(false));
            }
        }

        public override string TypeName {
            get {
                return lLQ0.ELQe.ULf1(293788);
            }
        }

        /// <summary>
        /// The block is released and cleared before the base dispose, so a second Dispose skips it.
        /// </summary>
        public override void Dispose() {
            if (action != null) {
                action.Dispose();
                action = null;
            }
            base.Dispose();
        }

        /// <summary>
        /// A this-object set before o1xJ held is applied here, then cleared so it is applied once.
        /// </summary>
        protected override void OnLoadComplete() {
            base.OnLoadComplete();
            if (pendingThisObject != null) {
                UpdateTargetType(pendingThisObject.ActualTypeName);
                pendingThisObject = null;
            }
        }

        /// <summary>
        /// With no block, this yields a single null instead of an empty sequence. Every top-level
        /// subexpression is cast to FCall, so any other kind throws during enumeration.
        /// </summary>
        public System.Collections.Generic.IEnumerable<CF6.oFZ> d1yr() {
            if (Action == null) {
                yield return null;
                yield break;
            }
            foreach (Quaratia.DocumentModel.Expressions.FCall call in Action.SubExpressions) {
                yield return GetTarget(call);
            }
        }

        /// <summary>
        /// A path literal in the first argument wins. Otherwise a call named by the 87930 string
        /// targets the path built by e0Bz from Vmsi(). Any other call has no target and returns
        /// null.
        /// </summary>
        private CF6.oFZ GetTarget(Quaratia.DocumentModel.Expressions.FCall call) {
            Quaratia.DocumentModel.Expressions.DiagramObjectPathLiteral path = call.GetArg(0) as Quaratia.DocumentModel.Expressions.DiagramObjectPathLiteral;
            if (path != null) {
                return (CF6.oFZ)path.LiteralValue;
            }
            if (call.FunctionName == lLQ0.ELQe.ULf1(87930)) {
                return CF6.oFZ.e0Bz(Vmsi());
            }
            return null;
        }

        /// <summary>
        /// A path literal is matched by s0Jq().Equals. A call named by the 87930 string without a path
        /// matches only when target.f0Jl() holds. The first match is returned, and null when none
        /// matches.
        /// </summary>
        public Quaratia.DocumentModel.Expressions.Expr X1yN(CF6.oFZ target) {
            foreach (Quaratia.DocumentModel.Expressions.FCall call in Action.SubExpressions) {
                Quaratia.DocumentModel.Expressions.DiagramObjectPathLiteral path = call.GetArg(0) as Quaratia.DocumentModel.Expressions.DiagramObjectPathLiteral;
                if (path != null) {
                    if (CF6.oFZ.s0Jq().Equals((CF6.oFZ)path.LiteralValue, target)) {
                        return call;
                    }
                } else if (call.FunctionName == lLQ0.ELQe.ULf1(87930) && target.f0Jl()) {
                    return call;
                }
            }
            return null;
        }

        /// <summary>
        /// Each first argument is cast straight to GlobalVariableLiteral, so any other kind throws.
        /// A call matches either by its stored VariableId or by the bLCT of its resolved value.
        /// </summary>
        public Quaratia.DocumentModel.Expressions.Expr F1yc(XmI.zm1 variable) {
            foreach (Quaratia.DocumentModel.Expressions.FCall call in Action.SubExpressions) {
                Quaratia.DocumentModel.Expressions.GlobalVariableLiteral literal = (Quaratia.DocumentModel.Expressions.GlobalVariableLiteral)call.GetArg(0);
                if (literal.VariableId == variable.RCFt()) {
                    return call;
                }
                if (literal.LiteralValue != null && ((XmI.zm1)literal.LiteralValue).RCFt() == variable.RCFt()) {
                    return call;
                }
            }
            return null;
        }

        /// <summary>
        /// Only string and rich-text arguments of the calls take the repeater scope. All other
        /// arguments are left unchanged.
        /// </summary>
        public override void UpdateDataSet(UJo.BJY scope) {
            System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Expressions.FCall> calls = eVaz.mVap.qVkl<Quaratia.DocumentModel.Expressions.FCall>(Action.SubExpressions);
            LVaf.gVah<Quaratia.DocumentModel.Expressions.FCall, System.Collections.Generic.IEnumerable<Quaratia.DocumentModel.Expressions.Expr>> selectArgs = call => call.Args;
            foreach (Quaratia.DocumentModel.Expressions.Expr arg in eVaz.mVap.mVkR<Quaratia.DocumentModel.Expressions.FCall, Quaratia.DocumentModel.Expressions.Expr>(calls, selectArgs, false)) {
                Quaratia.DocumentModel.Expressions.StringLiteral text = arg as Quaratia.DocumentModel.Expressions.StringLiteral;
                if (text != null) {
                    text.RepeaterScope = scope;
                    continue;
                }
                Quaratia.DocumentModel.Expressions.RichTextLiteral richText = arg as Quaratia.DocumentModel.Expressions.RichTextLiteral;
                if (richText != null) {
                    richText.RepeaterScope = scope;
                }
            }
        }

        /// <summary>
        /// The path is returned unchanged when f0Jl holds, when it resolves to nothing, or when
        /// Q0sL gives null or the same object. Only when Q0sL finds a different object is a copy
        /// returned, pointed at that object, and the passed value is not modified.
        /// </summary>
        public static CF6.oFZ y1yV(object value) {
            CF6.oFZ path = (CF6.oFZ)value;
            if (path.f0Jl()) {
                return path;
            }
            YJv.oJ2 target = path.j0JW(null);
            if (target == null) {
                return path;
            }
            YJv.oJ2 resolved = rJw.PJn.Q0sL(target, false);
            if (resolved == null || resolved == target) {
                return path;
            }
            CF6.oFZ copy = (CF6.oFZ)((pxsC.gxsT)value).Copy(((pxsC.gxsT)value).Vmsi());
            copy.SetWidgetId(resolved.EmsJ());
            return copy;
        }
    }

    public static class ShowTypeExtensions {
        /// <summary>
        /// True for both CompressRight and CompressVertical, whereas Vertical is true only for
        /// CompressVertical.
        /// </summary>
        public static bool Compress(this ShowType showtype) {
            if (showtype == ShowType.CompressRight) {
                return true;
            }
            return showtype == ShowType.CompressVertical;
        }

        public static bool Vertical(this ShowType showtype) {
            return showtype == ShowType.CompressVertical;
        }
    }
}
