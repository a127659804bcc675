/*
 * Builds type-wide tables for jGI once, and holds the handlers and nested editors that act on the
 * widgets currently being edited. The static constructor fills the property ranks and the three
 * property lists. gtAc and mtAN react to the current selection: gtAc passes flags to context-menu
 * items based on how many non-null vector shapes are chosen, and mtAN loads a screenshot's preview
 * into a viewer control. Each nested editor keeps the owning jGI and its widget ids, reads the
 * widgets through editor.Widgets.OfTypeName, and applies edits through calls such as rtXt, ltXh,
 * mtpz and wtAy on that editor.
 */
using System;
using System.Collections.Generic;
using Quaratia;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using LJz;

namespace hGr
{
	public partial class jGI : global::MelsaVan.Models.Grid.GridTrackSizeList, ix7i.yx7y, Vp0.Gpt
	{
		static jGI()
		{
			VxDz.txDm.oWct5B();
			// The ranks are neither unique nor consecutive. HasIxStyle and InputType both map to
			// 0, and the values jump from 5 to 10, from 14 to 20 and from 26 to 30.
			Dictionary<WidgetSpecificProps, int> itjn = new Dictionary<WidgetSpecificProps, int>();
			itjn[WidgetSpecificProps.HasIxStyle] = 0;
			itjn[WidgetSpecificProps.InputType] = 0;
			itjn[WidgetSpecificProps.SelectShape] = 1;
			itjn[WidgetSpecificProps.Hint] = 2;
			itjn[WidgetSpecificProps.ImportImage] = 3;
			itjn[WidgetSpecificProps.Tooltip] = 4;
			itjn[WidgetSpecificProps.AssignRadio] = 5;
			itjn[WidgetSpecificProps.AssignSubmit] = 10;
			itjn[WidgetSpecificProps.Align] = 11;
			itjn[WidgetSpecificProps.SelectionGroup] = 12;
			itjn[WidgetSpecificProps.DPScrollBars] = 13;
			itjn[WidgetSpecificProps.MaxLength] = 14;
			itjn[WidgetSpecificProps.Disable] = 20;
			itjn[WidgetSpecificProps.Readonly] = 21;
			itjn[WidgetSpecificProps.Selected] = 22;
			itjn[WidgetSpecificProps.ErrorStyle] = 23;
			itjn[WidgetSpecificProps.FitToContent] = 24;
			itjn[WidgetSpecificProps.IsPercentWidth] = 25;
			itjn[WidgetSpecificProps.Propagate] = 26;
			itjn[WidgetSpecificProps.ShapeReferencePage] = 30;
			itjn[WidgetSpecificProps.PinToBrowser] = 31;
			jGI.propOrder = itjn;
			jGI.defaultSize = ControlSize.Regular;
			jGI.jtja = hVv.VV2.DT1g(wxDc.FxDB.bJku(64374));
			jGI.MtjP = hVv.VV2.DT1g(wxDc.FxDB.bJku(87926));
			// commonProps has five entries and includes SelectionGroup. extendedProps and
			// fullProps hold the same six properties, AssignSubmit and HasIxStyle among them, in
			// different orders.
			List<WidgetSpecificProps> ltjq = new List<WidgetSpecificProps>();
			ltjq.Add(WidgetSpecificProps.Disable);
			ltjq.Add(WidgetSpecificProps.Selected);
			ltjq.Add(WidgetSpecificProps.ErrorStyle);
			ltjq.Add(WidgetSpecificProps.SelectionGroup);
			ltjq.Add(WidgetSpecificProps.Tooltip);
			jGI.commonProps = ltjq;
			List<WidgetSpecificProps> xtjg = new List<WidgetSpecificProps>();
			xtjg.Add(WidgetSpecificProps.Disable);
			xtjg.Add(WidgetSpecificProps.ErrorStyle);
			xtjg.Add(WidgetSpecificProps.Selected);
			xtjg.Add(WidgetSpecificProps.AssignSubmit);
			xtjg.Add(WidgetSpecificProps.Tooltip);
			xtjg.Add(WidgetSpecificProps.HasIxStyle);
			jGI.extendedProps = xtjg;
			List<WidgetSpecificProps> mtje = new List<WidgetSpecificProps>();
			mtje.Add(WidgetSpecificProps.ErrorStyle);
			mtje.Add(WidgetSpecificProps.Disable);
			mtje.Add(WidgetSpecificProps.AssignSubmit);
			mtje.Add(WidgetSpecificProps.Tooltip);
			mtje.Add(WidgetSpecificProps.Selected);
			mtje.Add(WidgetSpecificProps.HasIxStyle);
			jGI.fullProps = mtje;
			jGI.sharedSettings = new global::Quaratia.RectD(0.0, 10.0);
			// Two lookups with IImage values, one keyed by int and one by string, created once and
			// shared by every jGI instance.
			jGI.idLookup = new sPO.LPv<int, ox7b.IImage>();
			jGI.nameLookup = new sPO.LPv<string, ox7b.IImage>();
			jGI.sharedFormat = AppRuntime.AppHost.Assets.yvN3();
		}

		public static void gtAc(object sender, IEnumerable<YJv.oJ2> widgets)
		{
			// The loop stops at the second non-null shape. With one non-null shape, hasOne is true
			// and hasSeveral is false; with two or more, both are true.
			bool hasOne = false;
			bool hasSeveral = false;
			List<VectorShape> shapes = Wgh.zgc.ITqD<VectorShape>(Wgh.zgc.ATu5<VectorShape>(widgets));
			foreach (VectorShape shape in Wgh.zgc.bTuF<VectorShape>(shapes, (VectorShape n) => n != null))
			{
				if (hasOne)
				{
					hasSeveral = true;
					break;
				}
				hasOne = true;
			}
			// sender must be an hdw.Xdn; any other type makes this cast throw
			// InvalidCastException.
			hdw.Xdn menu = (hdw.Xdn)sender;
			jxTc.fxTB firstItem = menu.DCA6().AWcp();
			jxTc.fxTB secondItem = menu.DCA6().RWcY();
			jxTc.fxTB thirdItem = menu.DCA6().IWNM();
			thirdItem.eWdI(hasSeveral);
			secondItem.eWdI(hasSeveral);
			firstItem.eWdI(hasSeveral);
			// shapes.Count counts the list as built, not only the non-null entries the loop above
			// tested.
			menu.DCA6().HWcj().eWdI(shapes.Count > 1);
			menu.DCA6().UWcS().eWdI(hasOne);
		}

		private void mtAN()
		{
			// Picks the first control in dtjN whose property is ReferencePageViewer, FramePreview
			// or AnalyticsPromo. That key is then cast to uTC.ETT, and the first item from its
			// parent's rs7e is used as the header.
			KeyValuePair<GnV.JnP, WidgetSpecificProps> entry = Wgh.zgc.First<KeyValuePair<GnV.JnP, WidgetSpecificProps>>(this.dtjN, (KeyValuePair<GnV.JnP, WidgetSpecificProps> pair) => pair.Value == WidgetSpecificProps.ReferencePageViewer || pair.Value == WidgetSpecificProps.FramePreview || pair.Value == WidgetSpecificProps.AnalyticsPromo);
			uTC.ETT viewer = (uTC.ETT)entry.Key;
			GnV.JnP header = Wgh.zgc.First<GnV.JnP>(viewer.Parent.rs7e());
			Screenshot screenshot = Wgh.zgc.RTqu<Screenshot>(this.Widgets.OfTypeName<Screenshot>(new string[] { wxDc.FxDB.bJku(16224) }));
			// A preview needs both a screenshot and its PreviewMap. Otherwise the method falls
			// through to the end, where the viewer's map is cleared with null.
			if (screenshot != null && screenshot.PreviewMap != null)
			{
				// The object returned by f0J0 is disposed when the block ends, including when a
				// viewer call throws.
				using (CF6.oFZ.f0J0(screenshot.Diagram))
				{
					// The header is always shown. Whether a referred package is present decides
					// the header's active state, the viewer's visibility, and whether the diagram
					// is passed to Dh0L.
					bool hasPackage = screenshot.ReferredPackageInfo != null;
					header.Visible = true;
					header.SetActive(hasPackage);
					viewer.Visible = hasPackage;
					viewer.QCDk(screenshot.PreviewMap);
					viewer.XtDr(null);
					if (hasPackage)
					{
						viewer.Dh0L(screenshot.Diagram);
					}
					// Only the first OnLoad case is passed to jhv3, and only when PTqx reports
					// that the sequence has any.
					IEnumerable<IxCase> cases = screenshot.PreviewMap.X0qf(Quaratia.Constants.IxEventType.OnLoad);
					if (Wgh.zgc.PTqx<IxCase>(cases))
					{
						viewer.jhv3(Wgh.zgc.First<IxCase>(cases));
					}
				}
				return;
			}
			viewer.QCDk(null);
		}

		private static Guid DtAS(object shape)
		{
			VectorShape vectorShape = (VectorShape)shape;
			// Returns Guid.Empty for shapes without a reference page or folder. Casting a
			// non-VectorShape argument throws.
			if (!vectorShape.HasReferencePageOrFolder)
			{
				return Guid.Empty;
			}
			return vectorShape.ReferencePageOrFolderId;
		}

		public static Guid dtAn(object screenshot)
		{
			return ((Screenshot)screenshot).ReferredPackageId;
		}

		/// <summary>
		/// Gpt's refresh: the diagram editor calls it for a refresh that UpdateEditors queued while
		/// the client was busy.
		/// </summary>
		public void DCDF()
		{
			this.UpdateEditors(false);
		}

		public override void Dispose()
		{
			// DiagramEditor is read once into a local, so the null check and the SMn0 call use the
			// same instance. The editor is detached before base.Dispose runs.
			PM6.RMZ diagramEditor = this.DiagramEditor;
			if (diagramEditor != null)
			{
				diagramEditor.SMn0(this);
			}
			base.Dispose();
		}

		private void jtAY(bool value)
		{
			this.blocked = value;
		}

		public class GDH : Qf6.QfZ
		{
			private readonly jGI editor;

			private readonly ICollection<string> widgetIds;

			public GDH(jGI editor, ICollection<string> widgetIds)
			{
				VxDz.txDm.oWct5B();
				this.editor = editor;
				this.widgetIds = widgetIds;
				this.ksk8(Quaratia.Platform.ControlSize.Regular);
				this.zskA(false);
				this.ys3i(true);
				this.Cs1s(true);
				// Two option strings are offered, and the one passed to SskE is the same string as
				// the first option.
				this.Ms3A(new List<string>
				{
					hVv.VV2.DT1g(wxDc.FxDB.bJku(203962)),
					hVv.VV2.DT1g(wxDc.FxDB.bJku(91648))
				});
				this.SskE(hVv.VV2.DT1g(wxDc.FxDB.bJku(203962)));
				this.Bs1I(new EventHandler<tvx.evs>(this.OnValueChanged));
				// The handler is attached to the owning editor, so every WidgetsChanged event
				// re-reads the current widgets.
				editor.WidgetsChanged += new EventHandler(this.OnWidgetsChanged);
			}

			private void OnWidgetsChanged(object sender, EventArgs e)
			{
				// Nothing is updated when Widgets is null or when no widget matches widgetIds. In
				// that case the previous index stays.
				if (this.editor.Widgets != null)
				{
					List<YJv.oJ2> list = Wgh.zgc.ITqD<YJv.oJ2>(this.editor.Widgets.OfTypeName(this.widgetIds));
					if (Wgh.zgc.PTqx<YJv.oJ2>(list))
					{
						// Index 1 stands for true and index 0 for false. OnValueChanged reads the
						// index back with the same mapping.
						if (jGI.jtpL<bool, YJv.oJ2>(false, list, new YgM.igb<YJv.oJ2, bool>(this.HidesHintOnFocus)))
						{
							this.dskW(1);
							return;
						}
						this.dskW(0);
					}
				}
			}

			private void OnValueChanged(object sender, tvx.evs e)
			{
				// Every matched widget goes through rtXt, but the setter writes HideHintOnFocus
				// only on PlainTextObject instances and leaves other shapes unchanged.
				this.editor.rtXt<bool, YJv.oJ2>(this.editor.Widgets.OfTypeName(this.widgetIds), this.sskJ() == 1, new YgM.igb<YJv.oJ2, bool>(this.HidesHintOnFocus), delegate(YJv.oJ2 shape, bool value)
				{
					PlainTextObject plainTextObject = (object)shape as PlainTextObject;
					if (plainTextObject != null)
					{
						plainTextObject.HideHintOnFocus = value;
					}
				}, true);
			}

			private bool HidesHintOnFocus(YJv.oJ2 shape)
			{
				PlainTextObject plainTextObject = (object)shape as PlainTextObject;
				// Widgets that are not PlainTextObject count as false.
				return plainTextObject != null && plainTextObject.HideHintOnFocus;
			}
		}

		public class IDA : VnM.jni
		{
			internal jGI Editor
			{
				get
				{
					return this.editor;
				}
			}

			/// <summary>
			/// Passes the same constructor arguments that sDQ and KD7 use for their inner rows.
			/// </summary>
			public IDA(jGI editor, ICollection<string> widgetIds): base(true, 0.0, true, null)
			{
				VxDz.txDm.oWct5B();
				this.editor = editor;
				this.widgetIds = widgetIds;
			}

			internal ICollection<string> RyVy()
			{
				return this.widgetIds;
			}

			private readonly jGI editor;

			private readonly ICollection<string> widgetIds;
		}

		public class sDQ : IDA
		{
			public sDQ(jGI editor, ICollection<string> widgetIds): base(editor, widgetIds)
			{
				VxDz.txDm.oWct5B();
				// Lays out a horizontal row, 11 units apart: a text label, a 16 by 16 icon, and a
				// stretching panel at least 300 wide that holds the link.
				this.Vertical = false;
				this.zsCZ(11.0);
				y0m.v0w iconBox = new y0m.v0w();
				iconBox.Csmq(new global::Quaratia.SizeD(16.0, 16.0));
				iconBox.zssn(true);
				this.icon = iconBox;
				Tto.JnPProvider panel = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD));
				panel.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Center;
				panel.MinimumWidth = 300.0;
				VnM.jni row = new VnM.jni(true, 0.0, true, null);
				row.Vertical = false;
				row.zsCZ(5.0);
				Eff.wfO actionLink = new Eff.wfO();
				actionLink.Qs8T(true);
				actionLink.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(83952));
				actionLink.WsGT(Quaratia.Platform.ControlSize.Regular);
				this.link = actionLink;
				this.Link.osDP(new EventHandler<C20.a2t>(this.OnLinkClicked));
				row.AddControls(new GnV.JnP[]
				{
					this.Link
				});
				panel.AddControl(row, true);
				this.AddControls(new GnV.JnP[]
				{
					new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(41460)), jGI.sharedFormat, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true),
					this.yyVm(),
					panel
				});
			}

			internal y0m.v0w yyVm()
			{
				return this.icon;
			}

			private Eff.wfO Link
			{
				get
				{
					return this.link;
				}
			}

			private void OnLinkClicked(object sender, EventArgs e)
			{
				// Only the TreeNodeObject widgets among this row's ids are passed to JtA0.
				JtA0(this.Editor.DiagramEditor, this.Editor.Widgets.OfTypeName<TreeNodeObject>(this.RyVy()));
			}

			private readonly y0m.v0w icon;

			private readonly Eff.wfO link;
		}

		public partial class KD7 : IDA
		{
			public KD7(jGI editor, ICollection<string> widgetIds, WidgetSpecificProps prop, global::Quaratia.SizeD size, bool expand = false): base(editor, widgetIds)
			{
				VxDz.txDm.oWct5B();
				this.qyV1 = expand;
				this.vyVK = prop;
				this.Vertical = false;
				this.zsCZ(5.0);
				dOs.q0z picker = new dOs.q0z(false);
				// Only parts of the picker are kept and shown: Qsmn is stored as pyVQ and added to
				// this row, and OsmU goes into the inner row. The q0z itself is not added.
				this.pyVQ = picker.Qsmn;
				this.SyVk().Csmq(size);
				Tto.JnPProvider panel = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD));
				panel.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Far;
				panel.MinimumWidth = 300.0;
				this.SyVk().psmQ(new EventHandler(this.OnValueChanged));
				VnM.jni row = new VnM.jni(true, 0.0, true, null);
				row.Vertical = false;
				row.zsCZ(5.0);
				picker.OsmU.msQ7(ControlContext.ImageControl);
				picker.OsmU.osDP(new EventHandler<C20.a2t>(this.OnPickClicked));
				picker.Qsmn.lsmI(new EventHandler(this.syVR));
				row.AddControl(picker.OsmU, true);
				panel.AddControl(row, true);
				this.AddControls(new GnV.JnP[]
				{
					this.SyVk(),
					panel
				});
			}

			private bool Expand
			{
				get
				{
					return this.qyV1;
				}
			}

			private WidgetSpecificProps zyVg()
			{
				return this.vyVK;
			}

			internal y0m.v0w SyVk()
			{
				return this.pyVQ;
			}

			private void OnValueChanged(object sender, EventArgs e)
			{
				// Which edit runs depends on the property the row was built for. Properties other
				// than ImportImage, FramePreview and ExpandCollapse do nothing.
				WidgetSpecificProps prop = this.zyVg();
				if (prop == WidgetSpecificProps.ImportImage)
				{
					// An ImportImage change is dropped entirely when ytj0 returns false.
					if (!this.Editor.ytj0())
					{
						return;
					}
					var imageRef = this.SyVk().tsmi();
					// The widget ids choose the branch. Image boxes are checked first, and vector
					// shapes only when that id is absent.
					if (this.RyVy().Contains(wxDc.FxDB.bJku(17840)))
					{
						List<ImageBox> images = Wgh.zgc.ITqD<ImageBox>(this.Editor.Widgets.OfTypeName<ImageBox>(this.RyVy()));
						// When every image box already has imageRef, no edit is sent to ltXh.
						if (!Wgh.zgc.All<ImageBox>(images, (ImageBox shape) => !this.RyVy().Contains(hVv.VV2.DT1g(wxDc.FxDB.bJku(17840))) || shape.Image == imageRef))
						{
							this.Editor.ltXh(hKg.eKU.oyK1<ImageBox>(images, imageRef, this.Editor.DiagramEditor), true);
						}
					}
					else if (this.RyVy().Contains(wxDc.FxDB.bJku(17656)))
					{
						List<VectorShape> shapes = Wgh.zgc.ITqD<VectorShape>(this.Editor.Widgets.OfTypeName<VectorShape>(this.RyVy()));
						// PlainTextObject shapes count as already matching, so they never on their
						// own cause an edit.
						if (!Wgh.zgc.All<VectorShape>(shapes, (VectorShape shape) => !this.RyVy().Contains(hVv.VV2.DT1g(wxDc.FxDB.bJku(17840))) || shape is PlainTextObject || shape.Image == imageRef))
						{
							this.Editor.ltXh(hKg.eKU.oyK1<VectorShape>(shapes, imageRef, this.Editor.DiagramEditor), true);
						}
					}
					return;
				}
				if (prop == WidgetSpecificProps.FramePreview)
				{
					this.Editor.mtpz<BmV.ImageAsset>(new Hg3.agl<ICollection<string>, BmV.ImageAsset>(gM2.bM9.eyWv), this.RyVy(), this.SyVk().tsmi());
					return;
				}
				if (prop == WidgetSpecificProps.ExpandCollapse)
				{
					// Expand was fixed when the row was built, so each row always applies the same
					// one of zyVx or iyVa to the tree nodes.
					if (this.Expand)
					{
						this.Editor.wtAy(this.RyVy(), new YgM.igb<TreeNodeObject, global::MelsaVanLib.Edits.CommandEditBase>(this.zyVx));
						return;
					}
					this.Editor.wtAy(this.RyVy(), new YgM.igb<TreeNodeObject, global::MelsaVanLib.Edits.CommandEditBase>(this.iyVa));
				}
			}

			private void OnPickClicked(object sender, EventArgs e)
			{
				// When OyKP returns null, the current value is kept.
				BmV.ImageAsset? image = hKg.eKU.OyKP(true);
				if (image != null)
				{
					this.SyVk().csmg(image.Value);
				}
			}

			private readonly bool qyV1;

			private readonly WidgetSpecificProps vyVK;

			private readonly y0m.v0w pyVQ;
		}
	}
}
