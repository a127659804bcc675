/*
 * Base tree node bound to an FRF.sR1 diagram object. UFIB moves the name, shape, data, move and
 * resize handlers from the old object to the new one. Each of those events rebuilds Text from
 * pFIK, which subclasses override, and reports the node through WjfE. The node has two row
 * buttons: index 0 goes through ufR and jZY, and index 1 toggles VisibleFromSettings and passes
 * the top-level node's object to mGVU.
 */
using System;
using Quaratia.DocumentModel.Objects;
using NSA;

namespace qSS
{
	public class LSn : ySx.KSb
	{
		private doC.coO client;

		internal bool placed;

		public doC.coO Client
		{
			get
			{
				return client;
			}
			set
			{
				client = value;
			}
		}

		protected tSp.FSM jjoW()
		{
			return (tSp.FSM)GetTree();
		}

		public override void qFmr()
		{
			jjoW().Edit();
		}

		public LSn()
		{
			Lraj.eraw.uYtZJ6();
			FH9(true);
			xVe(2);
		}

		public override void Dispose()
		{
			base.Dispose();
			// UFIB(null) detaches every handler from the bound object. Because UFIB is virtual,
			// subclass overrides run too, so YSk also releases its package here.
			UFIB(null);
		}

		public virtual FRF.sR1 xFIJ()
		{
			return (FRF.sR1)base.DiagramObject;
		}

		public virtual void UFIB(FRF.sR1 value)
		{
			FRF.sR1 previous = (FRF.sR1)base.DiagramObject;
			if (MryA.pryg.op_Inequality((object)previous, (object)null))
			{
				previous.RemoveNameChanged(new EventHandler(OnDiagramObjectChanged));
				VectorShape previousShape = previous as VectorShape;
				if (previousShape != null)
				{
					previousShape.ShapeChanged -= new EventHandler(OnDiagramObjectChanged);
				}
				previous.DataChanged -= new EventHandler<C5a.j5B<object>>(OnDiagramObjectResized);
				previous.MovedOrSized -= new EventHandler(OnDiagramObjectResized);
				previous.Resized -= new EventHandler(OnDiagramObjectResized);
			}
			base.DiagramObject = value;
			// Text and placed are refreshed before the new handlers are attached. An unbound node
			// keeps its previous Text and placed values.
			if (MryA.pryg.op_Inequality((object)xFIJ(), (object)null))
			{
				zjoK();
				placed = xFIJ().Placed;
			}
			FRF.sR1 current = (FRF.sR1)base.DiagramObject;
			if (MryA.pryg.op_Inequality((object)current, (object)null))
			{
				current.AddNameChanged(new EventHandler(OnDiagramObjectChanged));
				VectorShape currentShape = current as VectorShape;
				if (currentShape != null)
				{
					currentShape.ShapeChanged += new EventHandler(OnDiagramObjectChanged);
				}
				current.DataChanged += new EventHandler<C5a.j5B<object>>(OnDiagramObjectResized);
				current.MovedOrSized += new EventHandler(OnDiagramObjectResized);
				current.Resized += new EventHandler(OnDiagramObjectResized);
			}
		}

		public override Guid GetId()
		{
			FRF.sR1 obj = xFIJ();
			if (obj == null)
			{
				return Guid.Empty;
			}
			return obj.vngU();
		}

		private void OnDiagramObjectChanged(object a, EventArgs b)
		{
			if (MryA.pryg.op_Inequality((object)xFIJ(), (object)null))
			{
				Text = pFIK();
				jjoW().WjfE(this);
			}
		}

		protected virtual string pFIK()
		{
			return xFIJ().DisplayName;
		}

		protected void zjoK()
		{
			// Unlike the event handlers, which go through jjoW(), this skips the tree call when
			// GetTree() is null, so binding works before the node is attached.
			if (MryA.pryg.op_Inequality((object)xFIJ(), (object)null))
			{
				Text = pFIK();
				eVe.AVr aVr = GetTree();
				if (aVr != null)
				{
					aVr.hfC(this, -1);
				}
			}
		}

		private void OnDiagramObjectResized(object a, EventArgs b)
		{
			if (MryA.pryg.op_Inequality((object)xFIJ(), (object)null))
			{
				Text = pFIK();
				jjoW().WjfE(this);
			}
		}

		public override t5S.a5n RenderString
		{
			get
			{
				t5S.a5n result = base.RenderString;
				if (xFIJ() == null)
				{
					return result;
				}
				// Unplaced objects get a fixed colour and skip the owner check. Placed objects
				// whose design is neither EIy.G9z nor XIe.CIr keep the base colour.
				if (!xFIJ().Placed)
				{
					result.Color = XrKJ.WrKo.QnQG(4294927974u);
					return result;
				}
				mRL.NRt owner = xFIJ().GetContainingDesign();
				if (owner is EIy.G9z)
				{
					result.Color = hOX.TOf.Uqam().PanelUIColor;
				}
				else if (owner is XIe.CIr)
				{
					result.Color = hOX.TOf.Uqam().SelectionColor;
				}
				return result;
			}
		}

		public bool VisibleFromSettings
		{
			get
			{
				if (MryA.pryg.op_Inequality((object)xFIJ(), (object)null))
				{
					return xFIJ().Cgjc(false);
				}
				return false;
			}
			private set
			{
				// Client must already be assigned, since BF3d is called on it without a null
				// check. An unbound node ignores the assignment.
				if (MryA.pryg.op_Inequality((object)xFIJ(), (object)null))
				{
					xFIJ().VisibleFromSettings = value;
					Client.BF3d();
				}
			}
		}

		public void ujoT(tSp.FSM editor = null)
		{
			// Index 1 gets XH2 only when yjf3 accepts the bound object, and index 0 gets XH2 only
			// for RSg nodes. Otherwise each index gets xHO.
			if (editor == null)
			{
				editor = jjoW();
			}
			if (MryA.pryg.op_Inequality((object)xFIJ(), (object)null) && editor.yjf3(xFIJ()))
			{
				XH2(1);
			}
			else
			{
				xHO(1);
			}
			if (MryA.pryg.op_Inequality((object)xFIJ(), (object)null) && this is RSg)
			{
				XH2(0);
			}
			else
			{
				xHO(0);
			}
		}

		public override bool VFmO(int button, bool enabled)
		{
			switch (button)
			{
			case 0:
				return enabled && GetTree().wFjP();
			case 1:
				// A hidden object keeps button 1 available even when disabled: enabled=false with
				// VisibleFromSettings=false returns true.
				if (enabled && GetTree().wFjP())
				{
					return true;
				}
				return !VisibleFromSettings;
			default:
				return base.VFmO(button, enabled);
			}
		}

		public override void BFmd(lrbk.FrbA canvas, int button, bool enabled, int activeButton)
		{
			DrxM.prxs prxs = new DrxM.prxs(0.0, 0.0, (double)13, (double)13);
			if (VFmO(button, enabled))
			{
				if (button == 0)
				{
					hOX.TOf.Current.mqak(canvas, prxs, activeButton == button);
					return;
				}
				if (button != 1)
				{
					return;
				}
				hOX.TOf.Current.Xqad(canvas, prxs, activeButton == button, VisibleFromSettings);
			}
		}

		public override void rFmm(int button, DrxM.prxs bounds)
		{
			tSp.FSM f = jjoW();
			// Button 0 calls jZY only when ufR returns false for this node's id. Button 1 is
			// ignored unless wFjP() holds, even though VFmO can still show it.
			if (button == 0)
			{
				if (!f.ufR(GetId()))
				{
					f.jZY(this);
				}
				if (MryA.pryg.op_Inequality((object)xFIJ(), (object)null) && jjoW().cPi.JcXd().echZ())
				{
					jjoW().cPi.JcXd().Info.Value = true;
				}
			}
			else if (button == 1 && f.wFjP())
			{
				VisibleFromSettings = !VisibleFromSettings;
				if (MryA.pryg.op_Inequality((object)GetTopLevelNode().xFIJ(), (object)null))
				{
					f.DiagramEditor.mGVU(GetTopLevelNode().xFIJ(), null);
				}
			}
		}

		private LSn GetTopLevelNode()
		{
			// Climbs to the ancestor whose parent has no parent, which is the root's child. The
			// node needs a parent, and that ancestor must be an LSn or the cast throws.
			jVJ.OVo oVo = this;
			while (oVo.GetParent().GetParent() != null)
			{
				oVo = oVo.GetParent();
			}
			return (LSn)oVo;
		}

		public override string LFmb(int button)
		{
			switch (button)
			{
			case 0:
				// When kHr(index) is true the button gets no tooltip text. Button 1's text depends
				// on the current visibility.
				if (kHr(0))
				{
					return "";
				}
				return DfF.nf1.i2JE(fraD.xraI.qESJ(67514));
			case 1:
				if (kHr(1))
				{
					return "";
				}
				if (VisibleFromSettings)
				{
					return DfF.nf1.i2JE(fraD.xraI.qESJ(67482));
				}
				return DfF.nf1.i2JE(fraD.xraI.qESJ(67454));
			default:
				return "";
			}
		}

		public override string GetEditText()
		{
			return xFIJ().Name;
		}

		public override void CommitEdit(string a)
		{
			SetIsRenaming(false);
			GetTree().RFdr(this, a);
		}
	}
}
