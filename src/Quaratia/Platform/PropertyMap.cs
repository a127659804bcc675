/*
 * Fills the static fields of the partial class bM9 once, in a static constructor, with a fixed
 * table of jxTc.fxTB objects and a few other values. Each fxTB takes a label string from
 * wxDc.FxDB.bJku and one control object: uxTo.NxTY, ixT2.vxT9, or, in one case, a
 * ValueListControl. Its last four arguments are always null. Five fields come from hVv.VV2.DT1g
 * instead, and two integer fields start at -1. Every field is assigned independently, so changing
 * the order of these lines does not change the values they produce.
 */
using System;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Component.Commands;

namespace gM2
{
    public abstract partial class bM9
    {
        /// <summary>
        /// The runtime runs this constructor once, before the first use of any static member of
        /// bM9. If any bJku, DT1g or control constructor call throws here, the type fails to
        /// initialize, and every later use of bM9 throws TypeInitializationException.
        /// </summary>
        static bM9()
        {
            // Entries of this shape pass uxTo.NxTY a null first argument, a null second argument
            // and an empty shortcut array, so no shortcut is attached.
            fyJU = new jxTc.fxTB(wxDc.FxDB.bJku(193772), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            NyJY = new jxTc.fxTB(wxDc.FxDB.bJku(193798), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            XyJ6 = new jxTc.fxTB(wxDc.FxDB.bJku(193828), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            EyJr = new jxTc.fxTB(wxDc.FxDB.bJku(193860), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            SyJX = new jxTc.fxTB(wxDc.FxDB.bJku(193888), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            // The second shape uses ixT2.vxT9 with false, two null shortcuts cast to
            // CommandShortcut, and an empty array. The casts are needed because a bare null would
            // be ambiguous if vxT9 has overloads taking other reference types.
            QyJA = new jxTc.fxTB(wxDc.FxDB.bJku(193930), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            // This is the only entry in the constructor whose control gets a non-null shortcut. It
            // is built from seven AxKeys flags combined with bitwise OR, so it holds all of those
            // bits in one value.
            byJj = new jxTc.fxTB(wxDc.FxDB.bJku(193958), new uxTo.NxTY(new MelsaVan.Commands.Shortcuts.CommandShortcut(AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Shift | AxKeys.Control | AxKeys.Alt), null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            oyJL = new jxTc.fxTB(wxDc.FxDB.bJku(193990), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            ryJz = new jxTc.fxTB(wxDc.FxDB.bJku(194022), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            Nyuw = new jxTc.fxTB(wxDc.FxDB.bJku(194050), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            myut = new jxTc.fxTB(wxDc.FxDB.bJku(194090), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            pyuh = new jxTc.fxTB(wxDc.FxDB.bJku(194134), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            HyuM = new jxTc.fxTB(wxDc.FxDB.bJku(194162), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            // These five fields are not built with jxTc.fxTB. Each one is whatever hVv.VV2.DT1g
            // returns for the looked-up string, so their type and contents depend on DT1g.
            Fyuy = hVv.VV2.DT1g(wxDc.FxDB.bJku(194194));
            cyuT = hVv.VV2.DT1g(wxDc.FxDB.bJku(194222));
            nyu0 = hVv.VV2.DT1g(wxDc.FxDB.bJku(194252));
            yyuv = hVv.VV2.DT1g(wxDc.FxDB.bJku(194288));
            wyus = hVv.VV2.DT1g(wxDc.FxDB.bJku(194322));

            string inputTypeLabel = wxDc.FxDB.bJku(194360);
            // Labels and values come from two passes over InputTypeFunctions.Values(), one
            // through fsy and one through fsz, so the two arrays line up by index only if
            // AllTypes() gives the same order each time.
            string[] inputTypeLabels = Wgh.zgc.vTqL<string>(Wgh.zgc.Select<InputType, string>(InputTypeFunctions.Values(), new YgM.igb<InputType, string>(vd.fks.fsy)));
            object[] inputTypeValues = Wgh.zgc.vTqL<string>(Wgh.zgc.Select<InputType, string>(InputTypeFunctions.Values(), new YgM.igb<InputType, string>(vd.fks.fsz)));
            // The control is a ValueListControl in ListStyle.List. The labels and values built
            // above are passed as two separate arrays, so entry i in one array is meant to pair
            // with entry i in the other.
            ValueListControls.ValueListControl inputTypeList = new ValueListControls.ValueListControl(ListStyle.List, inputTypeLabels, inputTypeValues, 0, false, true);
            // The initial data is a one-element array holding InputTypeFunctions.Name of the first
            // item in Values(). That gives the list a preset selection before any user input.
            inputTypeList.DataItems = new object[] { InputTypeFunctions.Name(Wgh.zgc.First<InputType>(InputTypeFunctions.Values())) };
            // iyux is the only fxTB in this constructor whose control is a value list rather than
            // an NxTY or vxT9.
            iyux = new jxTc.fxTB(inputTypeLabel, inputTypeList, null, null, null, null);

            lyui = new jxTc.fxTB(wxDc.FxDB.bJku(194382), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            Ryug = new jxTc.fxTB(wxDc.FxDB.bJku(194420), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            // ryuP repeats both the label key and the vxT9 control shape of oyJL. The result is
            // two separate but equal-looking descriptors, not one shared object.
            ryuP = new jxTc.fxTB(wxDc.FxDB.bJku(193990), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            Byuk = new jxTc.fxTB(wxDc.FxDB.bJku(194456), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            // Tyu3 mirrors ryJz in the same way, with the same bJku key and the same control
            // shape, but it is a separate instance.
            Tyu3 = new jxTc.fxTB(wxDc.FxDB.bJku(194022), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            EyuI = new jxTc.fxTB(wxDc.FxDB.bJku(194486), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            yyuC = new jxTc.fxTB(wxDc.FxDB.bJku(194512), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            Eyu7 = new jxTc.fxTB(wxDc.FxDB.bJku(194546), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            vyuo = new jxTc.fxTB(wxDc.FxDB.bJku(194574), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            Qyu8 = new jxTc.fxTB(wxDc.FxDB.bJku(194610), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            Jyud = new jxTc.fxTB(wxDc.FxDB.bJku(117084), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            ByuH = new jxTc.fxTB(wxDc.FxDB.bJku(194648), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            VyuF = new jxTc.fxTB(wxDc.FxDB.bJku(194670), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            HyuV = new jxTc.fxTB(wxDc.FxDB.bJku(194702), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            lyu2 = new jxTc.fxTB(wxDc.FxDB.bJku(117002), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            // XyuY and Wyu6 are plain numbers, not descriptors. Code that reads them before any
            // other assignment sees -1.
            XyuY = -1;
            Wyu6 = -1;
            hyup = new jxTc.fxTB(wxDc.FxDB.bJku(194734), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            LyuX = new jxTc.fxTB(wxDc.FxDB.bJku(194758), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            eyuA = new jxTc.fxTB(wxDc.FxDB.bJku(194788), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            kyuj = new jxTc.fxTB(wxDc.FxDB.bJku(194840), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            QyuL = new jxTc.fxTB(wxDc.FxDB.bJku(194890), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            Lyuz = new jxTc.fxTB(wxDc.FxDB.bJku(194936), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            Wyqt = new jxTc.fxTB(wxDc.FxDB.bJku(195012), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            Ryqy = new jxTc.fxTB(wxDc.FxDB.bJku(195072), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            AyqT = new jxTc.fxTB(wxDc.FxDB.bJku(195108), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            jyq0 = new jxTc.fxTB(wxDc.FxDB.bJku(195160), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            dyqv = new jxTc.fxTB(wxDc.FxDB.bJku(195210), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            pyqs = new jxTc.fxTB(wxDc.FxDB.bJku(195256), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            Eyqm = new jxTc.fxTB(wxDc.FxDB.bJku(195288), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            byqW = new jxTc.fxTB(wxDc.FxDB.bJku(195324), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            WyqB = new jxTc.fxTB(wxDc.FxDB.bJku(195364), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            wyqJ = new jxTc.fxTB(wxDc.FxDB.bJku(195406), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            Jyqu = new jxTc.fxTB(wxDc.FxDB.bJku(195426), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            // Hyq4 and vyqO switch back to the vxT9 shape. Every other entry from hyup to Lyqi
            // uses NxTY.
            Hyq4 = new jxTc.fxTB(wxDc.FxDB.bJku(195488), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            vyqO = new jxTc.fxTB(wxDc.FxDB.bJku(195518), new ixT2.vxT9(false, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, (MelsaVan.Commands.Shortcuts.CommandShortcut)null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            CyqR = new jxTc.fxTB(wxDc.FxDB.bJku(195542), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            oyqx = new jxTc.fxTB(wxDc.FxDB.bJku(195574), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            Iyqa = new jxTc.fxTB(wxDc.FxDB.bJku(195610), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
            // Lyqi is the last field set. Its key, 195654, is the highest in the constructor.
            Lyqi = new jxTc.fxTB(wxDc.FxDB.bJku(195654), new uxTo.NxTY(null, null, Array.Empty<MelsaVan.Commands.Shortcuts.CommandShortcut>()), null, null, null, null);
        }
    }
}
