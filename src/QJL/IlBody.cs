/*
 * Serializes several expression kinds to a PrimitiveWriter through small holder classes whose
 * public fields (writer, expression and sometimes hrc) must be set before their one method runs,
 * and defines three undoable edits on an annotation. Each serializer starts with an NTac call
 * whose first key is the same everywhere, then writes the expression's own entries. Each edit
 * captures the prior value in its constructor, writes the new value in Commit and the captured one
 * in RollBack, then calls the base method. tTpb walks a tree down a given number of levels along
 * last children and returns the id of the annotation found there.
 */
namespace QJL {
    public static partial class uJj {
        private sealed partial class ais {
            /// <summary>
            /// Writes only the header pair and no body entries.
            /// </summary>
            internal void hzf() {
                this.writer.NTac(wxDc.FxDB.bJku(289260), wxDc.FxDB.bJku(361348), false, false);
            }
        }
        private sealed class ait {
            public global::Quaratia.Writer.PrimitiveWriter writer;
            public Quaratia.DocumentModel.Expressions.DiagramObjectPathLiteral expr;
            public ait() {
                VxDz.txDm.oWct5B();
            }
            internal void hzg() {
                this.writer.NTac(wxDc.FxDB.bJku(289260), wxDc.FxDB.bJku(361374), false, false);
                // The cast assumes LiteralValue holds a CF6.oFZ; any other type throws
                // InvalidCastException before anything past the header is written.
                CF6.oFZ path = (CF6.oFZ)this.expr.LiteralValue;
                bool first = path.q0JQ();
                this.writer.LTaU(wxDc.FxDB.bJku(361400), first, false);
                bool second = path.f0Jl();
                this.writer.LTaU(wxDc.FxDB.bJku(361416), second, false);
                bool third = path.M0JE();
                this.writer.LTaU(wxDc.FxDB.bJku(289580), third, false);
                // The c0JP value follows only when all three flags are false. For example, if
                // first is true, only the header and three booleans are written, so the output
                // length depends on the flags.
                if (!first && !second && !third) {
                    this.writer.oC5t(wxDc.FxDB.bJku(89752), false);
                    this.writer.bTa5(path.c0JP());
                }
            }
        }
        private sealed class aiu {
            public Quaratia.DocumentModel.Expressions.DynamicPanelDiagramLiteral expr;
            public global::Quaratia.Writer.PrimitiveWriter writer;
            public aiu() {
                VxDz.txDm.oWct5B();
            }
            internal void hzh() {
                // The path is read before anything is written. Its c0JP value is written
                // unconditionally, unlike in ait, followed by the panel index.
                CF6.oFZ dynamicPanelPath = this.expr.DynamicPanelPath;
                this.writer.NTac(wxDc.FxDB.bJku(289260), wxDc.FxDB.bJku(361438), false, false);
                this.writer.oC5t(wxDc.FxDB.bJku(286424), false);
                this.writer.bTa5(dynamicPanelPath.c0JP());
                this.writer.KTaN(wxDc.FxDB.bJku(283720), this.expr.PanelIndex, false);
            }
        }
        private sealed class aiv {
            public global::Quaratia.Writer.PrimitiveWriter writer;
            public Quaratia.DocumentModel.Expressions.FCall expr;
            public cBB.QBo hrc;
            public ugr.Callback<Quaratia.DocumentModel.Expressions.Expr> hzi;
            public aiv() {
                VxDz.txDm.oWct5B();
            }
            internal void hzj() {
                this.writer.NTac(wxDc.FxDB.bJku(289260), wxDc.FxDB.bJku(361480), false, false);
                this.writer.NTac(wxDc.FxDB.bJku(361494), this.expr.FunctionName, false, false);
                this.writer.oC5t(wxDc.FxDB.bJku(289706), false);
                // The delegate is created once and cached in hzi, so later hzj calls on the same
                // instance reuse it. UTaF gets it for the Args items, and hzk forwards each one it
                // is handed to eTps with this writer and hrc.
                this.writer.UTaF<Quaratia.DocumentModel.Expressions.Expr>(this.expr.Args, this.hzi ?? (this.hzi = new ugr.Callback<Quaratia.DocumentModel.Expressions.Expr>(this.hzk)));
            }
            internal void hzk(Quaratia.DocumentModel.Expressions.Expr x) {
                QJL.uJj.eTps(x, this.writer, this.hrc);
            }
        }
        private sealed class aiw {
            public global::Quaratia.Writer.PrimitiveWriter writer;
            public Quaratia.DocumentModel.Expressions.GlobalVariableLiteral expr;
            public aiw() {
                VxDz.txDm.oWct5B();
            }
            internal void hzl() {
                this.writer.NTac(wxDc.FxDB.bJku(289260), wxDc.FxDB.bJku(361522), false, false);
                this.writer.oC5t(wxDc.FxDB.bJku(361568), false);
                // The global variable is written by its text form through JC5l rather than as a
                // structured value.
                this.writer.JC5l(this.expr.LiteralTextValue, false);
            }
        }
        /// <summary>
        /// aix, aiy and aiz have the same shape. Each forwards a token to vTp3 with the writer and
        /// hrc stored on the instance, so both fields must be set before the method is used as a
        /// callback.
        /// </summary>
        private sealed class aix {
            public global::Quaratia.Writer.PrimitiveWriter writer;
            public cBB.QBo hrc;
            public aix() {
                VxDz.txDm.oWct5B();
            }
            internal void hzm(YxyQ.Token x) {
                QJL.uJj.vTp3(x, this.writer, this.hrc);
            }
        }
        private sealed class aiy {
            public global::Quaratia.Writer.PrimitiveWriter writer;
            public cBB.QBo hrc;
            public aiy() {
                VxDz.txDm.oWct5B();
            }
            internal void hzn(YxyQ.Token x) {
                QJL.uJj.vTp3(x, this.writer, this.hrc);
            }
        }
        private sealed class aiz {
            public global::Quaratia.Writer.PrimitiveWriter writer;
            public cBB.QBo hrc;
            public aiz() {
                VxDz.txDm.oWct5B();
            }
            internal void hzo(YxyQ.Token x) {
                QJL.uJj.vTp3(x, this.writer, this.hrc);
            }
        }
    }
}
namespace AJ6 {
    public abstract class cJZ {
        public static void ATpZ() {
            // The action is empty, so only what InScope does around the action takes effect.
            Quaratia.Diagnostics.Logger.InScope(wxDc.FxDB.bJku(289890), new System.Action(() => { }));
        }
    }
}
namespace BJb {
    public class VJR : Vha.Ihu {
        private readonly YJW.mJD annotation;
        private readonly pJE.tJh diagram;
        private readonly System.Guid fieldId;
        private readonly Y2a.I2u oldValue;
        private readonly Y2a.I2u newValue;
        /// <summary>
        /// The constructor is private; GetEdit is the way in. oldValue is read only when annotation
        /// is not null and is otherwise left at its default, which RollBack then applies.
        /// </summary>
        private VJR(YJW.mJD annotation, pJE.tJh diagram, System.Guid fieldId, Y2a.I2u newValue) {
            VxDz.txDm.oWct5B();
            this.annotation = annotation;
            this.diagram = diagram;
            this.newValue = newValue;
            this.fieldId = fieldId;
            if (pxsC.gxsT.op_Inequality(this.annotation, null)) {
                this.oldValue = this.annotation.OTXu(fieldId);
            }
        }
        /// <summary>
        /// Each argument is cast to its concrete type, so an argument of the wrong type throws
        /// InvalidCastException here rather than at Commit.
        /// </summary>
        public static global::MelsaVanLib.Edits.CommandEditBase GetEdit(object ann, object diagram, System.Guid id, object val, int indent = 0) {
            return new BJb.VJR((YJW.mJD)ann, (pJE.tJh)diagram, id, (Y2a.I2u)val);
        }
        /// <summary>
        /// With c null, the walk starts at a's Tree. Each recursion lowers b by one and moves to
        /// the last child. For example, b = 2 goes root, then its last child, then that child's
        /// last child. If the node reached is an LF3.TreeMap, Guid.Empty is returned; otherwise the
        /// node's object from J01S is cast to mJD and its EmsJ id is returned.
        /// </summary>
        public static System.Guid tTpb(object a, int b, iFk.TreeMapNode c = null) {
            if (pxsC.gxsT.op_Equality(c, null)) {
                c = ((wYP.wYl)a).Tree;
            }
            if (b != 0) {
                return tTpb(a, b - 1, Wgh.zgc.Last<iFk.TreeMapNode>((System.Collections.Generic.IList<iFk.TreeMapNode>)c.Children));
            }
            if (c is LF3.TreeMap) {
                return System.Guid.Empty;
            }
            return ((YJW.mJD)((wYP.wYl)a).J01S(c)).EmsJ();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override SJf.NJO KCF6() {
            if (this.annotation.mTXl()) {
                return this.diagram.PageFragment;
            }
            if (this.annotation.OwnerId != System.Guid.Empty) {
                return this.diagram.U0w7(this.annotation);
            }
            return null;
        }
        public override void Commit() {
            this.ApplyValue(this.newValue);
            base.Commit();
        }
        public override void RollBack() {
            this.ApplyValue(this.oldValue);
            base.RollBack();
        }
        /// <summary>
        /// The field is resolved by id on every call. If smlQ finds nothing, no value is written,
        /// so both Commit and RollBack change nothing while still calling the base method.
        /// </summary>
        private void ApplyValue(Y2a.I2u value) {
            global::DocumentNames.DocumentNameProperty field = this.annotation.aTXC().smlQ(this.fieldId);
            if (!pxsC.gxsT.op_Equality(field, null)) {
                this.annotation.VTXW(field.Name, value);
            }
        }
        public override System.Collections.Generic.IEnumerable<YJv.oJ2> GetObjectsToSelect(bool a = false) {
            yield break;
        }
        /// <summary>
        /// Yields exactly one object, the one Vmsi returns for the annotation.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<gzw.qzn> EditedOuterObjects {
            get {
                yield return this.annotation.Vmsi();
            }
        }
    }
}
namespace HJi {
    public class qJy : Vha.Ihu {
        private readonly YJW.mJD annotation;
        private readonly System.Guid oldOwnerId;
        private readonly System.Guid newOwnerId;
        private readonly pJE.tJh diagram;
        public qJy(YJW.mJD annotation, pJE.tJh diagram, YJv.oJ2 owner) {
            this.diagram = diagram;
            this.annotation = annotation;
            // The old owner is read when the edit is built, so undo restores the owner held
            // then, not at commit. No owner is stored as Guid.Empty.
            this.oldOwnerId = annotation.OwnerId;
            this.newOwnerId = owner == null ? System.Guid.Empty : owner.EmsJ();
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override SJf.NJO KCF6() {
            if (this.annotation.OwnerId != System.Guid.Empty) {
                return this.diagram.U0w7(this.annotation);
            }
            return null;
        }
        public override void Commit() {
            this.SetOwner(this.newOwnerId);
            base.Commit();
        }
        public override void RollBack() {
            this.SetOwner(this.oldOwnerId);
            base.RollBack();
        }
        /// <summary>
        /// The id is assigned directly, so committing or rolling back twice simply sets the same
        /// value again.
        /// </summary>
        private void SetOwner(System.Guid ownerId) {
            this.annotation.OwnerId = ownerId;
        }
    }
}
namespace yJS {
    public class PJM : Vha.Ihu {
        private readonly YJW.mJD annotation;
        private readonly Quaratia.Platform.AnnotationFieldFilter oldStaticFields;
        private readonly Quaratia.Platform.AnnotationFieldFilter newStaticFields;
        private readonly YJv.oJ2 target;
        public PJM(YJW.mJD annotation, Quaratia.Platform.AnnotationFieldFilter staticFields, YJv.oJ2 target) {
            this.annotation = annotation;
            // The filter is captured at construction, so RollBack restores the value held then,
            // even if StaticFields changed before Commit.
            this.oldStaticFields = annotation.StaticFields;
            this.newStaticFields = staticFields;
            this.target = target;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override SJf.NJO KCF6() {
            return this.target;
        }
        public override void Commit() {
            this.annotation.StaticFields = this.newStaticFields;
            base.Commit();
        }
        public override void RollBack() {
            this.annotation.StaticFields = this.oldStaticFields;
            base.RollBack();
        }
    }
}
