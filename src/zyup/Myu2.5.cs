/*
 * Writes HTML-export output for rich-text panels, inline links, tables, menus and tree nodes. It
 * does this through the exporter's shared RepeaterContext and StyleWriter, or through a writer and
 * renderer passed in directly. Every method here that calls nySm ends the entry with a matching
 * aySh after the widget's own parts and children are written, so anything written in between nests
 * inside that entry. KyKe and dyKW both route panel layout through CyK0, which collects property
 * pairs into a dictionary and hands them, with bounds and relative text rotation, to the
 * renderer's ey0M. Callers must pass objects of the cast types, or the casts throw
 * InvalidCastException.
 */
using System.Collections.Generic;
using Quaratia;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using FI6j = eI6b.FI6j;

namespace zyup
{
    public static partial class Myu2
    {
        /// <summary>
        /// Merges the Disabled, Selected and Error flags from the widget's owner, or else from its
        /// layer. It only ORs them in, so a flag already set is never cleared.
        /// </summary>
        private static void FyKn(object widget)
        {
            SyMy.ByMI owner;
            Layer layer;
            // When all three flags are already set, merging cannot change anything, so the lookups
            // are skipped.
            if (((FI6j) widget).Disabled && ((FI6j) widget).Selected && ((FI6j) widget).Error)
            {
                return;
            }

            // The as cast yields null for an owner of any other type, which sends the merge to the
            // layer instead.
            owner = ((FI6j) widget).OI4z() as SyMy.ByMI;
            if (owner != null)
            {
                ((FI6j) widget).Disabled = ((FI6j) widget).Disabled || owner.dyMB().Disabled;
                ((FI6j) widget).Selected = ((FI6j) widget).Selected || owner.dyMB().Selected;
                ((FI6j) widget).Error = ((FI6j) widget).Error || owner.dyMB().Error;
                // An owner of this type takes precedence, and the layer is not consulted at all.
                return;
            }

            layer = ((FI6j) widget).yI8y();
            if (layer != null)
            {
                ((FI6j) widget).Disabled = ((FI6j) widget).Disabled || layer.Disabled;
                ((FI6j) widget).Selected = ((FI6j) widget).Selected || layer.Selected;
                ((FI6j) widget).Error = ((FI6j) widget).Error || layer.Error;
            }
        }

        /// <summary>
        /// Writes the panel's layout through CyK0, then one content entry holding the markup of the
        /// widget's text, or of the master-override text when one is set. target must be an FI6j, a
        /// RichTextObject and a wORE.RORG, and exporter an HtmlOutputGenerator.
        /// </summary>
        public static void KyKe(this object target, object exporter, bool autoBounds = false)
        {
            FI6j widget = (FI6j) target;
            // The panel's id is the widget id plus a fixed suffix; dyKW appends the same suffix to
            // the id it is given.
            string id = ((OutputGeneration.HtmlOutputGenerator) exporter).GetOrCreateWidgetId(widget) + lLQ0.ELQe.ULf1(329814);
            // The flag from F1aw is passed both to CyK0, which forwards it to Ay0w, and to nySm.
            bool flag = X1aG.H1a3.F1aw(((FI6j) target).AttributedString);
            RichTextPanel panel = ((RichTextObject) target).RichTextPanel;
            // Without a panel, nothing is written, not even an empty entry.
            if (panel == null)
            {
                return;
            }

            // The style is resolved once, so the letter case in CyK0 and the markup conversion
            // read the same values.
            gAg0.QAge style = widget.aIPK(null);
            CyK0(panel, ((OutputGeneration.HtmlOutputGenerator) exporter).StyleWriter, widget, id, flag, autoBounds, VOPp.oOP2.ColorSaturation(((OutputGeneration.HtmlOutputGenerator) exporter).OutputStates), style);
            Dictionary<string, string> dictionary = null;
            ((OutputGeneration.HtmlOutputGenerator) exporter).RepeaterContext.nySm(id, lLQ0.ELQe.ULf1(330500) + (((OutputGeneration.HtmlOutputGenerator) exporter).StyleWriter.EyWr() ? id : ""), null, null, flag, null, false, dictionary);
            MasterOverrides overrides = ((OutputGeneration.HtmlOutputGenerator) exporter).GetMasterOverrides(((wORE.RORG) target).bORZ());
            c17M.P17A text = widget.AttributedString;
            // Override text replaces the widget's own text and is rebuilt with g17T using wI8D.
            if (overrides.Text != null)
            {
                text = c17M.P17A.g17T(overrides.Text, widget.wI8D());
            }

            ((OutputGeneration.HtmlOutputGenerator) exporter).RepeaterContext.qySX(fyuM.TextMarkup.DocumentToMarkup(text, exporter, style, true, false));
            ((OutputGeneration.HtmlOutputGenerator) exporter).RepeaterContext.aySh();
        }

        /// <summary>
        /// Builds a key/value dictionary for the panel and passes it to the renderer's ey0M with
        /// the id, bounds and relative text rotation. Called statically from KyKe and dyKW.
        /// </summary>
        private static void CyK0(this object panel, object renderer, object widget, object id, bool textFlag, bool autoBounds, double saturation, object style)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            RichTextObject richTextObject = widget as RichTextObject;
            // Exactly one of these two fixed pairs is always added, chosen by whether the widget
            // is a RichTextObject with AutoFitWidth.
            if (richTextObject != null && richTextObject.AutoFitWidth)
            {
                dictionary[lLQ0.ELQe.ULf1(330514)] = lLQ0.ELQe.ULf1(330540);
            }
            else
            {
                dictionary[lLQ0.ELQe.ULf1(330556)] = lLQ0.ELQe.ULf1(330578);
            }

            // If panel is null, bounds stay Empty apart from the Height set below.
            global::Geometry.Rect bounds = global::Geometry.Rect.Empty;
            // Rotation is relative to the widget's own. For example, TextRotation 30 and Rotation
            // 10 give 20, and this value reaches ey0M even when panel is null.
            double textRotation = ((FI6j) widget).TextRotation - ((FI6j) widget).Rotation;
            if (panel != null)
            {
                // Below the 1E-05 tolerance, the rotation is treated as zero and no origin entries
                // are written.
                if (!global::Utilities.Numerics.NumericExtensions.IsZero(textRotation, 1E-05))
                {
                    global::Geometry.Rect rect = ((FI6j) widget).Rect.mA4m();
                    // Origin is the widget rect's center relative to the panel location. For
                    // example, center (50,20) and location (10,5) give (40,15), written with units
                    // and joined by a fixed separator; the same string goes under four keys.
                    global::Quaratia.Geometry.Vector2D offset = rect.Center - ((TextPanel) panel).Location;
                    string origin = EVXj.StringExtensions.ToInvariantStringWithUnit(offset.X) + lLQ0.ELQe.ULf1(3272) + EVXj.StringExtensions.ToInvariantStringWithUnit(offset.Y);
                    dictionary[lLQ0.ELQe.ULf1(330744)] = origin;
                    dictionary[lLQ0.ELQe.ULf1(330700)] = origin;
                    dictionary[lLQ0.ELQe.ULf1(330654)] = origin;
                    dictionary[lLQ0.ELQe.ULf1(330602)] = origin;
                }

                Dast.Effects.Shadow textShadow = ((FI6j) widget).TextShadow;
                // Shadow entries appear only when the shadow is on. One string goes under three
                // keys, built with the saturation: from the exporter's output states in KyKe, and
                // 0.0 in dyKW.
                if (textShadow.On)
                {
                    string shadow = PyWO.gyWU.pyW9(textShadow, false, saturation);
                    dictionary[lLQ0.ELQe.ULf1(330858)] = shadow;
                    dictionary[lLQ0.ELQe.ULf1(330816)] = shadow;
                    dictionary[lLQ0.ELQe.ULf1(330780)] = shadow;
                }

                // Letter case is written only when the style holds a value for it.
                object letterCase = ((gAg0.QAge) style).ValueAsObject(Constants.PName.LETTER_CASE);
                if (letterCase != null)
                {
                    dictionary[lLQ0.ELQe.ULf1(326240)] = PyWO.gyWU.hyWG((LetterCasing) letterCase);
                }

                VectorShape vectorShape = widget as VectorShape;
                // cyJX is called only for VectorShape widgets, before the panel rect is read.
                if (widget is VectorShape)
                {
                    vectorShape.cyJX();
                }

                bounds = ((TextPanel) panel).Rect;
                if (widget is SelectionButton)
                {
                    // Shifts the left edge by the left padding. For example, X 12 and padding 4
                    // give 8.
                    bounds.X -= ((FI6j) widget).PaddingLeft;
                }
            }

            // Height is forced to -1 on every path, including when panel is null.
            bounds.Height = -1.0;
            // autoBounds replaces the whole rect with NaN, discarding the padding shift and the
            // height.
            if (autoBounds)
            {
                bounds = global::Geometry.Rect.NaN;
            }

            ((Sy0I.Fy0V) renderer).Ay0w(textFlag, ref dictionary);
            ((Sy0I.Fy0V) renderer).ey0M((string) id, bounds, textRotation, 1.0, null, dictionary, null, false, default(FrameScrollBars), false, false);
        }

        /// <summary>
        /// Writes the same panel layout and content as KyKe, but to a given writer and renderer,
        /// with textFlag and autoBounds both true, saturation 0.0 and the style from wI8D. y17S is
        /// applied to the result of t170, not to AttributedString itself, and master overrides are
        /// not consulted.
        /// </summary>
        public static void dyKW(this object target, object id, object writer, object renderer)
        {
            FI6j widget = (FI6j) target;
            string str = (string) id + lLQ0.ELQe.ULf1(329814);
            CyK0(((RichTextObject) target).RichTextPanel, renderer, widget, str, true, true, 0.0, ((FI6j) target).wI8D());
            Dictionary<string, string> dictionary = null;
            ((wySi.sySb) writer).nySm(str, lLQ0.ELQe.ULf1(330500) + (((Sy0I.Fy0V) renderer).EyWr() ? str : ""), null, null, true, null, false, dictionary);
            c17M.P17A text = widget.AttributedString.t170();
            text.y17S();
            // Text goes through a CompositeTextSpan and Pyu3 rather than DocumentToMarkup.
            T1Db.CompositeTextSpan lstSources = new T1Db.CompositeTextSpan(text, (VMcZ.XMcX) null);
            ((wySi.sySb) writer).qySX(fyuM.TextMarkup.Pyu3(lstSources, renderer));
            ((wySi.sySb) writer).aySh();
        }

        /// <summary>
        /// Returns a standalone config string for an inline link, built on a fresh writer tagged
        /// with the current repeater item id. Nothing is written to RepeaterContext.
        /// </summary>
        public static string qyKX(this object link, object exporter)
        {
            InlineLink inlineLink = (InlineLink) ((g1kx.e1az) link).U1kN();
            string idProp = ((OutputGeneration.HtmlOutputGenerator) exporter).CreateWidgetId(inlineLink);
            wySi.sySb widgetConfigWriter = new wySi.sySb();
            widgetConfigWriter.LyuU = ((OutputGeneration.HtmlOutputGenerator) exporter).CurrentRepeaterItemId;
            IxLinkAction linkAction = null;
            // fIJ8 is called only inside a repeater; outside one, linkAction stays null and the
            // else branch is taken.
            if (((OutputGeneration.HtmlOutputGenerator) exporter).IsInRepeater)
            {
                linkAction = inlineLink.fIJ8();
            }

            // A dynamic link also takes the else branch, so no resolved target is written.
            if (linkAction != null && !linkAction.IsDynamicLink)
            {
                widgetConfigWriter.CySQ(idProp, lLQ0.ELQe.ULf1(330884), inlineLink.Name, inlineLink.ToolTip, 
                    linkAction.Target.S1qu(((OutputGeneration.HtmlOutputGenerator) exporter).Ids, false, false), lLQ0.ELQe.ULf1(330906));
            }
            else
            {
                widgetConfigWriter.CySQ(idProp, lLQ0.ELQe.ULf1(327638), inlineLink.Name, inlineLink.ToolTip, null, null);
            }

            return widgetConfigWriter.fyuI().ToString();
        }

        /// <summary>
        /// Writes a table entry and its style, then writes every cell through vyKH while the entry
        /// is still open, and only then closes it.
        /// </summary>
        private static void uyKZ(this object table, object exporter)
        {
            string id = ((OutputGeneration.HtmlOutputGenerator) exporter).GetOrCreateWidgetId((FI6j) table);
            ((OutputGeneration.HtmlOutputGenerator) exporter).RepeaterContext.nySm(id, ((OutputGeneration.HtmlOutputGenerator) exporter).HtmlStyle((FI6j) table, false, false, false), 
                ((FI6j) table).Name, ((FI6j) table).ToolTip, Myu2.JylU(table), null, false, null);
            ((OutputGeneration.HtmlOutputGenerator) exporter).StyleWriter.ey0M(id, Sy0I.Fy0V.dy0o(table), 0.0, 1.0, null, null, null, false, default(FrameScrollBars), false, false);
            foreach (TableCell current in ((Table) table).AllTableCells)
            {
                Myu2.vyKH(current, exporter);
            }

            ((OutputGeneration.HtmlOutputGenerator) exporter).RepeaterContext.aySh();
        }

        /// <summary>
        /// Writes a menu entry. When wI8j is a MenuObject, it appends an extra suffix to the HTML
        /// style and passes false to Ay0w. It then writes LyKJ over the menu rect, the contained
        /// table, and one submenu per key of uy6N, all inside the entry.
        /// </summary>
        private static void kyKS(this object menu, object exporter)
        {
            string id = ((OutputGeneration.HtmlOutputGenerator) exporter).GetOrCreateWidgetId((FI6j) menu);
            bool flag = ((FI6j) menu).wI8j() is MenuObject;
            ((OutputGeneration.HtmlOutputGenerator) exporter).RepeaterContext.nySm(id, ((OutputGeneration.HtmlOutputGenerator) exporter).HtmlStyle((FI6j) menu, false, false, false) + (flag ? lLQ0.ELQe.ULf1(330984) : ""), 
                ((FI6j) menu).Name, ((FI6j) menu).ToolTip, Myu2.JylU(menu), null, false, null);
            Dictionary<string, string> dictionary = null;
            ((OutputGeneration.HtmlOutputGenerator) exporter).StyleWriter.Ay0w(!flag, ref dictionary);
            ((OutputGeneration.HtmlOutputGenerator) exporter).StyleWriter.ey0M(id, Sy0I.Fy0V.dy0o(menu), 0.0, 1.0, null, dictionary, null, false, default(FrameScrollBars), false, false);
            Myu2.LyKJ(menu, exporter, id, lLQ0.ELQe.ULf1(331006), ((FI6j) menu).Rect, true, null, null, double.NaN);
            Myu2.vyKH(((MenuObject) menu).ContainedTable, exporter);
            // For each key cell, WyR8 gives the menu object that is written.
            using (Dictionary<TableCell, MenuObject>.KeyCollection.Enumerator enumerator = ((MenuObject) menu).uy6N.Keys.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    TableCell cell = enumerator.Current;
                    Myu2.vyKH(((MenuObject) menu).WyR8(cell), exporter);
                }
            }

            ((OutputGeneration.HtmlOutputGenerator) exporter).RepeaterContext.aySh();
        }

        /// <summary>
        /// A tree root writes its entry and children via qyKK and returns. A child node writes its
        /// entry without a tooltip, bounds from xI4u, then optional expand box, optional icon, its
        /// vector shape, and its children, in that order.
        /// </summary>
        private static void NyKu(this object treeNode, object exporter)
        {
            string id = ((OutputGeneration.HtmlOutputGenerator) exporter).GetOrCreateWidgetId((FI6j) treeNode);
            if (((TreeNodeObject) treeNode).IsTreeRoot)
            {
                ((OutputGeneration.HtmlOutputGenerator) exporter).RepeaterContext.nySm(id, ((OutputGeneration.HtmlOutputGenerator) exporter).HtmlStyle((FI6j) treeNode, false, false, false, new string[]
                {
                    lLQ0.ELQe.ULf1(326660)
                }), 
                    ((FI6j) treeNode).Name, ((FI6j) treeNode).ToolTip, Myu2.JylU(treeNode), null, false, null);
                ((OutputGeneration.HtmlOutputGenerator) exporter).StyleWriter.ey0M(id, Sy0I.Fy0V.dy0o(treeNode), 0.0, 1.0, (FI6j) treeNode, null, null, false, default(FrameScrollBars), false, false);
                Myu2.qyKK(exporter, treeNode);
                ((OutputGeneration.HtmlOutputGenerator) exporter).RepeaterContext.aySh();
                return;
            }

            ((OutputGeneration.HtmlOutputGenerator) exporter).RepeaterContext.nySm(id, ((OutputGeneration.HtmlOutputGenerator) exporter).HtmlStyle((FI6j) treeNode, false, false, false, new string[]
            {
                lLQ0.ELQe.ULf1(326680)
            }), 
                ((FI6j) treeNode).Name, null, Myu2.JylU(treeNode), null, false, null);
            ((OutputGeneration.HtmlOutputGenerator) exporter).StyleWriter.ey0M(id, ((FI6j) treeNode).xI4u(), 0.0, 1.0, (FI6j) treeNode, null, null, false, default(FrameScrollBars), false, false);

            // Gy2h receives the root's plus image before the expand box is written through ryl1
            // and OyKd with IsExpanded.
            if (((TreeNodeObject) treeNode).ShowPlusMinus)
            {
                ((TreeNodeObject) treeNode).Gy2h(((TreeNodeObject) treeNode).RootNode.RootPlusImage);
                Myu2.ryl1(((TreeNodeObject) treeNode).ExpandImageBox, exporter, null);
                Myu2.OyKd(((TreeNodeObject) treeNode).ExpandImageBox, exporter, ((TreeNodeObject) treeNode).IsExpanded);
            }

            if (((TreeNodeObject) treeNode).ShowIcon)
            {
                Myu2.vyKH(((TreeNodeObject) treeNode).IconImageBox, exporter);
            }

            ((TreeNodeObject) treeNode).VectorShape.SelectedStyleGroup = ((OutputGeneration.HtmlOutputGenerator) exporter).GetOrCreateWidgetId(((TreeNodeObject) treeNode).RootNode) + lLQ0.ELQe.ULf1(331018);
            Myu2.vyKH(((TreeNodeObject) treeNode).VectorShape, exporter);
            ((TreeNodeObject) treeNode).VectorShape.SelectedStyleGroup = "";
            // Children are written before aySh so they nest inside this node's entry.
            Myu2.qyKK(exporter, treeNode);
            ((OutputGeneration.HtmlOutputGenerator) exporter).RepeaterContext.aySh();
        }
    }
}
