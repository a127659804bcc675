/*
 * An abstract base for named toolbar entries that holds a display name, optional label text,
 * active state, corner position and a shown flag. It also offers static helpers that build a
 * button from a command, compose its tooltip and apply a shortcut to a label. UpdateVisibility
 * sets Visible, syncs the shown flag, calls UpdateAppearance while visible, and, if
 * persistVisibility was set at construction, passes the name and effective shown state to Yd3.Ms8.
 * UpdateAppearance, GetExtraControls and OnCommandAttached are hooks for subclasses and do nothing
 * here.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform;
using UxuM = global::Quaratia.SizeD;
using Eff;
using GnV;
using jxTc;
using mxTP;
using AppRuntime;
using pdN;
using Tto;
using uAE;
using wxDc;

namespace HAk
{
	public abstract partial class ToolbarItem : JnPProvider
	{
		private readonly string name;

		private string displayName;

		private bool showLabel;

		private bool isActive;

		private Position cornerVisibility;

		private string labelText;

		public readonly bool IsDefault;

		private bool isShown;

		private readonly bool persistVisibility;

		protected ToolbarItem(string name, string displayName, bool showLabel = true, bool persistVisibility = false)
		{
			VxDz.txDm.oWct5B();
			this.name = name;
			this.displayName = displayName;
			this.showLabel = showLabel;
			this.persistVisibility = persistVisibility;
		}

		public string GetName()
		{
			return name;
		}

		public virtual string DisplayName
		{
			get
			{
				return displayName;
			}
		}

		public virtual void SetDisplayName(string value)
		{
			displayName = value;
		}

		public bool GetShowLabel()
		{
			return showLabel;
		}

		public void SetShowLabel(bool value)
		{
			showLabel = value;
		}

		public virtual bool GetIsActive()
		{
			return isActive;
		}

		public virtual void SetIsActive(bool value)
		{
			isActive = value;
		}

		public virtual Position CornerVisibility
		{
			get
			{
				return cornerVisibility;
			}
			set
			{
				cornerVisibility = value;
			}
		}

		public string GetLabelText()
		{
			// A null labelText means "use DisplayName"; an empty string stored through
			// SetLabelText is kept and returned as is.
			return labelText ?? DisplayName;
		}

		public void SetLabelText(string value)
		{
			// value must not be null, because Replace is called on it; every occurrence of the
			// bJku(32352) string is removed.
			labelText = value.Replace(FxDB.bJku(32352), "");
		}

		public bool GetIsShown()
		{
			return isShown;
		}

		private void SetIsShown(bool value)
		{
			isShown = value;
		}

		public bool GetIsEffectivelyShown()
		{
			// VisibleFlag wins, so the item counts as shown while it is true even if isShown is
			// false.
			if (VisibleFlag)
			{
				return true;
			}
			return GetIsShown();
		}

		public void UpdateVisibility(bool visible, bool shown)
		{
			Visible = visible;
			if (GetIsShown() != shown)
			{
				SetIsShown(shown);
			}
			if (Visible)
			{
				UpdateAppearance();
			}
			// The effective state is saved rather than the shown argument, so
			// UpdateVisibility(true, false) still records true while VisibleFlag is set.
			if (persistVisibility)
			{
				Yd3.Ms8(GetName(), GetIsEffectivelyShown());
			}
		}

		public virtual void UpdateAppearance()
		{
		}

		protected static void EnsureImageSize(object button, UxuM size)
		{
			wfO toolbarButton = (wfO)button;
			UxuM imageSize = toolbarButton.Image.Size;
			// The image grows only when a dimension falls short. A 16x16 image with target 20x16
			// passes 4x0 to bsGs, and a 24x12 image with target 20x16 passes -4x4.
			if (imageSize.Width < size.Width || imageSize.Height < size.Height)
			{
				toolbarButton.bsGs(size - toolbarButton.Image.Size);
			}
		}

		protected static wfO CreateButton(object command, Position corner = Position.None, bool showToolTip = true, bool applyCorner = true)
		{
			// command must be an fxTB, or the cast throws; corner has an effect only when
			// applyCorner is true.
			wfO result = new wfO(((fxTB)command).zWd3(), new UxuM(0.0, 0.0), false, true, null);
			result.msQ7(ControlContext.MainToolbar);
			if (showToolTip)
			{
				result.ToolTip = GetToolTip(command);
			}
			if (applyCorner)
			{
				result.JsGE(corner);
				result.UsGZ(3.0);
				result.dsGB(new UxuM(0.0, 0.0));
			}
			result.vsGA(false);
			result.BsG8(false);
			result.esGr(false);
			result.WsGT(ControlSize.Micro);
			return result;
		}

		protected static string GetToolTip(object command)
		{
			fxTB item = (fxTB)command;
			MelsaVan.Commands.Shortcuts.CommandShortcut shortcut = null;
			// While Yd3.FW9 is true, the RW9W shortcut is preferred, and Info.Shortcut is used
			// when it returns null; ApplyShortcut repeats this choice.
			if (Yd3.FW9)
			{
				shortcut = item.Info.RW9W();
			}
			if (shortcut == null)
			{
				shortcut = item.Info.Shortcut;
			}
			string text = item.EWdR();
			// If EWdR returns null, the text falls back to qWdg.
			if (text == null)
			{
				text = item.qWdg();
			}
			return VxTl.DWoR(text, shortcut, true);
		}

		public virtual IEnumerable<NAh> GetExtraControls()
		{
			return Enumerable.Empty<NAh>();
		}

		protected static void ApplyShortcut(object label, object command)
		{
			fxTB item = (fxTB)command;
			MelsaVan.Commands.Shortcuts.CommandShortcut shortcut = null;
			if (Yd3.FW9)
			{
				shortcut = item.Info.RW9W();
			}
			if (shortcut == null)
			{
				shortcut = item.Info.Shortcut;
			}
			NAh shortcutLabel = (NAh)label;
			// The label's current text is passed through DWoR with the shortcut and written back;
			// label must be both an NAh and a JnP.
			shortcutLabel.NdM.Text = VxTl.DWoR(shortcutLabel.NdM.Text, shortcut, false);
			((JnP)label).Font = AppHost.Assets.yvN3();
			((JnP)label).Visible = true;
		}

		public override string ToString()
		{
			// The result is the base string followed by a separator string and the item name.
			return base.ToString() + FxDB.bJku(14028) + GetName();
		}

		public virtual void OnCommandAttached(fxTB command)
		{
		}
	}
}
