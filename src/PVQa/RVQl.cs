/*
 * A borderless floating window, owned by the manager client's window, that hosts a single content
 * control, either an editor or a toolbox panel, and registers itself with a window manager. Both
 * factory methods go through CreateWindow, which sets ownership, location, scaled size and the
 * hosted control; the toolbox path also links the panel back to the window and sets a minimum
 * size. Size and location changes are passed on to the hosted control and the toolbox host. When
 * AllowResize is set, WndProc turns a border band ResizeBorderWidth pixels wide into resize hit
 * codes, and CloseWindow undoes the registration and links before closing.
 */
using System;
using System.Linq;

namespace PVQa
{
	// This is an top-level window owned by application window.
	public class RVQl : TqOI.DqOV, TdB.Ddi
	{
		// Ensure that we can show a shadow around this window.
		public override bool ForceWindowShadow { get { return true; } }

		private grNJ.ToolBoxPanel toolboxContainer;
		public grNJ.ToolBoxPanel ToolboxContainer { get { return toolboxContainer; } set { toolboxContainer = value; } }
		private Nd3.FdY windowManager; // window manager
		public Nd3.FdY WindowManager { get { return windowManager; } set { windowManager = value; } }
		private global::Quaratia.Geometry.Vector2D headerMouseDownScreenLoc;
		public global::Quaratia.Geometry.Vector2D HeaderMouseDownScreenLoc { get { return headerMouseDownScreenLoc; } set { headerMouseDownScreenLoc = value; } }

		private System.Collections.Generic.IEnumerable<TdB.Ddi> mouseDownAttachedWindowsForMove;
		public System.Collections.Generic.IEnumerable<TdB.Ddi> MouseDownAttachedWindowsForMove { get { return mouseDownAttachedWindowsForMove; } set { mouseDownAttachedWindowsForMove = value; } }
		private zVPW.PVPe<TdB.Ddi> mouseDownAttachedBottomForResize;
		public zVPW.PVPe<TdB.Ddi> MouseDownAttachedBottomForResize { get { return mouseDownAttachedBottomForResize; } set { mouseDownAttachedBottomForResize = value; } }
		private zVPW.PVPe<TdB.Ddi> mouseDownAttachedRightForResize;
		public zVPW.PVPe<TdB.Ddi> MouseDownAttachedRightForResize { get { return mouseDownAttachedRightForResize; } set { mouseDownAttachedRightForResize = value; } }
		private global::Geometry.Rect mouseDownWindowRect;
		public global::Geometry.Rect MouseDownWindowRect { get { return mouseDownWindowRect; } set { mouseDownWindowRect = value; } }
		private bool isMoving;
		public bool IsMoving { get { return isMoving; } set { isMoving = value; } }
		public double MovingThreshold { get { return 0.5; } }

		/// <summary>
		/// Scales with ContentScale and truncates, so a scale of 1.5 gives (int)7.5 = 7 pixels.
		/// </summary>
		private int ResizeBorderWidth() => (int)(5 * ContentScale);
		/// <summary>
		/// One shared empty instance, assigned by owu to both resize attachment properties of
		/// toolbox windows.
		/// </summary>
		private static readonly zVPW.PVPe<TdB.Ddi> NoAttachedWindows = new zVPW.PVPe<TdB.Ddi>();

		private double minimumWidth;
		private double GetMinimumWidth() => minimumWidth;
		public void zVQ4(double width) => minimumWidth = width;
		private double minimumHeight;
		private double GetMinimumHeight() => minimumHeight;
		public void fVQ2(double height) => minimumHeight = height;
		/// <summary>
		/// Minimums are stored unscaled and multiplied by ContentScale when read, so 100 by 80 at
		/// scale 2 becomes 200 by 160 before conversion.
		/// </summary>
		public override System.Drawing.Size MinimumSize => oqVl.KqVK.cqVk(new global::Geometry.Size2D(GetMinimumWidth(), GetMinimumHeight()) * ContentScale);

		public static RVQl Create(object editor, object manager, global::Geometry.Rect r)
		{
			// The window is handed to the editor through Vc5P only after CreateWindow has fully
			// built it.
			var b = CreateWindow(editor, manager, r);
			((qc50.hc5e)editor).Vc5P(b);
			return b;
		}

		public static RVQl owu(object toolBox, object manager, global::Geometry.Rect r)
		{
			var b = CreateWindow(toolBox, manager, r);
			b.ToolboxContainer = (grNJ.ToolBoxPanel)toolBox;
			b.MouseDownAttachedRightForResize = b.MouseDownAttachedBottomForResize = NoAttachedWindows;
			((XOFN.YOFg)toolBox).Location = new global::Quaratia.Geometry.Vector2D(0, 0);
			((grNJ.ToolBoxPanel)toolBox).FloatingWindow = b;
			// Runs after the panel's FloatingWindow link is set, so the panel is sized to the new
			// client area straight away.
			b.UpdateContentSize();
			// The same value is used as both the minimum width and the minimum height.
			var minimum = gUig.yUir.Current.QUGF();
			b.fVQ2(minimum);
			b.zVQ4(minimum);
			return b;
		}

		private static RVQl CreateWindow(object container, object manager, global::Geometry.Rect rect)
		{
			// The owner is read from the manager's client first, but it is only assigned after the
			// window is registered with zdG.
			var owner = (TqOI.DqOV)((Nd3.FdY)manager).Client.KLnS();
			var u = new RVQl((Nd3.FdY)manager);
			u.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			u.MinimizeBox = u.MaximizeBox = u.ShowInTaskbar = u.ShowIcon = false;
			((Nd3.FdY)manager).zdG(u);
			u.Owner = owner;
			u.Location = oqVl.KqVK.GqVa(rect.Location);
			// The scaled size is used three times below: for Init, for the host's content size and
			// for the form size.
			var size = rect.Size * u.ContentScale;
			u.Init(false, size);
			u.Host.AddControl((XOFN.YOFg)container);
			u.Host.ContentSize = size;
			u.Size = oqVl.KqVK.cqVk(size);
			u.Host.ScrollEnabled = false;
			var content = new UVmF.hVmL(u);
			u.Content.wLVU = content;
			// CloseWindow removes this handler, so both steps must stay paired.
			u.CommandKeyPressed += u.OnCommandKeyPressed;
			u.ShowInTaskbar = false;
			return u;
		}

		protected override void OnMouseEnter(System.EventArgs e)
		{
			base.OnMouseEnter(e);
		}

		protected override void OnLocationChanged(System.EventArgs e)
		{
			if (ToolboxContainer != null)
			{
				// Keeps the toolbox host at the form's location, converted to the geometry type.
				ToolboxContainer.Definition.Host.Location = oqVl.KqVK.tqV8(base.Location);
			}
			base.OnLocationChanged(e);
		}

		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged(e);
			UpdateContentSize();
		}

		private void UpdateContentSize()
		{
			// Dividing by the content scale gives the hosted control unscaled units: a 300-pixel
			// client at scale 1.5 becomes 200.
			var size = oqVl.KqVK.cqV2(base.ClientSize) / Fqiv.nqif.Scale(Content);
			if (Host != null)
			{
				if (Host.Controls.Any())
				{
					// Only the first hosted control is resized.
					Host.Controls.First().Size = size;
				}
			}
			if (ToolboxContainer != null)
			{
				ToolboxContainer.Size = size;
				ToolboxContainer.Definition.Host.Size = ToolboxContainer.Size;
			}
		}

		/// <summary>
		/// These explicit interface members convert between the form's drawing types and the
		/// geometry types.
		/// </summary>
		global::Quaratia.Geometry.Vector2D TdB.Ddi.Location { get => oqVl.KqVK.tqV8(base.Location); set => base.Location = oqVl.KqVK.GqVa(value); }
		global::Geometry.Size2D TdB.Ddi.Size => oqVl.KqVK.cqV2(base.Size);
		global::Geometry.Size2D TdB.Ddi.ClientSize => oqVl.KqVK.cqV2(base.ClientSize);
		public void BeforeDrag()
		{
		}

		public void CloseWindow()
		{
			// Teardown order: unsubscribe, unregister from the manager, then clear the manager
			// reference. The toolbox link is cleared on both sides before the form is disposed and
			// closed.
			CommandKeyPressed -= OnCommandKeyPressed;
			WindowManager.udE(this);
			WindowManager = null;
			if (ToolboxContainer != null)
			{
				ToolboxContainer.FloatingWindow = null;
				ToolboxContainer = null;
			}
			this.UqO3().Dispose();
			base.Close();
		}

		private void OnCommandKeyPressed(object sender, S18i.p18b e)
		{
			if (e.L18v())
			{
				return;
			}
			// Keys go on only when the manager's client implements IVdK; a null manager just ends
			// the call.
			var c = WindowManager?.Client as VVdl.IVdK;
			if (c == null)
			{
				return;
			}
			c.m9v(e);
		}

		public override void PopDialogSize()
		{
			// NOP
		}

		public override void PushDialogSize(global::Geometry.Size2D size, bool flag)
		{
			// NOP
		}

		public void SetOpacity(double opacity) => base.Opacity = opacity;

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			if (m.Msg != 132) // NCHITTEST
			{
				base.WndProc(ref m);
				return;
			}
			var hit = Quaratia.Win32Wrapper.User32.HitTestResult.HTNOWHERE;
			if (AllowResize)
			{
				hit = HitTestBorder(m.LParam);
			}
			// HTNOWHERE means resizing is off or the point lies in the center cell, so default
			// processing decides.
			if (hit == Quaratia.Win32Wrapper.User32.HitTestResult.HTNOWHERE)
			{
				base.WndProc(ref m);
				return;
			}
			// Returning an edge or corner code makes the system treat that spot as a resize
			// handle.
			m.Result = (nint)(int)hit;
		}

		/// <summary>
		/// Indexed [row][column], with rows top, middle and bottom and columns left, middle and
		/// right; the center cell is HTNOWHERE.
		/// </summary>
		private static readonly Quaratia.Win32Wrapper.User32.HitTestResult[][] HitTestResults = new Quaratia.Win32Wrapper.User32.HitTestResult[][]
		{
			new Quaratia.Win32Wrapper.User32.HitTestResult[] { Quaratia.Win32Wrapper.User32.HitTestResult.HTTOPLEFT, Quaratia.Win32Wrapper.User32.HitTestResult.HTTOP, Quaratia.Win32Wrapper.User32.HitTestResult.HTTOPRIGHT },
			new Quaratia.Win32Wrapper.User32.HitTestResult[] { Quaratia.Win32Wrapper.User32.HitTestResult.HTLEFT, Quaratia.Win32Wrapper.User32.HitTestResult.HTNOWHERE, Quaratia.Win32Wrapper.User32.HitTestResult.HTRIGHT },
			new Quaratia.Win32Wrapper.User32.HitTestResult[] { Quaratia.Win32Wrapper.User32.HitTestResult.HTBOTTOMLEFT, Quaratia.Win32Wrapper.User32.HitTestResult.HTBOTTOM, Quaratia.Win32Wrapper.User32.HitTestResult.HTBOTTOMRIGHT }
		};

		private Quaratia.Win32Wrapper.User32.HitTestResult HitTestBorder(nint lParam)
		{
			ELmT.xLmH.xLmm(lParam, out int y, out int x);
			// Points outside the border ring from oVQz are reported as client area, not as resize
			// edges.
			if (!oVQz().IsVisible(x, y))
			{
				return Quaratia.Win32Wrapper.User32.HitTestResult.HTCLIENT;
			}
			hLHR.dLHC.GLjD(base.Handle, out gLh9.lLhs rect);
			int row, column;
			// With top 100, bottom 400 and a border of 5: y=104 gives row 0, y=396 gives row 2 and
			// y=200 gives row 1. The top test is inclusive and the bottom test is exclusive, and
			// columns follow the same rule.
			if (y <= rect.wLhX + ResizeBorderWidth())
			{
				row = 0;
			}
			else if (y < rect.NLhS - ResizeBorderWidth())
			{
				row = 1;
			}
			else
			{
				row = 2;
			}
			if (x <= rect.iLhW + ResizeBorderWidth())
			{
				column = 0;
			}
			else if (x < rect.aLhZ - ResizeBorderWidth())
			{
				column = 1;
			}
			else
			{
				column = 2;
			}
			return HitTestResults[row][column];
		}

		public System.Drawing.Region oVQz()
		{
			hLHR.dLHC.GLjD(base.Handle, out gLh9.lLhs rect);
			// Builds a ring: the full rectangle minus one inset by the border width on every side,
			// so 200 by 100 with a border of 5 leaves an inner 190 by 90.
			var b = new System.Drawing.Rectangle { X = rect.iLhW, Y = rect.wLhX, Width = rect.Width, Height = rect.Height };
			var c = b;
			c.X = c.X + ResizeBorderWidth();
			c.Y = c.Y + ResizeBorderWidth();
			c.Width = c.Width - (ResizeBorderWidth() * 2);
			c.Height = c.Height - (ResizeBorderWidth() * 2);
			var e = new System.Drawing.Region(b);
			e.Exclude(c);
			return e;
		}

		private bool allowResize;
		public bool AllowResize { get { return allowResize; } set { allowResize = value; } }
		/// <summary>
		/// Only windows that host a toolbox can drop and snap.
		/// </summary>
		public bool CanDropAndSnap => !IsStandalone();
		private bool IsStandalone() => ToolboxContainer == null;
		public void SetRectangle(global::Geometry.Rect rect)
		{
			// Standalone windows scale the rectangle's size by ContentScale, while toolbox windows
			// use it unchanged.
			var size = rect.Size * (IsStandalone() ? ContentScale : 1);
			Host.ContentSize = size;
			base.Size = oqVl.KqVK.cqVk(size);
			base.Location = oqVl.KqVK.GqVa(rect.Location);
		}

		public void SetMinSize(global::Geometry.Size2D size)
		{
			// Stores unscaled values, which MinimumSize scales when it is read.
			zVQ4(size.Width);
			fVQ2(size.Height);
		}
	}
}
