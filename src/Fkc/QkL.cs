/*
 * Models one collapsible group row that holds a list of widgets in a tree, plus the view that
 * draws that row. The node decides whether it is a plain header, with row height 0, or a visible
 * group, with row height 26, from its canShow flag and whether it has children. The nested view,
 * zaE, reads the node's widget count and its m7cv summary text into a SectionHeading on each
 * layout pass. Toggling that heading collapses or expands the node in its tree. The static table
 * L7Ij supplies the singular and plural label for each widget type name that m7cv looks up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Fkc
{
    public class QkL : NkX.Ykd<tAp.uAM>
    {
        /// <summary>
        /// Created fresh in the constructor, so every instance gets its own id, even two built from
        /// the same widgets.
        /// </summary>
        private readonly Guid id;

        private List<FRF.sR1> widgets;

        /// <summary>
        /// When false, GetIsHeader always returns true, so the row is never laid out or sized as a
        /// group.
        /// </summary>
        private readonly bool canShow;

        public override int Indent
        {
          get {
            return 0;
          }
        }

        public override Guid GetId()
        {
          return this.id;
        }

        /// <summary>
        /// Maps a widget ActualTypeName to a pair of labels: Item1 is used for a count of one and
        /// Item2 for larger counts. It is filled once by the static constructor.
        /// </summary>
        public static readonly Dictionary<string, ValueTuple<string, string>> L7Ij;

        public List<FRF.sR1> Widgets
        {
          get {
            return this.widgets;
          }
          set {
            this.widgets = value;
          }
        }

        public override bool GetIsHeader()
        {
          if (!this.canShow)
          {
            return true;
          }

          // With canShow set, a node becomes a visible group only once it has children.
          return !this.HasChildren();
        }

        public IEnumerable<Quaratia.Platform.ObjectPersistanceContext.IxStyleState> x7cC()
        {
          // Takes what GetTree().AT6 returns for this node, keeps only Lkt.CkD items and yields
          // each one's r7cH style state.
          return this.GetTree().AT6(this).OfType<Lkt.CkD>().Select((n) => { return n.r7cH; });
        }

        public QkL(IEnumerable<FRF.sR1> a, bool b)
        {
          this.id = System.Guid.NewGuid();
          // Enumerable.ToList builds a new list, so later changes to the caller's sequence do not
          // reach Widgets.
          this.Widgets = ((List<FRF.sR1>)System.Linq.Enumerable.ToList(a));
          this.canShow = b;
        }

        public override double GetRowHeight()
        {
          if (!this.GetIsHeader())
          {
            // Header rows take no height, and the 26 here matches the height passed to the heading
            // in zaE.
            return 26d;
          }

          return 0d;
        }

        public override bV0.OwnedItem CreateAccessor()
        {
          return new QkL.zaE(this);
        }

        public string m7cv()
        {
          // Builds one label per distinct widget type, each followed by the separator, and hands
          // the result with the separator to B2qp.
          string text = "";
          string separator = DfF.nf1.i2JE(fraD.xraI.qESJ(92624));
          foreach (string widgetType in (from w in Widgets select w.ActualTypeName).Distinct())
          {
            // Example: for types A, A, B, A gets count 2 and its Item2 label, B gets count 1 and
            // its Item1 label, giving A-plural, separator, B-singular, separator.
            int num = Widgets.Count((FRF.sR1 w) => { return w.ActualTypeName == widgetType; });
            if (num <= 0)
            {
              continue;
            }
            // The dictionary indexer throws KeyNotFoundException, so every ActualTypeName among
            // the widgets must be a key in L7Ij.
            ValueTuple<string, string> valueTuple = L7Ij[widgetType];
            text = text + (num <= 1 ? ((string)valueTuple.Item1) : ((string)valueTuple.Item2)) + separator;
          }
          return hUM.aUs.B2qp(text, separator, "");
        }

        public IEnumerable<ValueTuple<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, Err8.rrra>> p7cX()
        {
          // Keeps only the styles for which StylesDiffer returns false against Widgets, and pairs
          // each one with the value i7w1 computes from Widgets.
          return from a in this.x7cC().Where(this.IsOutsideWidgets)
              select this.WithPosition(a);
        }

        private bool IsOutsideWidgets(Quaratia.Platform.ObjectPersistanceContext.IxStyleState a)
        {
          return !CRj.LogicExtensions.StylesDiffer(this.Widgets, a);
        }

        private ValueTuple<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, Err8.rrra> WithPosition(Quaratia.Platform.ObjectPersistanceContext.IxStyleState a)
        {
          return new ValueTuple<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, Err8.rrra>(a, FTd.pT3.i7w1(this.Widgets, a));
        }

        static QkL()
        {
          // Adds 12 entries. Keys must be distinct, because Dictionary.Add throws on a duplicate,
          // and a failure here makes the type unusable. Four entries reuse one string for both
          // forms.
          Dictionary<string, ValueTuple<string, string>> dictionary = new Dictionary<string, ValueTuple<string, string>>();
          dictionary.Add(fraD.xraI.qESJ(17656),
            new ValueTuple<string, string>(DfF.nf1.i2JE(fraD.xraI.qESJ(84730)),
              DfF.nf1.i2JE(fraD.xraI.qESJ(84744)))
        );
          dictionary.Add(fraD.xraI.qESJ(17840),
            new ValueTuple<string, string>(DfF.nf1.i2JE(fraD.xraI.qESJ(84760)),
              DfF.nf1.i2JE(fraD.xraI.qESJ(2936)))
        );
          dictionary.Add(fraD.xraI.qESJ(17900),
            new ValueTuple<string, string>(DfF.nf1.i2JE(fraD.xraI.qESJ(84804)),
              DfF.nf1.i2JE(fraD.xraI.qESJ(84826)))
        );
          dictionary.Add(fraD.xraI.qESJ(16166),
            new ValueTuple<string, string>(DfF.nf1.i2JE(fraD.xraI.qESJ(84996)),
              DfF.nf1.i2JE(fraD.xraI.qESJ(85020)))
        );
          dictionary.Add(fraD.xraI.qESJ(16798),
            new ValueTuple<string, string>(DfF.nf1.i2JE(fraD.xraI.qESJ(85046)),
              DfF.nf1.i2JE(fraD.xraI.qESJ(85068)))
        );
          dictionary.Add(fraD.xraI.qESJ(16612),
            new ValueTuple<string, string>(DfF.nf1.i2JE(fraD.xraI.qESJ(85092)),
              DfF.nf1.i2JE(fraD.xraI.qESJ(85092)))
        );
          dictionary.Add(fraD.xraI.qESJ(16554),
            new ValueTuple<string, string>(DfF.nf1.i2JE(fraD.xraI.qESJ(85134)),
              DfF.nf1.i2JE(fraD.xraI.qESJ(85134)))
        );
          dictionary.Add(fraD.xraI.qESJ(16738),
            new ValueTuple<string, string>(DfF.nf1.i2JE(fraD.xraI.qESJ(85234)),
              DfF.nf1.i2JE(fraD.xraI.qESJ(85234)))
        );
          dictionary.Add(fraD.xraI.qESJ(16672),
            new ValueTuple<string, string>(DfF.nf1.i2JE(fraD.xraI.qESJ(85178)),
              DfF.nf1.i2JE(fraD.xraI.qESJ(85178)))
        );
          dictionary.Add(fraD.xraI.qESJ(83576),
            new ValueTuple<string, string>(DfF.nf1.i2JE(fraD.xraI.qESJ(85332)),
              DfF.nf1.i2JE(fraD.xraI.qESJ(85356)))
        );
          dictionary.Add(fraD.xraI.qESJ(83638),
            new ValueTuple<string, string>(DfF.nf1.i2JE(fraD.xraI.qESJ(85382)),
              DfF.nf1.i2JE(fraD.xraI.qESJ(85404)))
        );
          dictionary.Add(fraD.xraI.qESJ(18114),
            new ValueTuple<string, string>(DfF.nf1.i2JE(fraD.xraI.qESJ(85428)),
              DfF.nf1.i2JE(fraD.xraI.qESJ(85450)))
        );
          QkL.L7Ij = dictionary;
        }

        public class zaE : pkR.Mki<tAp.uAM>
        {
          /// <summary>
          /// The heading that shows the widget count and summary and raises the collapse toggle.
          /// </summary>
          public Quaratia.Controls.SectionHeading KOWF;

          private QkL OwnerNode()
          {
            return (QkL)(object)this.JM0();
          }

          public zaE(jVJ.OVo a)
              : base(a)
          {
            // The height of 26 matches the row height the node reports when it is not a header.
            Quaratia.Controls.SectionHeading kOWF = new Quaratia.Controls.SectionHeading("", null, false, false, 26d, false);
            kOWF.Indent = 0.0;
            kOWF.ShowSeparator = false;
            this.KOWF = kOWF;
            this.KOWF.CollapsedChanged += (EventHandler)this.OnToggled;
            this.lYUx(this.KOWF, true);
          }

          private void OnToggled(object a, EventArgs b)
          {
            // The node is changed only when the heading's new collapsed state equals BM8().
            if (this.KOWF.IsCollapsed != this.BM8())
            {
              return;
            }

            if (this.KOWF.IsCollapsed)
            {
              this.JM0().GetTree().Collapse(this.JM0(), true, true);
            }
            else
            {
              this.JM0().GetTree().Expand(this.JM0(), true, true, true);
            }

            // Runs after either branch, so jZY sees the node's updated collapsed or expanded
            // state.
            this.JM0().GetTree().jZY(this.JM0());
          }

          public override void oFml()
          {
            // Header rows have height 0, so all layout, including the base pass, is skipped.
            if (this.JM0().GetIsHeader())
            {
              return;
            }

            this.Width = this.JM0().GetTree().Width;
            this.Height = this.KOWF.Height;
            // The heading starts 16 units in, and its width below subtracts that offset. For
            // example, a tree width of 300 gives a heading width of 284.
            this.KOWF.Location = new irxv.srxh(16.0, 0.0);
            int number = this.OwnerNode().Widgets.Count;
            this.KOWF.Number = number.ToString();
            this.KOWF.Text = this.OwnerNode().m7cv();
            Quaratia.Controls.SectionHeading kOWF = this.KOWF;
            double width = this.Width;
            irxv.srxh location = this.KOWF.Location;
            kOWF.Width = width - location.X;

            // The base layout runs only after the width, height and heading contents are set.
            base.oFml();
          }

          public override void OnPaint(N7s.v7P a)
          {
            base.OnPaint(a);
            // The dashed line is drawn only when the row is neither Current nor BM8().
            if (this.Current || this.BM8())
            {
              return;
            }

            Rendering.Stroke pen = new Rendering.Stroke(hOX.TOf.Uqam().PrimaryBorderColor, 2.0);
            pen.jnH1(Quaratia.Platform.AxDashStyle.Custom);
            // A 2-unit dash followed by a 1-unit gap, drawn on the 2-wide pen.
            pen.hnHF(new double[] { 2.0, 1.0 });

            lrbk.FrbA rtG = a.OqSN();
            DrxM.prxs bounds = this.CYQ8();
            irxv.srxh start = bounds.qc7s();
            bounds = this.CYQ8();
            rtG.dF52(pen, start, bounds.yc79());
          }

          protected override void PFwJ(lrbk.FrbA a, Rendering.Stroke b, rHg.wHn<NkX.Ykd<tAp.uAM>> c)
          {
            // The fifth flag passed to T7cu is set only when BM8() is false.
            bool hw8 = !this.BM8();
            this.T7cu(a, b, this.xYLk(), true, hw8, true, true);
          }
        }
    }

}
