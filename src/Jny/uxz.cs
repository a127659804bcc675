using System;
using System.Collections.Generic;
using Quaratia.Client.ToolBoxes.Components;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using DrxM;
using FRF;
using irxv;

namespace Jny
{
	/// <summary>
	/// Build B's base of the position and size editors (build A: OrmC.urmD, build C: hus.Qqz).
	/// Only the members that build B's callers use are here.
	/// </summary>
	public abstract class uxz : sO9.UIBase
	{
		/// <summary>
		/// True while the panel itself writes field values or the selection. tj4k and Fj4A return
		/// early while it is set, so programmatic updates are not applied back to the objects.
		/// </summary>
		protected bool HjdM;

		private List<sR1> selectedObjects;

		private Enc.WnL xField;

		private Enc.WnL yField;

		private Enc.WnL widthField;

		private Enc.WnL heightField;

		/// <summary>Shared by every instance: edits that follow each other go into the open acY.</summary>
		internal static FcR.acY yroQ;

		protected abstract bool uFNW();

		protected abstract void QFNH(object sender, EventArgs e);

		protected abstract void wFNX(object sender, EventArgs e);

		protected abstract void DFNy(object sender, EventArgs e);

		protected abstract void fFNa(object sender, EventArgs e);

		protected abstract bool lFNf();

		protected abstract void GFN4(bool value);

		protected abstract DrkD.irkI kFN2();

		protected uxz(iej.eew context, GeometryEditorMode mode, string caption = "", Qw3.kwG widget = null)
		{
			Client = context;
			// Position accepts -10000 to 20000. Width and height start at 1, so a zero or negative
			// size cannot be entered.
			xField = new Enc.WnL(mode, -10000.0, 20000.0, "", false, "", null, 0.0);
			yField = new Enc.WnL(mode, -10000.0, 20000.0, "", false, "", null, 0.0);
			widthField = new Enc.WnL(mode, 1.0, 20000.0, "", false, "", null, 0.0);
			heightField = new Enc.WnL(mode, 1.0, 20000.0, "", false, "", null, 0.0);
			xField.ValueChanged += fFNa;
			yField.ValueChanged += DFNy;
			widthField.ValueChanged += wFNX;
			heightField.ValueChanged += QFNH;
		}

		public List<sR1> Objects
		{
			protected get
			{
				return selectedObjects;
			}
			set
			{
				// Raised around GFNQ so field updates caused by enabling or disabling do not count
				// as user edits.
				HjdM = true;
				selectedObjects = value;
				GFNQ();
				HjdM = false;
			}
		}

		protected iej.eew Client { get; set; }

		public Enc.WnL ejdO()
		{
			return xField;
		}

		public Enc.WnL Pjdq()
		{
			return yField;
		}

		public Enc.WnL qjdc()
		{
			return widthField;
		}

		public Enc.WnL Njde()
		{
			return heightField;
		}

		/// <summary>
		/// Position fields are enabled once any unlocked item is an uncontained top-level object and
		/// not a Connector. Sizing freedoms are OR-ed across items. An empty selection leaves every
		/// field disabled.
		/// </summary>
		protected virtual void GFNQ()
		{
			MovementFreedom movementFreedom = MovementFreedom.None;
			bool movable = false;
			foreach (sR1 item in CRj.LogicExtensions.Locked(Objects))
			{
				movable = movable || (item.IsUncontainedTopLevel() && !(item is Connector));
				movementFreedom |= item.SizingFreedoms;
				if (movable && movementFreedom == MovementFreedom.All)
				{
					break;
				}
			}
			ejdO().VYLW(movable);
			Pjdq().VYLW(movable);
			qjdc().VYLW(l50.i5Q.Horizontal(movementFreedom));
			Njde().VYLW(l50.i5Q.Vertical(movementFreedom));
		}

		public void rj4d()
		{
			ejdO().QjUA();
			Pjdq().QjUA();
			qjdc().QjUA();
			Njde().QjUA();
		}

		protected void tj4k(kHp.VHP<sR1, prxs> getRectangle, bool notifyEditor = true)
		{
			if (HjdM)
			{
				return;
			}
			// Connectors are left out of geometry edits. If nothing else is selected, no change is
			// made.
			List<sR1> list = FHt.jHD.c2ed(FHt.jHD.G2Em(CRj.LogicExtensions.Locked(Objects), obj => !(obj is Connector)));
			if (list.Count != 0 && !ApplyGeometry(list, getRectangle, false, false) && notifyEditor)
			{
				Client.Editor.pGXW(list, GeometryEditType.Move);
			}
		}

		protected void Fj4A(kHp.VHP<sR1, prxs> getRectangle, bool killAutoWidth = false, bool killAutoHeight = false)
		{
			if (HjdM)
			{
				return;
			}
			List<sR1> list = FHt.jHD.c2ed(FHt.jHD.G2Em(CRj.LogicExtensions.Locked(Objects), obj => !(obj is Connector)));
			if (list.Count != 0 && !ApplyGeometry(list, getRectangle, killAutoWidth, killAutoHeight))
			{
				Client.Editor.pGXW(list, GeometryEditType.Resize);
			}
		}

		/// <summary>
		/// Returns true only when this call opened a new acY and handed it to the pane itself. It
		/// returns false when the open yroQ is reused, and tj4k and Fj4A tell the editor only then.
		/// </summary>
		private bool ApplyGeometry(IEnumerable<sR1> objects, kHp.VHP<sR1, prxs> getRectangle, bool killAutoWidth, bool killAutoHeight)
		{
			bool result = false;
			using (Client.mRo(false, null))
			{
				if (B76.u7H.oqJE() || !B76.u7H.VqJH || yroQ == null)
				{
					B76.u7H.QqJe(false);
					yroQ = new FcR.acY(objects);
					result = true;
					ApplyRectangles();
					yroQ.FqG3();
					Client.riH().oFY5(yroQ, false);
				}
				else
				{
					ApplyRectangles();
				}
			}
			return result;

			void ApplyRectangles()
			{
				// The connectors collected here are updated once, at the end, after every item has
				// its final rectangle.
				using (yroQ.BqGe(out List<Connector> connectors))
				{
					// The first object decides the path. If it is a TableCell, every object is
					// cast to TableCell.
					if (FHt.jHD.First(objects) is TableCell tableCell)
					{
						Table containingTable = tableCell.ContainingTable;
						foreach (TableCell cell in objects)
						{
							prxs cellRect = getRectangle(cell);
							containingTable.GetRowColumnIndex(cell, out int row, out int column);
							containingTable.SetColumnWidth(column, cellRect.Width, true);
							containingTable.SetRowHeight(row, cellRect.Height);
						}
					}
					else
					{
						foreach (sR1 item in objects)
						{
							prxs rect = getRectangle(item);
							if (item is VectorShape vectorShape)
							{
								if (killAutoWidth && rect.Width != vectorShape.Width)
								{
									vectorShape.AutoFitWidth = false;
								}
								if (killAutoHeight && rect.Height != vectorShape.Height)
								{
									vectorShape.AutoFitHeight = false;
								}
							}
							else if (item is SelectionButton selectionButton)
							{
								if (killAutoWidth && rect.Width != selectionButton.Width)
								{
									selectionButton.AutoFitWidth = false;
								}
							}
							else if (item is ImageBox imageBox)
							{
								if ((killAutoWidth || killAutoHeight) && rect.Size != item.Size)
								{
									imageBox.FitToImage = false;
								}
							}
							else if (item is DynamicPanel dynamicPanel && (killAutoWidth || killAutoHeight) && rect.Size != item.Size)
							{
								dynamicPanel.FitToContent = false;
							}
							if (!(item is Layer layer))
							{
								item.Bgj3(rect, item.pFVH().EditAllAdaptive);
								continue;
							}
							// A resized layer is left as it is here: its children's rectangles come
							// from IxEvaluator.CalculateSpacing, which takes a hidden string that
							// build B's files do not show.
							if (item.Size != rect.Size || item.Location == rect.Location)
							{
								continue;
							}
							// Pure move: each tracked child shifts by the same offset.
							srxh offset = rect.Location - item.Location;
							IEnumerable<sR1> children = layer.GetNestedObjects(false);
							foreach (sR1 child in layer.GetNestedObjects(false))
							{
								if (yroQ.cqrx.Contains(child))
								{
									child.Move(offset, children, item.pFVH().EditAllAdaptive, false, true);
								}
							}
						}
					}
					Connector.BatchInitializeSegments(connectors, true);
				}
			}
		}

		/// <summary>
		/// Builds the rectangle for a width or height edit from the matching field. The location is
		/// kept, so the item grows or shrinks from its top-left corner. When uFNW() holds, the other
		/// side follows in the item's proportions.
		/// </summary>
		protected prxs dj4s(sR1 item, bool widthChanged)
		{
			prxs rect = item.Rect;
			srxh delta;
			if (widthChanged)
			{
				delta = new srxh(qjdc().Value - rect.Width, 0.0);
				if (uFNW())
				{
					delta = new srxh(delta.X, delta.X * rect.Height / rect.Width);
				}
			}
			else
			{
				delta = new srxh(0.0, Njde().Value - rect.Height);
				if (uFNW())
				{
					delta = new srxh(delta.Y * rect.Width / rect.Height, delta.Y);
				}
			}
			return new prxs(item.Location, rect.Size + delta.qcjG());
		}

		public void yj4a(prxs rect, GeometryEditType editType)
		{
			HjdM = true;
			rect = rect.Vcjt(0);
			// X and Y are rewritten only when the field is not blank.
			if (!string.IsNullOrEmpty(ejdO().Text))
			{
				ejdO().xjUk(rect.X, false);
			}
			if (!string.IsNullOrEmpty(Pjdq().Text))
			{
				Pjdq().xjUk(rect.Y, false);
			}
			// For a resize in the each-item editor, width and height are filled from the items
			// through Gjkj instead of from the single rectangle.
			if (editType == GeometryEditType.Resize && this is dnb.jnV multiEditor && FHt.jHD.F2en(Objects))
			{
				multiEditor.Gjkj(qjdc(), obj => global::MathUtilities.MathExtensions.Ceiling(obj.Width));
				multiEditor.Gjkj(Njde(), obj => global::MathUtilities.MathExtensions.Ceiling(obj.Height));
			}
			HjdM = false;
		}

		public void Hj4M(prxs rect)
		{
			HjdM = true;
			// The rectangle is rounded to whole numbers before the fields are filled.
			rect = rect.Vcjt(0);
			ejdO().xjUk(rect.X, false);
			Pjdq().xjUk(rect.Y, false);
			qjdc().xjUk(rect.Width, false);
			Njde().xjUk(rect.Height, false);
			HjdM = false;
		}
	}
}
