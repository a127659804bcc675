/*
 * Turns a document-model expression tree into structured writer output. nIuD reads the
 * expression's TypeName and hands it to one handler per kind. Most handlers put the writer,
 * expression and generator into a small state object and pass a delegate to one of its methods to
 * nVp0. The string, rich-text, key-press, adaptive-view and option handlers write their fields
 * directly inside an aVpW scope. String and rich-text literals with a scope go through yIuz, which
 * calls nIuD again for each variable, so nested literals are written recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Expressions;

namespace yIS3
{
    public static partial class XISY
    {
        /// <summary>
        /// Parameter a is the expression, b must be a UVpG.nVp3 writer, and c is the generator that
        /// handlers needing it cast to OutputGeneration.HtmlOutputGenerator.
        /// </summary>
        public static void nIuD(this object a, object b, object c) 
        {
            // A null expression only calls MLDb on the writer and returns. A non-null a that is
            // not a wORE.RORG throws InvalidCastException here.
            if ((wORE.RORG)a == null)
            {
                ((UVpG.nVp3)b).MLDb();
                return;
            }
            // Dispatch uses the TypeName string, not the runtime type, so each later cast to the
            // concrete class throws InvalidCastException if the name and the actual type disagree.
            string typeName = ((wORE.RORG)a).TypeName;
            // Two distinct type names both go to the FCall handler.
            if (typeName == lLQ0.ELQe.ULf1(296428) || typeName == lLQ0.ELQe.ULf1(296464))
            {
                JIuJ((FCall) a, b, c);
                return;
            }
            if (typeName == lLQ0.ELQe.ULf1(296510))
            {
                JIu2((GlobalVariableLiteral) a, b, c);
                return;
            }
            if (typeName == lLQ0.ELQe.ULf1(296276))
            {
                yIu4((DiagramObjectPathLiteral) a, b, c);
                return;
            }
            if (typeName == lLQ0.ELQe.ULf1(296138))
            {
                VIu6((Block) a, b, c);
                return;
            }
            if (typeName == lLQ0.ELQe.ULf1(296174))
            {
                cIuP((BooleanLiteral) a, b, c);
                return;
            }
            if (typeName == lLQ0.ELQe.ULf1(296228))
            {
                OIu5((NullLiteral) a, b, c);
                return;
            }
            // Two type names share the StringLiteral handler hIKx.
            if (typeName == lLQ0.ELQe.ULf1(296686) || typeName == lLQ0.ELQe.ULf1(296634))
            {
                hIKx((StringLiteral) a, b, c);
                return;
            }
            if (typeName == lLQ0.ELQe.ULf1(296350))
            {
                BIu8((DynamicPanelDiagramLiteral) a, b, c);
                return;
            }
            if (typeName == lLQ0.ELQe.ULf1(296816))
            {
                XIKg((AdaptiveViewLiteral) a, b, c);
                return;
            }
            if (typeName == lLQ0.ELQe.ULf1(296760))
            {
                nIKr((KeyPressLiteral) a, b, c);
                return;
            }
            if (typeName == lLQ0.ELQe.ULf1(296880))
            {
                mIKN((OptionLiteral) a, b, c);
                return;
            }
            if (typeName == lLQ0.ELQe.ULf1(296578))
            {
                zIup((RichTextLiteral) a, b, c);
                return;
            }
            if (typeName == lLQ0.ELQe.ULf1(296048))
            {
                YIuC((ArrayExpr) a, b, c);
                return;
            }
            if (typeName == lLQ0.ELQe.ULf1(296092))
            {
                qIuR((BinaryExpr) a, b, c);
                return;
            }
            // Any unmatched name stops serialization with an ArgumentException whose message ends
            // with that type name; there is no fallback handler.
            throw new ArgumentException(string.Concat(lLQ0.ELQe.ULf1(296932), typeName));
        }

        public static void YIuC(this object a, object b, object c)
        {
            // The state object holds everything the callback needs, because nVp0 only receives a
            // delegate to state.hri.
            var state = new aif();
            state.writer = (UVpG.nVp3)b;
            state.expr = (ArrayExpr)a;
            state.hrc = (OutputGeneration.HtmlOutputGenerator)c;
            state.writer.nVp0(new rVaK.dVau(state.hri));
        }

        public static void qIuR(this object a, object b, object c)
        {
            var state = new aig();
            state.writer = (UVpG.nVp3)b;
            state.expr = (BinaryExpr)a;
            state.hrc = (OutputGeneration.HtmlOutputGenerator)c;
            state.writer.nVp0(new rVaK.dVau(state.hrk));
        }

        public static void VIu6(this object a, object b, object c) 
        {
            var state = new aih();
            state.writer = (UVpG.nVp3)b;
            state.expr = (Block)a;
            state.hrc = (OutputGeneration.HtmlOutputGenerator)c;
            state.writer.nVp0(new rVaK.dVau(state.hrm));
        }

        public static void cIuP(this object a, object b, object c)
        {
            // No generator is stored here, so state.hro works only from the writer and the
            // literal.
            var state = new aii();
            state.writer = (UVpG.nVp3)b;
            state.expr = (BooleanLiteral)a;
            state.writer.nVp0(new rVaK.dVau(state.hro));
        }

        public static void OIu5(this object a, object b, object c)
        {
            // Only the writer is stored; the expression itself is not passed on to state.hrp.
            var state = new aij();
            state.writer = (UVpG.nVp3)b;
            state.writer.nVp0(new rVaK.dVau(state.hrp));
        }

        public static void yIu4(this object a, object b, object c)
        {
            var state = new aik();
            state.writer = (UVpG.nVp3)b;
            state.expr = (DiagramObjectPathLiteral)a;
            state.writer.nVp0(new rVaK.dVau(state.hrq));
        }

        public static void BIu8(this object a, object b, object c) 
        {
            var state = new ail();
            state.expr = (DynamicPanelDiagramLiteral)a;
            state.writer = (UVpG.nVp3)b;
            state.writer.nVp0(new rVaK.dVau(state.hrr));
        }

        public static void JIuJ(this object a, object b, object c) 
        {
            var state = new aim();
            state.writer = (UVpG.nVp3)b;
            state.expr = (FCall)a;
            state.hrc = (OutputGeneration.HtmlOutputGenerator)c;
            state.writer.nVp0(new rVaK.dVau(state.hrt));
        }

        public static void JIu2(this object a, object b, object c) 
        {
            var state = new ain();
            state.writer = (UVpG.nVp3)b;
            state.expr = (GlobalVariableLiteral)a;
            state.writer.nVp0(new rVaK.dVau(state.hrv));
        }    

        public static void zIup(this object a, object b, object c)
        {
            var state = new aio();
            state.writer = (UVpG.nVp3)b;
            state.hrc = (OutputGeneration.HtmlOutputGenerator)c;
            // LiteralValue must be a c17M.P17A, otherwise this cast throws.
            c17M.P17A richText = (c17M.P17A)((LiteralExpr)a).LiteralValue;
            // The chunks come from the raw rich text and the expression's scope and are built
            // before any output is written.
            IEnumerable<eLxi.mLxb> chunks = XqWo.IqWh.EqWW(richText.Text, ((Expr)a).Scope);
            // The text property gets the markup produced through the generator, not richText.Text.
            string text = fyuM.TextMarkup.DocumentToMarkup(richText, state.hrc, null, false, true);
            // Every write up to the end of this using block goes inside the scope returned by
            // aVpW, which is disposed even if a nested write throws.
            using (state.writer.aVpW())
            {
                state.writer.DVp7(lLQ0.ELQe.ULf1(296992), lLQ0.ELQe.ULf1(297012), false, false);
                state.writer.DVp7(lLQ0.ELQe.ULf1(88836), text, false, false);
                // When Scope is null, the scope key and its nested object are left out entirely,
                // not written empty.
                if (((Expr)a).Scope != null)
                {
                    state.writer.vLDT(lLQ0.ELQe.ULf1(297038), false);
                    yIuz(((Expr)a).Scope, state.writer, state.hrc);
                }
                state.writer.vLDT(lLQ0.ELQe.ULf1(297070), false);
                // Each chunk is written through state.hrw, which has access to the generator
                // stored in state.hrc.
                state.writer.zVpZ<eLxi.mLxb>(chunks, new bVak.tVal<eLxi.mLxb>(state.hrw));
            }
        }

        /// <summary>
        /// Writes one key per variable in the scope a, inside its own aVpW scope. Each value goes
        /// back through nIuD, so a variable holding another scoped string literal repeats this
        /// process one level deeper.
        /// </summary>
        public static void yIuz(this object a, object b, object c) 
        {
            var writer = (UVpG.nVp3)b;
            using (writer.aVpW())
            {
                foreach (Variables.Variable current in (lyIT.IyIH)a) 
                {
                    // Names are lower-cased, so a variable named "Total" is written as "total".
                    // Two variables that differ only by case produce the same key twice.
                    writer.vLDT(current.Name.ToLower(), false);
                    // The value returned by fyIq may be null, in which case nIuD writes it through
                    // MLDb.
                    nIuD(current.fyIq(), b, c);
                }
            }
        }

        public static void hIKx(this object a, object b, object c) 
        {
            var state = new aip();
            state.writer = (UVpG.nVp3)b;
            state.hrc = (OutputGeneration.HtmlOutputGenerator)c;
            // Unlike zIup, the plain literal text is written as is, and it is also the input used
            // for chunking.
            string text = ((LiteralExpr)a).LiteralTextValue;
            IEnumerable<eLxi.mLxb> chunks = XqWo.IqWh.EqWW(text, ((Expr)a).Scope);
            using (state.writer.aVpW())
            {
                // The first key is the one the other direct-write handlers use, but its value here
                // marks the plain string kind.
                state.writer.DVp7(lLQ0.ELQe.ULf1(296992), lLQ0.ELQe.ULf1(297082), false, false);
                state.writer.DVp7(lLQ0.ELQe.ULf1(88836), text, false, false);
                if (((Expr)a).Scope != null)
                {
                    state.writer.vLDT(lLQ0.ELQe.ULf1(297038), false);
                    yIuz(((Expr)a).Scope, state.writer, state.hrc);
                }
                state.writer.vLDT(lLQ0.ELQe.ULf1(297070), false);
                state.writer.zVpZ<eLxi.mLxb>(chunks, new bVak.tVal<eLxi.mLxb>(state.hrx));
            }
        }

        public static void nIKr(this object a, object b, object c)
        {
            var writer = (UVpG.nVp3)b;
            var literal = (KeyPressLiteral)a;
            using (writer.aVpW())
            {
                writer.DVp7(lLQ0.ELQe.ULf1(296992), lLQ0.ELQe.ULf1(297112), false, false);
                // A pure modifier press writes 0 as the key code. For example, Shift alone gives 0
                // here and true for the shift flag below.
                writer.BVpD(lLQ0.ELQe.ULf1(297146), global::Quaratia.Constants.AxKeysExtensions.IsModifier(literal.Keys) ? 0 : global::Quaratia.Constants.AxKeysExtensions.ToInt32(literal.Keys), false);
                // The control flag is true if either the ordinary control key or the Mac control
                // keys are present in Keys.
                writer.BVp6(lLQ0.ELQe.ULf1(89572), global::Quaratia.Constants.AxKeysExtensions.HasControlKey(literal.Keys) || global::Quaratia.Constants.AxKeysExtensions.HasMacControlKeys(literal.Keys), false);
                writer.BVp6(lLQ0.ELQe.ULf1(89584), global::Quaratia.Constants.AxKeysExtensions.HasAltKey(literal.Keys), false);
                writer.BVp6(lLQ0.ELQe.ULf1(89594), global::Quaratia.Constants.AxKeysExtensions.HasShiftKey(literal.Keys), false);
            }
        }

        public static void XIKg(this object a, object b, object c)
        {
            var literal = (AdaptiveViewLiteral)a;
            var writer = (UVpG.nVp3)b;
            using (writer.aVpW())
            {
                // The same first key as the other direct-write handlers, with a value that marks
                // the adaptive view kind.
                writer.DVp7(lLQ0.ELQe.ULf1(296992), lLQ0.ELQe.ULf1(297164), false, false);
                // When the owner returned by PFrl is a MasterEvents.MasterRootObject, ViewId is written as stored.
                // Otherwise it is first converted through c, so c must be a OutputGeneration.HtmlOutputGenerator on that
                // path.
                if (((wORE.RORG)a).PFrl() is MasterEvents.MasterRootObject)
                {
                    writer.vVp5(lLQ0.ELQe.ULf1(52506), literal.ViewId, false);
                }
                else
                {
                    writer.DVp7(lLQ0.ELQe.ULf1(52506), ((OutputGeneration.HtmlOutputGenerator)c).AdaptiveViewId(literal.ViewId), false, false);
                }
            }
        }

        public static void mIKN(this object a, object b, object c) 
        {
            // The generator c is never used by this handler.
            var literal = (OptionLiteral)a;
            var writer = (UVpG.nVp3)b;
            
            using (writer.aVpW())
            {
                writer.DVp7(lLQ0.ELQe.ULf1(296992), lLQ0.ELQe.ULf1(297206), false, false);
                // The literal's TextValue is written under the same text key that the string and
                // rich-text handlers use.
                writer.DVp7(lLQ0.ELQe.ULf1(88836), literal.TextValue, false, false);
            }
        }
    }
}
