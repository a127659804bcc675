/*
 * Writes one document object into the output context `b`. `w0SC` first runs `U0nk`, then picks a
 * type-specific writer by the object's `TypeName` string, then finishes with `m0nP`. The
 * form-widget writers (text box, button, text area, combo box, list box) share one sequence. They
 * get an element id from the context, render the widget's styled states through `m0Sd`, emit the
 * widget through the context's `k0eT()` writer, and close with `P0S9`. `m0Sd` builds a nested
 * `aqp` scope so its two state loops filter states by the styles defined for the current view.
 */
using System;
using System.Linq;
using Quaratia.Platform.ObjectPersistanceContext;
using cBB;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using gxqi;
using OBh;

namespace Ecx
{
    public static partial class Rcs
    {
        /// <summary>
        /// Entry point for one object. `a` is cast to `YJv.oJ2`, `pxsC.gxsT` or a concrete
        /// DocumentModel type depending on the step, and `b` is always treated as `cBB.QBo`.
        /// </summary>
        static void w0SC(this object a, object b) {
            // `U0nk` runs before anything else is written for the object, with a null third
            // argument.
            U0nk(a, b, null);
            // Only objects whose `IsContained` is false pass the result of their own `jCaS()` to
            // the context's `a052`.
            if (!((YJv.oJ2)a).IsContained) {
                ((cBB.QBo)b).a052(((YJv.oJ2)a).jCaS());
            }
            // The switch compares the exact `TypeName` string. A name matching no case writes
            // nothing type-specific, yet still reaches `m0nP` below.
            switch (((pxsC.gxsT)a).TypeName) {
                case "DynamicPanel":
                    B0nw((Quaratia.DocumentModel.Objects.DynamicPanel)a, b);
                    break;
                // `ImageBox`, `VectorShape` and `TableCell` share `RenderTextRect`, each with
                // `false` as the third argument.
                case "ImageBox":
                    RenderTextRect((Quaratia.DocumentModel.Objects.ImageBox)a, b, false);
                    break;
                case "VectorShape":
                    RenderTextRect((Quaratia.DocumentModel.Objects.VectorShape)a, b, false);
                    break;
                case "RadioButton":
                    RenderSelectionButton( (Quaratia.DocumentModel.Objects.RadioButton)a,  b);
                    break;
                case "Button":
                    G0SD((Quaratia.DocumentModel.Objects.Button)a, b);
                    break;
                case "Checkbox":
                    RenderSelectionButton((Quaratia.DocumentModel.Objects.Checkbox)a, b);
                    break;
                case "TextBox":
                    a0Sb((Quaratia.DocumentModel.Objects.TextBox)a, b);
                    break;
                case "TextArea":
                    K0S7((Quaratia.DocumentModel.Objects.TextArea)a, b);
                    break;
                case "ComboBox":
                    t0So((Quaratia.DocumentModel.Objects.ComboBox)a, b);
                    break;
                case "ListBox":
                    W0S8((Quaratia.DocumentModel.Objects.ListBox)a, b);
                    break;
                case "Connector":
                    WriteConnector((Quaratia.DocumentModel.Objects.Connector)a, b);
                    break;
                case "ReferenceDiagramObject":
                    WriteMasterInstance((Quaratia.DocumentModel.Objects.ReferenceDiagramObject)a, b);
                    break;
                case "ImageMapRegion":
                    WriteImagePlaceholder((Quaratia.DocumentModel.Objects.ImageMapRegion)a, b);
                    break;
                case "Table":
                    Q0SX((Quaratia.DocumentModel.Objects.Table)a, b);
                    break;
                case "TableCell":
                    RenderTextRect((Quaratia.DocumentModel.Objects.TableCell)a, b, false);
                    break;
                case "Repeater":
                    WriteRepeater((Quaratia.DocumentModel.Objects.Repeater)a,b);
                    
                    break;
                case "InlineFrame":
                    WriteInlineFrame((Quaratia.DocumentModel.Objects.InlineFrame)a, b);
                    break;
                case "Screenshot":
                    WriteScreenshot((Quaratia.DocumentModel.Objects.Screenshot)a,b);
                    break;
                case "TreeNodeObject":
                    C0Sj((Quaratia.DocumentModel.Objects.TreeNodeObject)a, b);
                    break;
                case "MenuObject":
                    Y0SA((Quaratia.DocumentModel.Objects.MenuObject)a, b);
                    break;
                case "Layer":
                    e0Sz((Quaratia.DocumentModel.Objects.Layer)a,b);
                    break;

            }
            // Runs for every object after the type-specific writer, including unmatched types.
            m0nP(a, b);

        }

        /// <summary>
        /// Text box writer. It passes the widget's input type (through
        /// `InputTypeFunctions.HtmlValue`), text, tooltip, `Disabled`, `ReadOnly`, `MaxLength` and
        /// `Error` to `k0cr`.
        /// </summary>
        static void a0Sb(this object a, object b) {
            var elementId = ((cBB.QBo)b).a054((YJv.oJ2)a);
            // The suffixed id is used as the first and fourth argument of the widget call. `m0Sd`
            // is given the bare id and applies `AddIdSuffix` on its own.
            var htmlType = AddIdSuffix(elementId);
            m0Sd(a, b, elementId);
            ((cBB.QBo)b).k0eT().k0cr(htmlType, Quaratia.DocumentModel.Objects.InputTypeFunctions.HtmlValue(((Quaratia.DocumentModel.Objects.PlainTextObject)a).Type), ((Quaratia.DocumentModel.Objects.PlainTextObject)a).Text, htmlType, null, ((Quaratia.DocumentModel.Objects.PlainTextObject)a).ToolTip, ((Quaratia.DocumentModel.Objects.PlainTextObject)a).Disabled, ((Quaratia.DocumentModel.Objects.PlainTextObject)a).ReadOnly, ((Quaratia.DocumentModel.Objects.TextBox)a).MaxLength, ((Quaratia.DocumentModel.Objects.PlainTextObject)a).Error, null, false);
            // Each widget writer ends with `P0S9` after its `k0eT()` call.
            P0S9(b);
        }
        /// <summary>
        /// Button writer. It uses the same `k0cr` call as the text box, but with the fixed type
        /// "submit", read-only `false`, `int.MaxValue` in the max-length slot and `false` for the
        /// error flag.
        /// </summary>
        static void G0SD(this object a, object b) {
            var elementId = ((cBB.QBo)b).a054((YJv.oJ2)a);
            var htmlType = AddIdSuffix(elementId);
            m0Sd(a, b, elementId);
            ((cBB.QBo)b).k0eT().k0cr(htmlType, "submit", ((Quaratia.DocumentModel.Objects.PlainTextObject)a).Text, htmlType, null, ((Quaratia.DocumentModel.Objects.PlainTextObject)a).ToolTip, ((Quaratia.DocumentModel.Objects.PlainTextObject)a).Disabled, false, int.MaxValue, false, null, false);
            P0S9(b);

        }
        /// <summary>
        /// Text area writer. It calls `I0cp` with the text, `Disabled`, `ReadOnly`, `int.MaxValue`
        /// and the tooltip.
        /// </summary>
        static void K0S7(this object a, object b) {
            var elementId = ((cBB.QBo)b).a054((YJv.oJ2)a);
            var htmlType = AddIdSuffix(elementId);
            m0Sd(a, b, elementId);
            ((cBB.QBo)b).k0eT().I0cp(htmlType, ((Quaratia.DocumentModel.Objects.PlainTextObject)a).Text, htmlType, null, ((Quaratia.DocumentModel.Objects.PlainTextObject)a).Disabled, ((Quaratia.DocumentModel.Objects.PlainTextObject)a).ReadOnly, int.MaxValue, ((Quaratia.DocumentModel.Objects.PlainTextObject)a).ToolTip);
            P0S9(b);
        }
        /// <summary>
        /// Combo box writer. It registers the list under the suffixed id plus "_combo", then emits
        /// the options with `false` and `-1` as the last two arguments.
        /// </summary>
        static void t0So(this object a, object b) {
            var elementId = ((cBB.QBo)b).a054((YJv.oJ2)a);
            var htmlType = AddIdSuffix(elementId);
            m0Sd(a, b, elementId);
            ((cBB.QBo)b).k0es().g0fw(htmlType + "_combo", (Quaratia.DocumentModel.Objects.ListObject)a);
            ((cBB.QBo)b).k0eT().D0cX(htmlType, ((Quaratia.DocumentModel.Objects.ListObject)a).Options, htmlType,null, ((Quaratia.DocumentModel.Objects.ListObject)a).Disabled, ((Quaratia.DocumentModel.Objects.ListObject)a).ToolTip, false, -1);
            P0S9(b);
        }
        /// <summary>
        /// Differs from `t0So` only in the last two `D0cX` arguments: the list box's own `Multiple`
        /// flag and `2`.
        /// </summary>
        static void W0S8(this object a, object b) {
            var elementId = ((cBB.QBo)b).a054((YJv.oJ2)a);
            var htmlType = AddIdSuffix(elementId);
            m0Sd(a, b, elementId);
            ((cBB.QBo)b).k0es().g0fw(htmlType + "_combo", (Quaratia.DocumentModel.Objects.ListObject)a);
            ((cBB.QBo)b).k0eT().D0cX(htmlType, ((Quaratia.DocumentModel.Objects.ListObject)a).Options, htmlType, null, ((Quaratia.DocumentModel.Objects.ListObject)a).Disabled, ((Quaratia.DocumentModel.Objects.ListObject)a).ToolTip, ((Quaratia.DocumentModel.Objects.ListBox)a).Multiple, 2);
            P0S9(b);
        }



        /// <summary>
        /// Renders the styled states of a widget `a` under element id `c` (a string). Normal and
        /// state styles always go through `I02j`. After that, either the image branch or
        /// `RenderLiveText` runs, depending on `needsImage`.
        /// </summary>
        static void m0Sd(this object a, object b, object c) {
            var pto = (Quaratia.DocumentModel.Objects.PlainTextObject)a;
            var context = (cBB.QBo)b;
            Quaratia.DocumentModel.Objects.ReferenceDiagramObject refObject = context.k0er();
            // The view comes from the context's `k0er()` object. It ends up null when that object
            // is null or its `CurrentView` is the default view.
            Jm8.Pma viewToRender = (refObject != null) ? refObject.CurrentView : null;
            if (viewToRender != null) {
                if (viewToRender.Default) { viewToRender = null; };
            }
            // Captures `pto` and the view so `jlm` and `jln` can test each state from `S0nl`.
            var scope = new aqp { pto = pto, viewToRender = viewToRender };
            w0SU(pto);
            // `Disabled` reads false while states are written. The saved value goes to `F05K`,
            // `L05h` and `RenderLiveText`, and is put back at the end.
            var wasDisabled = pto.Disabled;
            pto.Disabled = false;
            double rotation = pto.Rotation;

            // The argument is the negation of the context's `W0cw()`. The result picks the branch
            // below.
            bool needsImage = pto.NeedsImage(!(context.W0cw()));
            context.F05K((string)c, pto, wasDisabled);
            var bounds = pto.GetRectInOwner();
            using (var normalStyle = pto.O0MG(IxStyleState.Normal, viewToRender, true, false)) {

                // The normal state is written first and unconditionally. The loop then adds only
                // states where `V0Ml` returns true.
                context.k0es().I02j(pto, AddIdSuffix(c), context, needsImage, bounds.WWyQ(), "", IxStyleState.Normal);
                foreach (var state in Wgh.zgc.bTuF<IxStyleState>(S0nl, new YgM.igb<IxStyleState, bool>(scope.jlm))) {
                    using (var stateStyle = pto.O0MG(state, viewToRender, true, false)) {
                        using (var unrotated = pto.c0hC(0)) {

                            context.k0es().I02j(pto, AddIdSuffix(c), context, needsImage, bounds.WWyQ(), "", state);
                        }
                    }
                }
                // The "_smap" id is built in both branches but only used when `needsImage` holds.
                var smapId = string.Concat(((string)c), "_smap");
                if (needsImage) {
                    var smapOffset = pto.u0hj(context.h0eV(), true, false);
                    string normalStyleId;
                    using (var smapStyle = pto.O0MG(IxStyleState.Normal, viewToRender, true, false)) {

                        // The "_smap" element is placed at the `u0hj` offset plus the widget size,
                        // with rotation `0` and opacity `1`. The main element below keeps the
                        // rotation saved before the loops.
                        context.k0es().N02F(smapId, smapOffset + pto.Rect.Size, 0, 1, null, null, null, false, 0, false, false);
                        normalStyleId = D0nu(pto, b, c, IxStyleState.Normal);
                    }

                    context.k0es().N02F(((string)c), bounds, rotation, pto.Opacity, pto, null, null, false, 0, false, true);

                    context.k0eT().p0cz(((string)c), context.L05h(pto, wasDisabled, pto.Selected), pto.Name, pto.ToolTip, S0n3(pto), GetSelectionGroupName(b, pto.SelectedStyleGroup), false, AddRawTooltip(bounds, context.k0es().E0fQ(), true, null));
                    string selectedStyleId = null, disabledStyleId = null;
                    // Same filter as the first loop. `Selected` and `Disabled` style ids are kept
                    // for choosing the current style; other states only get `M02o` entries.
                    foreach (var state in Wgh.zgc.bTuF<IxStyleState>(S0nl, new YgM.igb<IxStyleState, bool>(scope.jln))) {
                        using (var stateStyle = pto.O0MG(state, viewToRender, true, false)) {
                            var styleId = D0nu(pto, b, c, state);
                            switch (state) {
                                case IxStyleState.Selected:
                                    selectedStyleId = styleId;
                                    break;
                                case IxStyleState.Disabled:
                                    disabledStyleId = styleId;
                                    break;
                            }
                            context.k0es().M02o(smapId, pto.u0hj(context.h0eV(), true, false) + pto.Rect.Size, 0, 1, "", state, null);
                            context.k0es().M02o(((string)c), bounds, pto.Rotation, pto.Opacity, "", state, null);

                        }
                    }


                    // Disabled wins over selected. For example, `wasDisabled` true with no
                    // `Disabled` style defined leaves `disabledStyleId` null, so `normalStyleId`
                    // is used.
                    string currentStyleId = normalStyleId;
                    if (wasDisabled) {
                        currentStyleId = disabledStyleId ?? normalStyleId;
                    } else if (pto.Selected) {
                        currentStyleId = selectedStyleId ?? normalStyleId;
                    }
                    // The last argument is `smapId` only when `E0fI()` is true, and otherwise an
                    // empty string.
                    context.k0eT().D0Ns(smapId, currentStyleId, "", string.Concat("", context.k0es().E0fI() ? smapId : ""));
                } else {
                    // Without an image, the text is written live, using the rotation and
                    // `Disabled` value saved before the loops.
                    RenderLiveText(pto, b, bounds, (string)c, rotation, wasDisabled, viewToRender);
                }
                // Restores the value cleared at the start, inside the normal-style `using` block.
                pto.Disabled = wasDisabled;
            }
        }

        /// <summary>
        /// Calls `h0Nw` on the context's `k0eT()` writer. Every widget writer here calls it as its
        /// final step.
        /// </summary>
        static void P0S9(Object a) {
            ((cBB.QBo)a).k0eT().h0Nw();
        }


        /// <summary>
        /// The scope of m0Sd: both state loops take only the states the widget has a style for in
        /// the view (the test Rcs.2's state loops make).
        /// </summary>
        private sealed class aqp {
            /// <summary>
            /// Set by `m0Sd` before either predicate runs. `viewToRender` may be null.
            /// </summary>
            public Quaratia.DocumentModel.Objects.PlainTextObject pto;
            public Jm8.Pma viewToRender;
            public aqp() {
                VxDz.txDm.oWct5B();
            }
            /// <summary>
            /// `jlm` and `jln` both return `pto.V0Ml(state, viewToRender)`, so the two loops use
            /// the same test.
            /// </summary>
            internal bool jlm(IxStyleState state) {
                return pto.V0Ml(state, viewToRender);
            }
            internal bool jln(IxStyleState state) {
                return pto.V0Ml(state, viewToRender);
            }
        }
    }
}
