/*
 * Handles mouse release on the diagram canvas and opens in-place text editing for selected
 * elements. OMYe resets focus state and detects a double click from time and distance limits in
 * the application options. It records the press location and then offers the event to a chain of
 * handlers until one reports it handled, with the object from cMjt() as the last fallback. pMYU
 * sends the single selected element to an editor chosen by its type, and most text-bearing types
 * go through kMYY. kMYY selects the element, positions it through CMYc, picks a background colour
 * and starts editing. vMLB reaches the active editor through the view held in YyhD, which tMYN,
 * zMYS and eMYn use to select or pass in text.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using YJv;
using global::MelsaVan.Models.Grid;
using gxqi;
using GnV;
using Ix7j;
using JOT;
using AppRuntime;
using vxqL = global::Geometry.Vector2D;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using PM6;
using JOT;
using Quaratia;
using Wgh;
using ugr;
using rJw;
using jSk;
using nxAg;
using P0y;
using G2e;
using exQj;
using tOu;
using Y2a;
using gM2;
using pxsC;
using DNa;
using hKg;
using hGr;
using UxuM = global::Quaratia.SizeD;

namespace PM6
{
    public partial class RMZ : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        [System.Runtime.CompilerServices.SpecialName]
        public global::Geometry.Vector2D TML0()
        {
            // Rounds DMLM() to zero decimal places with midpoints going away from zero, so a
            // component of 2.5 would give 3 rather than 2.
            return DMLM().Round(0, MidpointRounding.AwayFromZero);
        }


        /// <summary>
        /// Mouse-up handler for the canvas. It returns early when there is no diagram or AllowsInteraction()
        /// fails, but only after fyhW and the mywd call have already run.
        /// </summary>
        private void OMYe(object sender, QvZ.Sv4 args)
        {
            fyhW = false;
            mywd.SetFocused(true);
            if (Diagram == null || !AllowsInteraction())
            {
                return;
            }

            bool doubleClick = false;
            // A double click needs three things: aMjY() is false, the left button was used, and
            // the time since the previous release stored in ByhC is below RCnD(). For example,
            // with ByhC at 1000, nvPA() at 1300 and a limit of 500, the gap of 300 passes.
            if (!aMjY() && G2e.a2K.Left(args.HvP5()) && args.nvPA() - ByhC < AppRuntime.AppHost.Options.RCnD())
            {
                global::Quaratia.SizeD size = AppRuntime.AppHost.Options.qCnQ();
                // eyhP still holds the location of the previous release here, because it is only
                // overwritten further down. The tolerance is half the width from qCnQ(), so a
                // width of 4 gives 2.
                if (exQj.dxQC.Im6z(args.Location, eyhP, size.Width / 2d))
                {
                    // Even when time and distance both match, JMjp() returning true turns the
                    // double click off.
                    doubleClick = !JMjp();
                }
            }
            sMj6(doubleClick);

            // ByhC and eyhP are updated only after the check, so the next release is compared
            // against this one.
            ByhC = args.nvPA();
            EMrM();
            ExitEditingIfActive();
            mywd.Focus();

            // This one context is shared by the location conversions and by every handler in the
            // chain below, and it is disposed when the event finishes.
            using (Ix7j.jx7C context = CreateContext(true))
            {
                eyhP = args.Location;
                bMLy(exQj.dxQC.ymrJ(eyhP, context));
                syhk = args.Location;
                QMz0(exQj.dxQC.ymrJ(syhk, context));
                // iMSx() runs inside a scope built on SetCaptured with false. The scope is disposed right
                // after the call.
                using (Disposables.DisposableAction scope = Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetCaptured), false))
                {
                    iMSx();
                }

                // IsTextEditing() is read before EndEdit(false) runs, so flag holds the state from before that
                // reset. gCSu receives this earlier value.
                bool flag = IsTextEditing();
                EndEdit(false);
                bool handled = false;
                // The handler chain runs only while wCUA() is false. Each later step is tried only
                // if every earlier step returned false.
                if (!cMjt().wCUA())
                {
                    handled = oMYF(args, context);
                    if (handled)
                    {
                        // When oMYF takes the event, cyhE is cleared and the zMYV branch is
                        // skipped.
                        cyhE = null;
                    }
                    else
                    {
                        // Only a left-button release clears the value through uMjq(null) before
                        // zMYV gets the event.
                        if (G2e.a2K.Left(args.HvP5()))
                        {
                            uMjq(null);
                        }
                        SetOptionA(false);
                        handled = zMYV(args);
                    }

                    if (!handled)
                    {
                        // gCSu gets the editing state captured before EndEdit(false), so it can
                        // tell that a text edit was open when the release happened.
                        handled = cMjt().gCSu(args.HvP5(), false, flag, false);
                    }
                    if (!handled)
                    {
                        handled = WMY2(args, context);
                    }
                    if (!handled)
                    {
                        handled = jMY5(args, context);
                    }
                }

                // This block also runs when wCUA() is true and the chain above was skipped.
                if (!handled)
                {
                    if (aMjY())
                    {
                        // aCSL is offered the event only when aMjY() holds.
                        handled = cMjt().aCSL(this, args, context);
                    }
                    if (!handled)
                    {
                        // ECUp is the last fallback, and its result is not checked.
                        cMjt().ECUp(this, args, context);
                    }
                }
                // Runs whether or not any handler took the event.
                args.evkM(true);
            }
        }

        public void CMYc(gxqi.Qxqy value)
        {
            // The incoming value, which kMYY passes as the element's bounding rectangle, is scaled
            // by BMAA() and offset by 10 before it reaches hsFj.
            OMpT().hsFj(value * BMAA() + 10d, true);
        }

        public void tMYN(YJv.oJ2 element, int start, int length)
        {
            // Selects only the element, and pMYU(true, true) then opens its editor directly, which
            // skips the alternate path for image boxes.
            SelectOnlyObject(rJw.PJn.Q0sL(element, false), false, false);
            pMYU(true, true);
            JOT.cOG editor = vMLB();
            // The editor is null when pMYU opened nothing, for example for a list or a tree root.
            // In that case no range is selected. Otherwise start 3 with length 4 covers characters
            // 3 to 6.
            if (editor != null)
            {
                editor.Select(start, length);
            }
        }

        public void zMYS(YJv.oJ2 element, int start, int length, string text)
        {
            // Nothing is selected or changed unless OCUj() returns true.
            if (!OCUj())
            {
                return;
            }
            tMYN(element, start, length);
            if (vMLB() != null)
            {
                // The text goes to the editor after tMYN has selected the start/length range.
                vMLB().nC1t(text);
            }
        }

        private bool eMYn(string text, Y2a.I2u format = null)
        {
            // Only a selection of exactly one element can receive text.
            if (SelectionCount() != 1)
            {
                return false;
            }
            // The element must implement IHasText. Lists are excluded, which matches pMYU, where a
            // ListObject opens through Tj3 rather than a text editor.
            if (!(FirstSelected() is Quaratia.DocumentModel.Objects.IHasText) || FirstSelected() is Quaratia.DocumentModel.Objects.ListObject)
            {
                return false;
            }
            if (jSk.DiagramModeExtMethods.pygw(cMjt()))
            {
                return false;
            }
            // Shapes with a reference page or folder are rejected, which matches pMYU, where they
            // call syBT instead of opening an editor.
            if (FirstSelected() is Quaratia.DocumentModel.Objects.VectorShape shape && shape.HasReferencePageOrFolder)
            {
                return false;
            }
            pMYU(true, false);
            // pMYU may have returned without opening an editor, which leaves no target for the
            // text.
            if (vMLB() == null)
            {
                return false;
            }
            // When a format is given, it wins and text is ignored.
            if (format != null)
            {
                vMLB().XC1e(format);
            }
            else
            {
                vMLB().nC1t(text);
            }
            return true;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public GnV.JnP eMLs()
        {
            return YyhD;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void fMLm(GnV.JnP value)
        {
            YyhD = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public JOT.cOG vMLB()
        {
            if (eMLs() == null)
            {
                return null;
            }
            // The editor is looked up by the type of the stored view. A vOw yields FsOb() cast to
            // cOG, an H0b yields FvzP, and anything else yields null.
            GOm.vOw view = eMLs() as GOm.vOw;
            if (view != null)
            {
                return (JOT.cOG)view.FsOb();
            }
            P0y.H0b host = eMLs() as P0y.H0b;
            tOu.ICachedVectorSource editor = null;
            if (host != null)
            {
                editor = host.FvzP;
            }
            return editor;
        }

        /// <summary>
        /// Opens in-place editing for the single selected element. It returns false if IsTextEditing() is
        /// true, if there is not exactly one selected element, or if pygw rejects the selection.
        /// Each element type branches to its own editor.
        /// </summary>
        public bool pMYU(bool editDirectly = false, bool flag = false)
        {
            if (IsTextEditing() || Selection.Count != 1 || jSk.DiagramModeExtMethods.pygw(cMjt()))
            {
                return false;
            }

            YJv.oJ2 selected = FirstSelected();
            // If IsEditable() is false, only elements with CanAlwaysEdit set are editable.
            if (!IsEditable() && !selected.CanAlwaysEdit)
            {
                return false;
            }

            // Layers and dynamic panels open a diagram through eM6m instead of a text editor. Only
            // the layer passes itself as the second argument.
            if (selected is Quaratia.DocumentModel.Objects.Layer layer)
            {
                eM6m(layer.M0TD(), layer);
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.DynamicPanel panel)
            {
                eM6m(panel.CurrentPanelDiagram, null);
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.ReferenceDiagramObject reference)
            {
                DMSK(reference);
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.Repeater repeater)
            {
                // An inner repeater still returns true even though nothing is opened for it.
                if (!repeater.IsInnerRepeater)
                {
                    YMSQ(repeater);
                }
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.InlineFrame frame)
            {
                gM2.bM9.lymj(Wgh.zgc.WTqS<Quaratia.DocumentModel.Objects.InlineFrame>(frame), Client);
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.Screenshot screenshot)
            {
                // The dialog from ytX9 opens when the screenshot has no referred package or when
                // it scales to fit. Otherwise ShowScreenshotHotZone gets the screenshot.
                if (screenshot.ReferredPackageInfo == null || screenshot.ScaleToFit)
                {
                    hGr.jGI.ytX9(this, Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.Screenshot>(Selection));
                }
                else
                {
                    pMp3().ShowScreenshotHotZone(screenshot);
                }
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.ImageBox image)
            {
                // The text proxy is used when editDirectly is set or eTDt approves. Otherwise yyK3
                // handles the image.
                if (editDirectly || DNa.wNu.eTDt(AppRuntime.AppHost.Services.yCtE()))
                {
                    kMYY(new TextEditProxies.TextEditProxy(this, image));
                }
                else
                {
                    hKg.eKU.yyK3(this, false);
                }
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.Connector connector)
            {
                kMYY(new TextEditProxies.TextEditProxy(this, connector));
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.Button button)
            {
                kMYY(new TextEditProxies.TextEditProxy(this, button));
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.TextArea textArea)
            {
                kMYY(new TextEditProxies.TextEditProxy(this, textArea));
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.TextBox textBox)
            {
                kMYY(new TextEditProxies.TextEditProxy(this, textBox));
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.InlineLink link)
            {
                // A link is edited through its containing object, and the proxy's selection is set
                // to the link's range so the link text starts selected.
                TextEditProxies.TextEditProxy linkEditor = new TextEditProxies.TextEditProxy(this, link.ContainingObject);
                linkEditor.Selection = TextSelections.TextSelection.FromRange(link.Range);
                kMYY(linkEditor);
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.ListObject list)
            {
                new xjN.Tj3(list, this).Khp2();
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.SelectionButton selectionButton)
            {
                kMYY(new TextEditProxies.TextEditProxy(this, selectionButton));
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.TableCell cell)
            {
                kMYY(new TextEditProxies.TextEditProxy(this, cell));
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.TreeNodeObject node)
            {
                // A tree root is refused with false. Other nodes edit the VectorShape they wrap.
                if (node.IsTreeRoot)
                {
                    return false;
                }
                kMYY(new TextEditProxies.TextEditProxy(this, node.VectorShape));
                return true;
            }
            if (selected is Quaratia.DocumentModel.Objects.VectorShape shape)
            {
                if (shape.HasReferencePageOrFolder)
                {
                    gM2.bM9.syBT();
                }
                else
                {
                    kMYY(new TextEditProxies.TextEditProxy(this, shape));
                }
                return true;
            }
            return false;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private TextEditProxies.TextEditProxy eMLu()
        {
            return Fyh7;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void XMLq(TextEditProxies.TextEditProxy value)
        {
            Fyh7 = value;
        }

        /// <summary>
        /// Shows editor over its element. The element is selected first if it is not already
        /// selected, and then the value BoundingRectInEditorDiagram() returns goes to CMYc.
        /// </summary>
        private void kMYY(TextEditProxies.TextEditProxy editor)
        {
            YJv.oJ2 element = rJw.PJn.Q0sL(editor.Widget, false);
            // The element is selected only if it is not already in the selection, so an existing
            // multi-part selection is kept.
            if (!Selection.j0Wm(element))
            {
                SelectOnlyObject(element, false, true);
            }
            CMYc(element.BoundingRectInEditorDiagram());

            nxAg.NxAU background;
            // A background is computed by eMNU when the element is translucent, for example at
            // opacity 0.5, or when wCxn() reports on the fill. An opaque element without that uses
            // its fill colour directly.
            if (element.Opacity < 1d || element.Fill.wCxn())
            {
                background = eMNU(element);
            }
            else
            {
                background = element.Fill.Color;
            }

            GOm.vOw view = editor.BeginEdit(background);
            // The editor is stored before BeginEdit shows its view.
            XMLq(editor);
            BeginEdit(view);
            // nMSv is notified only after the editor view is active.
            nMSv(element, null);
        }
    }
}
