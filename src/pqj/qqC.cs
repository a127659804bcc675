using Quaratia.Platform;
using C20;
using ctw;
using UxuM = global::Quaratia.SizeD;
using dFt;
using dOs;
using Eff;
using GnV;
using Lcp;
using lvt;
using eH7 = global::Quaratia.Platform.CollapsibleHeaderPanel;
using Ppf;
using SxQx = global::Quaratia.RectD;
using ugr;
using V0H;
using x0G;
using y0m;
using VnM;
using AcU;
using BmV;
using exQj;
using hKg;
using hVv;
using ox7b;
using P0y;
using tvx;
using Tto;
using wxDc;

namespace pqj
{
	/// <summary>
	/// Settings panel for a widget library document: the library name and a default or custom icon
	/// in normal and high-resolution sizes.
	/// </summary>
	public class qqC : jni
	{
		private static readonly ControlSize ItemSize;

		private ltn defaultIconRadio;

		private ltn customIconRadio;

		private v0w iconView;

		private v0w retinaIconView;

		private jni customIconPanel;

		private H0b nameBox;

		private JcW iconSettings;

		private string lastName;

		private opO client;

		private bool updating;

		internal static qqC leh;

		static qqC()
		{
			qqC.ItemSize = ControlSize.Small;
		}

		public opO Client
		{
			get
			{
				return this.client;
			}
			set
			{
				this.client = value;
				// Setting the client subscribes to its property updates, so assigning a new client
				// adds a handler each time and nothing here removes the earlier one.
				this.Client.DCA6().SyncOuterObject.Info.uW9Q(new global::System.EventHandler(this.OnClientPropertyUpdate));
			}
		}

		public qqC(opO a) : base(true, 0.0, true, (global::System.Collections.Generic.IEnumerable<JnP>)null)
		{
			this.lastName = "";
			this.Client = a;
			this.iconSettings = new JcW();
			this.BuildLayout();
		}

		private void BuildLayout()
		{
			this.AddIconSection();
			this.AddNameSection();
			JnP jnP = new JnP();
			jnP.Margin = new SxQx(0.0, 10.0, 0.0, 0.0);
			JnP jnP2 = jnP;
			double height = 3.0;
			this.MinimumHeight = height;
			jnP2.Height = height;
			jnP.tCsB(FxDB.bJku(32224));
			base.AddControl(jnP, true);
		}

		private void AddNameSection()
		{
			eH7 eH = new eH7(VV2.DT1g(FxDB.bJku(53238)), null, false, false, -1.0, false);
			eH.Margin = new SxQx(0.0, 0.0, 0.0, 0.0);
			eH.kEc(true);
			jni jni = new jni(true, 0.0, true, (global::System.Collections.Generic.IEnumerable<JnP>)null);
			jni.Margin = new SxQx(0.0, 0.0, 14.0, 15.0);
			H0b h0b = new H0b();
			h0b.Fvj7(true);
			h0b.XvjH(true);
			h0b.rvjz(false);
			this.nameBox = h0b;
			this.nameBox.LostFocus += new global::System.EventHandler(this.OnNameChanged);
			jni.AddControl(this.nameBox, true);
			eH.PEC(jni);
			base.AddControl(eH, true);
		}

		private void AddIconSection()
		{
			jni iconRow = this.CreateIconRow(out this.iconView, new global::System.EventHandler<a2t>(this.OnImportIcon), new global::System.EventHandler(this.OnResetIcon));
			jni retinaIconRow = this.CreateIconRow(out this.retinaIconView, new global::System.EventHandler<a2t>(this.OnImportRetinaIcon), new global::System.EventHandler(this.OnClearRetinaIcon));
			TextLabel retinaLabel = new TextLabel(VV2.DT1g(FxDB.bJku(53318)), null, AxStringAlignment.Near, AxStringAlignment.Center, qqC.ItemSize, true);
			retinaLabel.Margin = new SxQx(0.0, 5.0, 0.0, 0.0);
			jni panel = new jni(true, 7.0, true, new JnP[]
			{
				new TextLabel(VV2.DT1g(FxDB.bJku(53304)), null, AxStringAlignment.Near, AxStringAlignment.Center, qqC.ItemSize, true),
				iconRow,
				retinaLabel,
				retinaIconRow
			});
			panel.Margin = new SxQx(0.0, 0.0);
			this.customIconPanel = panel;
			eH7 eH = new eH7(VV2.DT1g(FxDB.bJku(53398)), null, false, false, -1.0, false);
			eH.Margin = new SxQx(0.0, 0.0, 0.0, 0.0);
			eH.PEF(false);
			eH.kEc(true);
			this.defaultIconRadio = new ltn(VV2.DT1g(FxDB.bJku(53410)), qqC.ItemSize, true, false, false, true);
			this.customIconRadio = new ltn(VV2.DT1g(FxDB.bJku(53448)), qqC.ItemSize, true, false, false, true);
			jni radios = new jni(false, 15.0, true, new JnP[]
			{
				this.defaultIconRadio,
				this.customIconRadio
			});
			g08 g = new g08();
			g.HorizontalAlignment = LayoutAlignment.Fit;
			g.VerticalAlignment = LayoutAlignment.Fit;
			g.Content = new jni(true, 10.0, true, new JnP[]
			{
				radios,
				this.customIconPanel
			});
			g.Margin = new SxQx(0.0, 0.0, 10.0, 15.0);
			g.cvXz(new global::System.EventHandler<evs>(this.OnIconModeChanged));
			eH.PEC(g);
			base.AddControl(eH, true);
		}

		private jni CreateIconRow(out v0w a, global::System.EventHandler<a2t> b, global::System.EventHandler c)
		{
			q0z q0z = new q0z(false);
			q0z.Qsmn.YsmB(new UxuM(36.0, 36.0));
			q0z.Qsmn.Csmq(new UxuM(28.0, 28.0));
			q0z.OsmU.msQ7(ControlContext.ImageControl);
			q0z q0z2 = q0z;
			a = q0z2.Qsmn;
			wfO osmU = q0z2.OsmU;
			osmU.osDP(b);
			LayoutAlignment a2 = LayoutAlignment.Fit;
			LayoutAlignment b2 = LayoutAlignment.Fit;
			SxQx sxQx = default(SxQx);
			JnPProvider ftY = new JnPProvider(a2, b2, sxQx);
			double width = osmU.Width;
			ftY.Width = width;
			ftY.Content = osmU;
			ftY.VerticalAlignment = LayoutAlignment.Far;
			JnPProvider ftY2 = ftY;
			a.lsmI(c);
			jni jni = new jni(true, 0.0, true, (global::System.Collections.Generic.IEnumerable<JnP>)null);
			double spacing = 5.0;
			jni.zsCZ(spacing);
			jni.Vertical = false;
			jni jni2 = jni;
			jni2.AddControls(new JnP[]
			{
				a,
				ftY2
			});
			return jni2;
		}

		/// <summary>
		/// Rebinds to the document's icon settings. Only widget library documents keep their
		/// settings, and one missing is created and stored on the document. Any other document gets
		/// a throwaway instance, so edits made here are not kept.
		/// </summary>
		private void OnClientPropertyUpdate(object a, global::System.EventArgs b)
		{
			oFv oFv = this.client.cCAx() as oFv;
			bool flag = oFv != null && oFv.uCEn().sm03() == Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.WidgetLibrary;
			if (flag)
			{
				bool flag2 = oFv.SitemapInner == null;
				if (flag2)
				{
					oFv.SitemapInner = new JcW();
				}
				this.iconSettings = oFv.SitemapInner;
			}
			else
			{
				this.iconSettings = new JcW();
			}
			this.RefreshFromSettings();
			this.SetActive(this.Client.NCQo());
			// Shown only when the client reports true and the current object is either absent or a
			// widget library document.
			this.Visible = this.Client.rCA5().Wm0P() && (this.Client.cCAx() == null || this.Client.cCAx() is oFv);
		}

		private void OnNameChanged(object a, global::System.EventArgs b)
		{
			// Skips changes raised while the panel writes the text itself, and changes that leave
			// the name as last loaded, so one edit yields one command.
			bool flag = this.updating || this.nameBox.Text == this.lastName;
			if (!flag)
			{
				this.RunCommand(new icX(this.iconSettings, this.nameBox.Text));
			}
		}

		private void OnIconModeChanged(object a, global::System.EventArgs b)
		{
			// The custom icon panel follows the radio even during a refresh, so its visibility
			// always matches the loaded mode.
			this.customIconPanel.SetActive(this.customIconRadio.Selected);
			bool flag = this.updating;
			if (!flag)
			{
				this.RunCommand(new icX(this.iconSettings, this.customIconRadio.Selected));
				this.RefreshFromSettings();
			}
		}

		private void OnImportIcon(object a, a2t b)
		{
			this.ImportImage(28.0, false);
		}

		private void OnImportRetinaIcon(object a, a2t b)
		{
			// High-resolution icons are imported at twice the normal size: 56 against 28.
			this.ImportImage(56.0, true);
		}

		private void ImportImage(double dim, bool retina)
		{
			global::System.Nullable<ImageAsset> file = eKU.eyKR(null, false, false, 0, true);
			bool flag = !file.HasValue;
			if (!flag)
			{
				ImageAsset value = file.Value;
				// The loaded image is scaled to a square of the given size and disposed once the
				// command has been issued, whether or not issuing it throws.
				IImage jx7R = dxQC.omri(value.GetImage(), new UxuM(dim, dim), true);
				try
				{
					this.RunCommand(new icX(this.iconSettings, gvv.LvCe(jx7R, "", -1.0, true), retina));
				}
				finally
				{
					bool flag2 = jx7R != null;
					if (flag2)
					{
						jx7R.Dispose();
					}
				}
			}
		}

		private void OnResetIcon(object a, global::System.EventArgs b)
		{
			// Resetting replaces the normal icon with one rendered from the current preview, or
			// with the empty image when there is none.
			this.RunCommand(new icX(this.iconSettings, this.Preview, false));
		}

		private void OnClearRetinaIcon(object a, global::System.EventArgs b)
		{
			this.RunCommand(new icX(this.iconSettings, ImageAsset.Empty, true));
		}

		/// <summary>
		/// Both completion events refresh the panel, so it shows the settings as they stand after
		/// the command's effect, whichever of the two fires.
		/// </summary>
		private void RunCommand(icX a)
		{
			a.DvwS(new global::System.EventHandler(this.OnCommandFinished));
			a.DvwY(new global::System.EventHandler(this.OnCommandFinished));
			this.client.nCA0().RCQS(a);
		}

		private void OnCommandFinished(object a, global::System.EventArgs b)
		{
			this.RefreshFromSettings();
		}

		/// <summary>
		/// Copies the settings into the controls while the updating flag is held, so the change
		/// handlers triggered here do not send commands back. The flag's previous value is passed
		/// along, presumably so it is restored on dispose, which lets nested refreshes keep the
		/// outer state.
		/// </summary>
		private void RefreshFromSettings()
		{
			Disposables.DisposableAction lUN = Disposables.DisposableAction.Guard(new Callback<bool>(this.SetUpdating), this.updating);
			try
			{
				bool custom = this.iconSettings.Custom;
				if (custom)
				{
					this.customIconRadio.Selected = true;
				}
				else
				{
					this.defaultIconRadio.Selected = true;
				}
				// In default mode both icon views show the empty image, even if custom images are
				// still stored.
				this.iconView.csmg(custom ? this.iconSettings.AllowableDragOperations : ImageAsset.Empty);
				this.retinaIconView.csmg(custom ? this.iconSettings.DropEffect : ImageAsset.Empty);
				this.nameBox.Text = this.iconSettings.LinkText;
				// Kept in step with the box so an unchanged name raises no command.
				this.lastName = this.iconSettings.LinkText;
			}
			finally
			{
				if (lUN != null)
				{
					((global::System.IDisposable)lUN).Dispose();
				}
			}
		}

		private void SetUpdating(bool a)
		{
			this.updating = a;
		}

		private ImageAsset Preview
		{
			get
			{
				bool flag = this.client == null;
				if (flag)
				{
					return ImageAsset.Empty;
				}
				yFn.SFf sFf = this.client.cCAx() as yFn.SFf;
				bool flag2 = sFf == null;
				if (flag2)
				{
					return ImageAsset.Empty;
				}
				// The preview is rendered at the normal icon size, 28 by 28, and the bitmap is
				// disposed once it has been converted.
				IImage jx7R = sFf.g0xe(new UxuM(28.0, 28.0), true);
				try
				{
					return gvv.LvCe(jx7R, "", -1.0, true);
				}
				finally
				{
					bool flag3 = jx7R != null;
					if (flag3)
					{
						jx7R.Dispose();
					}
				}
			}
		}

		internal static bool aeY()
		{
			return qqC.leh == null;
		}

		internal static qqC geX()
		{
			return qqC.leh;
		}
	}
}
