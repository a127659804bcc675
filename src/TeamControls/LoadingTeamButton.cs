/*
 * A grid-based button that paints itself through TeamButton.DrawInternal and shows a spinner
 * sprite while its state is Operation. Setting State starts or stops the spinner and requests a
 * redraw; mouse-up is not passed on to the base class during Operation.
 */
using System;
using System.Drawing;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using PaintEventArgs = global::N7s.v7P;

namespace TeamControls
{
	public class LoadingTeamButton : AXGrid
	{
		readonly SpriteImage m_loadingSpinner;

		private TeamButtonState m_state;

		public LoadingTeamButton()
		{
			this.SetRows(GridUnit.Star);
			// One star row, plus a star column taking leftover width and an auto column sized to
			// its content.
			this.SetColumns(GridUnit.Star, GridUnit.Auto);

			// m_loadingSpinner
			m_loadingSpinner = new SpriteImage();
			m_loadingSpinner.Radius = 9;
			LayoutControl loadingPanel = new LayoutControl()
			{
				VerticalAlignment = LayoutAlignment.Center,
				HorizontalAlignment = LayoutAlignment.Fit,
				Padding = new AXThickness(0, 0, 9, 0),
				Content = m_loadingSpinner
			};

			this.MinWidth = 230;
			this.MinHeight = 28;
			this.CornerRadius = 2;
			this.AddContent(
				new LayoutFrame(),
				loadingPanel
			);
		}

		/// <summary>
		/// Set Button State
		/// </summary>
		public TeamButtonState State
		{
			get
			{
				return this.m_state;
			}
			set
			{
				// The spinner is toggled only on a real change, so setting the same state again
				// does not restart it.
				if (this.m_state != value)
				{
					if (this.m_state == TeamButtonState.Operation)
					{
						this.m_loadingSpinner.Stop();
					}

					if (value == TeamButtonState.Operation)
					{
						this.m_loadingSpinner.Play();
					}
				}

				this.m_state = value;
				// Runs even when the value is unchanged, so assigning the current state still
				// triggers a refresh.
				this.NotifyWidgetStateChanged(false, false);
			}
		}

		public override void OnPaint(PaintEventArgs e)
		{
			TeamButton.DrawInternal(e.OqSN(), this.State, this.Bounds, this.Text, this.ComputeButtonRenderState());

			base.OnPaint(e);
		}

		protected override void OnMouseUp(Quaratia.Platform.MouseEventArgs e)
		{
			if (this.State != TeamButtonState.Operation)
			{
				base.OnMouseUp(e);
			}
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.NotifyWidgetStateChanged(false, false);
		}

		protected ButtonRenderState ComputeButtonRenderState()
		{
			// Flags combine: a hovered, focused, enabled button yields MouseOver | Focused.
			var renderState = ButtonRenderState.Normal;

			if (IsMouseOver)
			{
				renderState |= ButtonRenderState.MouseOver;
			}
			if (IsCaptured)
			{
				renderState |= ButtonRenderState.Capture;
			}
			if (IsFocused)
			{
				renderState |= ButtonRenderState.Focused;
			}
			if (!Enabled)
			{
				renderState |= ButtonRenderState.Disabled;
			}

			return renderState;
		}
	}
}
