/*
 * Wraps the reads and writes of properties on document objects in small named methods. It also
 * wraps type tests and comparisons of enum values. The nested class vg holds most of these. Each
 * of its methods takes the target object and either returns one property or assigns one. Several
 * of its methods cast to IIsolates or IPropagates without checking first, so callers must run the
 * matching type test beforehand. Each of the small classes vh through vn stores one value in a
 * public field and exposes a predicate. The predicate compares a property on an object with that
 * stored value.
 */
using System;
using Quaratia.DocumentModel.Objects;
using Quaratia.UI;
using CQw;
using FRF;
using Gwrw;
using Svqk;
using xPh3;
using Yl3;

namespace LQ5
{
    public abstract partial class rQF
    {
        private sealed partial class vg
        {
            /// <summary>
            /// Casts obj straight to IIsolates, so an object that does not implement it throws
            /// InvalidCastException. Check it first with fof.
            /// </summary>
            public void foe(sR1 obj, bool val)
            {
                ((IIsolates)obj).IsolateRadioGroups = val;
            }
            /// <summary>
            /// The 'is' test is false for null and for every object that does not implement
            /// IIsolates. Use it to guard foe, fog and foh.
            /// </summary>
            public bool fof(sR1 obj)
            {
                return obj is IIsolates;
            }
            /// <summary>
            /// Uses the same unchecked cast as foe. It reads the selection-group flag rather than
            /// the radio-group flag.
            /// </summary>
            public bool fog(sR1 obj)
            {
                return ((IIsolates)obj).IsolateSelectionGroups;
            }

            public void foh(sR1 obj, bool val)
            {
                ((IIsolates)obj).IsolateSelectionGroups = val;
            }
            /// <summary>
            /// Getter paired with foj. vh.fsd compares this same MaxLength against a stored length.
            /// </summary>
            public int foi(TextBox obj)
            {
                return obj.MaxLength;
            }
            public void foj(TextBox obj, int value)
            {
                obj.MaxLength = value;
            }
            /// <summary>
            /// Getter paired with fol. vi.fse compares PlaceholderText against a stored hint.
            /// </summary>
            public string fok(PlainTextObject obj)
            {
                return obj.PlaceholderText;
            }
            public void fol(PlainTextObject obj, string value)
            {
                obj.PlaceholderText = value;
            }
            public InputType fom(TextBox obj)
            {
                return obj.Type;
            }
            public void fon(TextBox obj, InputType value)
            {
                obj.Type = value;
            }
            /// <summary>
            /// Returns the frame's DefaultTarget without transforming it.
            /// </summary>
            public Quaratia.DocumentModel.Interaction.IxTarget foo(InlineFrame frame)
            {
                return frame.DefaultTarget;
            }
            public XIe.CIr fop(InlineFrame frame)
            {
                return frame.LgOS();
            }
            public bool foq(InlineFrame obj)
            {
                return obj.ShowBorder;
            }
            public void fos(InlineFrame obj, bool value)
            {
                obj.ShowBorder = !obj.ShowBorder;
            }
            public FrameScrollBars fot(InlineFrame obj)
            {
                return obj.Scrollbars;
            }
            public void fou(InlineFrame obj, FrameScrollBars value)
            {
                obj.Scrollbars = value;
            }
            public FramePreview fov(InlineFrame obj)
            {
                return obj.Preview;
            }
            public void fow(InlineFrame obj, FramePreview value)
            {
                obj.Preview = value;
            }
            /// <summary>
            /// Bundles Preview and CustomImage into one pair, so both can be read, and later
            /// restored by foy, as a single value. For example, a frame with Preview set to Custom
            /// and image A gives the pair (Custom, A).
            /// </summary>
            public ValueTypes.ValuePair<FramePreview, ImageAsset> fox(InlineFrame obj)
            {
                return new ValueTypes.ValuePair<FramePreview, ImageAsset>(obj.Preview, obj.CustomImage);
            }
            /// <summary>
            /// Assigns Preview from First and then CustomImage from Second. Passing back a pair
            /// from fox restores both properties together.
            /// </summary>
            public void foy(InlineFrame obj, ValueTypes.ValuePair<FramePreview, ImageAsset> val)
            {
                obj.Preview = val.First;
                obj.CustomImage = val.Second;
            }
            public bool foz(SelectionButton obj)
            {
                return obj.AlignRight;
            }
            public void fpa(SelectionButton obj, bool val)
            {
                obj.AlignRight = val;
            }
            public string fpb(RadioButton button)
            {
                return button.RadioGroup;
            }
            public string fpc(RadioButton obj)
            {
                return obj.RadioGroup;
            }
            public void fpd(RadioButton obj, string value)
            {
                obj.RadioGroup = value;
            }
            /// <summary>
            /// Negates AutoReflowInEditor, so it returns true when reflow in the editor is turned
            /// off.
            /// </summary>
            public bool fpe(Connector conn)
            {
                return !conn.AutoReflowInEditor;
            }
            public bool fpf(Connector conn)
            {
                return conn.IsOrthogonal;
            }
            public bool fpg(Connector conn)
            {
                // Passes only the connector's ConnType on to l50.i5Q.OqlA and returns that result.
                return l50.i5Q.OqlA(conn.ConnType);
            }
            /// <summary>
            /// fph, fpi, fpj, fpo and fpq have identical bodies. Each returns menuItem.acQb().
            /// </summary>
            public DrkD.irkI fph(urkG.hrkq menuItem)
            {
                return menuItem.acQb();
            }
            public DrkD.irkI fpi(urkG.hrkq menuItem)
            {
                return menuItem.acQb();
            }
            public DrkD.irkI fpj(urkG.hrkq menuItem)
            {
                return menuItem.acQb();
            }
            public double fpk(MenuObject obj)
            {
                return obj.MenuPadding;
            }
            /// <summary>
            /// Returns the SubMenuObjectsRecursive sequence as the object exposes it.
            /// </summary>
            public System.Collections.Generic.IEnumerable<MenuObject> fpl(MenuObject obj)
            {
                return obj.SubMenuObjectsRecursive;
            }
            public double fpm(MenuObject obj)
            {
                return obj.MenuPadding;
            }
            public void fpn(MenuObject obj, double val)
            {
                obj.MenuPadding = val;
            }
            public DrkD.irkI fpo(urkG.hrkq menuItem)
            {
                return menuItem.acQb();
            }
            /// <summary>
            /// Returns the result of menuItem.WcQz(), a sequence of urkG.hrkq items. Each of those
            /// items can be passed to fph or its twins.
            /// </summary>
            public System.Collections.Generic.IEnumerable<urkG.hrkq> fpp(erkJ.MenuItem menuItem)
            {
                return menuItem.WcQz();
            }
            public DrkD.irkI fpq(urkG.hrkq menuItem)
            {
                return menuItem.acQb();
            }
            /// <summary>
            /// Returns the value of IndexInParent() on the node.
            /// </summary>
            public int fpr(TreeNodeObject n)
            {
                return n.IndexInParent();
            }
            public bool fps(sR1 obj)
            {
                return obj.Wg23();
            }
            public bool fpt(sR1 obj)
            {
                return obj.Error;
            }
            public bool fpu(sR1 obj)
            {
                return obj.Disabled;
            }
            public bool fpv(sR1 obj)
            {
                return obj.Selected;
            }
            public bool fpw(PlainTextObject obj)
            {
                return obj.ReadOnly;
            }
            public bool fpx(DynamicPanel panel)
            {
                return panel.FitToContent;
            }
            public bool fpy(DynamicPanel panel)
            {
                return panel.Propagate;
            }
            public bool fpz(DynamicPanel panel)
            {
                return panel.IsFixed;
            }
            public bool fqa(DynamicPanel panel)
            {
                return panel.IsPercentWidth;
            }
            /// <summary>
            /// fqb, fqc, fqd and fqf each compare panel.Scrollbars with exactly one PanelScrollbars
            /// value. Each is a true-or-false test for one mode.
            /// </summary>
            public bool fqb(DynamicPanel panel)
            {
                return panel.Scrollbars == Quaratia.Platform.PanelScrollbars.BothAsNeeded;
            }
            public bool fqc(DynamicPanel panel)
            {
                return panel.Scrollbars == Quaratia.Platform.PanelScrollbars.None;
            }
            public bool fqd(DynamicPanel panel)
            {
                return panel.Scrollbars == Quaratia.Platform.PanelScrollbars.VerticalAsNeeded;
            }
            public bool fqf(DynamicPanel panel)
            {
                return panel.Scrollbars == Quaratia.Platform.PanelScrollbars.HorizontalAsNeeded;
            }
            public bool fqg(ReferenceDiagramObject rdo)
            {
                return rdo.IsBackground;
            }
            public bool fqh(Layer panel)
            {
                return panel.Propagate;
            }
            /// <summary>
            /// fqi, fqj and fql are the InlineFrame counterparts. They compare Scrollbars with
            /// Auto, Scroll and Hidden respectively.
            /// </summary>
            public bool fqi(InlineFrame frame)
            {
                return frame.Scrollbars == FrameScrollBars.Auto;
            }
            public bool fqj(InlineFrame frame)
            {
                return frame.Scrollbars == FrameScrollBars.Scroll;
            }
            public bool fql(InlineFrame frame)
            {
                return frame.Scrollbars == FrameScrollBars.Hidden;
            }
            /// <summary>
            /// True exactly when ReferredPackageInfo is set, meaning it is not null.
            /// </summary>
            public bool fqm(Screenshot obj)
            {
                return obj.ReferredPackageInfo != null;
            }
            public bool fqn(Screenshot obj)
            {
                return obj.ScaleToFit;
            }
            public bool fqo(ImageBox imageBox)
            {
                return imageBox.PreserveCornersEnabled;
            }
            /// <summary>
            /// True when the base image is not a vector image.
            /// </summary>
            public bool fqp(ImageBox imageBox)
            {
                return !imageBox.IsBaseImageVector;
            }
            /// <summary>
            /// Returns false at once when the base image is not a vector image. Otherwise it
            /// reports whether Image is non-empty. Because of this, fqp and fqr are never both true
            /// for the same unchanged imageBox.
            /// </summary>
            public bool fqr(ImageBox imageBox)
            {
                ImageAsset img;
                if (!imageBox.IsBaseImageVector)
                {
                    return false;
                }

                img = imageBox.Image;
                return !img.IsEmpty();
            }
            public bool fqs(SelectionButton obj)
            {
                return obj.AlignRight;
            }
            /// <summary>
            /// fqt is the complement of fqs. For any SelectionButton, exactly one of the two
            /// returns true.
            /// </summary>
            public bool fqt(SelectionButton obj)
            {
                return !obj.AlignRight;
            }
            public bool fqu(VectorShape vectorShape)
            {
                return vectorShape.Shape == Quaratia.Platform.Shape.Vector;
            }

            /// <summary>
            /// True unless AllAreSingleFlat() reports true for the shape.
            /// </summary>
            public bool fqw(VectorShape vectorShape)
            {
                return !vectorShape.AllAreSingleFlat();
            }
            public bool fqx(VectorShape obj)
            {
                return obj.HasReferencePageOrFolder;
            }
            public string fqy(sR1 obj)
            {
                return obj.ToolTip;
            }
            public string fqz(sR1 obj)
            {
                return obj.ToolTip;
            }
            /// <summary>
            /// Setter paired with the ToolTip getters fqy and fqz. vl.fsh compares ToolTip against
            /// a stored text.
            /// </summary>
            public void fra(sR1 obj, string val)
            {
                obj.ToolTip = val;
            }
            public J9E.k9T frb(sR1 obj)
            {
                return obj.SubmitButton;
            }
            public J9E.k9T frc(sR1 obj)
            {
                return obj.SubmitButton;
            }
            public void frd(sR1 obj, J9E.k9T val)
            {
                obj.SubmitButton = val;
            }
            /// <summary>
            /// fre, frh, frk and frp run the same IPropagates test. frq and frr cast without
            /// checking, so this test must pass before either is called.
            /// </summary>
            public bool fre(sR1 obj)
            {
                return obj is IPropagates;
            }
            public bool frf(sR1 obj)
            {
                return obj.Disabled;
            }
            public void frg(sR1 obj, bool val)
            {
                obj.Disabled = val;
            }
            public bool frh(sR1 obj)
            {
                return obj is IPropagates;
            }
            public bool fri(sR1 obj)
            {
                return obj.Selected;
            }
            public void frj(sR1 obj, bool val)
            {
                obj.Selected = val;
            }
            public bool frk(sR1 obj)
            {
                return obj is IPropagates;
            }
            public bool frl(sR1 obj)
            {
                return obj.Error;
            }
            public void frm(sR1 obj, bool val)
            {
                obj.Error = val;
            }
            public bool frn(PlainTextObject obj)
            {
                return obj.ReadOnly;
            }
            public void fro(PlainTextObject obj, bool val)
            {
                obj.ReadOnly = val;
            }
            public bool frp(sR1 obj)
            {
                return obj is IPropagates;
            }
            /// <summary>
            /// An unchecked cast: an object that does not implement IPropagates throws
            /// InvalidCastException.
            /// </summary>
            public bool frq(sR1 obj)
            {
                return ((IPropagates)obj).Propagate;
            }
            public void frr(sR1 obj, bool val)
            {
                ((IPropagates)obj).Propagate = val;
            }
            public bool frs(IIsolates repeater)
            {
                return repeater.IsolateRadioGroups;
            }
            /// <summary>
            /// The 'as' cast yields null both for a null obj and for a non-RadioButton. In either
            /// case the method returns an empty string instead of throwing.
            /// </summary>
            public string frt(sR1 obj)
            {
                RadioButton button = obj as RadioButton;
                if (button == null)
                    return "";
                return button.RadioGroup;
            }
            public bool fru(IIsolates isolate)
            {
                return isolate.IsolateRadioGroups;
            }
            public bool frv(IIsolates repeater)
            {
                return repeater.IsolateSelectionGroups;
            }
            public string frw(sR1 obj)
            {
                return obj.SelectedStyleGroup;
            }
            public bool frx(IIsolates isolate)
            {
                return isolate.IsolateSelectionGroups;
            }
            public string fry(sR1 button)
            {
                return button.SelectedStyleGroup;
            }
            public string frz(sR1 obj)
            {
                return obj.SelectedStyleGroup;
            }
            public void fsa(sR1 obj, string val)
            {
                obj.SelectedStyleGroup = val;
            }
            /// <summary>
            /// fsb and fsc both delegate to InputTypeFunctions.ToDisplayString, so they return the
            /// same text for the same InputType.
            /// </summary>
            public string fsb(InputType x)
            {
                return InputTypeFunctions.ToDisplayString(x);
            }
            public string fsc(InputType x)
            {
                return InputTypeFunctions.ToDisplayString(x);
            }
        }
        /// <summary>
        /// Stores a target length. fsd is true when a TextBox's MaxLength differs from it. For
        /// example, length 50 against MaxLength 100 gives true, and against 50 gives false.
        /// </summary>
        private sealed class vh
        {
            public int length;
            /// <summary>
            /// A static field of this same type, able to hold one shared instance.
            /// </summary>
            public static vh EtME;
            public bool fsd(TextBox widget)
            {
                return widget.MaxLength != length;
            }
        }
        /// <summary>
        /// Same pattern as vh, applied to placeholder text. String != compares values, so null and
        /// "" count as different.
        /// </summary>
        private sealed class vi
        {
            public string hint;
            public static vi StMr;
            public bool fse(PlainTextObject widget)
            {
                return widget.PlaceholderText != hint;
            }
        }
        /// <summary>
        /// Unlike its sibling classes, fsf tests for a match rather than a difference. It is true
        /// only when Preview is Custom and CustomImage equals imageRef.
        /// </summary>
        private sealed class vj
        {
            public ImageAsset imageRef;
            public static vj ItMF;
            public bool fsf(InlineFrame obj)
            {
                // Any frame whose preview mode is not Custom is rejected before its image is
                // looked at.
                if (obj.Preview != FramePreview.Custom)
                    return false;
                return obj.CustomImage == imageRef;
            }
        }
        /// <summary>
        /// Holds a group name. fsg is true when a RadioButton's RadioGroup differs from it, using
        /// string value comparison.
        /// </summary>
        private sealed class vk
        {
            public string groupName;
            public static vk qtM5;
            public bool fsg(RadioButton widget)
            {
                return widget.RadioGroup != groupName;
            }
        }
        /// <summary>
        /// Holds tooltip text. fsh is true when an object's ToolTip differs from it.
        /// </summary>
        private sealed class vl
        {
            public string tooltip;
            public static vl NtMI;
            public bool fsh(sR1 widget)
            {
                return widget.ToolTip != tooltip;
            }
        }
        /// <summary>
        /// Holds a submit-button value of type J9E.k9T. Instead of using !=, fsi sends both values
        /// to l9v.B9h.PgcH and negates the result.
        /// </summary>
        private sealed class vm
        {
            public J9E.k9T submitButtonPath;
            public static vm EtMh;
            public bool fsi(sR1 obj)
            {
                return !l9v.B9h.PgcH(obj.SubmitButton, submitButtonPath);
            }
        }

        /// <summary>
        /// Holds a group name. fsj is true when SelectedStyleGroup differs from it, which mirrors
        /// vk but applies to any sR1.
        /// </summary>
        private sealed class vn
        {
            public string groupName;
            public static vn ntMf;
            public bool fsj(sR1 obj)
            {
                return obj.SelectedStyleGroup != groupName;
            }
        }
    }
}
