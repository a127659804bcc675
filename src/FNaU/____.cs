/*
 * Provides an abstract layout element that keeps a preferred height and an attached expander, plus
 * static factories that build the captioned stacks, grids, checkboxes, combo boxes and button
 * groups of settings-style panels. Most factories call one another: lNaA stacks a header element
 * over an optional body, zNaO first turns a string into a header label through GNaM, and WNaT,
 * TNab, VNaB and NNaY build on sNaj or jNaL. Containers are returned directly, while the input
 * controls a caller must read or wire come back through out parameters. A separate namespace holds
 * a label subclass that exposes a stored show-type value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FNaU
{
    /// <summary>
    /// Base element whose height query combines its actual Height with an overridable preferred
    /// height, and which can hold one expander section.
    /// </summary>
    public abstract class aNa1 : vUEa.oUEl
    {
        /// <summary>
        /// Default result of MLaO, which vNao compares with the actual Height.
        /// </summary>
        private readonly double preferredHeight;
        /// <summary>
        /// Set through pNav and read through SNaf; nothing else in this class reads it.
        /// </summary>
        private mtr.Jtx section;
        /// <summary>
        /// Header font used by GNaM, ENaq captions and rNaG's expander; YNaX is the secondary font
        /// used by oNas.
        /// </summary>
        public static readonly FontServices.FontSpec mNaW;
        public static readonly FontServices.FontSpec YNaX;
        /// <summary>
        /// Empty hook; subclasses override it to react to the given Guid.
        /// </summary>
        public virtual void QLaU(Guid a)
        {
        }
        public virtual double MLaO() => preferredHeight;
        /// <summary>
        /// Passes both the live Height and MLaO to the Max helper, so an override of MLaO changes
        /// the result without touching Height.
        /// </summary>
        public double vNao() => global::Utilities.Numerics.NumericExtensions.Max(Height, MLaO());
        public mtr.Jtx SNaf() => section;
        public void pNav(mtr.Jtx a)
        {
            section = a;
        }
        public virtual void DLaA()
        {
        }
        /// <summary>
        /// Builds the header label from a with GNaM, uppercased when c is true, then stacks it over
        /// b; a must be a string or the cast in GNaM throws.
        /// </summary>
        public static hOM0.wOMe zNaO(object a, object b, bool c = true) => lNaA(GNaM(a, c), b, c);
        public static hOM0.wOMe lNaA(object a, object b, bool c = true)
        {
            // Constructed with a spacing argument of 0, then IOM4 applies 4.0 before any child is
            // added.
            hOM0.wOMe stack = new hOM0.wOMe(true, 0.0, true, (IEnumerable<XOFN.YOFg>)null);
            stack.IOM4(4.0);
            stack.vOFS((XOFN.YOFg)a, true);
            // A null body yields a stack holding only the header.
            if (b != null)
            {
                stack.vOFS((XOFN.YOFg)b, true);
            }
            return stack;
        }
        public static nUd5.yUdP GNaM(object a, bool b = true)
        {
            nUd5.yUdP label = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            // A non-string a throws InvalidCastException; with b true a null a throws
            // NullReferenceException from ToUpper, while with b false the null text is assigned as
            // is.
            label.Text = (!b) ? ((string)a) : ((string)a).ToUpper();
            label.UO9S(true);
            label.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            label.Font = aNa1.mNaW;
            return label;
        }
        /// <summary>
        /// Builds a three-slot row of caption text a, an integer-only numeric box and a secondary
        /// label for b; the box comes back through c so the caller can read its value.
        /// </summary>
        public static WUWq.GridDefinition ENaq(object a, object b, out mUmu.NumericTextBox c)
        {
            WUWq.GridDefinition grid = new WUWq.GridDefinition(new iU02.GridSize[1]
            {
                iU02.GridSize.VUWy
            }, new iU02.GridSize[3]
            {
                iU02.GridSize.Fixed(35.0, double.MinValue),
                iU02.GridSize.Proportional(35.0, 35.0, 150.0),
                iU02.GridSize.VUWy
            });
            // Unlike GNaM, this caption is aligned Far vertically rather than Center.
            nUd5.yUdP label = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label.Text = (string)a;
            label.UO9S(true);
            label.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Far;
            label.Font = aNa1.mNaW;
            nUd5.yUdP valueLabel = aNa1.oNas(b);
            mUmu.NumericTextBox input = new mUmu.NumericTextBox(true);
            // The box starts at 0 with a minimum of 0 and accepts only whole numbers.
            input.Value = 0.0;
            input.SetMinimum(0.0);
            input.SetIntegersOnly(true);
            c = input;
            grid.WOFX(new XOFN.YOFg[3]
            {
                label,
                c,
                valueLabel
            });
            return grid;
        }
        /// <summary>
        /// Builds a checkbox, an optional secondary label and a hosted MOVH control in one grid; d
        /// is passed as the third argument of the first slot's Proportional size and defaults to
        /// double.MaxValue.
        /// </summary>
        public static WUWq.GridDefinition jNaL(object a, out KUQl.PUQK b, out EOVT.MOVH c, double d = 1.7976931348623157E+308)
        {
            WUWq.GridDefinition grid = new WUWq.GridDefinition();
            grid.bUWD(new iU02.GridSize[1]
            {
                iU02.GridSize.VUWy
            });
            b = aNa1.kNa9();
            vUEa.oUEl inputHost = aNa1.bNaF(out c);
            // wOVj(false) is applied to the new control before it is placed.
            c.wOVj(false);
            // A null or empty caption drops the label and its slot, giving a two-slot layout
            // instead of three.
            if (EVXj.StringExtensions.IsNotNullOrEmpty(a))
            {
                grid.iUWR(new iU02.GridSize[3]
                {
                    iU02.GridSize.Proportional(1.0, 20.0, d),
                    iU02.GridSize.VUWy,
                    iU02.GridSize.VUWy
                });
                grid.WOFX(new XOFN.YOFg[3]
                {
                    b,
                    aNa1.oNas(a),
                    inputHost
                });
            }
            else
            {
                grid.iUWR(new iU02.GridSize[2]
                {
                    iU02.GridSize.Proportional(1.0, 20.0, d),
                    iU02.GridSize.VUWy
                });
                grid.WOFX(new XOFN.YOFg[2]
                {
                    b,
                    inputHost
                });
            }
            return grid;
        }
        /// <summary>
        /// Wraps a new MOVH in a host aligned Fit and Near with a default box, returning the
        /// control through a and the host as the element to place.
        /// </summary>
        public static vUEa.oUEl bNaF(out EOVT.MOVH a)
        {
            a = new EOVT.MOVH();
            vUEa.oUEl host = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Near, default(BAW8.BoundingBox));
            host.Content = a;
            return host;
        }
        /// <summary>
        /// Secondary label: YNaX font, jLZp set from a looked-up resource, and a margin box of 2.0
        /// on its first edge.
        /// </summary>
        public static nUd5.yUdP oNas(object a)
        {
            nUd5.yUdP label = new nUd5.yUdP((string)a, aNa1.YNaX, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label.jLZp(lLQ0.ELQe.ULf1(31572));
            label.KO99(new BAW8.BoundingBox(2.0, 0.0, 0.0, 0.0));
            return label;
        }
        public static KUQl.PUQK kNa9()
        {
            KUQl.PUQK checkBox = new KUQl.PUQK();
            checkBox.ILpC(true);
            checkBox.PUfd(false);
            checkBox.wUvx(true);
            return checkBox;
        }
        /// <summary>
        /// Shared combo setup used by every combo factory here: not editable, opens on click,
        /// drop-down width sized to its items.
        /// </summary>
        public static Quaratia.Components.ComboBox zNaH()
        {
            Quaratia.Components.ComboBox list = new Quaratia.Components.ComboBox();
            list.IsEditable = false;
            list.OpenOnClick = true;
            list.AutoSizeDropDownWidth = true;
            return list;
        }
        /// <summary>
        /// When c is null the header falls back to a looked-up, translated string; d becomes the
        /// value passed to pUWp on the grid from sNaj.
        /// </summary>
        public static hOM0.wOMe WNaT(out Quaratia.Components.ComboBox a, out mUmu.NumericTextBox b, string c = null, double d = 18.0)
        {
            WUWq.GridDefinition grid = aNa1.sNaj(out a, out b, d);
            return aNa1.zNaO(c ?? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182622)), grid);
        }
        /// <summary>
        /// Places a combo in a fixed 120-wide slot beside a nested grid that pairs a numeric box
        /// with a secondary label; both inputs are returned through out parameters.
        /// </summary>
        public static WUWq.GridDefinition sNaj(out Quaratia.Components.ComboBox a, out mUmu.NumericTextBox b, double c)
        {
            WUWq.GridDefinition grid = new WUWq.GridDefinition();
            grid.iUWR(new iU02.GridSize[2]
            {
                iU02.GridSize.Fixed(120.0, double.MinValue),
                iU02.GridSize.PUWI
            });
            grid.bUWD(new iU02.GridSize[1]
            {
                iU02.GridSize.VUWy
            });
            // c reaches only this outer grid; the nested inputRow gets no pUWp call.
            grid.pUWp(c);
            a = aNa1.zNaH();
            mUmu.NumericTextBox input = new mUmu.NumericTextBox(true);
            input.VUvY(Quaratia.Platform.ControlSize.Regular);
            input.nO94(false);
            b = input;
            nUd5.yUdP label = aNa1.oNas(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182640)));
            WUWq.GridDefinition inputRow = new WUWq.GridDefinition(new iU02.GridSize[1]
            {
                iU02.GridSize.PUWI
            }, new iU02.GridSize[2]
            {
                iU02.GridSize.PUWI,
                iU02.GridSize.VUWy
            });
            inputRow.WOFX(new XOFN.YOFg[2]
            {
                b,
                label
            });
            grid.WOFX(new XOFN.YOFg[2]
            {
                a,
                inputRow
            });
            return grid;
        }
        /// <summary>
        /// Extends WNaT's stack with a second combo that starts hidden, so the caller must set
        /// Visible to show it; its margin box puts 10.0 on the second edge.
        /// </summary>
        public static hOM0.wOMe TNab(out Quaratia.Components.ComboBox a, out Quaratia.Components.ComboBox b, out mUmu.NumericTextBox c, string d = null)
        {
            hOM0.wOMe stack = aNa1.WNaT(out a, out c, d);
            b = aNa1.zNaH();
            b.KO99(new BAW8.BoundingBox(0.0, 10.0, 0.0, 0.0));
            b.Visible = false;
            stack.vOFS(b, true);
            return stack;
        }
        public static hOM0.wOMe XNai(out Quaratia.Components.ComboBox a)
        {
            a = aNa1.zNaH();
            // Items get 10 by 5 padding and the first item is the default; the header string is
            // not passed through UIVh, unlike the other headers here.
            a.ItemPadding = new BAW8.BoundingBox(10.0, 5.0, 10.0, 5.0);
            a.DefaultIndex = 0;
            return aNa1.zNaO(lLQ0.ELQe.ULf1(182648), a);
        }
        /// <summary>
        /// Same controls as WNaT with an 18.0 grid value, but the captioned group is nested in an
        /// outer stack built with 4.0 spacing.
        /// </summary>
        public static hOM0.wOMe VNaB(out Quaratia.Components.ComboBox a, out mUmu.NumericTextBox b)
        {
            hOM0.wOMe outer = new hOM0.wOMe(true, 4.0, true, (IEnumerable<XOFN.YOFg>)null);
            WUWq.GridDefinition grid = aNa1.sNaj(out a, out b, 18.0);
            hOM0.wOMe group = aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182684)), grid);
            outer.vOFS(group, true);
            return outer;
        }
        /// <summary>
        /// Stacks a combo above jNaL's checkbox and hosted control; the empty caption makes jNaL
        /// use its two-slot layout, and b is that grid returned as an element.
        /// </summary>
        public static hOM0.wOMe NNaY(out Quaratia.Components.ComboBox a, out XOFN.YOFg b, out KUQl.PUQK c, out EOVT.MOVH d)
        {
            hOM0.wOMe stack = new hOM0.wOMe(true, 14.0, true, (IEnumerable<XOFN.YOFg>)null);
            a = aNa1.zNaH();
            b = aNa1.jNaL("", out c, out d);
            stack.WOFX(new XOFN.YOFg[2]
            {
                a,
                b
            });
            return aNa1.zNaO(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182730)), stack);
        }
        /// <summary>
        /// Returns two strings: the first joins one of two prefixes chosen by b with one of two
        /// suffixes chosen by a, giving four possible results; the second is fixed.
        /// </summary>
        public static string[] nNa3(bool a, bool b)
        {
            string prefix = b ? lLQ0.ELQe.ULf1(98718) : lLQ0.ELQe.ULf1(98704);
            string str = prefix + (a ? lLQ0.ELQe.ULf1(182774) : lLQ0.ELQe.ULf1(182818));
            return new string[2]
            {
                str,
                lLQ0.ELQe.ULf1(182842)
            };
        }
        /// <summary>
        /// Creates an expander with the header font and the current theme's primary text color,
        /// holding an empty stack with 14.0 spacing for callers to fill.
        /// </summary>
        public static mtr.Jtx rNaG()
        {
            mtr.Jtx expander = new mtr.Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182858)), null, true, true, -1.0, true);
            expander.stj(aNa1.mNaW);
            expander.ite(false);
            expander.Indent = 0.0;
            expander.ytC(0.0);
            expander.atB(gUig.yUir.zUBD().PrimaryTextColor.pABp());
            hOM0.wOMe content = new hOM0.wOMe(true, 14.0, true, (IEnumerable<XOFN.YOFg>)null);
            content.KO99(new BAW8.BoundingBox(0.0, 14.0, 0.0, 0.0));
            expander.Xtt(content);
            return expander;
        }
        /// <summary>
        /// Constructed in the Panel context, after which TOIt switches it to Tab; a must be a
        /// string.
        /// </summary>
        public static oOIL.zOIq eNaE(object a)
        {
            oOIL.zOIq button = new oOIL.zOIq((string)a, Quaratia.Platform.ControlSize.Mini, false, false, Quaratia.Platform.ControlContext.Panel);
            button.TOIt(Quaratia.Platform.ControlContext.Tab);
            button.KO99(new BAW8.BoundingBox(0.0, 3.0));
            return button;
        }
        /// <summary>
        /// Icon-and-text button with the icon on top at Micro size; a must be an xAkT and b a
        /// string or the casts throw.
        /// </summary>
        public static oOIL.zOIq tNaw(object a, object b)
        {
            oOIL.zOIq button = new oOIL.zOIq((EAkj.xAkT)a, (string)b, Quaratia.Platform.Position.Top, 0, Quaratia.Platform.ControlSize.Micro);
            button.TOIt(Quaratia.Platform.ControlContext.Tab);
            button.zOyr(new global::Geometry.Size2D(0.0, 5.0));
            button.KO99(new BAW8.BoundingBox(0.0, 3.0));
            return button;
        }
        /// <summary>
        /// Wraps the buttons in a Micro group where only one button can be selected at a time.
        /// </summary>
        public static POUh.SimpleButtonGroup CNat(params oOIL.zOIq[] buttons)
        {
            POUh.SimpleButtonGroup group = new POUh.SimpleButtonGroup(Quaratia.Platform.ControlSize.Micro, false, buttons);
            group.ExclusiveSelection = true;
            group.ROOM(lLQ0.ELQe.ULf1(62358));
            group.aOOO(true);
            return group;
        }
        /// <summary>
        /// Each pair becomes a tNaw button in input order; an empty array yields an empty group.
        /// </summary>
        public static POUh.SimpleButtonGroup YNad(params (EAkj.xAkT Icon, string Text)[] iconAndTextPairs) => CNat((from it in iconAndTextPairs
                                                                                                       select aNa1.tNaw(it.Icon, it.Text)).ToArray());
        /// <summary>
        /// Stacks a and b with 4.0 spacing in one grid, then places it beside a host holding a new
        /// 29 by 29 Rcxi built with 2.95, returned through c; a and b must be elements.
        /// </summary>
        public static WUWq.GridDefinition INam(object a, object b, out kcxB.Rcxi c)
        {
            WUWq.GridDefinition row = new WUWq.GridDefinition(new iU02.GridSize[2]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy
            }, new iU02.GridSize[1]
            {
                iU02.GridSize.PUWI
            });
            row.pUWp(4.0);
            row.WOFX(new XOFN.YOFg[2]
            {
                (XOFN.YOFg)a,
                (XOFN.YOFg)b
            });
            WUWq.GridDefinition grid = new WUWq.GridDefinition(new iU02.GridSize[1]
            {
                iU02.GridSize.VUWy
            }, new iU02.GridSize[2]
            {
                iU02.GridSize.PUWI,
                iU02.GridSize.VUWy
            });
            grid.pUWp(18.0);
            grid.WOFX(new XOFN.YOFg[2]
            {
                row,
                new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Center, new BAW8.BoundingBox(0.0, 6.0, 0.0, 0.0))
                {
                    Content = (c = new kcxB.Rcxi(2.95)
                    {
                        Size = new global::Geometry.Size2D(29.0, 29.0)
                    })
                }
            });
            return grid;
        }
        /// <summary>
        /// Builds a hidden block, so the caller must set Visible; a caption sits above a checkbox
        /// and MOVH pair, with a small note below. Unlike jNaL, the MOVH is not wrapped in a host
        /// and wOVj is not called.
        /// </summary>
        public static WUWq.GridDefinition pNah(out KUQl.PUQK a, out EOVT.MOVH b)
        {
            WUWq.GridDefinition outer = new WUWq.GridDefinition();
            outer.bUWD(new iU02.GridSize[2]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.VUWy
            });
            outer.iUWR(new iU02.GridSize[1]
            {
                iU02.GridSize.PUWI
            });
            outer.Visible = false;
            WUWq.GridDefinition content = new WUWq.GridDefinition();
            content.bUWD(new iU02.GridSize[1]
            {
                iU02.GridSize.VUWy
            });
            content.iUWR(new iU02.GridSize[2]
            {
                iU02.GridSize.VUWy,
                iU02.GridSize.PUWI
            });
            content.PUWJ(5.0);
            nUd5.yUdP caption = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            caption.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(182886));
            WUWq.GridDefinition inputRow = new WUWq.GridDefinition();
            inputRow.bUWD(new iU02.GridSize[1]
            {
                iU02.GridSize.VUWy
            });
            inputRow.iUWR(new iU02.GridSize[2]
            {
                iU02.GridSize.PUWI,
                iU02.GridSize.VUWy
            });
            inputRow.pUWp(0.0);
            a = aNa1.kNa9();
            b = new EOVT.MOVH();
            nUd5.yUdP note = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            note.BUmq(Quaratia.Platform.ControlSize.Small);
            // The note uses Small size and a shared string rather than a looked-up one.
            note.Text = GIVS.SharedStrings.nIV6;
            inputRow.WOFX(new XOFN.YOFg[2]
            {
                a,
                b
            });
            content.WOFX(new XOFN.YOFg[2]
            {
                caption,
                inputRow
            });
            outer.WOFX(new XOFN.YOFg[2]
            {
                content,
                note
            });
            return outer;
        }
    }
}
namespace CNaS
{
    /// <summary>
    /// Label subclass that carries a show-type value, read through INau.
    /// </summary>
    public class FNaZ : nUd5.yUdP
    {
        private readonly Quaratia.DocumentModel.Interaction.ShowType LNal;
        public Quaratia.DocumentModel.Interaction.ShowType INau() => LNal;
    }
}
