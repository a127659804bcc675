/*
 * Builds a group row that gathers a set of oJ2 widgets under one header in a controller-driven
 * list. The vTc node keeps the widgets, reports a 26-unit row height unless hidden, and hands out
 * a mD6 view from CreateView. The view hosts a collapsible header whose number is the widget count
 * and whose text WhBB builds from the distinct ActualTypeName values, looked up in the static vhBP
 * table of singular and plural labels. Toggling the header collapses or expands the node through
 * its controller. OhBR and dhBJ list the style states the controller exposes for the group,
 * keeping only those shared by all widgets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using gT3;
using HgT;
using HxxX;
using hVv;
using norratra;
using LJz;
using eH7 = global::Quaratia.Platform.CollapsibleHeaderPanel;
using nQS;
using OTJ;
using rvy;
using tQX;
using UTB;
using vxqL = global::Geometry.Vector2D;
using VxDz;
using wxDc;
using ELP;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using Ix7j;
using uUy = global::MelsaVan.StringExtensions;
using zxA9 = global::Strokes.StrokePen;
using YGy;
using YJv;

namespace dTh
{
    public class vTc : VTP<wGb>
    {
        /// <summary>
        /// A fresh Guid per instance, so two groups over the same widgets still differ by GetId.
        /// </summary>
        readonly Guid id;
        List<oJ2> widgets;

        readonly bool showHeader;

        /// <summary>
        /// Maps an ActualTypeName to its labels; WhBB indexes it directly, so a type missing here
        /// throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<string, (string Singular, string Plural)> vhBP;

        public override int Indent => 0;

        public override Guid GetId() => id;

	public List<oJ2> Widgets
	{
		get
		{
			return widgets;
		}
		set
		{
			widgets = value;
		}
	}

	/// <summary>
	/// Without a header the entry is always treated as hidden. With one, it hides only when IsAllowedByController()
	/// is false.
	/// </summary>
	public override bool IsHidden()
	{
		if (showHeader)
		{
			return !IsAllowedByController();
		}
		return true;
	}

	/// <summary>
	/// Takes the nodes the controller's hHF returns for this group, keeps only the CTo ones and
	/// yields each one's KhBv.
	/// </summary>
	public IEnumerable<IxStyleState> OhBR() => GetController().hHF(this).OfType<CTo>().Select((CTo n) => n.KhBv);

        public vTc(IEnumerable<oJ2> widgets, bool showHeader)
        {
            id = Guid.NewGuid();
            // ToList copies the sequence into a new list, so later changes to the caller's
            // enumerable do not alter the group.
            Widgets = widgets.ToList();
            this.showHeader = showHeader;
        }

        /// <summary>
        /// Hidden groups take zero height; visible ones take 26, the same height given to the
        /// header in mD6.
        /// </summary>
        public override double GetRowHeight() => IsHidden() ? default(double) : 26.0;

        public override jQM CreateView() => new mD6(this);

        /// <summary>
        /// For widgets of types A, A, B, the loop appends A's plural, the separator, B's singular
        /// and the separator; ReplaceLast then removes that final separator. Types appear in the
        /// order they first occur in Widgets.
        /// </summary>
        public string WhBB()
        {
            var text = VV2.DT1g(FxDB.bJku(92974));
            string text2 = "";
            foreach (var typeName in Widgets.Select((oJ2 w) => w.ActualTypeName).Distinct())
            {
                int num = Widgets.Count((oJ2 w) => w.ActualTypeName == typeName);
                if (num <= 0)
                {
                    continue;
                }

                var (text3, text4) = vhBP[typeName];
                text2 = text2 + (num > 1 ? text4 : text3) + text;
            }

            return uUy.ReplaceLast(text2, text, "");
        }

        /// <summary>
        /// Keeps only the states for which HasMixedStyles is false across Widgets, pairing each
        /// with the value JLl.MhfN gives for the widgets and that state.
        /// </summary>
        public IEnumerable<(IxStyleState, lxxp)> dhBJ() => from state in OhBR()
                                                           where !DiagramObjectExtensions.HasMixedStyles(Widgets, state)
                                                           select (state, JLl.MhfN(Widgets, state));

        static vTc()
        {
            // Several entries use the same key for both forms, so those labels stay the same
            // whatever the count.
            var dictionary = new Dictionary<string, (string Singular, string Plural)>
            {
                { FxDB.bJku(17656), (VV2.DT1g(FxDB.bJku(85118)), VV2.DT1g(FxDB.bJku(85132))) },
                { FxDB.bJku(17840), (VV2.DT1g(FxDB.bJku(85148)), VV2.DT1g(FxDB.bJku(2936))) },
                { FxDB.bJku(17900), (VV2.DT1g(FxDB.bJku(85192)), VV2.DT1g(FxDB.bJku(85214))) },
                { FxDB.bJku(16166), (VV2.DT1g(FxDB.bJku(85384)), VV2.DT1g(FxDB.bJku(85408))) },
                { FxDB.bJku(16798), (VV2.DT1g(FxDB.bJku(85434)), VV2.DT1g(FxDB.bJku(85456))) },
                { FxDB.bJku(16612), (VV2.DT1g(FxDB.bJku(85480)), VV2.DT1g(FxDB.bJku(85480))) },
                { FxDB.bJku(16554), (VV2.DT1g(FxDB.bJku(85522)), VV2.DT1g(FxDB.bJku(85522))) },
                { FxDB.bJku(16738), (VV2.DT1g(FxDB.bJku(85622)), VV2.DT1g(FxDB.bJku(85622))) },
                { FxDB.bJku(16672), (VV2.DT1g(FxDB.bJku(85566)), VV2.DT1g(FxDB.bJku(85566))) },
                { FxDB.bJku(83964), (VV2.DT1g(FxDB.bJku(85720)), VV2.DT1g(FxDB.bJku(85744))) },
                { FxDB.bJku(84026), (VV2.DT1g(FxDB.bJku(85770)), VV2.DT1g(FxDB.bJku(85792))) },
                { FxDB.bJku(18114), (VV2.DT1g(FxDB.bJku(85816)), VV2.DT1g(FxDB.bJku(85838))) }
            };
            vhBP = dictionary;
        }

        /// <summary>
        /// Row control for a vTc: one collapsible header placed 16 units from the left and
        /// stretched to the row's right edge.
        /// </summary>
        public class mD6 : ATN<wGb>
        {
            public eH7 SyfK;

            /// <summary>
            /// The cast holds only while this control is created for a vTc, as CreateView does.
            /// </summary>
            private vTc GroupNode => (vTc)Aes();

            public mD6(ElementBase node) : base(node)
            {
                var header = new eH7("", null, false, false, 26.0, false);
                header.Indent = 0.0;
                header.PEF(false);
                SyfK = header;
                // Header toggles are routed to OnHeaderToggled, which updates the node through the
                // controller.
                SyfK.TEL(OnHeaderToggled);
                AddControl(SyfK, true);
            }

            private void OnHeaderToggled(object sender, EventArgs e)
            {
                // The handler acts only while the header's state equals peW(); otherwise the event
                // is ignored.
                if (SyfK.oEX() != peW())
                {
                    return;
                }

                // A true header state collapses the node and a false one expands it; the
                // controller's NFg is then called in either case.
                if (SyfK.oEX())
                {
                    Aes().GetController().Collapse(Aes(), true, true);
                }
                else
                {
                    Aes().GetController().Expand(Aes(), true, true, true);
                }

                Aes().GetController().NFg(Aes());
            }

            public override void PCRH()
            {
                // Hidden groups skip layout entirely, base.PCRH included.
                if (Aes().IsHidden())
                {
                    return;
                }

                Width = Aes().GetController().Width;
                Height = SyfK.Height;
                SyfK.Location = new vxqL(16.0, 0.0);
                // For example, three widgets give the number "3", with the labels from WhBB as
                // text.
                SyfK.Number = GroupNode.Widgets.Count.ToString();
                SyfK.Text = GroupNode.WhBB();
                // Subtracting the 16-unit left offset makes the header end at the row's right
                // edge.
                SyfK.Width = Width - SyfK.Location.X;
                base.PCRH();
            }

            public override void OnPaint(pvb e)
            {
                base.OnPaint(e);
                // The dashed outline is drawn only when the row is not Current and peW() is false.
                if (Current || peW())
                {
                    return;
                }

                // A 2-unit pen dashed 2 on and 1 off, drawn between the two points that mWyu and
                // rWy4 give for the client rectangle.
                var pen = new zxA9(HtN.avcn().PrimaryBorderColor, 2.0);
                pen.jmNj(AxDashStyle.Custom);
                pen.fmSM(new double[] { 2.0, 1.0 });
                e.uvkq().oCyy(pen, ClientRectangle.mWyu(), ClientRectangle.rWy4());
            }

            protected override void FC4p(jx7C graphics, zxA9 pen, ag8<VTP<wGb>> nodes)
            {
                bool notSelected = !peW();
                XhW7(graphics, pen, Bounds, true, notSelected, true, true);
            }
        }
    }
}
