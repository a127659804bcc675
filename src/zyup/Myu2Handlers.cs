/*
 * Writes HTML output for diagram objects through the HtmlOutputGenerator passed as the untyped
 * argument b, while argument a is cast to whatever object type each method expects. vyKH handles
 * one object: it runs shared setup, picks a type-specific writer by comparing the object's
 * TypeName, then runs a closing step. ryK9 feeds vyKH the items from OICb, and pyKF passes each
 * layer object to vyKN. The form-control writers share one call order: widget id, input id from
 * Fyuz, yyKY, the control written through RepeaterContext, then ByK3. A wrong runtime type in a or
 * b throws InvalidCastException at the first direct cast.
 */
using Quaratia;
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using eI6b;
using OutputGeneration;
using lLQ0;
using LVaf;
using NA5v;
using pA5n = global::Geometry.Rect;
using SIDp;
using wORE;
using Quaratia.Platform;
using zyup;

namespace zyup
{
    public static partial class Myu2
    {
        /// <summary>
        /// Writes the style for a rich-text panel under the object's widget id plus a fixed suffix,
        /// and does nothing when the object has no panel. Flag c keeps the panel's own rotation,
        /// and flag d replaces the panel's bounds with pA5n.NaN.
        /// </summary>
        static void jyKL(this object a, object b, bool c = false, bool d = false)
        {
            var richTextPanel = ((RichTextObject) a).RichTextPanel;
            if (richTextPanel == null)
                return;
            var id = ((HtmlOutputGenerator) b).GetOrCreateWidgetId((FI6j) a) + ELQe.ULf1(329814);
            double rotation = 0.0;
            var referenceDiagramObject = a as TextRectObject;
            // Only a TextRectObject gets a nonzero rotation. With a panel rotation of 30 and an
            // object rotation of 10, the result is 30 when c is set and 20 otherwise, which makes
            // the panel's angle relative to its object.
            if (referenceDiagramObject != null)
                rotation = c
                    ? richTextPanel.Rotation
                    : richTextPanel.Rotation - referenceDiagramObject.Rotation;
            // The height is always passed as -1.0. Only X, Y and Width come from the panel.
            var bounds = new pA5n(richTextPanel.X, richTextPanel.Y, richTextPanel.Width, -1.0);
            // When d is set, the panel's own position and width are replaced by pA5n.NaN.
            if (d)
                bounds = pA5n.NaN;
            ((HtmlOutputGenerator) b).StyleWriter
                .Cy0y(id, bounds, rotation, 1.0, ((HtmlOutputGenerator) b).StateSetId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, null);
        }
        
        public static void pyKF(this object a, object b)
        {
            // Passes each diagram object of the layer, in order, to vyKN with the same generator.
            foreach (var diagramObject in ((Layer) a).DiagramObjects)
                vyKN(diagramObject, b);
        }

        public static void gyKs(this object a, object b)
        {
            // The apz instance carries the connector, generator, id and counter that jdi and the
            // loop below share.
            var expressionHandler = new Myu2.apz();
            expressionHandler.conn = (Connector) a;
            expressionHandler.hrc = (HtmlOutputGenerator) b;
            expressionHandler.id = expressionHandler.hrc.GetOrCreateWidgetId((FI6j) expressionHandler.conn);
            // GeneratorRectangles is filtered with jdu and each kept item is mapped to a string
            // with jdi. Both delegates are created on first use and then reused from their cached
            // fields.
            using (IEnumerator<string> enumerator = eVaz.mVap.Select<GA5f, string>(
                eVaz.mVap.CVkx<GA5f>(expressionHandler.conn.GeneratorRectangles(),
                    Myu2.aqa.jdk ?? (Myu2.aqa.jdk = new gVah<GA5f, bool>(Myu2.aqa.jdj.jdu))),
                expressionHandler.jdh ?? (expressionHandler.jdh = new gVah<GA5f, string>(expressionHandler.jdi))).GetEnumerator()) {
                // The counter lives in a one-element array, so the handler object holds one shared
                // slot that the loop increments.
                expressionHandler.index = new int[1];
                while (enumerator.MoveNext())
                {
                    // Each string becomes a style property whose index counts up from 0, so three
                    // strings get 0, 1 and 2.
                    expressionHandler.hrc.XAddStyleProperty(expressionHandler.conn, enumerator.Current, expressionHandler.index[0], null, null);
                    ++expressionHandler.index[0];
                }
            }
        }
    
        public static void ryK9(this object a, object b)
        {
            // Each item returned by OICb is dispatched through vyKH with the same generator.
            foreach (var wKCb in ((xID2) a).OICb())
                vyKH(wKCb, b);
        }
        
        static void vyKH(this object a, object b)
        {
            // This shared step runs before any type check, so it applies to every object,
            // including unmatched types.
            ryl1(a, b, null);
            // Image data is added only for objects that are not contained.
            if (!((FI6j) a).IsContained)
                ((HtmlOutputGenerator) b).AddImageData(((FI6j) a).QL6A());

            var typeName = ((RORG) a).TypeName;
            // The first matching TypeName wins. VectorShape, ImageBox and TableCell share OyKd
            // with false, and Checkbox and RadioButton share SyKG. Other type names get no
            // type-specific output.
            if (typeName == ELQe.ULf1(16710))
                OyKd((VectorShape) a, b, false);
            else if (typeName == ELQe.ULf1(16832))
                SyK8((Connector) a, b);
            else if (typeName == ELQe.ULf1(17168))
                NyKu((TreeNodeObject) a, b);
            else if (typeName == ELQe.ULf1(17016))
                kyKS((MenuObject) a, b);
            else if (typeName == ELQe.ULf1(15220))
                JyKT((TextBox) a, b);
            else if (typeName == ELQe.ULf1(15852))
                ByKb((TextArea) a, b);
            else if (typeName == ELQe.ULf1(16894))
                OyKd((ImageBox) a, b, false);
            else if (typeName == ELQe.ULf1(15608))
                eyKB((ListBox) a, b);
            else if (typeName == ELQe.ULf1(16776))
                RyKj((Button) a, b);
            else if (typeName == ELQe.ULf1(15540))
                TyKa((DynamicPanel) a, b);
            else if (typeName == ELQe.ULf1(17080))
                CyK4((ReferenceDiagramObject) a, b);
            else if (typeName == ELQe.ULf1(83048))
                OyKd((TableCell) a, b, false);
            else if (typeName == ELQe.ULf1(15278))
                jyKP((Screenshot) a, b);
            else if (typeName == ELQe.ULf1(15666))
                WyKi((ComboBox) a, b);
            else if (typeName == ELQe.ULf1(15342))
                QyK6((ImageMapRegion) a, b);
            else if (typeName == ELQe.ULf1(15480))
                myKC((Repeater) a, b);
            else if (typeName == ELQe.ULf1(17240))
                HyKl((Layer) a, b);
            else if (typeName == ELQe.ULf1(15414))
                GyKR((InlineFrame) a, b);
            else if (typeName == ELQe.ULf1(214416))
                uyKZ((Table) a, b);
            else if (typeName == ELQe.ULf1(15792))
                SyKG((Checkbox) a, b);
            else if (typeName == ELQe.ULf1(15726))
                SyKG((RadioButton) a, b);

            // Runs after every branch and for unmatched types too.
            nyly(a, b);
        }

        /// <summary>
        /// Writes a text input using the object's input type, MaxLength and ReadOnly flag. yyKY
        /// receives the client id, while the input itself is named with the id derived by Fyuz.
        /// </summary>
        static void JyKT(this object a, object b)
        {
            var clientId = ((HtmlOutputGenerator) b).GetOrCreateWidgetId((FI6j) a);
            var inputId = Fyuz(clientId);
            yyKY(a, b, clientId);
            ((HtmlOutputGenerator) b).RepeaterContext
                .GyS3(inputId, InputTypeFunctions.jy6A(((PlainTextObject) a).Type), ((FI6j) a).Text, inputId, null,
                    ((FI6j) a).ToolTip, ((FI6j) a).Disabled, ((PlainTextObject) a).ReadOnly,
                    ((TextBox) a).MaxLength, false, null);
            ByK3(b);
        }

        /// <summary>
        /// Writes a button input with a fixed type string. It passes ReadOnly as false and
        /// int.MaxValue where a text box passes MaxLength.
        /// </summary>
        static void RyKj(this object a, object b)
        {
            var clientId = ((HtmlOutputGenerator) b).GetOrCreateWidgetId((FI6j) a);
            var inputId = Fyuz(clientId);
            yyKY(a, b, clientId);
            ((HtmlOutputGenerator) b).RepeaterContext
                .GyS3(inputId, ELQe.ULf1(329828), ((FI6j) a).Text, inputId, null, ((FI6j) a).ToolTip,
                    ((FI6j) a).Disabled, false, int.MaxValue, false, null);
            ByK3(b);
        }
        
        /// <summary>
        /// Writes a text area through uySG with int.MaxValue as the length argument, then calls
        /// ByK3 like the other controls.
        /// </summary>
        static void ByKb(this object a, object b)
        {
            var clientId = ((HtmlOutputGenerator) b).GetOrCreateWidgetId((FI6j) a);
            var inputId = Fyuz(clientId);
            yyKY(a, b, clientId);
            ((HtmlOutputGenerator) b).RepeaterContext
                .uySG(inputId, ((FI6j) a).Text, inputId, null, ((FI6j) a).Disabled,
                    ((PlainTextObject) a).ReadOnly, int.MaxValue, ((FI6j) a).ToolTip);
            ByK3(b);
        }

        /// <summary>
        /// Writes the list style under the input id plus a suffix, then emits the options with
        /// false and -1 as the last two arguments.
        /// </summary>
        static void WyKi(this object a, object b)
        {
            var clientId = ((HtmlOutputGenerator) b).GetOrCreateWidgetId((FI6j) a);
            var inputId = Fyuz(clientId);
            yyKY(a, b, clientId);
            ((HtmlOutputGenerator) b).StyleWriter.ly0h(inputId + ELQe.ULf1(326906), (ListObject) a);
            ((HtmlOutputGenerator) b).RepeaterContext
                .iySE(inputId, ((ListObject) a).Options, inputId, null, ((FI6j) a).Disabled,
                    ((FI6j) a).ToolTip, false, -1);
            ByK3(b);
        }

        /// <summary>
        /// Same steps as WyKi, except the last two arguments are the list's Multiple flag and 2.
        /// </summary>
        static void eyKB(this object a, object b)
        {
            var clientId = ((HtmlOutputGenerator) b).GetOrCreateWidgetId((FI6j) a);
            var inputId = Fyuz(clientId);
            yyKY(a, b, clientId);
            ((HtmlOutputGenerator) b).StyleWriter.ly0h(inputId + ELQe.ULf1(326906), (ListObject) a);
            ((HtmlOutputGenerator) b).RepeaterContext
                .iySE(inputId, ((ListObject) a).Options, inputId, null, ((FI6j) a).Disabled,
                    ((FI6j) a).ToolTip, ((ListObject) a).Multiple, 2);
            ByK3(b);
        }
    }
}
