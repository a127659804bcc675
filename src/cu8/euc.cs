using System;
using Quaratia.Client.ToolBoxes.Components;
using Quaratia.Platform;
using MelsaVan.Models.Grid;

namespace cu8
{
	/// <summary>
	/// A labelled number box of the geometry editor (hus.Qqz): x, y, width, height and rotation.
	/// Build C's twin of build A's Controls.NumericField. ValueChanged (QtDM) is raised when a
	/// committed value differs from the last one.
	/// </summary>
	public class euc : GridTrackSizeList
	{
		private readonly rVz.qVm valueChanged;
		private readonly R0q.G07 textBox;
		private readonly V0H.TextLabel label;
		private bool isUpdating;
		private double lastValue;

		public euc(GeometryEditorMode mode, double minimum = double.MinValue, double maximum = double.MaxValue,
			string hint = "", bool stacked = false, string toolTip = "", ox7b.IImage icon = null, double spacing = 0d)
		{
			valueChanged = new rVz.qVm();
			label = new V0H.TextLabel("", new pxAF.gxAJ(AppRuntime.AppHost.Assets.Evcr(), 6.5), AxStringAlignment.Center, AxStringAlignment.Center, ControlSize.Regular, true);
			textBox = new R0q.G07(true);
			textBox.hvp5(false);
			textBox.Jvje(false);
			textBox.TvjC(false);
			if (global::MelsaVan.StringExtensions.IsNotEmpty(hint))
			{
				textBox.GvLq(hint);
			}
			// Typed text is committed when the box loses focus, on Enter and on each step.
			textBox.LostFocus += OnTextBoxCommitted;
			textBox.zvz4(OnTextBoxEnterPressed);
			textBox.avXW(OnTextBoxCommitted);
			switch (mode)
			{
				case GeometryEditorMode.Toolbar:
					nshJ(new GridTrackSize[] { GridTrackSize.Fit });
					cshi(spacing);
					Oshq(new GridTrackSize[] { GridTrackSize.Fixed(10d), GridTrackSize.Fixed(42d) });
					label.SetShown(true);
					label.Margin = new global::Quaratia.RectD(0d, 0d, 0d, 0d);
					textBox.nvLH(ControlSize.Small);
					AddControls(new GnV.JnP[] { label, textBox });
					SetActive(false);
					break;
				case GeometryEditorMode.Inspector:
					if (stacked)
					{
						NshR(2d);
						nshJ(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.Fit });
						Oshq(new GridTrackSize[] { GridTrackSize.OneProportion });
					}
					else
					{
						nshJ(new GridTrackSize[] { GridTrackSize.Fit });
						Oshq(new GridTrackSize[] { GridTrackSize.Fixed(12d), GridTrackSize.OneProportion });
						cshi(spacing);
						label.Margin = new global::Quaratia.RectD(0d, 0d, 0d, 0d);
					}
					label.SetShown(false);
					textBox.nvLH(ControlSize.Regular);
					textBox.KClh();
					// With an icon (the rotation box) the icon stands where the label would be.
					AddControls(new GnV.JnP[] { icon != null ? new Y0n.Y0f(icon) : (GnV.JnP)label, textBox });
					SetActive(true);
					break;
			}
			textBox.jvpI(minimum);
			textBox.gvpC(maximum);
			ToolTip = toolTip;
		}

		public override string Text
		{
			set { label.Text = value; }
		}

		public R0q.G07 BtbX()
		{
			return textBox;
		}

		public double Value => textBox.Value;

		public void QtDM(EventHandler handler)
		{
			valueChanged.Add(handler, true);
		}

		/// <summary>
		/// Shows the value and raises ValueChanged only when it differs from the last one by at
		/// least 1e-05; forced values are clamped to the box's limits first.
		/// </summary>
		public void ltbc(double value, bool forceChange = false)
		{
			using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetIsUpdating), isUpdating))
			{
				if (forceChange)
				{
					value = Math.Max(Math.Min(value, textBox.tvpZ()), textBox.WvpE());
				}
				textBox.Value = value;
				if (!global::Shared.Numerics.NumberExtensions.IsNear(lastValue, value, 1e-05))
				{
					lastValue = value;
					valueChanged.Raise(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Empties the box; int.MinValue as the last value makes the next ltbc count as a change.
		/// </summary>
		public void HtbN()
		{
			using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetIsUpdating), isUpdating))
			{
				lastValue = int.MinValue;
				textBox.avp1(0d);
				textBox.Text = "";
			}
		}

		/// <summary>
		/// Shows the property; a determinate value goes through the commit, an indeterminate one
		/// first stores a fixed sentinel value (build A's NumericField.ShowValue), so the next
		/// commit counts as a change whatever it sets.
		/// </summary>
		public void EtbY(yxda.Cxdq<double> property)
		{
			if (property.Indeterminate)
			{
				ltbc(-3.702276E+07);
			}
			textBox.iClH(property);
			if (!property.Indeterminate)
			{
				CommitText();
			}
		}

		public override void OnGotFocus(EventArgs e)
		{
			textBox.Focus();
			base.OnGotFocus(e);
		}

		private void OnTextBoxCommitted(object sender, EventArgs e)
		{
			CommitText();
		}

		private void OnTextBoxEnterPressed(object sender, h2J.VariableEventArgs e)
		{
			CommitText();
		}

		private void CommitText()
		{
			if (isUpdating || global::MelsaVan.StringExtensions.IsEmpty(textBox.Text))
			{
				return;
			}
			textBox.CvpP();
			ltbc(textBox.Value, true);
		}

		private void SetIsUpdating(bool value)
		{
			isUpdating = value;
		}
	}
}
