/*
 * PC1 is a row item built around one IxEvent, and it reads cases and state through the owner
 * returned by phWW().Dhvx(). Its height, expander and button text follow from IsExpanded, EhWq,
 * cC4u and the owner's case lookups. The nested RDb view lays out a label, a button and an
 * expander from those values. The button moves the item through being made current, expanded and
 * then handed to one of three phWW() actions.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;

namespace YCI
{
    using pvb = rvy.pvb;
    using vxqL = global::Geometry.Vector2D;
    using Qxqy = gxqi.Qxqy;
    using jQM = nQS.jQM;
    using wfO = Eff.wfO;
    using gxAJ = pxAF.gxAJ;
    using jx7C = Ix7j.jx7C;
    using zxA9 = global::Strokes.StrokePen;
    using FGj = kGL.FGj;
    using tTF = LTY.tTF;
    using H0d = V0H.TextLabel;

    public class PC1 : gT3.VTP<uTC.ETT>
    {
        IxEvent currentEvent;
        
        IFe.lFK EventOwner() { return phWW().Dhvx(); }
        
        public IxEvent IxEvent
        {
			get { return currentEvent; }
			// Rewrites Text whenever the event is set. While yhxw() is false, value must not be
			// null, because its EventTypeDescription is read.
			set { currentEvent = value; Text = yhxw() ? hVv.VV2.DT1g(wxDc.FxDB.bJku(63724)) : currentEvent.EventTypeDescription; }
        }
        
		public bool yhxw() => phWW().phvw();
        
        public PC1(IxEvent a, fQd.wQx b)
        {
			// Calls run in this order so the event setter, which reads phWW(), runs after SetController(b).
			SetDropTarget(false);
			SetController(b);
			IxEvent = a;
        }
        
        bool HasCases()
        {
			// Because of short-circuiting, qTOt is only checked on the cases from a failed PhRp.
			// The result picks the button label in PCRH.
			return PhRp(out var cases) || Wgh.zgc.qTOt(cases);
		}

        public override string GetName() { return wxDc.FxDB.bJku(93268); }
        public override void SetName(string a) { base.SetName(a); }
        /// <summary>
        /// Also decides whether RDb shows its expander.
        /// </summary>
        internal override bool CanEditInController() => !yhxw();
        /// <summary>
        /// Only the sole item in GetController() counts; with zero items or another item this is false.
        /// </summary>
        public override bool fC4Q() { return GetController().GH6() > 0 && GetController().UHp() == this; }

        public override bool eC4A()
        {
			var owner = EventOwner();
			var events = owner != null ? owner.T0qF() : null;

            IxEvent z = events != null ? Wgh.zgc.cTq1(events) : null;

			// True only when the last event of the owner has this row's event type; no owner or
			// no events gives false.
			return z != null && z.EventType == currentEvent.EventType;
        }

        public override int nC4g() { return 0; }
        public override int QC40() { return 16; }
        public override int GetVerticalMargin() { return bhW1()+4; }

		public override bool cC4u()
		{
			return IsExpanded() && EventOwner().J04t(ltDO()) && !EhWq();
		}

		/// <summary>
		/// Returns JGG.YG8.ht6V only when cC4u() holds, otherwise 0.
		/// </summary>
		public override int zC4I() { return cC4u() ? JGG.YG8.ht6V : 0; }

		public override double GetRowHeight()
		{
			// Rows for which IsExpanded() is false always get 23 + mhWE() + 1.
			if (!IsExpanded()) return 23 + mhWE() + 1;
			// Worked example with mhWE()=5. With EhWq false and cC4u false the height is
			// 23-1+5=27. With EhWq true and J04t true it is 23+5+1=29. With cC4u true it is
			// 23+5=28.
			return 23 - (!EhWq() && !cC4u() ? 1 : 0) + mhWE() + (EhWq() && EventOwner().J04t(ltDO()) ? 1 : 0);
		}
        
		public override gxAJ Font => norratra.HtN.Current.BvNx();
        
		public override jQM CreateView() => new RDb(this);
        
		public bool PhRp(out IEnumerable<IxCase> a) => EventOwner().L04w(ltDO(), out a);
        
		public bool phRX() => EventOwner().J04t(ltDO());
        
        public class RDb : OTJ.ATN<uTC.ETT>
        {
            public readonly H0d Vyfe;
            public readonly wfO Xyfc;
            readonly tTF expander;

            PC1 Item() => (PC1)Aes();

            public RDb(tQX.ElementBase a) : base(a)
            {
				var t = new H0d("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				t.Trimming = AxStringTrimming.EllipsisCharacter;
                // The label is upper-cased and styled once, here, using the active state at
                // construction.
                t.AttributedString = Y2a.I2u.bv4u(a.Text.ToUpper(), IsEffectivelyActive());
                Vyfe = t;
                
                Xyfc = jhW8(hVv.VV2.DT1g(wxDc.FxDB.bJku(207084)));
				Xyfc.osDP(OnButtonClick);

                expander = new tTF(this);
                
                AddControls(Vyfe, Xyfc, expander);
            }

			void OnButtonClick(object sender, C20.a2t e)
			{
				// Makes the item current and expanded before acting, so the chosen action runs on
				// a visible, selected row.
				if (!Aes().Current)
					cex().NFg(Aes());

				if (!peW())
					cex().Expand(Item(), false, true, true);

				// If PhRp succeeds, the first case is passed to Th0b and nothing else runs.
				// Otherwise ih0C gets the event when qTOt holds or WTqi matches a non-null
				// Condition, and gCD2 runs if neither does.
				if (Item().PhRp(out var cases))
				{
					Item().phWW().Th0b(Wgh.zgc.First(cases), false);
					return;
				}

				if (Wgh.zgc.qTOt(cases) || Wgh.zgc.WTqi(cases, c => c.Condition != null))
					Item().phWW().ih0C(Item().currentEvent);
				else
					Item().phWW().gCD2();
			}
            
            /// <summary>
            /// Hit testing counts only the expander's bounds, and only while it is visible.
            /// </summary>
            protected override bool YCRk(vxqL a) => expander.Visible && expander.Bounds.Contains(a);

			/// <summary>
			/// The button shows only when the view is active and peW() holds. CC42 hides it.
			/// </summary>
			public override void PC4M() { base.PC4M(); Xyfc.Visible = IsEffectivelyActive() && peW(); }
			protected override void CC42() { base.CC42(); Xyfc.Visible = false; }
			
			public override void OnPaint(pvb a)
			{
				if (Aes().IsDisposed()) return;
				if (Aes().IsHidden()) return;
				base.OnPaint(a);
			}

			public sealed override void PCRH()
			{
				Width = cex().Width;

				// With QC40()=16, the label sits at X=21 and at Y=bhW1()+4.
				Vyfe.X = Item().QC40() + 5;
				Vyfe.Y = Item().GetVerticalMargin();
				
				if (Item().CanEditInController())
				{
					expander.Visible = true;
					expander.Bounds = new Qxqy(0, jhWd().bhW1() + 2, 20, 20);
				}
				else
					expander.Visible = false;

				Xyfc.Text = hVv.VV2.DT1g(Item().HasCases() ? wxDc.FxDB.bJku(207084) : wxDc.FxDB.bJku(207112));
				// Right-aligned. With a width of 300, a button 80 wide and fC4W()=10, X is 210.
				Xyfc.Location = new vxqL(cex().Width - Xyfc.Width - Item().fC4W(), JhWo(Xyfc.Height));

				ShWn(Item().cC4u());
				Height = Item().GetRowHeight();
				
				if (LhWS())
				{
					// ShW6 is pinned to the bottom edge and stretched to full width, only while
					// LhWS() holds.
					ShW6.Y = Height - ShW6.Height;
					ShW6.Width = cex().Width;
				}
			}

            public override FGj jC4K() => new JGG.YG8(Item());

            public override Qxqy qC4o()
            {
                // Worked example with Height 29, bhW1()=3 and phWa()=2: the rectangle has Y=3 and
                // height 24.
                return new Qxqy(
                    X: 0,
                    Y: Item().bhW1(),
                    Width: Width,
                    Height: Height - Item().phWa() - Item().bhW1()
                );
            }
            
            public override void cC4j(jx7C a)
            {
                if (peW())
                {
					qC4o();
					var pen = new zxA9(norratra.HtN.avcn().nCet(), 1, AxDashStyle.Solid);

					// Draws a one-pixel vertical line at x=4 from 15 below the top down to the
					// bottom, only while peW() holds.
					vxqL start = new vxqL(4, Bounds.Y + 15);
					vxqL end = new vxqL(4, Bounds.Bottom);
					
                    a.oCyy(pen, start, end);
                }
            }
            
            protected override void FC4p(jx7C a, zxA9 b, HgT.ag8<gT3.VTP<uTC.ETT>> c)
            {
                // The area counts as dirty when peW() is false or phRX() holds. The area is qC4o()
                // offset by Location.
                bool dirty = !peW() || Item().phRX();
                
                Qxqy x = qC4o() + Location;
                XhW7(a, b, x, true, dirty, true, true);
            }
        }
    }
}
