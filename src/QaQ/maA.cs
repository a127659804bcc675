/*
 * Customizes a tree-style control for the sitemap command context. It draws a centered three-part
 * message in gV9 when GH6() is zero and a name is given. It creates a page with a matching library
 * definition for new entries, and places a rectangle shape that references a dragged item on the
 * clipboard. With a client attached, the Guid set and node-id writes go to DocumentSettings rather
 * than the base class. The pageSize field links MCDO and Open: MCDO clears it and, unless Et8t()
 * holds, captures the current size, and Open later reapplies it to the active page.
 */
namespace QaQ
{
	#region Usings

	using System;
	using System.Collections.Generic;

	using Quaratia.DocumentModel;
	using Quaratia.DocumentModel.Objects;
	using Quaratia.Platform;
	using Quaratia.Platform.ObjectPersistanceContext;

	#endregion

	public partial class maA : dax.tas
	{
		private global::Quaratia.SizeD pageSize;

		public override wYP.wYl CCD8()
		{
			return base.CCD8();
		}

		public override void QCDk(wYP.wYl value)
		{
			base.QCDk(value);
		}

		protected override void KCRo(string name)
		{
			bool isEmpty = global::MelsaVan.StringExtensions.IsEmpty(name);

			// cC2p runs before the early return, so it is applied to gV9 even when no label is
			// added.
			this.cC2p(this.gV9);

			if (this.GH6() != 0 || isEmpty)
			{
				return;
			}

			this.gV9.Y = 20d;

			x2q.j27 prefix = new x2q.j27(hVv.VV2.DT1g(wxDc.FxDB.bJku(66954)), null);
			prefix.Typeface = this.gV9.Font.Om5e();
			prefix.Color = norratra.HtN.avcn().MediumTextColor;

			// The null coalescing keeps the segment constructor from ever receiving null.
			x2q.j27 nameSegment = new x2q.j27(name ?? "", null);
			nameSegment.Typeface = this.gV9.Font.Pm5K().Om5e();
			nameSegment.Color = norratra.HtN.avcn().PrimaryTextColor;

			x2q.j27 suffix = new x2q.j27(hVv.VV2.DT1g(wxDc.FxDB.bJku(38276)), null);
			suffix.Typeface = this.gV9.Font.Om5e();
			suffix.Color = norratra.HtN.avcn().MediumTextColor;

			// Prefix and suffix share the medium color while the name uses a derived font and the
			// primary color, all in one centered paragraph.
			this.gV9.AttributedString = new Y2a.I2u(new T2Q.M2A[] {
				new T2Q.M2A(new x2q.j27[] { prefix, nameSegment, suffix }, AxStringAlignment.Center, 0d, default(global::TextLists.TextListStyle))
			});

			// Width is matched to the control so the center alignment spans its full width.
			this.gV9.Width = this.Width;
			this.AddControl(this.gV9, true);
		}
		
		public PM6.RMZ DiagramEditor
		{
			get
			{
				var client = Client;
				return (PM6.RMZ) client?.DiagramEditor;
			}
		}

		protected override bool ShowPopupLeftSide
		{
			get
			{
				if (this.Client != null && this.Client.FaP())
				{
					return false;
				}

				// If FaP() returns true, the popup never opens on the left. Otherwise it opens
				// left when this control's screen center lies right of the editor's: centers at
				// x=900 and x=600 give true.
				return GetCenter(this).X > GetCenter(this.DiagramEditor).X;
			}
		}

		protected override xuz.Rum WC69()
		{
			return new saH.aad();
		}

		protected override yFn.SFf WC6f(string name)
		{
			// The page is built first so its PackageId can be copied to the definition. The
			// definition is registered via im0a, and only the page is returned.
			dFt.oFv page = new dFt.oFv((wxsG.ixs8) this.yt8W(), Client.aCAs());

			VJc.ProjectDocument document = this.yt8W();
			vzf.wzO definition = new vzf.wzO((wxsG.ixs8) this.yt8W());
			definition.PackageId = page.PackageId;
			definition.Mmhd(wxDc.FxDB.bJku(13500));
			definition.QmhF(name);
			document.im0a(definition);

			return page;
		}

		public override CommandContext wCDK()
		{
			return CommandContext.Sitemap;
		}

		protected override wYP.wYl CC6K()
		{
			return this.Client.rCA5().Sitemap;
		}

		public override Jr9.brh<Guid> wCRj()
		{
			// xCRC and TCRV follow the same rule, writing node ids to DocumentSettings whenever a
			// client exists.
			if (this.Client != null)
			{
				return this.DocumentSettings.c0oM();
			}

			return base.wCRj();
		}

		public override void xCRC(tQX.ElementBase node)
		{
			if (this.Client != null)
			{
				this.DocumentSettings.k07W(node.GetId());
				return;
			}

			base.xCRC(node);
		}

		public override void TCRV(tQX.ElementBase node)
		{
			if (this.Client == null)
			{
				base.TCRV(node);
				return;
			}

			this.DocumentSettings.K07m(node.GetId());
		}

		
		protected override void CheckFilters(List<tQX.ElementBase> dragObjects, I2Z.b24 structuredClipboard)
		{
			// Only a single dragged node whose sitemap lookup yields a Guid produces clipboard
			// content. That content is stored both as a pJE.tJh object and as an image.
			if (Client.cCAx() != null && dragObjects.Count == 1)
			{
				object itemGuid = Client.rCA5().Sitemap.J01S(((Ou9.euE) dragObjects[0]).ltDO());
				if (itemGuid is Guid)
				{
					VectorShape element = new VectorShape(Client.cCAx().Vmsi(), Shape.Rectangle, "", VectorLegacyType.FlowShape, true);
					element.G0hG(new global::Quaratia.SizeD(100d, 60d), false, true);
					element.ReferencePageOrFolderId = (Guid) itemGuid;
					pJE.tJh def = new pJE.tJh(Client.cCAx().Vmsi());
					def.DiagramObjects.Add(element);
					structuredClipboard.kvRO(typeof(pJE.tJh), def);
					// The using block disposes the image after it is handed to the clipboard.
					using (ox7b.IImage stream = def.V0wu(false, false))
					{
						structuredClipboard.gvR4(wxDc.FxDB.bJku(66654), stream);
					}
				}
			}
		}

		public override bool yCDR()
		{
			return this.yCDR(false);
		}

		protected override bool yCDR(bool p_Silent)
		{
			if (this.OCUj())
			{
				List<iFk.TreeMapNode> selectedNodes = this.Kt7M();
				// Confirmation is asked only when OCUj() holds, p_Silent is false and any selected
				// node is not a leaf. A no answer returns false before the base deletion.
				if (Wgh.zgc.WTqi<iFk.TreeMapNode>(selectedNodes, node => !node.IsLeafNode()) && !p_Silent)
				{
					if (!AppRuntime.AppHost.AskYesQuestion(hVv.VV2.DT1g(wxDc.FxDB.bJku(67514)), null))
					{
						return false;
					}
				}
			}
			return base.yCDR();
		}

		protected override void Open(xuz.Rum ptn)
		{
			base.Open(ptn);

			if (!this.Et8t())
			{
				this.ApplyPageSize(ptn as saH.aad);
			}
		}

		private void ApplyPageSize(saH.aad target)
		{
			if (target != null)
			{
				// Nothing is applied unless the opened node is a saH.aad and a diagram is active.
				if (this.HasActiveDiagram)
				{
					this.ApplyStoredPageSize();
				}
			}
		}

		protected override void MCDO()
		{
			base.MCDO();

			// Clearing first means a size left from an earlier call is not reapplied when Et8t()
			// is true.
			this.ClearPageSize();

			if (this.Et8t())
			{
				return;
			}

			this.StorePageSize();
		}

		private void ClearPageSize()
		{
			this.pageSize = global::Quaratia.SizeD.Zero;
		}

		private void StorePageSize()
		{
			this.pageSize = this.GetPageSize();
		}

		private bool HasActiveDiagram
		{
			get
			{
				if (this.Client.cCAx() != null)
				{
					return this.Client.OxA() != null;
				}

				return false;
			}
		}

		private global::Quaratia.SizeD GetPageSize()
		{
			// The active page's size wins. Otherwise the client is asked for the size of the
			// selected node's library definition, falling back to Zero.
			if (this.HasActiveDiagram)
			{
				return Client.OxA().Size;
			}

			hdw.Xdn client = this.Client;
			saH.aad oneSelectedTreeNode = this.GetOneSelectedTreeNode();
			vzf.wzO oneSelectedTreeLibraryDefinition = oneSelectedTreeNode?.AC6u();
			global::Quaratia.SizeD? diagramSize = client.JRh(oneSelectedTreeLibraryDefinition);
			
			if (diagramSize.HasValue)
			{
				return diagramSize.Value;
			}

			return global::Quaratia.SizeD.Zero;
		}

		private void ApplyStoredPageSize()
		{
			// Zero marks "no stored size", so a cleared or unfound size leaves the editor
			// untouched.
			if (this.pageSize == global::Quaratia.SizeD.Zero)
			{
				return;
			}

			PM6.RMZ editor = this.Client.Editor;
			
			Dictionary<yFn.SFf, global::Quaratia.SizeD> dictionary = new Dictionary<yFn.SFf, global::Quaratia.SizeD>();

			var page = Client.OxA();
			dictionary[page] = this.pageSize;
			editor.mMUh(new KEH.eEd(dictionary), false);
		}

		private saH.aad GetOneSelectedTreeNode()
		{
			// The focused node wins when lFl() holds. Otherwise UHp() is tried only when GH6() is
			// positive.
			if (this.lFl())
			{
				saH.aad focusedNode = this.yFC() as saH.aad;
				if (focusedNode != null)
				{
					return focusedNode;
				}
			}

			if (this.GH6() <= 0)
			{
				return null;
			}

			return this.UHp() as saH.aad;
		}

		internal static global::Geometry.Vector2D GetCenter(object control)
		{
			// The cast throws unless the object is a GnV.JnP. The result is the screen top-left
			// plus half the size: location (100,50) and size (200,80) give (200,90).
			GnV.JnP element = (GnV.JnP) control;
			global::Geometry.Vector2D location = element.PointToScreen(element.Location);
			global::Quaratia.SizeD size = element.Size;
			return location + size.ToPoint() * 0.5;
		}
	}
}
