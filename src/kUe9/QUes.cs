/*
 * Implements a callout panel that attaches to a target element, registers itself in that element's
 * host callout list, and shows itself inside a detached popup. dUed swaps the target, which
 * triggers UpdateHost to keep the host's Callouts list in step; the target's change event also
 * calls UpdateHost. JUeB shows the popup at most once per wasShown cycle, and ShowPopup rebuilds
 * the whole content tree each time. BuildContent then uses FillContent to pick the title and
 * buttons by bUe0.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;

namespace kUe9
{
	public class QUes : vUEa.oUEl
	{
		/// <summary>
		/// Reassign only through dUed, so the old and new targets are unregistered and registered
		/// and the host list is updated.
		/// </summary>
		private XOFN.YOFg target;
		/// <summary>
		/// Used for both Width and RO9Q in Initialize.
		/// </summary>
		public static readonly double AUev = 320;
		/// <summary>
		/// Fixed size of the rectangle returned by KUeY.
		/// </summary>
		public static readonly global::Geometry.Size2D yUen = new global::Geometry.Size2D(20, 20);
		public XOFN.YOFg WUet()
		{
			return this.target;
		}
		private void Initialize()
		{
			// When isFlat is true, OnPaint skips the shadowed background, the popup gets fUpm
			// false, and AllStates picks its alternate text.
			this.isFlat = global::Quaratia.Platform.PlatformEnumExtensions.U16i(B12G.C123.Information.oLJQ());
			this.Width = QUes.AUev;
			this.RO9Q(QUes.AUev);
			this.CornerRadius = 3;
			this.Padding = new BAW8.BoundingBox(10, 10);
			this.HorizontalAlignment = LayoutAlignment.Center;
			this.VerticalAlignment = LayoutAlignment.Fit;
			JU8a.Popup popup = new JU8a.Popup(true);
			popup.sUpf = true;
			popup.IsEnabled = true;
			popup.IsDetached = true;
			popup.EU29(true);
			popup.Opacity = BAW8.BoundingBox.Zero;
			// The popup hosts this panel as its content, so Show and Hide on BUeZ show and hide
			// this panel.
			popup.Content = this;
			popup.fUpm = !this.isFlat;
			popup.CloseOnClickOutside = true;
			this.BUeZ = popup;
			// Subscribes through WUet(), so a target must already be set when Initialize runs.
			this.WUet().XOHX(new EventHandler(this.OnTargetChanged));
			this.BUeZ.XU2m(new EventHandler(this.OnPopupChanged));
			this.QOHb(false);
			this.manager.HLvB(this);
		}
		public void dUed(XOFN.YOFg a)
		{
			// Assigning the same reference, including null to null, does nothing.
			if (this.target != a)
			{
				XOFN.YOFg previous = this.target;
				if (previous != null)
				{
					// Detaches from the old target before the field changes, so the old target
					// never keeps this instance after the swap.
					previous.POFI(this);
				}
				this.target = a;
				XOFN.YOFg current = this.target;
				if (current != null)
				{
					current.pOFV(this);
				}
				// Runs after the new target is stored, because UpdateHost reads the host through
				// WUet().
				this.UpdateHost();
			}
		}
		/// <summary>
		/// Moves this callout from the cached host FUee to the current target's host. For example,
		/// if the target moves from host A to host B, the callout is added to B if absent, removed
		/// from A, and FUee becomes B. With a null target nothing is added, the callout is removed
		/// from the old host, and FUee becomes null.
		/// </summary>
		private void UpdateHost()
		{
			XOFN.YOFg element = this.WUet();
			Quaratia.UI.Controls.ControlHost host = (element != null) ? element.Host : null;
			// The Contains check keeps each host's list free of duplicates.
			if (host != null && !host.Callouts.Contains(this))
			{
				host.Callouts.Add(this);
			}
			if (this.FUee != ((this.WUet() != null) ? this.WUet().Host : null))
			{
				Quaratia.UI.Controls.ControlHost previousHost = this.FUee;
				if (previousHost != null)
				{
					previousHost.Callouts.Remove(this);
				}
			}
			this.FUee = ((this.WUet() != null) ? this.WUet().Host : null);
		}
		private void OnTargetChanged(object a, EventArgs b)
		{
			this.UpdateHost();
		}
		public override void Dispose()
		{
			// Detaches from the target only when xOsn() is false.
			if (this.target != null && !this.target.xOsn())
			{
				this.target.POFI(this);
			}
			// Uses the cached FUee rather than the target's current host, since that is where
			// UpdateHost last added this callout.
			if (this.FUee != null && this.FUee.Callouts.Contains(this))
			{
				this.FUee.Callouts.Remove(this);
			}
			base.Dispose();
		}
		public override void OnPaint(f1JK.i1Ju a)
		{
			xAkU.PAk1 pak = a.a1Jl();
			// Reads this.panel, so in non-flat mode BuildContent must have run before painting.
			if (!this.isFlat)
			{
				// The shadow scope is disposed right after the rounded-rectangle fill. Its radius
				// of 3 matches the container's CornerRadius in BuildContent.
				using (eAZd.PAZt.bAZv(pak, new Dast.Effects.Shadow(true, 0.0, 0.0, 3.0, 0.0, KABK.fABu.jABk(150, 0, 0, 0)), this.panel.GO90()))
				{
					pak.nFgu(gUig.yUir.zUBD().PrimaryBackgroundColor.VABz(1), AAfl.ShapePath.CreateRoundedCornersRectangle(this.panel.GO90(), 3, new BAW8.BoundingBox(0), BoxModel.BorderBox, Position.All));
				}
			}
			// Children paint after the background so they appear on top of it.
			base.OnPaint(a);
		}
		public void cUeb()
		{
			this.manager.HLvB(this);
		}
		/// <summary>
		/// All eight ids map to TV0l values built from the same arguments.
		/// </summary>
		public static readonly Dictionary<QUes.CalloutId, tV0a.TV0l> cUeD = new Dictionary<QUes.CalloutId, tV0a.TV0l>
		{
			{
				QUes.CalloutId.InsertMenu,
				new tV0a.TV0l(10, 0, 0, 3814)
			},
			{
				QUes.CalloutId.ResizeConstraints,
				new tV0a.TV0l(10, 0, 0, 3814)
			},
			{
				QUes.CalloutId.DynamicWidgets,
				new tV0a.TV0l(10, 0, 0, 3814)
			},
			{
				QUes.CalloutId.AllStates,
				new tV0a.TV0l(10, 0, 0, 3814)
			},
			{
				QUes.CalloutId.ErrorStyleEffect,
				new tV0a.TV0l(10, 0, 0, 3814)
			},
			{
				QUes.CalloutId.AddConditions,
				new tV0a.TV0l(10, 0, 0, 3814)
			},
			{
				QUes.CalloutId.PushPull,
				new tV0a.TV0l(10, 0, 0, 3814)
			},
			{
				QUes.CalloutId.PushPullDP,
				new tV0a.TV0l(10, 0, 0, 3814)
			}
		};
		public bool vUeh()
		{
			return this.wasShown;
		}

		public void KUeo(bool a)
		{
			// Calls manager.fLvY only on a false-to-true transition. Setting false just clears the
			// flag.
			if (this.wasShown != a)
			{
				if (a)
				{
					this.manager.fLvY(this);
				}
				this.wasShown = a;
			}
		}
		private void OnPopupChanged(object a, EventArgs b)
		{
			// Invalidates the host's whole area from the origin to its Size, so both the target
			// and its Host must be non-null.
			this.WUet().Host.Invalidate(new global::Geometry.Rect(global::Quaratia.Geometry.Vector2D.Zero, this.WUet().Host.Size));
		}
		public void JUeB()
		{
			// Hiding through the close buttons does not clear wasShown, so the popup will not show
			// again until KUeo(false) is called.
			if (!this.vUeh())
			{
				this.ShowPopup(this.WUet());
				this.KUeo(true);
			}
		}
		/// <summary>
		/// Example: if uO9r() gives (100, 40) and BUeX is (5, -3), the result is a 20 by 20
		/// rectangle at (105, 37).
		/// </summary>
		public global::Geometry.Rect KUeY()
		{
			global::Quaratia.Geometry.Vector2D position = this.WUet().uO9r();
			double x = position.X + this.BUeX.X;
			position = this.WUet().uO9r();
			return new global::Geometry.Rect(new global::Quaratia.Geometry.Vector2D(x, position.Y + this.BUeX.Y), QUes.yUen);
		}
		private void ShowPopup(XOFN.YOFg a)
		{
			// The content is rebuilt and the position set before Show, so the popup opens with
			// fresh content at qUeS.
			this.BUeZ.Host = a;
			this.BuildContent();
			this.BUeZ.Position = this.qUeS;
			this.BUeZ.Show();
		}
		/// <summary>
		/// Popup position applied in ShowPopup.
		/// </summary>
		public global::Quaratia.Geometry.Vector2D qUeS;
		/// <summary>
		/// Selects which content FillContent adds.
		/// </summary>
		public QUes.CalloutId bUe0;
		/// <summary>
		/// The host this callout was last added to. UpdateHost and Dispose remove the callout from
		/// it.
		/// </summary>
		public Quaratia.UI.Controls.ControlHost FUee;
		public tV0a.TV0l IUeW;
		/// <summary>
		/// Offset added to the target's position in KUeY.
		/// </summary>
		public global::Quaratia.Geometry.Vector2D BUeX;
		public JU8a.Popup BUeZ;
		private dUeF.wUeL manager;
		private bool isFlat;
		private bool wasShown;
		private nUd5.yUdP titleLabel;
		private hOM0.wOMe contentStack;
		private vUEa.oUEl panel;

		private void BuildContent()
		{
			this.titleLabel = new nUd5.yUdP("", B12G.C123.v128().pUYL(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			nUd5.yUdP controlLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(401420)), B12G.C123.v128().pUYL(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			controlLabel.jLZp(lLQ0.ELQe.ULf1(401434));
			oOIL.zOIq controlButton = new oOIL.zOIq(lLQ0.ELQe.ULf1(92002), ControlSize.Regular, false, true, ControlContext.Panel);
			controlButton.Width = 90;
			controlButton.RO9Q(90);
			controlButton.hOIP(WindowlessControls.CustomDrawType.OK);
			oOIL.zOIq closeButton = new oOIL.zOIq();
			closeButton.UO9S(false);
			closeButton.Size = new global::Geometry.Size2D(15, 15);
			closeButton.BO9L(new global::Geometry.Size2D(15, 15));
			closeButton.JOyk(false);
			closeButton.hOIP(WindowlessControls.CustomDrawType.Close);
			// Both buttons hide the popup through OnCloseClicked.
			controlButton.GOLJ(new EventHandler<b14t.c14w>(this.OnCloseClicked));
			closeButton.GOLJ(new EventHandler<b14t.c14w>(this.OnCloseClicked));
			this.FillContent(this.bUe0);
			hOM0.wOMe header = new hOM0.wOMe(false, 5, true, null);
			header.WOFX(new XOFN.YOFg[]
			{
				this.titleLabel,
				controlLabel
			});
			WUWq.GridDefinition horizontalGrid = new WUWq.GridDefinition();
			// One fixed column of 260 holds three rows: the header, the content stack and the
			// button.
			horizontalGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.Fixed(260, double.MinValue) });
			horizontalGrid.bUWD(new iU02.GridSize[]
			{
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy
			});
			horizontalGrid.EUW5(18);
			horizontalGrid.KO99(new BAW8.BoundingBox(0, 0, 10, 0));
			horizontalGrid.DLlo(lLQ0.ELQe.ULf1(30244));
			horizontalGrid.WOFX(new XOFN.YOFg[]
			{
				header,
				this.contentStack,
				new vUEa.oUEl(LayoutAlignment.Near, LayoutAlignment.Center, default(BAW8.BoundingBox))
				{
					Content = controlButton
				}
			});
			hOM0.wOMe layout = new hOM0.wOMe(true, 0, true, null);
			layout.KO99(new BAW8.BoundingBox(20, 5, 5, 20));
			// The close button sits far-aligned above the grid.
			layout.WOFX(new XOFN.YOFg[]
			{
				new vUEa.oUEl(LayoutAlignment.Far, LayoutAlignment.Center, default(BAW8.BoundingBox))
				{
					Content = closeButton
				},
				horizontalGrid
			});
			vUEa.oUEl container = new vUEa.oUEl(LayoutAlignment.Near, LayoutAlignment.Center, default(BAW8.BoundingBox));
			container.Width = 300;
			container.RO9Q(300);
			container.CornerRadius = 3;
			container.DLlo(lLQ0.ELQe.ULf1(30244));
			this.panel = container;
			// Each call replaces the panel, so repeated showings do not stack old content.
			this.panel.vOFS(layout, true);
			this.vOFS(this.panel, true);
		}

		private void OnCloseClicked(object a, b14t.c14w b)
		{
			this.BUeZ.Hide();
		}

		private void FillContent(QUes.CalloutId a)
		{
			// Each case sets the title and adds one or two buttons to contentStack. Ids outside
			// the enum leave the title empty and add nothing.
			switch (a)
			{
			case QUes.CalloutId.InsertMenu:
				this.titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(401468));
				this.contentStack.WOFX(new XOFN.YOFg[]
				{
					new FUmZ.PlainButton(lLQ0.ELQe.ULf1(401494)),
					new FUmZ.PlainButton(lLQ0.ELQe.ULf1(401672))
				});
				return;
			case QUes.CalloutId.ResizeConstraints:
				this.titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(61686));
				this.contentStack.vOFS(new FUmZ.PlainButton(lLQ0.ELQe.ULf1(401954)), true);
				return;
			case QUes.CalloutId.DynamicWidgets:
				this.titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30150));
				this.contentStack.WOFX(new XOFN.YOFg[]
				{
					new hOM0.wOMe(true, 0, true, new XOFN.YOFg[]
					{
						new nUd5.yUdP(lLQ0.ELQe.ULf1(32726), B12G.C123.v128().pUYL(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true),
						new FUmZ.PlainButton(lLQ0.ELQe.ULf1(402128))
					}),
					new hOM0.wOMe(true, 0, true, new XOFN.YOFg[]
					{
						new nUd5.yUdP(lLQ0.ELQe.ULf1(84446), B12G.C123.v128().pUYL(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true),
						new FUmZ.PlainButton(lLQ0.ELQe.ULf1(402374))
					})
				});
				return;
			case QUes.CalloutId.AllStates:
			{
				this.titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(402698));
				// The button text is built by joining two fixed strings around the
				// isFlat-dependent part.
				string stateText = this.isFlat ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(402756)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(402732));
				this.contentStack.WOFX(new XOFN.YOFg[]
				{
					new FUmZ.PlainButton(lLQ0.ELQe.ULf1(402788) + stateText + lLQ0.ELQe.ULf1(402854)),
					new FUmZ.PlainButton(lLQ0.ELQe.ULf1(402924))
				});
				return;
			}
			case QUes.CalloutId.ErrorStyleEffect:
				this.titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(403182));
				this.contentStack.vOFS(new FUmZ.PlainButton(lLQ0.ELQe.ULf1(403222)), true);
				return;
			case QUes.CalloutId.AddConditions:
				this.titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(211334));
				this.contentStack.WOFX(new XOFN.YOFg[]
				{
					new FUmZ.PlainButton(lLQ0.ELQe.ULf1(403402)),
					new FUmZ.PlainButton(lLQ0.ELQe.ULf1(403524))
				});
				return;
			case QUes.CalloutId.PushPull:
				this.titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(403646));
				this.contentStack.WOFX(new XOFN.YOFg[]
				{
					new FUmZ.PlainButton(lLQ0.ELQe.ULf1(403668)),
					new FUmZ.PlainButton(lLQ0.ELQe.ULf1(403786))
				});
				return;
			case QUes.CalloutId.PushPullDP:
				// PushPullDP reuses the PushPull title but gets a single, different button.
				this.titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(403646));
				this.contentStack.vOFS(new FUmZ.PlainButton(lLQ0.ELQe.ULf1(403872)), true);
				return;
			default:
				return;
			}
		}

		static QUes()
		{
			// By C# rules, the static field initializers, including cUeD, finish before this body
			// runs.
			dLvA.DLvO.MTTr();
		}

		/// <summary>
		/// Declaration order gives the values 0 to 7. FillContent and cUeD both key on these
		/// values.
		/// </summary>
		public enum CalloutId
		{
			InsertMenu,
			ResizeConstraints,
			DynamicWidgets,
			AllStates,
			ErrorStyleEffect,
			AddConditions,
			PushPull,
			PushPullDP
		}
	}
}
