/*
 * Serialises expression nodes to JSON through a PrimitiveWriter. eTps is the entry point: it
 * handles null, then picks a per-node writer by the node's TypeName string. The text, rich-text,
 * key-press, adaptive-view and option writers write their object fields directly. The array,
 * binary, block, call, boolean, null, path, panel and global-variable writers pack their inputs
 * into a state object and pass a wrapped method of it to the writer's YTad. Scopes are written by
 * tTpa, which calls eTps again for each entry, so nested expressions recurse through the same
 * dispatch, and the third argument c is threaded through every call but used only by some writers.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Expressions;
using Lg5;

namespace QJL
{
    using System;
    using Quaratia.Platform;

    public static partial class uJj
    {
        /// <summary>
        /// Converts an enum value by passing its member name from ToString through jTpG; a value
        /// matching no named member gives its numeric text instead.
        /// </summary>
        public static string FTp0(this Enum a) => jTpG(((object) a).ToString());

        /// <summary>
        /// Gives each comparison its JSON name; NotEquals is written as "doesNotEqual".
        /// </summary>
        public static string ITpv(this LogicalComparison a)
        {
            switch (a)
            {
                case LogicalComparison.Equals:
                    return "equals";
                case LogicalComparison.NotEquals:
                    return "doesNotEqual";
                case LogicalComparison.Contains:
                    return "contains";
                case LogicalComparison.DoesNotContain:
                    return "doesNotContain";
                case LogicalComparison.StartsWith:
                    return "startsWith";
                case LogicalComparison.EndsWith:
                    return "endsWith";
                case LogicalComparison.LessThan:
                    return "lessThan";
                case LogicalComparison.GreaterThan:
                    return "greaterThan";
            }
            // Reached only for values outside the eight listed members, such as an integer cast to
            // LogicalComparison; no name is returned for them.
            throw new ArgumentOutOfRangeException("This lCompColle shouldn't be null: ");
        }

        public static void eTps(this object a, object b, object c)
        {
            // A null node is handed to the writer's BC51 and nothing else is written; casting null
            // to pxsC.gxsT succeeds, so this check runs before any TypeName access.
            if ((pxsC.gxsT) a == null)
            {
                ((global::Quaratia.Writer.PrimitiveWriter) b).BC51();
                return;
            }

            // Dispatch is by the exact TypeName string, including case, not by the runtime type of
            // the node.
            switch (((pxsC.gxsT) a).TypeName)
            {
                case "BooleanLiteral":
                    a.VTpJ(b, c);
                    break;
                case "StringLiteral":
                    a.VTpi(b, c);
                    break;
                // This name shares the StringLiteral writer.
                case "UNREADABLE_TYPE_NAME_1":
                    a.VTpi(b, c);
                    break;
                case "NullLiteral":
                    a.zTpu(b, c);
                    break;
                case "KeyPressLiteral":
                    a.jTpg(b, c);
                    break;
                case "AdaptiveViewLiteral":
                    a.hTpP(b, c);
                    break;
                case "OptionLiteral":
                    a.sTpk(b, c);
                    break;
                case "RichTextLiteral":
                    a.gTpx(b, c);
                    break;
                case "DynamicPanelDiagramLiteral":
                    a.wTp4(b, c);
                    break;
                case "GlobalVariableLiteral":
                    a.xTpR(b, c);
                    break;
                case "ArrayExpr":
                    a.BTpm(b, c);
                    break;
                case "BinaryExpr":
                    a.nTpW(b, c);
                    break;
                case "FCall":
                    a.xTpO(b, c);
                    break;
                // This name shares the FCall writer.
                case "UNREADABLE_TYPE_NAME_2":
                    a.xTpO(b, c);
                    break;
                case "Block":
                    a.KTpB(b, c);
                    break;
                case "DiagramObjectPathLiteral":
                    a.yTpq(b, c);
                    break;
                default:
                    // An unlisted name fails here, before this call has written anything, with the
                    // name included in the message.
                    throw new ArgumentException("Unknown literal type: " + ((pxsC.gxsT) a).TypeName);
            }
        }
        
        #region Writes Literals to Json

        /// <summary>
        /// Writes the value of the ArarryExpr to the writer
        /// </summary>
        public static void BTpm(this object a, object b, object c)
        {
            // The state object carries the node, writer and c to the method wrapped by Ogg; the
            // array, binary, block and call writers store c, while the boolean, path, panel and
            // global-variable writers leave it unset.
            var state = new aio();
            state.expr = (ArrayExpr) a;
            state.writer = (global::Quaratia.Writer.PrimitiveWriter) b;
            state.hrc = (cBB.QBo) c;
            // Nothing else is written here, so the array's output shape is decided entirely by
            // state.hyy.
            state.writer.YTad(new Ogg(state.hyy));
        }

        /// <summary>
        /// Writes the value of the BinaryExpr to the writer
        /// </summary>
        public static void nTpW(this object a, object b, object c)
        {
            var state = new aip();
            state.expr = (BinaryExpr) a;
            state.writer = (global::Quaratia.Writer.PrimitiveWriter) b;
            state.hrc = (cBB.QBo) c;
            state.writer.YTad(new Ogg(state.hza));
        }

        /// <summary>
        /// Writes the value of the Block to the writer
        /// </summary>
        public static void KTpB(this object a, object b, object c)
        {
            var state = new aiq();
            state.expr = (Block) a;
            state.writer = (global::Quaratia.Writer.PrimitiveWriter) b;
            state.hrc = (cBB.QBo) c;
            state.writer.YTad(new Ogg(state.hzc));
        }

        /// <summary>
        /// Writes the value of the BooleanLiteral to the writer
        /// </summary>
        public static void VTpJ(this object a, object b, object c)
        {
            // No c is stored here, so the wrapped method works only from the literal and the
            // writer.
            var state = new air();
            state.expr = (BooleanLiteral) a;
            state.writer = (global::Quaratia.Writer.PrimitiveWriter) b;
            state.writer.YTad(new Ogg(state.hze));
        }

        /// <summary>
        /// Writes the value of the NullLiteral to the writer
        /// </summary>
        public static void zTpu(this object a, object b, object c)
        {
            // A NullLiteral carries no value, so only the writer is stored and the node itself is
            // never cast or kept.
            var state = new ais();
            state.writer = (global::Quaratia.Writer.PrimitiveWriter) b;
            state.writer.YTad(new Ogg(state.hzf));
        }

        /// <summary>
        /// Writes the value of the DiagramObjectPathLiteral to the writer
        /// </summary>
        public static void yTpq(this object a, object b, object c)
        {
            var state = new ait();
            state.expr = (DiagramObjectPathLiteral) a;
            state.writer = (global::Quaratia.Writer.PrimitiveWriter) b;
            state.writer.YTad(new Ogg(state.hzg));
        }

        /// <summary>
        /// Writes the value of the DynamicPanelDiagramLiteral to the writer
        /// </summary>
        public static void wTp4(this object a, object b, object c)
        {
            var state = new aiu();
            state.expr = (DynamicPanelDiagramLiteral) a;
            state.writer = (global::Quaratia.Writer.PrimitiveWriter) b;
            state.writer.YTad(new Ogg(state.hzh));
        }

        /// <summary>
        /// Writes the value of the FCall to the writer
        /// </summary>
        public static void xTpO(this object a, object b, object c)
        {
            var state = new aiv();
            state.expr = (FCall) a;
            state.writer = (global::Quaratia.Writer.PrimitiveWriter) b;
            state.hrc = (cBB.QBo) c;
            state.writer.YTad(new Ogg(state.hzj));
        }

        /// <summary>
        /// Writes the value of the GlobalVariableLiteral to the writer
        /// </summary>
        public static void xTpR(this object a, object b, object c)
        {
            var state = new aiw();
            state.expr = (GlobalVariableLiteral) a;
            state.writer = (global::Quaratia.Writer.PrimitiveWriter) b;
            state.writer.YTad(new Ogg(state.hzl));
        }

        /// <summary>
        /// Writes the value of the RichTextLiteral to the writer
        /// </summary>
        public static void gTpx(this object a, object b, object c)
        {
            var state = new aix();
            state.writer = (global::Quaratia.Writer.PrimitiveWriter) b;
            state.hrc = (cBB.QBo) c;
            // The literal's value must be a Y2a.I2u or this cast throws; both the token parse and
            // the HTML conversion run before the object is opened, so a failure in either writes
            // nothing.
            Y2a.I2u literalRichText = (Y2a.I2u) ((LiteralExpr) a).LiteralValue;
            IEnumerable<YxyQ.Token> instrumentedText =
                global::StringFunctions.ExpressionConverter.ParseAll(literalRichText.Text, ((Expr) a).Scope);
            // The HTML is built from the paragraphs with c and the fixed arguments null, false and
            // true, and becomes the text field.
            string text = global::HtmlExport.HtmlTextFormatter.ParagraphsToHtml(literalRichText, state.hrc, null, false, true);
            using (state.writer.zTa9())
            {
                // The same type value as the StringLiteral writer is written; here text holds the
                // HTML string rather than raw text.
                state.writer.NTac("type", "text", false, false);
                state.writer.NTac("text", text, false, false);
                // The scope key is written only when a scope exists, so a null scope leaves the
                // field absent rather than written as null.
                if (((Expr) a).Scope == null)
                {
                }
                else
                {
                    state.writer.oC5t("scope", false);
                    tTpa(((Expr) a).Scope, state.writer, state.hrc);
                }

                state.writer.oC5t("instrumentedText", false);
                // Each token is written through state.hzm, so the per-token format lives in that
                // state method.
                state.writer.UTaF(instrumentedText, state.hzm);
            }
        }

        /// <summary>
        /// Writes the value of the Scope to the writer
        /// </summary>
        public static void tTpa(this object a, object b, object c)
        {
            // The using declaration disposes the writer's zTa9 result when the method returns,
            // after every entry has been written.
            using var objectScopeie = ((global::Quaratia.Writer.PrimitiveWriter) b).zTa9();
            foreach (NFW.LFD literal in (lFX.aFp) a)
            {
                ((global::Quaratia.Writer.PrimitiveWriter) b).oC5t(literal.Name.ToLower(), false);
                // Each value goes back through eTps, so a scope holding a string or rich-text
                // literal with its own scope recurses further.
                eTps(literal.I04Y(), b, c);
            }
        }

        /// <summary>
        /// Writes the value of the StringLiteral to the writer
        /// </summary>
        public static void VTpi(this object a, object b, object c)
        {
            var state = new aiy();
            state.writer = (global::Quaratia.Writer.PrimitiveWriter) b;
            state.hrc = (cBB.QBo) c;
            // Unlike the rich-text writer, the raw text feeds both the text field and the token
            // parse, so the two describe the same string.
            string literalTextValue = ((LiteralExpr) a).LiteralTextValue;
            IEnumerable<YxyQ.Token> instrumentedText =
                global::StringFunctions.ExpressionConverter.ParseAll(literalTextValue, ((Expr) a).Scope);
            using (state.writer.zTa9())
            {
                state.writer.NTac("type", "text", false, false);
                state.writer.NTac("text", literalTextValue, false, false);
                if (((Expr) a).Scope == null)
                {
                }
                else
                {
                    state.writer.oC5t("scope", false);
                    tTpa(((Expr) a).Scope, state.writer, state.hrc);
                }

                state.writer.oC5t("instrumentedText", false);
                // Tokens are written through state.hzn rather than the rich-text writer's hzm.
                state.writer.UTaF(instrumentedText, state.hzn);
            }
        }

        /// <summary>
        /// Writes the value of the KeyPressLiteral to the writer
        /// </summary>
        public static void jTpg(this object a, object b, object c)
        {
            // All five fields sit inside the using block over zTa9, so its result is disposed
            // after ctrlKey even if a helper throws.
            using (((global::Quaratia.Writer.PrimitiveWriter) b).zTa9())
            {
                ((global::Quaratia.Writer.PrimitiveWriter) b).NTac("type", "key", false, false);
                ((global::Quaratia.Writer.PrimitiveWriter) b).KTaN("key", !DNa.wNu.YTDk(((KeyPressLiteral) a).Keys) ? DNa.wNu.UTD3(((KeyPressLiteral) a).Keys) : 0, false);
                ((global::Quaratia.Writer.PrimitiveWriter) b).LTaU("shiftKey", !DNa.wNu.eTDt(((KeyPressLiteral) a).Keys) ? DNa.wNu.iTDu(((KeyPressLiteral) a).Keys) : true, false);
                ((global::Quaratia.Writer.PrimitiveWriter) b).LTaU("altKey", DNa.wNu.HTDM(((KeyPressLiteral) a).Keys), false);
                ((global::Quaratia.Writer.PrimitiveWriter) b).LTaU("ctrlKey", DNa.wNu.aTbz(((KeyPressLiteral) a).Keys), false);
            }
        }

        /// <summary>
        /// Writes the value of the AdaptiveViewLiteral to the writer
        /// </summary>
        public static void hTpP(this object a, object b, object c)
        {
            using (((global::Quaratia.Writer.PrimitiveWriter) b).zTa9())
            {
                ((global::Quaratia.Writer.PrimitiveWriter) b).NTac("type", "adaptiveView", false, false);
                // When qCEh returns an xFg.gFU, the raw ViewId is written through yTa6; otherwise
                // c's N05O maps the ViewId to a string, so c is needed only on this second path.
                if ((object) ((pxsC.gxsT) a).qCEh() is xFg.gFU)
                    ((global::Quaratia.Writer.PrimitiveWriter) b).yTa6("adaptiveViewId", ((AdaptiveViewLiteral) a).ViewId, false);
                else
                    ((global::Quaratia.Writer.PrimitiveWriter) b).NTac("adaptiveViewId", ((cBB.QBo) c).N05O(((AdaptiveViewLiteral) a).ViewId), false, false);
            }
        }

        /// <summary>
        /// Writes the value of the OptionLiteral to the writer
        /// </summary>
        public static void sTpk(this object a, object b, object c)
        {
            using (((global::Quaratia.Writer.PrimitiveWriter) b).zTa9())
            {
                ((global::Quaratia.Writer.PrimitiveWriter) b).NTac("type", "valueOption", false, false);
                ((global::Quaratia.Writer.PrimitiveWriter) b).NTac("text", ((OptionLiteral) a).TextValue, false, false);
            }
        }

        #endregion
    }
}
