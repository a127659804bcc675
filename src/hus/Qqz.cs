/*
 * Abstract editor panel that shows numeric boxes for X, Y, width, height and rotation and writes
 * typed values back onto the selected diagram objects. In Inspector mode it also builds alignment
 * and distribute buttons, fit toggles, boolean-operation buttons, a radius slot and an extra slot.
 * Assigning Objects enables the boxes, and wtKT and CtK0 push values into them. Both raise EtQT so
 * the change handlers ignore those echoes. User edits reach the abstract handlers, which call Et1c
 * or tt1N; these route through ApplyGeometry into the static AutoFitEdit batch NtQR. The
 * aspect-lock toggle FtKe and the setting behind fCDG mirror each other, and Dispose removes that
 * subscription.
 */
using System;
using System.Collections.Generic;
using Quaratia.Client.ToolBoxes.Components;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using C20;
using cEZ;
using cu8;
using Quaratia.Platform.Controls;
using global::MelsaVan.Models.Grid;
using du7;
using DvI;
using Eff;
using G2e;
using gM2;
using GnV;
using gxqi;
using Hg3;
using hdw;
using hhY;
using hVv;
using iHx;
using Jqt;
using norratra;
using jxTc;
using kxTi;
using LJz;
using AppRuntime;
using pdN;
using PM6;
using uUy = global::MelsaVan.StringExtensions;
using SxQx = global::Quaratia.RectD;
using uv8;
using Uuh;
using uvO;
using uxCs;
using V0H;
using VnM;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using wxDc;
using MelsaVan.Models.Grid;
using YgM;
using YJv;
using Shared.Numerics;

namespace hus {
	/// <summary>The base class for the position, size and rotation editors.</summary>
	public abstract partial class Qqz : Tto.JnPProvider {
		#region Controls
		/// <summary>
		/// Grid holding a blank placeholder and the rotation box; it is built only in Inspector
		/// mode.
		/// </summary>
		public global::MelsaVan.Models.Grid.GridTrackSizeList FtK5;
		/// <summary>
		/// Aspect-ratio lock toggle, created in Toolbar and Inspector modes. In any other mode it
		/// stays null, which OnAspectLockSettingChanged checks for.
		/// </summary>
		protected Eff.wfO FtKe;
		/// <summary>
		/// This row, fitGrid, customRow, singleFitRow and the alignment buttons are only assigned
		/// in Inspector mode.
		/// </summary>
		jni optionsRow;
		GridTrackSizeList fitGrid;
		jni customRow;
		jni booleanRow;
		jni singleFitRow;
		wfO alignLeftButton;
		wfO alignCenterButton;
		wfO alignRightButton;
		wfO alignTopButton;
		wfO alignMiddleButton;
		wfO alignBottomButton;
		wfO distributeVerticalButton;
		wfO distributeHorizontalButton;
		jni auxiliaryRow;
		wfO fitWidthButton;
		wfO fitHeightButton;
		wfO singleFitWidthButton;
		protected wfO vtQM;
		TextLabel titleLabel;
		#endregion
		/// <summary>
		/// True while the panel writes values itself (the Objects setter, wtKT, CtK0).
		/// OnRotationChanged, Et1c and tt1N return at once while it is set, so programmatic updates
		/// are not turned into edits.
		/// </summary>
		protected bool EtQT;
		List<oJ2> selection;
		Xdn client;
		euc xBox;
		euc yBox;
		euc widthBox;
		euc heightBox;
		euc rotationBox;
		GridTrackSizeList radiusGrid;
		JnP radiusContent;
		Tto.JnPProvider extraHost;
		JnP extraContent;
		/// <summary>
		/// Static, so every instance shares this one batch. ApplyGeometry reuses it until its
		/// condition asks for a new one.
		/// </summary>
		internal static AutoFitEdit NtQR;
		wfO uniteButton;
		wfO subtractButton;
		wfO intersectButton;
		wfO excludeButton;

		/// <summary>
		/// When true, xt1n passes the size delta through ConstrainToAspect.
		/// </summary>
		protected abstract bool TCDY();
		/// <summary>
		/// dCDi, fCDe, nCDn and KCDt are attached in BuildLayout to the height, width, Y and X
		/// boxes respectively.
		/// </summary>
		protected abstract void dCDi(object sender, EventArgs e);
		protected abstract void fCDe(object sender, EventArgs e);
		protected abstract void nCDn(object sender, EventArgs e);
		protected abstract void KCDt(object sender, EventArgs e);
		/// <summary>
		/// LCDl gives the lock state shown on FtKe, CCD1 receives the setting value when it
		/// changes, and fCDG supplies the object whose Info.Value holds that bool and raises its
		/// change event.
		/// </summary>
		protected abstract bool LCDl();
		protected abstract void CCD1(bool value);
		protected abstract fxTB fCDG();

		/// <summary>
		/// Runs once for the type, before any instance exists, passing Yd3.MJB and Yd3.BJs to gW9T
		/// on the Info of two jxTz objects.
		/// </summary>
		static Qqz(){ 
			jxTz.BWet().Info.gW9T(Yd3.MJB);
			jxTz.lW5L().Info.gW9T(Yd3.BJs);
		}

		/// <summary>
		/// optionsRow is shown when any of its three children is. fitWidth goes to
		/// singleFitWidthButton when showSingleFit is set and to fitWidthButton otherwise, while
		/// fitHeight always goes to fitHeightButton. For example, showFitButtons=false,
		/// showCustomRow=false and showSingleFit=true show optionsRow with only singleFitRow
		/// visible, and fitWidth lands on the single button.
		/// </summary>
		public void Jt1F(bool showFitButtons, bool showCustomRow, bool optionChecked, bool optionEnabled, bool reservedA, bool reservedB, bool showBooleanOperations, bool showSingleFit, bool fitWidth, bool fitHeight) {
			
			using (BeginUpdateScope(true)) {
				optionsRow.Visible = showFitButtons || showCustomRow || showSingleFit;
				fitGrid.Visible = showFitButtons;
				customRow.Visible = showCustomRow;
				// booleanRow.Parent is the JnPProvider wrapper made in CreateFitButtons, so this
				// hides the wrapper rather than only the row.
				booleanRow.Parent.Visible = showBooleanOperations;
				singleFitRow.Visible = showSingleFit;
				vtQM.KsEv(optionChecked);
				vtQM.SetActive(optionEnabled);
				if (showSingleFit)
					singleFitWidthButton.KsEv(fitWidth);
				else
					fitWidthButton.KsEv(fitWidth);
				fitHeightButton.KsEv(fitHeight);
			}
		}

		public void BtKu(string value) {
			titleLabel.Text = value;
			// Empty titles hide the label so it takes no space.
			titleLabel.Visible = !uUy.IsEmpty(value);
		}

		public List<oJ2> Objects {
			protected get {
				return selection; 
			}
			// pCDa runs between the EtQT flips, so the enable state is recomputed for the new
			// selection without feeding back as an edit.
			set {
				EtQT = true;
				selection = value;
				pCDa();
				EtQT = false;
			}
		}

		protected IEnumerable<oJ2> atKR() {
			// Every geometry path works on this subset rather than on Objects directly.
			return DiagramObjectExtensions.Locked(Objects);
		}

		protected Xdn Client {
			get {
				return client;
			}
			// Moves the capabilities subscription from the old client to the new one. Removal with
			// a fresh delegate works because delegates compare equal by target and method.
			set {
				if (client != value) {
					if (client != null) {
						client.RCvz(new EventHandler(OnClientCapabilitiesChanged));
					}
					client = value;
					if (client != null) {
						client.UCvk(new EventHandler(OnClientCapabilitiesChanged));
					}
				}
			}
		}

		/// <summary>
		/// The object returned here receives batched edits through OCQ5.
		/// </summary>
		protected QHs stKg() {
			return Client.Ixc();
		}

		protected KxTy Controller {
			get {
				return Client.Controller;
			}
		}

		protected RMZ Editor {
			get {
				return Client.Editor;
			}
		}

		void OnClientCapabilitiesChanged(object sender, EventArgs e) {
			UpdateRotationEnabled();
		}

		/// <summary>
		/// Rotation box enablement follows the client's capabilities and is re-evaluated whenever
		/// the client raises that event.
		/// </summary>
		void UpdateRotationEnabled() {
			XtKo().SetActive(CapabilitiesHelper.Rotation(Client.Capabilities));
		}

		public euc btK1() {
			return xBox;
		}
		/// <summary>
		/// These private setters only store the box when it differs. Callers use the accessor
		/// methods btK1, otKG, FtKl, mtKb and XtKo afterwards.
		/// </summary>
		void SetXBox(euc value) {
			if (xBox != value) {
				xBox = value;
			}
		}
		public euc otKG() {
			return yBox;
		}
		void SetYBox(euc value) {
			if (yBox != value) {
				yBox = value;
			}
		}
		public euc FtKl() {
			return widthBox;
		}
		void SetWidthBox(euc value) {
			if (widthBox != value) {
				widthBox = value;
			}
		}
		public euc mtKb() {
			return heightBox;
		}
		void SetHeightBox(euc value) {
			if (heightBox != value) {
				heightBox = value;
			}
		}
		public euc XtKo() {
			return rotationBox;
		}
		void SetRotationBox(euc value) {
			if (rotationBox != value) {
				rotationBox = value;
			}
		}

		public JnP stK9() {
			return radiusContent;
		}
		/// <summary>
		/// On the first call radiusContent is null, so the value is only stored. That is why
		/// BuildLayout can call this before radiusGrid exists and then build radiusGrid from
		/// stK9(). Later calls swap the old control for the new one inside radiusGrid.
		/// </summary>
		public void ktKH(JnP value) {
			if (radiusContent != null && radiusContent != value) {
				radiusGrid.ReplaceControl(radiusContent, value);
			}
			radiusContent = value;
		}

		public JnP gtKV() {
			return extraContent;
		}
		/// <summary>
		/// Replaces the previous content inside extraHost when one was stored and differs, then
		/// records the new one. extraHost shows gtKV() as its Content when it is built.
		/// </summary>
		public void ztK2(JnP value) {
			if (extraContent != null && extraContent != value) {
				extraHost.ReplaceControl(extraContent, value);
			}
			extraContent = value;
		}

		void OnRotationChanged(object sender, EventArgs e) {
			if (EtQT) { return; }
			// Inside the Client.OR8 scope, the rotation text is handed with the current style to
			// HtN.mvea. The box is then reloaded from the style, so it shows the stored value
			// instead of the raw typing.
			using (Client.OR8(false, null)) {
				HtN.mvea(Controller.Style.amuG(), XtKo().BtbX().Text);
			}
			XtKo().EtbY(Controller.Style.amuG());
			// Uses the Resize edit type for rotation.
			Editor.BM6x(Objects, GeometryEditType.Resize);
		}

		protected void ft15() {
			XtKo().EtbY(Controller.Style.amuG());
		}

		/// <summary>
		/// For each item in the locked subset, movable becomes true when K0TA() holds and the item
		/// is not a Connector. Sizing freedoms are OR-ed together, and the loop stops early once
		/// both are saturated. For example, one item with Horizontal and another with Vertical give
		/// both bits, so a2K decides the width and height boxes from that union. X and Y share the
		/// single movable result.
		/// </summary>
		protected virtual void pCDa() {
			MovementFreedom mf = MovementFreedom.None;
			bool movable = false;
			foreach (oJ2 item in atKR()) {
				movable = movable || (item.K0TA() && !(item is Connector));
				mf |= item.SizingFreedoms;
				if (movable && mf == MovementFreedom.All)
					break;
			}
			btK1().SetActive(movable);
			otKG().SetActive(movable);
			FtKl().SetActive(a2K.Horizontal(mf));
			mtKb().SetActive(a2K.Vertical(mf));
		}

		/// <summary>
		/// Calls HtbN on all five boxes, the rotation box included.
		/// </summary>
		public void kt1e() {
			btK1().HtbN();
			otKG().HtbN();
			FtKl().HtbN();
			mtKb().HtbN();
			XtKo().HtbN();
		}

		/// <summary>
		/// Move path. When ApplyGeometry starts a new batch, that batch was already submitted
		/// through OCQ5, so the Editor and Controller notifications run only when rectangles were
		/// merged into the existing batch.
		/// </summary>
		protected void Et1c(igb<oJ2, Qxqy> getRectangle) {
			if (EtQT) { return; }
			// Filters the locked subset with WhereType<Connector> and copies it into a list. An
			// empty result means nothing is edited.
			List<oJ2> o2 = zgc.ITqD<oJ2>(DiagramObjectExtensions.WhereType<Connector>(atKR()));
			if (o2.Count == 0) { return; }
			if (!ApplyGeometry(o2, getRectangle, false, false)) {
				Editor.BM6x(o2, GeometryEditType.Move);
				Controller.iWDQ(new Tvu<PName>(new PName[] { PName.LOCATION }));
			}
		}

		/// <summary>
		/// Same flow as Et1c but with the Resize edit type and the SIZE property, and the kill
		/// flags passed through so auto-fit can be cleared.
		/// </summary>
		protected void tt1N(igb<oJ2, Qxqy> getRectangle, bool killAutoWidth = false, bool killAutoHeight = false) {
			if (EtQT) { return; }
			List<oJ2> o2 = zgc.ITqD<oJ2>(DiagramObjectExtensions.WhereType<Connector>(atKR()));
			if (o2.Count == 0) { return; }
			if (!ApplyGeometry(o2, getRectangle, killAutoWidth, killAutoHeight)) {
				Editor.BM6x(o2, GeometryEditType.Resize);
				Controller.iWDQ(new Tvu<PName>(new PName[] { PName.SIZE }));
			}
		}

		/// <summary>
		/// Applies one rectangle per object. A new AutoFitEdit is built and handed to stKg().OCQ5 only when
		/// the Yv1 check asks for it or when no AutoFitEdit exists yet. Otherwise the rectangles are added
		/// to the existing NtQR, so repeated edits land in the same batch.
		/// </summary>
		bool ApplyGeometry(IEnumerable<oJ2> objects, igb<oJ2, Qxqy> getRectangle, bool killAutoWidth = false, bool killAutoHeight = false) {
			// Becomes true only when a new AutoFitEdit is built and submitted; callers use it to
			// skip their own notifications.
			bool connectorsEnabled = false;
			using (Client.OR8(false, null)) {
				// A new batch starts when Yv1.Iv1Z() is true, when Yv1.CvK0 is false, or when no
				// batch exists yet. ov1C(false) is called first.
				if (DvI.Yv1.Iv1Z() || !DvI.Yv1.CvK0 || NtQR == null) {
					DvI.Yv1.ov1C(false);
					// wuQ panels build the AutoFitEdit from the objects transformed by CJm.d0mF instead of
					// from the raw selection.
					if (this is wuQ)
						NtQR = new AutoFitEdit(DiagramObjectExtensions.FlattenLayers(objects, false));
					else
						NtQR = new AutoFitEdit(objects);
					connectorsEnabled = true;
					// The rectangles go into the batch before Cvyd and OCQ5, so the submitted
					// batch already holds the changes.
					ApplyRectangles();
					NtQR.Cvyd();
					stKg().OCQ5(NtQR, false);
				}
				else {
					ApplyRectangles();
				}
			}
			return connectorsEnabled;

			// Local function capturing objects, getRectangle and the kill flags. It works inside
			// the UvyC scope, which also yields the connectors that are re-initialized at the end.
			void ApplyRectangles() {
				List<Connector> connectors;
				using (NtQR.UvyC(out connectors)) {
					// The branch is chosen from the first object alone. The foreach then casts
					// every object to TableCell, so a mixed sequence would throw
					// InvalidCastException, and the first cell's table is used for all cells.
					if (zgc.First<oJ2>(objects) is TableCell firstCell) {
						Table table = firstCell.ContainingTable;
						foreach (TableCell cell in objects) {
							Qxqy cellRect = getRectangle(cell);
							table.GetRowColumnIndex(cell, out int row, out int column);
							// Cells in the same column or row overwrite each other in order. For
							// example, two cells in column 2 with widths 80 and 100 leave column 2
							// at 100.
							table.SetColumnWidth(column, cellRect.Width, true);
							table.SetRowHeight(row, cellRect.Height);
						}
					}
					else {
						foreach (oJ2 obj in objects) {
							Qxqy rect = getRectangle(obj);
							if (obj is VectorShape shape) {
								// Auto-fit is cleared only when a kill flag is set and that
								// dimension actually changes. Et1c passes false for both, so moves
								// never clear it.
								if (killAutoWidth && rect.Width != shape.Width)
									shape.AutoFitWidth = false;
								if (killAutoHeight && rect.Height != shape.Height)
									shape.AutoFitHeight = false;
							}
							else if (obj is SelectionButton button) {
								if (killAutoWidth && rect.Width != button.Width)
									button.AutoFitWidth = false;
							}
							else if (obj is ImageBox imageBox) {
								// ImageBox and DynamicPanel compare the whole size, so either flag
								// with any size change clears their fit setting.
								if ((killAutoWidth || killAutoHeight) && rect.Size != obj.Size)
									imageBox.FitToImage = false;
							}
							else if (obj is DynamicPanel panel) {
								if ((killAutoWidth || killAutoHeight) && rect.Size != obj.Size)
									panel.FitToContent = false;
								// Adds the panel's group to the batch on every pass, whether or
								// not the size changed.
								NtQR.AddEditedGroup(panel.M0TD().Vmsi());
							}
							// This test is separate from the chain above. A Layer never gets its
							// own j0hZ; only its children inside NtQR.ObjectIds are updated.
							if (obj is Layer layer) {
								if (obj.Size != rect.Size) {
									// When the size changes, child rectangles come from
									// IxEvaluator.CalculateSpacing for the new size. If both size
									// and location change, only this branch runs.
									Dictionary<oJ2, Qxqy> childRects = IxEvaluator.CalculateSpacing(layer, rect.Size, FxDB.bJku(58004));
									foreach (oJ2 child in childRects.Keys) {
										if (NtQR.ObjectIds.Contains(child)) {
											child.j0hZ(childRects[child], obj.uCEn().EditAllAdaptive);
										}
									}
								}
								else if (obj.Location != rect.Location) {
									// For example, a layer at (10,20) moved to (15,20) gives
									// offset (5,0), applied to each nested child in the batch,
									// with the full nested set passed as movedObjects.
									vxqL offset = rect.Location - obj.Location;
									IEnumerable<oJ2> movedObjects = layer.GetNestedObjects(false);
									foreach (oJ2 child in layer.GetNestedObjects(false)) {
										if (NtQR.ObjectIds.Contains(child)) {
											child.Move(offset, movedObjects, obj.uCEn().EditAllAdaptive, false, true);
										}
									}
								}
							}
							else
								obj.j0hZ(rect, obj.uCEn().EditAllAdaptive);
						}
					}
					// Connectors gathered by UvyC are rebuilt in one call after every object has
					// its new geometry.
					Connector.BatchInitializeSegments(connectors, true);
				}
			}
		}

		/// <summary>
		/// aspect=true drives the change from the width box, false from the height box. The
		/// location is kept and only the size grows by the delta. For example, a 100x50 rect with
		/// the width box at 150 and TCDY() false gives delta (50,0), so the result is 150x50.
		/// </summary>
		protected Qxqy xt1n(oJ2 obj, bool aspect) {
			Qxqy rectangle = obj.Rect;
			vxqL delta;
			if (aspect) {
				delta = new vxqL(FtKl().Value - rectangle.Width, 0d);
				if (TCDY()) {
					delta.ConstrainToAspect(rectangle, MovementFreedom.Horizontal, Orientation.None);
				}
			}
			else {
				delta = new vxqL(0d, mtKb().Value - rectangle.Height);
				if (TCDY()) {
					delta.ConstrainToAspect(rectangle, MovementFreedom.Vertical, Orientation.None);
				}
			}
			return new Qxqy(obj.Location, rectangle.Size + delta.ToSize());
		}

		protected Qqz(Xdn client, GeometryEditorMode mode, string title = "", JnP customExtraPane = null) {
			// Client is assigned before BuildLayout because the alignment and boolean buttons read
			// Client.DCA6() while being built.
			VxDz.txDm.oWct5B();
			Client = client;
			BuildLayout(mode, title, customExtraPane);
		}

		void BuildLayout(GeometryEditorMode mode, string title = "", JnP customExtraPane = null) {
			jni content, alignRow, radiusRow;
			global::MelsaVan.Models.Grid.GridTrackSizeList geometryGrid, positionGrid, sizeGrid;
			VerticalAlignment = LayoutAlignment.Fit;
			HorizontalAlignment = LayoutAlignment.Fill;
			// X and Y accept -10000 to 20000, width and height 1 to 20000, and rotation the full
			// double range.
			SetXBox(new euc(mode, -10000d, 20000d, "", false, "", null, 0d));
			SetYBox(new euc(mode, -10000d, 20000d, "", false, "", null, 0d));
			SetWidthBox(new euc(mode, 1d, 20000d, "", false, "", null, 0d));
			SetHeightBox(new euc(mode, 1d, 20000d, "", false, "", null, 0d));
			btK1().QtDM(new EventHandler(KCDt));
			otKG().QtDM(new EventHandler(nCDn));
			FtKl().QtDM(new EventHandler(fCDe));
			mtKb().QtDM(new EventHandler(dCDi));
			SetRotationBox(new euc(mode, double.MinValue, double.MaxValue, FxDB.bJku(57552), false, VV2.DT1g(FxDB.bJku(57558)), Hv0.rotation, 3d));
			XtKo().QtDM(new EventHandler(OnRotationChanged));
			ktKH(new JnP());
			ztK2(new JnP());
			titleLabel = new TextLabel(title, AppHost.Assets.yvN3(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			// Toolbar mode puts X, Y, width, the lock toggle and height in one row; the rotation
			// box is created but not added here.
			if (mode == GeometryEditorMode.Toolbar) {
				btK1().Text = VV2.DT1g(FxDB.bJku(31858));
				otKG().Text = VV2.DT1g(FxDB.bJku(31864));
				FtKl().Text = VV2.DT1g(FxDB.bJku(57578));
				mtKb().Text = VV2.DT1g(FxDB.bJku(57584));
				XtKo().Text = VV2.DT1g(FxDB.bJku(57716));
				FtKe = CreateAspectRatioButton(mode, ControlContext.Toolbar);
				FtKe.MinimumWidth = 14d;
				btK1().Margin = new SxQx(0d, 0d, 11d, 0d);
				otKG().Margin = new SxQx(0d, 0d, 11d, 0d);
				FtKe.Margin = new SxQx(5d, 0d, 5d, 0d);
				jni toolbarRow = new jni(false, 0d, true, new JnP[] { btK1(), otKG(), FtKl(), FtKe, mtKb() });
				// The row's Size is set to its MinimumSize, and the panel takes that same size.
				Size = toolbarRow.Size = toolbarRow.MinimumSize;
				AddControl(toolbarRow, true);
			}
			else if (mode == GeometryEditorMode.Inspector) {
				CreateFitButtons();
				ztK2(customExtraPane);
				CreateSingleFitRow();
				btK1().Text = VV2.DT1g(FxDB.bJku(31858));
				otKG().Text = VV2.DT1g(FxDB.bJku(31864));
				FtKl().Text = VV2.DT1g(FxDB.bJku(57578));
				mtKb().Text = VV2.DT1g(FxDB.bJku(57584));
				content = new jni(true, 0d, true, (IEnumerable<JnP>)null);
				content.zsCZ(10d);
				geometryGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
				geometryGrid.nshJ(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.Fit });
				geometryGrid.NshR(11d);
				geometryGrid.cshi(10d);
				geometryGrid.Oshq(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.OneProportion });
				FtK5 = new global::MelsaVan.Models.Grid.GridTrackSizeList();
				FtK5.nshJ(new GridTrackSize[] { GridTrackSize.Fit });
				FtK5.Oshq(new GridTrackSize[] { GridTrackSize.OneProportion, GridTrackSize.Fixed(55d, double.MinValue) });
				// The blank JnP fills the proportional column, so the rotation box sits in the
				// fixed 55-wide column.
				FtK5.AddControls(new JnP[] { new JnP(), XtKo() });
				positionGrid = CreatePairGrid(btK1(), otKG());
				sizeGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
				sizeGrid.nshJ(new GridTrackSize[] { GridTrackSize.Fit });
				sizeGrid.cshi(23d);
				sizeGrid.Oshq(new GridTrackSize[] { GridTrackSize.Fixed(61d, double.MinValue), GridTrackSize.Fixed(61d, double.MinValue) });
				sizeGrid.AddControls(new JnP[] { FtKl(), mtKb() });
				optionsRow = new jni(true, 0d, true, (IEnumerable<JnP>)null);
				optionsRow.Vertical = false;
				optionsRow.zsCZ(10d);
				optionsRow.Height = Jqv.etk5;
				optionsRow.AddControls(new JnP[] { fitGrid, customRow, singleFitRow });
				radiusRow = new jni(false, 0d, true, (IEnumerable<JnP>)null);
				radiusRow.zsCZ(9d);
				radiusGrid = Jqv.Jtki(Hv0.radius, 12, stK9(), 29, 3, VV2.DT1g(FxDB.bJku(57590)));
				extraHost = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Center, default(SxQx)) { Content = gtKV() };
				radiusRow.AddControls(new JnP[] { radiusGrid, extraHost });
				geometryGrid.AddControls(new JnP[] { positionGrid, FtK5, sizeGrid, radiusRow });
				FtKe = CreateAspectRatioButton(mode, ControlContext.Panel);
				FtKe.Width = 14d;
				FtKe.Height = 19d;
				// Each alignment or distribute button wraps a command's xW9R() result. Its active
				// state is read once from gWdE() at build time and is not refreshed here.
				alignLeftButton = new eua(Client.DCA6().AlignWidgetsLeft.Info.xW9R());
				alignLeftButton.Image = Hv0.align_widgets_left;
				alignLeftButton.ToolTip = VV2.DT1g(FxDB.bJku(56788));
				alignLeftButton.esGr(false);
				alignLeftButton.SetActive(Client.DCA6().AlignWidgetsLeft.Info.xW9R().gWdE());
				alignCenterButton = new eua(Client.DCA6().AlignWidgetsCenter.Info.xW9R());
				alignCenterButton.Image = Hv0.align_widgets_center;
				alignCenterButton.ToolTip = VV2.DT1g(FxDB.bJku(56812));
				alignCenterButton.esGr(false);
				alignCenterButton.SetActive(Client.DCA6().AlignWidgetsCenter.Info.xW9R().gWdE());
				alignRightButton = new eua(Client.DCA6().AlignWidgetsRight.Info.xW9R());
				alignRightButton.Image = Hv0.align_widgets_right;
				alignRightButton.ToolTip = VV2.DT1g(FxDB.bJku(56840));
				alignRightButton.esGr(false);
				alignRightButton.SetActive(Client.DCA6().AlignWidgetsRight.Info.xW9R().gWdE());
				alignTopButton = new eua(Client.DCA6().AlignWidgetsTop.Info.xW9R());
				alignTopButton.Image = Hv0.align_widgets_top;
				alignTopButton.ToolTip = VV2.DT1g(FxDB.bJku(37048));
				alignTopButton.esGr(false);
				alignTopButton.SetActive(Client.DCA6().AlignWidgetsTop.Info.xW9R().gWdE());
				alignMiddleButton = new eua(Client.DCA6().AlignWidgetsVertMiddle.Info.xW9R());
				alignMiddleButton.Image = Hv0.align_widgets_middle;
				alignMiddleButton.ToolTip = VV2.DT1g(FxDB.bJku(37070));
				alignMiddleButton.esGr(false);
				alignMiddleButton.SetActive(Client.DCA6().AlignWidgetsVertMiddle.Info.xW9R().gWdE());
				alignBottomButton = new eua(Client.DCA6().AlignWidgetsBottom.Info.xW9R());
				alignBottomButton.Image = Hv0.align_widgets_bottom;
				alignBottomButton.ToolTip = VV2.DT1g(FxDB.bJku(37098));
				alignBottomButton.esGr(false);
				alignBottomButton.SetActive(Client.DCA6().AlignWidgetsBottom.Info.xW9R().gWdE());
				distributeVerticalButton = new eua(Client.DCA6().DistributeWidgetsVertically.Info.xW9R());
				distributeVerticalButton.Image = Hv0.align_widgets_vertical;
				distributeVerticalButton.ToolTip = VV2.DT1g(FxDB.bJku(57620));
				distributeVerticalButton.esGr(false);
				distributeVerticalButton.SetActive(Client.DCA6().DistributeWidgetsVertically.Info.xW9R().gWdE());
				distributeHorizontalButton = new eua(Client.DCA6().DistributeWidgetsHorizontally.Info.xW9R());
				distributeHorizontalButton.Image = Hv0.align_widgets_horizontal;
				distributeHorizontalButton.ToolTip = VV2.DT1g(FxDB.bJku(57666));
				distributeHorizontalButton.esGr(false);
				distributeHorizontalButton.SetActive(Client.DCA6().DistributeWidgetsHorizontally.Info.xW9R().gWdE());
				alignRow = new jni(false, 0d, true, (IEnumerable<JnP>)null);
				alignRow.zsCZ(2d);
				alignRow.AddControls(new JnP[] { alignLeftButton, alignCenterButton, alignRightButton, alignTopButton, alignMiddleButton, alignBottomButton, distributeVerticalButton, distributeHorizontalButton });
				content.AddControls(new JnP[] { alignRow, geometryGrid, optionsRow });
				Content = content;
				// FtKe is added to the panel itself rather than into a grid; atKy positions it
				// between the width and height boxes.
				AddControl(FtKe, true);
			}
			// Subscribed in every mode, including modes where FtKe stays null. Dispose removes it.
			fCDG().Info.uW9Q(new EventHandler(OnAspectLockSettingChanged));
		}

		/// <summary>
		/// fitGrid is 230 wide with two Fit columns for the toggles and a proportional column whose
		/// Far-aligned wrapper holds booleanRow. That wrapper is the Parent that Jt1F hides.
		/// </summary>
		void CreateFitButtons() {
			global::MelsaVan.Models.Grid.GridTrackSizeList m;
			fitWidthButton = new wfO();
			fitWidthButton.Image = Hv0.fit_width;
			fitWidthButton.esGr(false);
			fitWidthButton.Toggle = true;
			fitWidthButton.ToolTip = VV2.DT1g(FxDB.bJku(57722));
			fitWidthButton.osDP(new EventHandler<a2t>(lt16));
			fitHeightButton = new wfO();
			fitHeightButton.Image = Hv0.fit_height;
			fitHeightButton.esGr(false);
			fitHeightButton.Toggle = true;
			fitHeightButton.ToolTip = VV2.DT1g(FxDB.bJku(57760));
			fitHeightButton.osDP(new EventHandler<a2t>(wt1r));
			// Final layouts
			m = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			m.Width = 230d;
			m.nshJ(new GridTrackSize[] { GridTrackSize.Fit });
			m.Oshq(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.OneProportion });
			m.eshP(6d);
			m.Height = Jqv.etk5;
			fitGrid = m;
			booleanRow = CreateBooleanOperationsRow();
			fitGrid.AddControls(new JnP[] { fitWidthButton, fitHeightButton, new Tto.JnPProvider(LayoutAlignment.Far, LayoutAlignment.Fit, default(SxQx)) { Content = booleanRow } });
		}

		/// <summary>
		/// lt16 and wt1r forward the toggle's current VsE0() state to gM2.bM9 with the same string
		/// key.
		/// </summary>
		public void lt16(object sender, EventArgs e) {
			gM2.bM9.MyBx(zgc.WTqS<string>(FxDB.bJku(17656)), fitWidthButton.VsE0());
		}

		public void wt1r(object sender, EventArgs e) {
			gM2.bM9.KyBg(zgc.WTqS<string>(FxDB.bJku(17656)), fitHeightButton.VsE0());
		}

		void CreateSingleFitRow() {
			singleFitWidthButton = new wfO();
			singleFitWidthButton.WsGT(ControlSize.Regular);
			singleFitWidthButton.Image = Hv0.fit_width;
			singleFitWidthButton.esGr(false);
			singleFitWidthButton.Toggle = true;
			singleFitWidthButton.ToolTip = VV2.DT1g(FxDB.bJku(57722));
			singleFitWidthButton.osDP(new EventHandler<a2t>(ct1X));
			singleFitRow = new jni(true, 0d, true, (IEnumerable<JnP>)null);
			singleFitRow.Vertical = false;
			singleFitRow.zsCZ(2d);
			singleFitRow.Height = Jqv.etk5;
			singleFitRow.Margin = new SxQx(0d, 0d, 0d, 0d);
			singleFitRow.AddControl(singleFitWidthButton, true);
		}

		/// <summary>
		/// Forwards the single toggle's state with two keys at once.
		/// </summary>
		public void ct1X(object sender, EventArgs e) {
			gM2.bM9.NyBa(new string[] { FxDB.bJku(16738), FxDB.bJku(16672) }, singleFitWidthButton.VsE0());
		}

		/// <summary>
		/// The four buttons wrap commands from Client.DCA6(). Unlike the alignment buttons, their
		/// active state is not set here.
		/// </summary>
		jni CreateBooleanOperationsRow() {
			jni row;
			row = new jni(true, 0d, true, (IEnumerable<JnP>)null);
			row.Vertical = false;
			row.Height = Jqv.etk5;
			row.zsCZ(6d);
			uniteButton = new eua(Client.DCA6().UWcS());
			uniteButton.Image = Hv0.unite;
			uniteButton.esGr(false);
			uniteButton.ToolTip = VV2.DT1g(FxDB.bJku(57800));
			subtractButton = new eua(Client.DCA6().AWcp());
			subtractButton.Image = Hv0.subtract;
			subtractButton.esGr(false);
			subtractButton.ToolTip = VV2.DT1g(FxDB.bJku(57814));
			intersectButton = new eua(Client.DCA6().RWcY());
			intersectButton.Image = Hv0.intersect;
			intersectButton.esGr(false);
			intersectButton.ToolTip = VV2.DT1g(FxDB.bJku(57834));
			excludeButton = new eua(Client.DCA6().IWNM());
			excludeButton.Image = Hv0.exclude;
			excludeButton.esGr(false);
			excludeButton.ToolTip = VV2.DT1g(FxDB.bJku(57856));
			row.AddControls(new JnP[] { uniteButton, subtractButton, intersectButton, excludeButton });
			return row;
		}

		static void OnSettingReset(object sender, object e) {
			gM2.bM9.Xym3(zgc.WTqS<string>(FxDB.bJku(17840)), true);
		}

		static void OnSettingToggled(object sender, object e) {
			gM2.bM9.Mymi(zgc.WTqS<string>(FxDB.bJku(17840)), ((wfO)sender).VsE0());
		}

		void OnRepeaterFitToContentClick(object sender, EventArgs e) {
			ApplyToObjects<bool, Repeater>(DiagramObjectExtensions.OfTypeName<Repeater>(Objects, zgc.WTqS<string>(FxDB.bJku(16426))), ((wfO)sender).VsE0(), (obj) => obj.FitToContent, (obj, val) => obj.FitToContent = val, true);
		}

		/// <summary>
		/// Wraps the objects, value, getter and setter in a TEj and submits it through stKg().OCQ5,
		/// passing allObjects along.
		/// </summary>
		void ApplyToObjects<TVal, TObject>(IEnumerable<TObject> objects, TVal val, igb<TObject, TVal> getter, agl<TObject, TVal> setter, bool allObjects = true) where TObject : oJ2 {
			stKg().OCQ5(new TEj<TVal, TObject>(objects, val, getter, setter), allObjects);
		}

		/// <summary>Creates the aspect ratio lock toggle.</summary>
		wfO CreateAspectRatioButton(GeometryEditorMode mode, ControlContext context) {
			// The initial checked state comes from LCDl(). dtKs is attached to the width and
			// height boxes, so the toggle is enabled only while both boxes are effectively active.
			wfO o = new wfO();
			o.esGr(false);
			o.Qs8T(false);
			o.NsGq(ButtonMode.Toggle);
			o.EsQz(CustomDrawType.AspectRatio);
			o.ToolTip = VV2.DT1g(FxDB.bJku(57966));
			o.KsEv(LCDl());
			o.msQ7(context);
			o.fsEn(new EventHandler(OnAspectLockButtonChanged));
			FtKl().AddActiveChangedHandler(new EventHandler(dtKs));
			mtKb().AddActiveChangedHandler(new EventHandler(dtKs));
			o.SetActive(FtKl().IsEffectivelyActive() ? mtKb().IsEffectivelyActive() : false);
			return o;
		}

		/// <summary>
		/// One row with two fixed 61-wide columns. A missing second control is replaced by a blank
		/// JnP so the first keeps its column.
		/// </summary>
		static GridTrackSizeList CreatePairGrid(JnP widget, JnP content = null) {
			GridTrackSizeList grid;
			grid = new GridTrackSizeList();
			grid.nshJ(new GridTrackSize[] { GridTrackSize.Fit });
			grid.cshi(23d);
			grid.Oshq(new GridTrackSize[] { GridTrackSize.Fixed(61d, double.MinValue), GridTrackSize.Fixed(61d, double.MinValue) });
			grid.AddControls(new JnP[] { widget, content ?? new JnP() });
			return grid;
		}

		public void atKy() {
			// Centers the toggle in the gap between the width and height boxes. For example, width
			// right at 100, height left at 130 and a toggle 14 wide give 100 + 15 - 7 = 108.
			FtKe.X = FtKl().Right + ((mtKb().Left - FtKl().Right) / 2d) - (FtKe.Width / 2d);
			FtKe.Y = 55d + FtKl().BtbX().Bottom - 2d;
		}

		public void wtKT(Qxqy value) {
			EtQT = true;
			// The rectangle passes through MWMV(0) before its four values are written with
			// ltbc(..., false) under EtQT.
			value = value.MWMV(0);
			btK1().ltbc(value.X, false);
			otKG().ltbc(value.Y, false);
			FtKl().ltbc(value.Width, false);
			mtKb().ltbc(value.Height, false);
			EtQT = false;
		}

		public void CtK0(Qxqy value, GeometryEditType type) {
			EtQT = true;
			value = value.MWMV(0);
			// X and Y are only overwritten while their text boxes are non-empty.
			if (!uUy.IsEmpty(btK1().BtbX().Text))
				btK1().ltbc(value.X, false);
			if (!uUy.IsEmpty(otKG().BtbX().Text))
				otKG().ltbc(value.Y, false);
			if (type == GeometryEditType.Resize) {
				wuQ repeater;
				repeater = this as wuQ;
				// For a wuQ panel with a selection passing zgc.PTqx, width and height go through
				// HtQP with each object's size rounded up, so a width of 12.2 becomes 13.
				if (repeater != null && zgc.PTqx<oJ2>(Objects)) {
					repeater.HtQP(FtKl(), (obj) => NumberExtensions.Ceiling(obj.Width));
					repeater.HtQP(mtKb(), (obj) => NumberExtensions.Ceiling(obj.Height));
				}
			}
			EtQT = false;
		}

		void OnAspectLockButtonChanged(object sender, EventArgs e) {
			// Writes the setting only when it differs. OnAspectLockSettingChanged sets the toggle
			// back, so this guard stops the two handlers from feeding each other.
			if ((bool)fCDG().Info.Value == FtKe.VsE0()) { return; }
			fCDG().Info.Value = FtKe.VsE0();
		}

		protected void dtKs(object sender, EventArgs e) {
			// Re-syncs only when height is active and the toggle's active state differs from
			// width's. For example, width disabled, height enabled and toggle enabled leave the
			// toggle disabled.
			if (FtKe.IsEffectivelyActive() != FtKl().IsEffectivelyActive() && mtKb().IsEffectivelyActive()) {
				FtKe.SetActive(FtKl().IsEffectivelyActive() ? mtKb().IsEffectivelyActive() : false);
			}
		}

		void OnAspectLockSettingChanged(object sender, EventArgs e) {
			// CCD1 always receives the new value; the toggle is touched only when it exists and
			// its checked state differs from LCDl().
			CCD1((bool)fCDG().Info.Value);
			if (FtKe == null || FtKe.VsE0() == LCDl()) { return; }
			FtKe.KsEv(LCDl());
		}

		public override void Dispose() {
			// Removes the setting subscription before base disposal so the setting's event no
			// longer reaches this panel.
			fCDG().Info.yW9G(new EventHandler(OnAspectLockSettingChanged));
			base.Dispose();
		}

		void OnFirstCommandClick(object sender, a2t e) {
			Client.DCA6().mWNI().Info.Value = true;
		}

		void OnSecondCommandClick(object sender, a2t e) {
			Client.DCA6().vWNC().Info.Value = true;
		}
	}
}
