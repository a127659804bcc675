using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Constants;
using Quaratia.Platform;

namespace Ecx{
    public static partial class Rcs{
        /// <summary>
        /// Merges the Disabled, Selected and Error flags into the widget from its surroundings.
        /// Each flag is only OR-ed, so a flag that is already true stays true and a false one can
        /// only become true. A yYd.cYx parent returned by M0TD() takes precedence. The layer from
        /// X0TH() is read only when there is no such parent.
        /// </summary>
        private static void w0SU(object widget){
            YJv.oJ2 target = (YJv.oJ2)widget;
            // When all three flags are already set, OR-ing cannot change anything, so the lookups
            // are skipped.
            if(target.Disabled && target.Selected && target.Error){
                return;
            }
            // The `as` cast gives null when M0TD() returns anything other than a yYd.cYx, which
            // sends control to the layer branch.
            yYd.cYx parent = target.M0TD() as yYd.cYx;
            if(parent != null){
                target.Disabled = target.Disabled || parent.j0gK().Disabled;
                target.Selected = target.Selected || parent.j0gK().Selected;
                target.Error = target.Error || parent.j0gK().Error;
                // Returning here means a widget with a parent never inherits from its layer, even
                // if the layer is flagged.
                return;
            }
            Quaratia.DocumentModel.Objects.Layer layer = target.X0TH();
            // With no parent and no layer, the flags keep their own values.
            if(layer != null){
                target.Disabled = target.Disabled || layer.Disabled;
                target.Selected = target.Selected || layer.Selected;
                target.Error = target.Error || layer.Error;
            }
        }

        /// <summary>
        /// Writes a rich text object as an HTML element. The id is the generator's a054 id plus a
        /// fixed suffix. The panel frame is positioned first through n0S6, then the element is
        /// opened with p0cz, filled with paragraph HTML and closed with h0Nw. Nothing is written
        /// when the object has no RichTextPanel.
        /// </summary>
        public static void J0SY(this object widget, object generator, bool useDefaultRect = false){
            YJv.oJ2 shape = (YJv.oJ2)widget;
            cBB.QBo gen = (cBB.QBo)generator;
            string elementId = gen.a054(shape) + wxDc.FxDB.bJku(322042);
            // textFlag is computed once from the attributed text and is passed both to n0S6 (via
            // T02A) and to p0cz, so the frame and the element agree.
            bool textFlag = T9Y.N9F.fvud(shape.AttributedString);
            Quaratia.DocumentModel.Objects.RichTextPanel panel = ((Quaratia.DocumentModel.Objects.RichTextObject)widget).RichTextPanel;
            // The early return happens before p0cz, so no element is left open without its h0Nw.
            if(panel == null){
                return;
            }
            // The same style object feeds the panel's letter-case property and the paragraph
            // formatting below.
            Sxxh.ixxc style = shape.q0Ma(null);
            n0S6(panel, gen.k0es(), shape, elementId, textFlag, useDefaultRect, Xxsz.fxsm.ColorSaturation(gen.h0eV()), style);
            Dictionary<string, string> attributes = null;
            OBh.dBc output = gen.k0eT();
            // The element id is appended to the class string only when E0fI() on the writer is
            // true; otherwise the suffix is empty.
            string suffix = gen.k0es().E0fI() ? elementId : "";
            output.p0cz(elementId, wxDc.FxDB.bJku(322728) + suffix, null, null, textFlag, null, false, attributes);
            Quaratia.DocumentModel.Objects.MasterOverrides overrides = gen.s051(((pxsC.gxsT)widget).EmsJ());
            Y2a.I2u text = shape.AttributedString;
            // An override text from s051 replaces the shape's own text and is rebuilt with the
            // r00O() style. A null override keeps the attributed string.
            if(overrides.Text != null){
                text = Y2a.I2u.gv4y(overrides.Text, shape.r00O());
            }
            gen.k0eT().t0Nm(HtmlExport.HtmlTextFormatter.ParagraphsToHtml(text, generator, style, true, false));
            // Closes the element opened by p0cz above; the two calls must stay paired.
            gen.k0eT().h0Nw();
        }

        /// <summary>
        /// Builds a property dictionary for the text panel and writes its frame with N02F. The
        /// panel is typed as object and may be null. In that case the rect stays rWyH and the
        /// rotation-origin, shadow and letter-case properties are skipped, but the frame is still
        /// written.
        /// </summary>
        private static void n0S6(this object panel, object writer, object widget, object elementId, bool textFlag, bool useDefaultRect, double shadowFactor, object style){
            Dictionary<string, string> properties = new Dictionary<string, string>();
            Quaratia.DocumentModel.Objects.RichTextObject richText = widget as Quaratia.DocumentModel.Objects.RichTextObject;
            // richText is null for widgets that are not RichTextObject, and those take the else
            // branch.
            if(richText != null && richText.AutoFitWidth){
                properties[wxDc.FxDB.bJku(322742)] = wxDc.FxDB.bJku(322768);
            }else{
                properties[wxDc.FxDB.bJku(322784)] = wxDc.FxDB.bJku(322806);
            }
            YJv.oJ2 shape = (YJv.oJ2)widget;
            gxqi.Qxqy rect = gxqi.Qxqy.rWyH;
            // Rotation is relative to the shape: a TextRotation of 30 with a Rotation of 10 gives
            // 20, which is passed to N02F.
            double rotation = shape.TextRotation - shape.Rotation;
            if(panel != null){
                // Values within 0.00001 of zero count as no rotation, so the origin properties are
                // omitted.
                if(!global::Shared.Numerics.NumberExtensions.IsZero(rotation, 0.00001)){
                    gxqi.Qxqy bounds = shape.Rect;
                    bounds = bounds.WWyQ();
                    // The origin is the bounds centre relative to the panel location. A centre of
                    // (50,40) with a location of (10,10) gives (40,30), written as two unit
                    // strings joined by a separator. The same value is stored under four keys.
                    global::Geometry.Vector2D offset = bounds.Center - ((Quaratia.DocumentModel.Objects.TextPanel)panel).Location;
                    string origin = global::MelsaVan.StringExtensions.ToUnitString(offset.X) + wxDc.FxDB.bJku(3272) + global::MelsaVan.StringExtensions.ToUnitString(offset.Y);
                    properties[wxDc.FxDB.bJku(322972)] = origin;
                    properties[wxDc.FxDB.bJku(322928)] = origin;
                    properties[wxDc.FxDB.bJku(322882)] = origin;
                    properties[wxDc.FxDB.bJku(322830)] = origin;
                }
                Uxqk.uxqN shadow = shape.TextShadow;
                // The shadow is added only when switched on, and the same CSS value is stored
                // under three keys.
                if(shadow.On){
                    string shadowValue = Quaratia.Rapid.Exporting.CssStyleConverter.ToCssShadow(shadow, false, shadowFactor);
                    properties[wxDc.FxDB.bJku(323086)] = shadowValue;
                    properties[wxDc.FxDB.bJku(323044)] = shadowValue;
                    properties[wxDc.FxDB.bJku(323008)] = shadowValue;
                }
                // The cast requires style to be an Sxxh.ixxc. A null letter case adds no property.
                object letterCase = ((Sxxh.ixxc)style).ValueAsObject(Quaratia.Constants.PName.LETTER_CASE);
                if(letterCase != null){
                    properties[wxDc.FxDB.bJku(318468)] = Quaratia.Rapid.Exporting.CssStyleConverter.ToCssTextTransform((Quaratia.Platform.LetterCasing)letterCase);
                }
                // Panel sizing is applied before the panel Rect is read on the next step.
                if(widget is Quaratia.DocumentModel.Objects.VectorShape vectorShape){
                    vectorShape.ApplyRichTextPanelSizing();
                }
                rect = ((Quaratia.DocumentModel.Objects.TextPanel)panel).Rect;
            }
            // Height is forced to -1 here, but when useDefaultRect is true the whole rect is
            // replaced by BWy2 and this height is discarded.
            rect.Height = -1d;
            if(useDefaultRect){
                rect = gxqi.Qxqy.BWy2;
            }
            ((OBk.HBN)writer).T02A(textFlag, ref properties);
            ((OBk.HBN)writer).N02F((string)elementId, rect, rotation, 1d, null, properties, null, false, Quaratia.DocumentModel.Objects.FrameScrollBars.Auto, false, false);
        }

        /// <summary>
        /// Writes rich text from an explicit id, output and writer instead of a generator. It
        /// always passes textFlag and useDefaultRect as true and a shadow factor of 0. Master
        /// overrides are not applied here. The panel is not checked for null because n0S6 tolerates
        /// a null panel.
        /// </summary>
        public static void y0Sr(this object widget, object baseId, object output, object writer){
            YJv.oJ2 shape = (YJv.oJ2)widget;
            string elementId = (string)baseId + wxDc.FxDB.bJku(322042);
            n0S6(((Quaratia.DocumentModel.Objects.RichTextObject)widget).RichTextPanel, writer, shape, elementId, true, true, 0d, shape.r00O());
            Dictionary<string, string> attributes = null;
            OBh.dBc builder = (OBh.dBc)output;
            string suffix = ((OBk.HBN)writer).E0fI() ? elementId : "";
            builder.p0cz(elementId, wxDc.FxDB.bJku(322728) + suffix, null, null, true, null, false, attributes);
            // The text comes from Ov43() and is processed by Pv4G() before being wrapped for
            // RichTextToHtml.
            Y2a.I2u text = shape.AttributedString.Ov43();
            text.Pv4G();
            y2G.f28 content = new y2G.f28(text, (ixuW.hxuD)null);
            builder.t0Nm(HtmlExport.HtmlTextFormatter.RichTextToHtml(content, writer));
            builder.h0Nw();
        }

        /// <summary>
        /// Writes a table as an element whose cells are each rendered through w0SC between p0cz and
        /// h0Nw, so the cells nest inside it.
        /// </summary>
        private static void Q0SX(this object widget, object generator){
            cBB.QBo gen = (cBB.QBo)generator;
            YJv.oJ2 shape = (YJv.oJ2)widget;
            string elementId = gen.a054(shape);
            gen.k0eT().p0cz(elementId, gen.L05h(shape, false, false, false, new string[0]), shape.Name, shape.ToolTip, S0n3(widget), null, false, null);
            gen.k0es().N02F(elementId, OBk.HBN.y0ft(widget), 0d, 1d, null, null, null, false, Quaratia.DocumentModel.Objects.FrameScrollBars.Auto, false, false);
            foreach(Quaratia.DocumentModel.Objects.TableCell cell in ((Quaratia.DocumentModel.Objects.Table)widget).AllTableCells){
                w0SC(cell, generator);
            }
            gen.k0eT().h0Nw();
        }

        /// <summary>
        /// Writes a menu element. A menu whose R0Tc() is itself a MenuObject counts as a submenu
        /// and gets an extra class suffix. Inside the element it writes an image, the contained
        /// table, then every submenu, all before h0Nw.
        /// </summary>
        private static void Y0SA(this object widget, object generator){
            cBB.QBo gen = (cBB.QBo)generator;
            YJv.oJ2 shape = (YJv.oJ2)widget;
            Quaratia.DocumentModel.Objects.MenuObject menu = (Quaratia.DocumentModel.Objects.MenuObject)widget;
            string elementId = gen.a054(shape);
            bool isSubmenu = shape.R0Tc() is Quaratia.DocumentModel.Objects.MenuObject;
            string suffix = isSubmenu ? wxDc.FxDB.bJku(323212) : "";
            gen.k0eT().p0cz(elementId, gen.L05h(shape, false, false, false, new string[0]) + suffix, shape.Name, shape.ToolTip, S0n3(widget), null, false, null);
            Dictionary<string, string> properties = null;
            // properties starts as null and is passed by ref, so it carries whatever T02A sets
            // into N02F.
            gen.k0es().T02A(!isSubmenu, ref properties);
            gen.k0es().N02F(elementId, OBk.HBN.y0ft(widget), 0d, 1d, null, properties, null, false, Quaratia.DocumentModel.Objects.FrameScrollBars.Auto, false, false);
            WriteImageElement(widget, generator, elementId, wxDc.FxDB.bJku(323234), shape.Rect, true, (gxqi.Qxqy?)null, null, double.NaN);
            w0SC(menu.ContainedTable, generator);
            // Submenus are written in the order the dictionary enumerates its cell keys.
            foreach(Quaratia.DocumentModel.Objects.TableCell cell in menu.subMenuDictionary.Keys){
                w0SC(menu.GetSubMenuObject(cell), generator);
            }
            gen.k0eT().h0Nw();
        }

        /// <summary>
        /// Writes a tree node. A root is framed with y0ft and a tooltip, while other nodes use
        /// GetRectInOwner and no tooltip. Both branches finish with y0SL and close the element.
        /// </summary>
        private static void C0Sj(this object widget, object generator){
            Quaratia.DocumentModel.Objects.TreeNodeObject node = (Quaratia.DocumentModel.Objects.TreeNodeObject)widget;
            cBB.QBo gen = (cBB.QBo)generator;
            YJv.oJ2 shape = (YJv.oJ2)widget;
            string elementId = gen.a054(shape);
            gen.F05K(elementId, shape, false);
            if(node.IsTreeRoot){//Root node is handled differently
                gen.k0eT().p0cz(elementId, gen.L05h(shape, false, false, false, new string[]{wxDc.FxDB.bJku(318888)}), shape.Name, shape.ToolTip, S0n3(widget), null, false, null);
                gen.k0es().N02F(elementId, OBk.HBN.y0ft(widget), 0d, 1d, shape, null, null, false, Quaratia.DocumentModel.Objects.FrameScrollBars.Auto, false, false);
            }else{
                gen.k0eT().p0cz(elementId, gen.L05h(shape, false, false, false, new string[]{wxDc.FxDB.bJku(318908)}), shape.Name, null, S0n3(widget), null, false, null);
                gen.k0es().N02F(elementId, shape.GetRectInOwner(), 0d, 1d, shape, null, null, false, Quaratia.DocumentModel.Objects.FrameScrollBars.Auto, false, false);
                if(node.ShowPlusMinus){
                    // The root's plus image is assigned before the expand box is rendered, and
                    // IsExpanded is passed to RenderTextRect.
                    node.SetPlusImage(node.RootNode.RootPlusImage);
                    U0nk(node.ExpandImageBox, generator, null);
                    RenderTextRect(node.ExpandImageBox, generator, node.IsExpanded);
                }
                if(node.ShowIcon){
                    w0SC(node.IconImageBox, generator);
                }
                // The style group is set only for this w0SC call and is then reset to an empty
                // string, not to its previous value.
                node.VectorShape.SelectedStyleGroup = gen.a054(node.RootNode) + wxDc.FxDB.bJku(323246);
                w0SC(node.VectorShape, generator);
                node.VectorShape.SelectedStyleGroup = "";
            }
            y0SL(generator, widget);
            gen.k0eT().h0Nw();
        }
    }
}
