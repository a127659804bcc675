/*
 * The nested class uz collects one-line accessors that read or write a single property on
 * document-model widgets: dynamic panels, text boxes, inline frames, radio and selection buttons,
 * connectors, menus, images and shapes. Several members come in read and write pairs over the same
 * property. Some widgets are reached through the IIsolates or IPropagates interfaces, and for
 * those a type-test method can be checked before calling the accessor that casts. Each small class
 * from va to vg holds one value in a public field and compares a widget against it. Those fields
 * start as null or zero, so callers must set them before calling the compare method.
 */
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using eI6b;
using Menus;
using gygy;
using HMfC;
using iygO;
using MV8j;
using NMoE;
using SOWk;
using System;
using System.Collections.Generic;
using uyMC;

namespace Ocmk
{
    public abstract partial class Hcma
    {
        private sealed partial class uz
        {

            /// <summary>
            /// Sets whether the panel width is a percentage; fpr reads the same flag back.
            /// </summary>
            internal void fnq(DynamicPanel obj, bool val)
            {
                obj.IsPercentWidth = val;
            }
            internal PanelScrollbars fnr(DynamicPanel obj)
            {
                return obj.Scrollbars;
            }
            internal void fns(DynamicPanel obj, PanelScrollbars value)
            {
                obj.Scrollbars = value;
            }
            /// <summary>
            /// This is the type test behind the IIsolates casts in fnu and fnv, which throw
            /// InvalidCastException for any object that fails it.
            /// </summary>
            internal bool fnt(FI6j obj)
            {
                return obj is IIsolates;
            }

            /// <summary>
            /// Casts without checking, so callers should test with fnt first.
            /// </summary>
            internal bool fnu(FI6j obj)
            {
                return ((IIsolates)obj).IsolateRadioGroups;
            }

            internal void fnv(FI6j obj, bool val)
            {
                ((IIsolates)obj).IsolateRadioGroups = val;
            }
            /// <summary>
            /// This is the same test as fnt, paired here with the selection-group accessors fnx and
            /// fny.
            /// </summary>
            internal bool fnw(FI6j obj)
            {
                return obj is IIsolates;
            }

            /// <summary>
            /// Casts without checking like fnu, so guard it with fnw.
            /// </summary>
            internal bool fnx(FI6j obj)
            {
                return ((IIsolates)obj).IsolateSelectionGroups;
            }

            internal void fny(FI6j obj, bool val)
            {
                ((IIsolates)obj).IsolateSelectionGroups = val;
            }
            /// <summary>
            /// Reads the box's maximum length; va.frq compares this same property against a stored
            /// value.
            /// </summary>
            internal int fnz(TextBox obj)
            {
                return obj.MaxLength;
            }

            internal void foa(TextBox obj, int value)
            {
                obj.MaxLength = value;
            }

            /// <summary>
            /// Placeholder text is taken from PlainTextObject rather than TextBox, so any plain
            /// text object qualifies; vb.frr compares against this property.
            /// </summary>
            internal string fob(PlainTextObject obj)
            {
                return obj.PlaceholderText;
            }

            internal void foc(PlainTextObject obj, string value)
            {
                obj.PlaceholderText = value;
            }

            /// <summary>
            /// Input type of the box; fro and frp turn such a value into a string through
            /// InputTypeFunctions.
            /// </summary>
            internal InputType fod(TextBox obj)
            {
                return obj.Type;
            }

            internal void foe(TextBox obj, InputType value)
            {
                obj.Type = value;
            }
            internal IxTarget fof(InlineFrame frame)
            {
                return frame.DefaultTarget;
            }
            internal ayMD fog(InlineFrame frame)
            {
                return frame.DI42();
            }
            internal bool foh(InlineFrame obj)
            {
                return obj.ShowBorder;
            }

            internal void foi(InlineFrame obj, bool value)
            {
                obj.ShowBorder = !obj.ShowBorder;
            }

            internal FrameScrollBars foj(InlineFrame obj)
            {
                return obj.Scrollbars;
            }

            internal void fok(InlineFrame obj, FrameScrollBars value)
            {
                obj.Scrollbars = value;
            }
            internal FramePreview fol(InlineFrame obj)
            {
                return obj.Preview;
            }
            internal void fom(InlineFrame obj, FramePreview value)
            {
                obj.Preview = value;
            }

            /// <summary>
            /// Packs the preview mode and the custom image into one pair, so foo can write both
            /// back together; vc.frs checks the same two properties.
            /// </summary>
            internal ValueTypes.ValuePair<FramePreview, CacheableImageSource> fon(InlineFrame obj)
            {
                return new ValueTypes.ValuePair<FramePreview, CacheableImageSource>(obj.Preview, obj.CustomImage);
            }

            /// <summary>
            /// Writes both halves of a pair taken from fon. The image comes back through Second
            /// rather than a plain field.
            /// </summary>
            internal void foo(InlineFrame obj, ValueTypes.ValuePair<FramePreview, CacheableImageSource> val)
            {
                obj.Preview = val.First;
                obj.CustomImage = val.Second;
            }
            internal bool fop(SelectionButton obj)
            {
                return obj.AlignRight;
            }

            internal void foq(SelectionButton obj, bool val)
            {
                obj.AlignRight = val;
            }
            /// <summary>
            /// fos and fot both return the radio group as stored; fou writes it and vd.frt compares
            /// it.
            /// </summary>
            internal string fos(RadioButton button)
            {
                return button.RadioGroup;
            }

            internal string fot(RadioButton obj)
            {
                return obj.RadioGroup;
            }

            internal void fou(RadioButton obj, string value)
            {
                obj.RadioGroup = value;
            }
            /// <summary>
            /// The result is inverted: it is true when the connector does not reflow automatically
            /// in the editor.
            /// </summary>
            internal bool fov(Connector conn)
            {
                return !conn.AutoReflowInEditor;
            }
            internal bool fow(Connector conn)
            {
                return conn.IsOrthogonal;
            }
            /// <summary>
            /// Tests the connector type through the p1Rb helper on the platform enum extensions.
            /// </summary>
            internal bool fox(Connector conn)
            {
                return l1RN.p1Rb(conn.ConnType);
            }
            /// <summary>
            /// foy, foz, fpa, fpf and fph are identical, and each only calls IMQF on the menu item.
            /// </summary>
            internal RMfD foy(global::Menus.MenuItem menuItem)
            {
                return menuItem.IMQF();
            }
            internal RMfD foz(global::Menus.MenuItem menuItem)
            {
                return menuItem.IMQF();
            }
            internal RMfD fpa(global::Menus.MenuItem menuItem)
            {
                return menuItem.IMQF();
            }
            internal double fpb(MenuObject obj)
            {
                return obj.MenuPadding;
            }
            /// <summary>
            /// Gives the object's recursive submenu objects; fpb and fpd both read MenuPadding and
            /// fpe writes it.
            /// </summary>
            internal IEnumerable<MenuObject> fpc(MenuObject obj)
            {
                return obj.SubMenuObjectsRecursive;
            }
            internal double fpd(MenuObject obj)
            {
                return obj.MenuPadding;
            }
            internal void fpe(MenuObject obj, double val)
            {
                obj.MenuPadding = val;
            }
            internal RMfD fpf(global::Menus.MenuItem menuItem)
            {
                return menuItem.IMQF();
            }
            internal IEnumerable<global::Menus.MenuItem> fpg(tMoG menuItem)
            {
                return menuItem.OMQb();
            }
            internal RMfD fph(global::Menus.MenuItem menuItem)
            {
                return menuItem.IMQF();
            }
            /// <summary>
            /// Position of the node among its parent's children, taken from the IndexInParent
            /// helper.
            /// </summary>
            internal int fpi(TreeNodeObject n)
            {
                return n.IndexInParent();
            }
            /// <summary>
            /// fpj through fpn only read widget flags; most of the same flags have read and write
            /// pairs further down (fqs/fqt, fqv/fqw, fqy/fqz, fra/frb).
            /// </summary>
            internal bool fpj(FI6j obj)
            {
                return obj.iIJN();
            }
            internal bool fpk(FI6j obj)
            {
                return obj.Error;
            }
            internal bool fpl(FI6j obj)
            {
                return obj.Disabled;
            }
            internal bool fpm(FI6j obj)
            {
                return obj.Selected;
            }
            internal bool fpn(PlainTextObject obj)
            {
                return obj.ReadOnly;
            }
            internal bool fpo(DynamicPanel panel)
            {
                return panel.FitToContent;
            }
            internal bool fpp(DynamicPanel panel)
            {
                return panel.Propagate;
            }
            internal bool fpq(DynamicPanel panel)
            {
                return panel.IsFixed;
            }
            internal bool fpr(DynamicPanel panel)
            {
                return panel.IsPercentWidth;
            }
            /// <summary>
            /// fps, fpt, fpu and fpv each compare the scrollbar setting with one PanelScrollbars
            /// value, so at most one of them is true for a given panel.
            /// </summary>
            internal bool fps(DynamicPanel panel)
            {
                return panel.Scrollbars == PanelScrollbars.BothAsNeeded;
            }
            internal bool fpt(DynamicPanel panel)
            {
                return panel.Scrollbars == PanelScrollbars.None;
            }
            internal bool fpu(DynamicPanel panel)
            {
                return panel.Scrollbars == PanelScrollbars.VerticalAsNeeded;
            }
            internal bool fpv(DynamicPanel panel)
            {
                return panel.Scrollbars == PanelScrollbars.HorizontalAsNeeded;
            }
            internal bool fpw(ReferenceDiagramObject rdo)
            {
                return rdo.IsBackground;
            }
            internal bool fpx(Layer panel)
            {
                return panel.Propagate;
            }
            /// <summary>
            /// fpy, fpz and fqa follow the same pattern for frames with FrameScrollBars Auto,
            /// Scroll and Hidden, so at most one of them is true for a frame.
            /// </summary>
            internal bool fpy(InlineFrame frame)
            {
                return frame.Scrollbars == FrameScrollBars.Auto;
            }
            internal bool fpz(InlineFrame frame)
            {
                return frame.Scrollbars == FrameScrollBars.Scroll;
            }
            internal bool fqa(InlineFrame frame)
            {
                return frame.Scrollbars == FrameScrollBars.Hidden;
            }
            /// <summary>
            /// True when the screenshot's ReferredPackageInfo is not null.
            /// </summary>
            internal bool fqb(Screenshot obj)
            {
                return obj.ReferredPackageInfo != null;
            }
            internal bool fqc(Screenshot obj)
            {
                return obj.ScaleToFit;
            }
            internal bool fqd(ImageBox imageBox)
            {
                return imageBox.PreserveCornersEnabled;
            }
            /// <summary>
            /// True for any image box whose base image is not vector, without looking at the image
            /// itself.
            /// </summary>
            internal bool fqe(ImageBox imageBox)
            {
                return !imageBox.IsBaseImageVector;
            }
            /// <summary>
            /// This is narrower than fqe because it also needs a non-empty image. For example, a
            /// raster box with an empty Image gives true from fqe but false here, and a vector box
            /// gives false from both.
            /// </summary>
            internal bool fqf(ImageBox imageBox)
            {
                if (!imageBox.IsBaseImageVector)
                {
                    return !imageBox.Image.IsEmpty();
                }
                return false;
            }
            /// <summary>
            /// fqg and fqh are complements on AlignRight, so exactly one of them is true for any
            /// button.
            /// </summary>
            internal bool fqg(SelectionButton obj)
            {
                return obj.AlignRight;
            }
            internal bool fqh(SelectionButton obj)
            {
                return !obj.AlignRight;
            }
            /// <summary>
            /// True only when the shape kind is Shape.Vector.
            /// </summary>
            internal bool fqi(VectorShape vectorShape)
            {
                return vectorShape.Shape == Shape.Vector;
            }
            /// <summary>
            /// Returns the negation of the shape's oypz result.
            /// </summary>
            internal bool fqj(VectorShape vectorShape)
            {
                return !vectorShape.oypz();
            }
            internal bool fqk(VectorShape obj)
            {
                return obj.HasReferencePageOrFolder;
            }
            /// <summary>
            /// fql and fqm both return ToolTip; fqn writes it and ve.fru compares against it.
            /// </summary>
            internal string fql(FI6j obj)
            {
                return obj.ToolTip;
            }

            internal string fqm(FI6j obj)
            {
                return obj.ToolTip;
            }

            internal void fqn(FI6j obj, string val)
            {
                obj.ToolTip = val;
            }
            /// <summary>
            /// SubmitButton is read by fqo and fqp and written by fqq; vf.frv compares it through
            /// FygI.Wyg1 rather than with ==.
            /// </summary>
            internal AygU fqo(FI6j obj)
            {
                return obj.SubmitButton;
            }
            internal AygU fqp(FI6j obj)
            {
                return obj.SubmitButton;
            }

            internal void fqq(FI6j obj, AygU val)
            {
                obj.SubmitButton = val;
            }
            /// <summary>
            /// fqr, fqu, fqx and frc all run the same IPropagates type test, but the Disabled,
            /// Selected and Error accessors next to them work on any FI6j without a cast.
            /// </summary>
            internal bool fqr(FI6j obj)
            {
                return obj is IPropagates;
            }
            internal bool fqs(FI6j obj)
            {
                return obj.Disabled;
            }

            internal void fqt(FI6j obj, bool val)
            {
                obj.Disabled = val;
            }
            internal bool fqu(FI6j obj)
            {
                return obj is IPropagates;
            }
            internal bool fqv(FI6j obj)
            {
                return obj.Selected;
            }

            internal void fqw(FI6j obj, bool val)
            {
                obj.Selected = val;
            }
            internal bool fqx(FI6j obj)
            {
                return obj is IPropagates;
            }
            internal bool fqy(FI6j obj)
            {
                return obj.Error;
            }

            internal void fqz(FI6j obj, bool val)
            {
                obj.Error = val;
            }
            internal bool fra(PlainTextObject obj)
            {
                return obj.ReadOnly;
            }

            internal void frb(PlainTextObject obj, bool val)
            {
                obj.ReadOnly = val;
            }
            internal bool frc(FI6j obj)
            {
                return obj is IPropagates;
            }

            /// <summary>
            /// Casts without checking, so an object that fails frc throws InvalidCastException.
            /// </summary>
            internal bool frd(FI6j obj)
            {
                return ((IPropagates)obj).Propagate;
            }

            internal void fre(FI6j obj, bool val)
            {
                ((IPropagates)obj).Propagate = val;
            }
            /// <summary>
            /// frf and frh return the same IsolateRadioGroups flag, and fri and frk the
            /// selection-group flag; all four take IIsolates directly, so no cast is needed.
            /// </summary>
            internal bool frf(IIsolates repeater)
            {
                return repeater.IsolateRadioGroups;
            }
            /// <summary>
            /// A widget that is not a RadioButton gives the empty string instead of throwing; a
            /// radio button gives its group unchanged.
            /// </summary>
            internal string frg(FI6j obj)
            {
                if (!(obj is RadioButton radioButton))
                {
                    return "";
                }
                return radioButton.RadioGroup;
            }
            internal bool frh(IIsolates isolate)
            {
                return isolate.IsolateRadioGroups;
            }
            internal bool fri(IIsolates repeater)
            {
                return repeater.IsolateSelectionGroups;
            }

            /// <summary>
            /// frj, frl and frm all return SelectedStyleGroup; frn writes it and vg.frw compares
            /// against it.
            /// </summary>
            internal string frj(FI6j obj)
            {
                return obj.SelectedStyleGroup;
            }
            internal bool frk(IIsolates isolate)
            {
                return isolate.IsolateSelectionGroups;
            }
            internal string frl(FI6j button)
            {
                return button.SelectedStyleGroup;
            }
            internal string frm(FI6j obj)
            {
                return obj.SelectedStyleGroup;
            }

            internal void frn(FI6j obj, string val)
            {
                obj.SelectedStyleGroup = val;
            }
            /// <summary>
            /// fro and frp are the same conversion through Cy6M.
            /// </summary>
            internal string fro(InputType x)
            {
                return InputTypeFunctions.Cy6M(x);
            }
            internal string frp(InputType x)
            {
                return InputTypeFunctions.Cy6M(x);
            }
        }
        /// <summary>
        /// frq is true for a text box whose MaxLength differs from length. For example, with length
        /// 50 a box at 50 gives false and one at 100 gives true; length is 0 until it is set.
        /// </summary>
        private sealed class va
        {
            public int length;
            internal bool frq(TextBox widget)
            {
                return widget.MaxLength != length;
            }
        }
        /// <summary>
        /// Uses string inequality, which compares values case-sensitively. A hint left null matches
        /// only widgets whose placeholder is null, not ones holding an empty string.
        /// </summary>
        private sealed class vb
        {
            public string hint;

            internal bool frr(PlainTextObject widget)
            {
                return widget.PlaceholderText != hint;
            }
        }
        /// <summary>
        /// Unlike the other filters, frs returns true on a match: the frame must be set to
        /// FramePreview.Custom and its CustomImage must compare equal with == to imageRef. Any
        /// other preview mode gives false even when the image is the same.
        /// </summary>
        private sealed class vc
        {
            public CacheableImageSource imageRef;
            internal bool frs(InlineFrame obj)
            {
                if (obj.Preview == FramePreview.Custom)
                {
                    return obj.CustomImage == imageRef;
                }
                return false;
            }
        }
        /// <summary>
        /// True when the radio button's group differs from groupName, using case-sensitive string
        /// comparison.
        /// </summary>
        private sealed class vd
        {
            public string groupName;

            internal bool frt(RadioButton widget)
            {
                return widget.RadioGroup != groupName;
            }
        }
        /// <summary>
        /// True when the widget's tooltip differs from the stored text; a null tooltip field
        /// matches only widgets whose tooltip is null.
        /// </summary>
        private sealed class ve
        {
            public string tooltip;

            internal bool fru(FI6j widget)
            {
                return widget.ToolTip != tooltip;
            }
        }
        /// <summary>
        /// Negates FygI.Wyg1, so the result is true whenever Wyg1 reports that the widget's submit
        /// button and the stored path do not match.
        /// </summary>
        private sealed class vf
        {
            public AygU submitButtonPath;

            internal bool frv(FI6j obj)
            {
                return !FygI.Wyg1(obj.SubmitButton, submitButtonPath);
            }
        }
        /// <summary>
        /// Same test as vd, but on SelectedStyleGroup, which any FI6j carries.
        /// </summary>
        private sealed class vg
        {
            public string groupName;

            internal bool frw(FI6j obj)
            {
                return obj.SelectedStyleGroup != groupName;
            }
        }
    }
}
