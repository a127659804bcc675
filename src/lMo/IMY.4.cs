/*
 * Defines hot zones, each a YMN, for a diagram editor: one that applies a stored zoom and pan to
 * Dy6s, one for a selection button, one that adds connector points to a shape, and one for each
 * connector point. The zones reach shared editor state through myvj, Editor and Mode. Adding a
 * point in NW5 ends with myvj.UpdateConnectorPointHotZones, after which the PW1 zone whose Id
 * matches the new point is selected. PW1 zones act differently when the connector tool is active:
 * they hand the shape and point id to Mode.DrawingMode.SecondTool instead of changing the
 * selection.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using global::MelsaVanLib.Edits;
using G2e;
using gxqi;
using Ix7j;
using AppRuntime;
using tMk;
using vxqL = global::Geometry.Vector2D;
using oP8;
using YJv;
using Shared.Numerics;

namespace lMo
{
	partial class IMY
	{
		private partial class yWU : YMN
		{
			/// <summary>
			/// Ends any running edit, hides this zone, then replaces Dy6s's zoom and pan with Ly6q
			/// and ay64. The earlier values go to Tyv8 together with the screenshot list, a getter
			/// and a setter that read and write Zoom and Pan on each Screenshot.
			/// </summary>
			private void yyYz()
			{
				double previousZoom;
				double previousPanX;
				double previousPanY;
				Editor.EndEdit(true);
				SetRectangle(Qxqy.rWyH);
				Visible = false;
				previousZoom = Dy6s.Zoom;
				previousPanX = Dy6s.PanX;
				previousPanY = Dy6s.PanY;
				Dy6s.Zoom = Ly6q;
				Dy6s.Pan = ay64;
				List<Quaratia.DocumentModel.Objects.Screenshot> screenshots = Wgh.zgc.WTqS<Quaratia.DocumentModel.Objects.Screenshot>(Dy6s);
				// The earlier pan is rebuilt from PanX and PanY, which were read before the swap;
				// reading Dy6s.Pan at this point would give ay64 instead.
				ValueTypes.ValuePair<double, vxqL> previousView = new ValueTypes.ValuePair<double, vxqL>(previousZoom, new vxqL(previousPanX, previousPanY));
				Tyv8(new cEZ.TEj<ValueTypes.ValuePair<double, vxqL>, Quaratia.DocumentModel.Objects.Screenshot>(screenshots, previousView, (YgM.igb<Quaratia.DocumentModel.Objects.Screenshot, ValueTypes.ValuePair<double, vxqL>>)((Quaratia.DocumentModel.Objects.Screenshot obj) => new ValueTypes.ValuePair<double, vxqL>(obj.Zoom, obj.Pan)), (Hg3.agl<Quaratia.DocumentModel.Objects.Screenshot, ValueTypes.ValuePair<double, vxqL>>)((Quaratia.DocumentModel.Objects.Screenshot obj, ValueTypes.ValuePair<double, vxqL> view) => { obj.Zoom = view.First; obj.Pan = view.Second; })));
			}

			[System.Runtime.CompilerServices.SpecialName]
			public override bool SCUa()
			{
				return Visible;
			}

			protected override void pCUc()
			{
				// The Jy6T check and vy60(false) run only when there is no editor or Dy6s is not
				// selected; a selected Dy6s leaves the zone unchanged.
				if (Editor == null || !Editor.IsSelected(Dy6s, true, false))
				{
					if (Jy6T())
					{
						vy60(false);
					}
				}
			}

			public override void Render(jx7C canvas)
			{
			}
		}

		public class DWg : YMN
		{
			private readonly Quaratia.DocumentModel.Objects.SelectionButton selectionButton;

			public DWg(Quaratia.DocumentModel.Objects.SelectionButton button, IMY owner)
				: base(button, owner)
			{
				selectionButton = button;
				SetStyle(bxT8.rxTa.OWCp());
				Visible = false;
				SetOrder(65536);
				Update();
			}

			protected override void pCUc()
			{
				// The button rectangle is shifted by pyve(), the same offset that NW5 removes from
				// press locations.
				SetRectangle(selectionButton.GetButtonRect() + pyve());
			}

			public override bool HandlesButton(AxMouseButtons button = AxMouseButtons.Left)
			{
				// Flips the button's selection by passing the negated Selected value with the
				// button wrapped in a list; the click is always reported as handled.
				gM2.bM9.DyBH(null, !selectionButton.Selected, Wgh.zgc.WTqS<Quaratia.DocumentModel.Objects.SelectionButton>(selectionButton));
				return true;
			}

			public override void Render(jx7C canvas)
			{
			}
		}

		public class NW5 : YMN
		{
			/// <summary>
			/// NaN means no press location has been recorded, and HandlesButton then falls back to
			/// the base handler.
			/// </summary>
			private vxqL clickPoint = vxqL.NaN;

			public NW5(IMY owner)
				: base(null, owner)
			{
				SetActive(false);
				SetOrder(1280);
				SetStyle(OSi.xSy.fyxm());
			}

			public void Update(oJ2 obj)
			{
				myvV(obj);
				Update();
			}

			[System.Runtime.CompilerServices.SpecialName]
			public override bool SCUa()
			{
				// Shown only when the zone has a shape, the base conditions hold and the active
				// tool edits connector points.
				return pxsC.gxsT.op_Inequality((object)SyvF(), (object)null) && base.SCUa() && jSk.DiagramModeExtMethods.EditConnectorPoints(Mode.ActiveTool);
			}

			protected override void pCUc()
			{
				SetGeometry(kyvY());
			}

			[System.Runtime.CompilerServices.SpecialName]
			public override int GetPriority()
			{
				return 1;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public override bool WCUw()
			{
				return true;
			}

			[System.Runtime.CompilerServices.SpecialName]
			protected override ScalingMode GetScalingMode()
			{
				return ScalingMode.Scalable;
			}

			public override bool KCUW(vxqL location)
			{
				// The press point is stored without the pyve() offset, and HandlesButton works
				// from this stored value.
				clickPoint = location - pyve();
				return base.KCUW(location);
			}

			public override CommandEditBase fCUt()
			{
				return new ConnPointEdit(SyvF(), null);
			}

			public override bool HandlesButton(AxMouseButtons button = AxMouseButtons.Left)
			{
				// For a vector shape the point snaps to the closest point on its path, scaled by
				// Editor.BMAA(), and is then shifted by the shape's Location. A NaN result keeps
				// the raw point.
				if ((object)SyvF() is VectorShape vectorShape)
				{
					vxqL closest = vectorShape.ClosestPath(clickPoint, Editor.BMAA());
					if (!closest.IsNaN())
					{
						clickPoint = closest + vectorShape.Location;
					}
				}
				if (clickPoint.IsNaN())
				{
					return base.HandlesButton(button);
				}
				Guid id;
				// The scope from Vyv9(true) is disposed in finally, so it ends even if r0hW
				// throws; r0hW returns the new point's id through id.
				IDisposable scope = Vyv9(true);
				try
				{
					SyvF().r0hW(clickPoint, out id);
				}
				finally
				{
					if (scope != null)
					{
						scope.Dispose();
					}
				}
				// The hot zones are rebuilt first, so a zone for the new id exists before it is
				// looked up and selected.
				myvj.UpdateConnectorPointHotZones();
				myvj.SelectConnectorPoint(Wgh.zgc.dTqq<PW1>(myvj.ConnectorPointHotZones, (HgT.ag8<PW1>)((PW1 zone) => zone.Id == id)), false, false, false);
				return true;
			}

			public override void Render(jx7C canvas)
			{
			}
		}

		public partial class PW1 : YMN
		{
			private Guid My6I;

			private ConnectorPoint Ry6l;

			/// <summary>
			/// Set to true in jCSB and to false in OCST, and each change is followed by OnChanged.
			/// </summary>
			private bool vy6Z;

			private bool ly6C;

			internal Guid Id
			{
				get
				{
					return My6I;
				}
				set
				{
					My6I = value;
				}
			}

			[System.Runtime.CompilerServices.SpecialName]
			private ConnectorPoint Hy6P()
			{
				return Ry6l;
			}

			[System.Runtime.CompilerServices.SpecialName]
			private void Ry6k(ConnectorPoint value)
			{
				Ry6l = value;
			}

			internal bool Selected
			{
				get
				{
					return ly6C;
				}
				set
				{
					// OnChanged fires only on a real change, so assigning the same value again
					// does nothing.
					if (ly6C != value)
					{
						ly6C = value;
						OnChanged();
					}
				}
			}

			public PW1(oJ2 shape, IMY owner)
				: base(shape, owner)
			{
				SetOrder(1296);
			}

			[System.Runtime.CompilerServices.SpecialName]
			protected override ScalingMode GetScalingMode()
			{
				return ScalingMode.FixedSize | ScalingMode.FixedCenter;
			}

			[System.Runtime.CompilerServices.SpecialName]
			public override int GetPriority()
			{
				return 2;
			}

			public void Update(oJ2 obj, KeyValuePair<Guid, ConnectorPoint> point)
			{
				myvV(obj);
				Id = point.Key;
				Ry6k(point.Value);
				Update();
			}

			[System.Runtime.CompilerServices.SpecialName]
			public override bool SCUa()
			{
				// Hidden once the id is empty or the shape no longer has a connector point with
				// this id, for example after the point is deleted.
				return Id != Guid.Empty && SyvF().ConnectorPoints.ContainsKey(Id);
			}

			protected override void pCUc()
			{
				// While connector points are being edited, the zone can be dragged in any
				// direction and carries the gM2.bM9.myqk tag. Otherwise it is fixed, styled
				// differently and untagged.
				if (jSk.DiagramModeExtMethods.EditConnectorPoints(GetContext()))
				{
					SetMovementFreedom(MovementFreedom.All);
					SetStyle(OSi.xSy.tyxR());
					SetTag(gM2.bM9.myqk);
				}
				else
				{
					SetMovementFreedom(MovementFreedom.None);
					SetStyle(nSg.PSU.WyaZ());
					SetTag(null);
				}
				SetRectangle(JyvH(SyvF().v0hu(Id), Ky6Q()));
			}

			[System.Runtime.CompilerServices.SpecialName]
			private double Ky6Q()
			{
				Qxqy boundingRect = SyvF().SizingRect.BoundingRect;
				// The size is the shape's smaller side minus 2, times Editor.BMAA(), kept between
				// 11 and 19. For example, a 10 by 30 shape at factor 1 gives 8, which is raised to
				// 11.
				return NumberExtensions.Clamp((System.Math.Min(boundingRect.Width, boundingRect.Height) - 2.0) * Editor.BMAA(), 11.0, 19.0);
			}

			public override bool jCSB()
			{
				// With the connector tool, entering the zone passes the shape and point id to the
				// second tool; OCST clears them again with null and Guid.Empty.
				if (jSk.DiagramModeExtMethods.Connector(GetContext()))
				{
					Mode.DrawingMode.SecondTool.lyaY(SyvF());
					Mode.DrawingMode.SecondTool.Wyap(Id);
				}
				vy6Z = true;
				OnChanged();
				return base.jCSB();
			}

			public override bool OCST()
			{
				if (jSk.DiagramModeExtMethods.Connector(GetContext()))
				{
					Mode.DrawingMode.SecondTool.lyaY(null);
					Mode.DrawingMode.SecondTool.Wyap(Guid.Empty);
				}
				vy6Z = false;
				OnChanged();
				return base.OCST();
			}

			public override bool xCUT(vxqL location)
			{
				// With the connector tool, the press passes the shape, the id and a zero vector to
				// the second tool. Otherwise it selects this point, adding to the selection while
				// Shift is held.
				if (jSk.DiagramModeExtMethods.Connector(GetContext()))
				{
					Mode.DrawingMode.SecondTool.cyaH(SyvF());
					Mode.DrawingMode.SecondTool.Kya2(Id);
					Mode.DrawingMode.SecondTool.wyaQ(new vxqL(0.0, 0.0));
				}
				else
				{
					myvj.SelectConnectorPoint(this, AppHost.IsShiftKeyDown, false, false);
				}
				return true;
			}

			public override bool fCUq(vxqL location)
			{
				if (!Visible)
				{
					return false;
				}
				// Unlike xCUT, this passes true as the third argument, and a hidden zone does
				// nothing.
				myvj.SelectConnectorPoint(this, AppHost.IsShiftKeyDown, true, false);
				return true;
			}

			public override bool vCUg()
			{
				// Returns false in every case, even after handing the shape and id to the second
				// tool.
				if (jSk.DiagramModeExtMethods.Connector(GetContext()))
				{
					Mode.DrawingMode.SecondTool.Fyae(SyvF());
					Mode.DrawingMode.SecondTool.ByaS(Id);
				}
				return false;
			}

			public override bool HandlesButton(AxMouseButtons button = AxMouseButtons.Left)
			{
				if (!Visible)
				{
					return false;
				}
				// A right press passes true to SelectConnectorPoint and returns false; a left
				// press returns true only when the connector tool is not active.
				myvj.SelectConnectorPoint(this, AppHost.IsShiftKeyDown, a2K.Right(button), true);
				if (!a2K.Right(button))
				{
					return !jSk.DiagramModeExtMethods.Connector(GetContext());
				}
				return false;
			}

			public override bool BCSX()
			{
				return true;
			}

			public ConnPointEdit Edit
			{
				get
				{
					// The cast requires Mode.edit to hold a ConnPointEdit at the time of access.
					return (ConnPointEdit)(object)Mode.edit;
				}
			}

			public override CommandEditBase fCUt()
			{
				// Points are copied before the connector filter runs, so changes to the live
				// selection during the drag do not alter which connectors are edited. Connectors
				// attached at any selected point are taken, not only at this one.
				Jr9.brh<Guid> points = Wgh.zgc.jTqX<Guid>(myvj.SelectedConnectorPointIds);
				IEnumerable<Quaratia.DocumentModel.Objects.Connector> connectors = Wgh.zgc.bTuF<Quaratia.DocumentModel.Objects.Connector>(Wgh.zgc.ATu5<Quaratia.DocumentModel.Objects.Connector>(myvj.Diagram.DiagramObjects), new YgM.igb<Quaratia.DocumentModel.Objects.Connector, bool>(connector => (connector.StartObj == SyvF() && points.Contains(connector.StartConnectorName)) || (connector.EndObj == SyvF() && points.Contains(connector.EndConnectorName))));
				myvj.LysA.Add(myvj.Gysd());
				// NW5 passes null for the connectors, while this drag passes the filtered set, so
				// its edit covers the connectors attached at the selected points.
				return new ConnPointEdit(SyvF(), connectors);
			}
		}
	}
}
