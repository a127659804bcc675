/*
 * A borderless tool window that is owned by the manager's client form, hosts toolbox content and
 * answers border hit-tests so it can be resized. Create registers the window with an editor, while
 * prr links it to a toolbox container, gives it the shared empty resize lists and a square minimum
 * size. While ToolboxContainer is set, location and size changes are copied into the container's
 * bounds, SetRectangle stops scaling by ContentScale, and CanDropAndSnap is true. CloseWindow
 * undoes the set-up in order: it unsubscribes the key handler, unregisters from the manager,
 * unlinks the container, then disposes and closes.
 */
using static Quaratia.Win32Wrapper.User32;
using UxuM = global::Quaratia.SizeD;
using Cvq;
using norratra;
using Prototyping.Windows;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GnV;
using Jr9;
using sxLR;
using bpp;
using xxDG;
using Px4R;
using vxqL = global::Geometry.Vector2D;
using v7X;
using vHC;
using System.Windows.Forms;
using IKm;
using mxjo;
using Ppf;
using gxqi;
using NxDD;
using oxKq;

namespace Ep3
{
public partial class kpV : dxL6, IToolWindow
{
	public override bool ForceWindowShadow {
		get {
			return true;
		}
	}

	A7p toolboxContainer;
	public A7p ToolboxContainer
	{
		get {
			return toolboxContainer;
		}
		set {
			toolboxContainer = value;
		}
	}

	rHT windowManager;
	public rHT WindowManager {
		get {
			return windowManager;
		}
		set {
			windowManager = value;
		}
	}

	vxqL headerMouseDownScreenLoc;
	public vxqL HeaderMouseDownScreenLoc {
		get {
			return headerMouseDownScreenLoc;
		}
		set {
			headerMouseDownScreenLoc = value;
		}
	}

	IEnumerable<IToolWindow> mouseDownAttachedWindowsForMove;
	public IEnumerable<IToolWindow> MouseDownAttachedWindowsForMove {
		get {
			return mouseDownAttachedWindowsForMove;
		}
		set {
			mouseDownAttachedWindowsForMove = value;
		}
	}

	brh<IToolWindow> mouseDownAttachedBottomForResize;
	public brh<IToolWindow> MouseDownAttachedBottomForResize {
		get {
			return mouseDownAttachedBottomForResize;
		}
		set {
			mouseDownAttachedBottomForResize = value;
		}
	}

	brh<IToolWindow> mouseDownAttachedRightForResize;
	public brh<IToolWindow> MouseDownAttachedRightForResize {
		get {
			return mouseDownAttachedRightForResize;
		}
		set {
			mouseDownAttachedRightForResize = value;
		}
	}

	Qxqy mouseDownWindowRect;
	public Qxqy MouseDownWindowRect {
		get {
			return mouseDownWindowRect;
		}
		set {
			mouseDownWindowRect = value;
		}
	}

	bool isMoving;
	public bool IsMoving {
		get {
			return isMoving;
		}
		set {
			isMoving = value;
		}
	}

	static readonly brh<IToolWindow> EmptyWindows = new brh<IToolWindow>();

	/// <summary>
	/// Indexed as [row][column], with rows top, middle and bottom and columns left, middle and
	/// right; the centre cell is HTNOWHERE, so WndProc passes it to the base handler.
	/// </summary>
	static readonly HitTestResult[][] HitTestTable = new HitTestResult[][]
	{
		new HitTestResult[] { HitTestResult.HTTOPLEFT, HitTestResult.HTTOP, HitTestResult.HTTOPRIGHT },
		new HitTestResult[] { HitTestResult.HTLEFT, HitTestResult.HTNOWHERE, HitTestResult.HTRIGHT },
		new HitTestResult[] { HitTestResult.HTBOTTOMLEFT, HitTestResult.HTBOTTOM, HitTestResult.HTBOTTOMRIGHT }
	};

	double minWidth;
	public double MovingThreshold {
		get {
			return 0.5;
		}
	}

	int ResizeBorderWidth()
	{
		return (int)(5*ContentScale);
	}
	
	double GetMinWidth()
	{
		return minWidth;
	}
	
	public void jTMn(double a)
	{
		minWidth = a;
	}
	
	double GetMinHeight()
	{
		return minHeight;
	}
	
	double minHeight;
	public void gTM6(double a)
	{
		minHeight = a;
	}
	
	public override Size MinimumSize {
		get {
			// The stored minimums are unscaled and are multiplied by ContentScale here; for
			// example, 100 x 80 at scale 1.5 gives 150 x 120.
			return VxjY.bBst(new UxuM(GetMinWidth(), GetMinHeight())*ContentScale);
		}
	}
	
	/// <summary>
	/// The window belongs to the manager that placed it; CreateWindow does the rest of the set-up.
	/// </summary>
	kpV(rHT a)
	{
		VxDz.txDm.oWct5B();
		WindowManager = a;
	}

	public static kpV Create(object editor, object manager, Qxqy r)
	{
		kpV toolbox = CreateWindow(editor, manager, r);
		((vKw)editor).yyEZ(toolbox);
		return toolbox;
	}
	
	public static kpV prr(object toolBox, object manager, Qxqy r)
	{
		kpV toolbox = CreateWindow(toolBox, manager, r);
		toolbox.ToolboxContainer = (A7p)toolBox;
		// The same static instance is given to every window created through prr.
		brh<IToolWindow> empty = EmptyWindows;
		toolbox.MouseDownAttachedRightForResize = empty;
		toolbox.MouseDownAttachedBottomForResize = empty;
		((JnP)toolBox).Location = new vxqL(0, 0);
		((A7p)toolBox).PtwN(toolbox);
		// Runs after ToolboxContainer is set, so the container's size and bounds are also updated.
		toolbox.UpdateContentSize();
		// The same value is used for both minimum height and minimum width.
		double minSize = norratra.HtN.Current.ovnO();
		toolbox.gTM6(minSize);
		toolbox.jTMn(minSize);
		return toolbox;
	}
	
	static kpV CreateWindow(object a, object b, Qxqy c)
	{
		// The owner form is read from the manager's client before the window is built, and it
		// becomes the new window's Owner.
		dxL6 owner = (dxL6)(object)((rHT)b).Client.RCAD();
		kpV toolbox = new kpV((rHT)b);
		toolbox.FormBorderStyle = FormBorderStyle.None;
		toolbox.MinimizeBox = false;
		toolbox.MaximizeBox = false;
		toolbox.ShowInTaskbar = false;
		toolbox.ShowIcon = false;
		kpV result = toolbox;
		((rHT)b).DI3(result);
		toolbox.Owner = (Form)owner;
		toolbox.Location = VxjY.DBsw(c.Location);
		// The requested size is scaled by the new window's own ContentScale, and that one scaled
		// size goes to Init, the host and the form.
		UxuM size = c.Size*result.ContentScale;
		toolbox.Init(false, size);
		toolbox.Host.ksFn((JnP)a);
		toolbox.Host.Ms2R(size);
		toolbox.Size = VxjY.bBst(size);
		toolbox.Host.js2J(false);
		toolbox.Content.MBL9 = new tpW(toolbox);
		toolbox.CommandKeyPressed += new EventHandler<gv7>(toolbox.OnCommandKeyPressed);
		toolbox.ShowInTaskbar = false;
		return toolbox;
	}
	
	protected override void OnMouseEnter(EventArgs a)
	{
		base.OnMouseEnter(a);
	}
	
	protected override void OnLocationChanged(EventArgs a)
	{
		if (ToolboxContainer != null)
		{
			// Copies the new screen location into the container's bounds before the base raises
			// LocationChanged.
			ToolboxContainer.Ptwn().Bounds.Location = VxjY.HBsW(base.Location);
		}
		base.OnLocationChanged(a);
	}
	
	protected override void OnSizeChanged(EventArgs a)
	{
		base.OnSizeChanged(a);
		UpdateContentSize();
	}
	
	void UpdateContentSize()
	{
		// Converts the client size back to unscaled units; for example, a 300 x 200 client at
		// content scale 1.5 gives 200 x 133.3.
		UxuM a = VxjY.SBsJ(base.ClientSize)/(double)ControlScaleExtensions.Scale(Content);
		// Only the first host child is resized, and only when the host has at least one.
		if (Host != null && System.Linq.Enumerable.Any<JnP>(Host.Hs2M()))
		{
			System.Linq.Enumerable.First<JnP>(Host.Hs2M()).Size = a;
		}
		if (ToolboxContainer != null)
		{
			ToolboxContainer.Size = a;
			ToolboxContainer.Ptwn().Bounds.Size = ToolboxContainer.Size;
		}
	}
	global::Geometry.Vector2D IToolWindow.Location {
		get {
			return VxjY.HBsW(base.Location);
		}
		set {
			base.Location = VxjY.DBsw(value);
		}
	}

	UxuM IToolWindow.Size {
		get {
			return VxjY.SBsJ(base.Size);
		}
	}

	UxuM IToolWindow.ClientSize {
		get {
			return VxjY.SBsJ(base.ClientSize);
		}
	}

	public void BeforeDrag()
	{
	}

	public void CloseWindow()
	{
		CommandKeyPressed -= new EventHandler<gv7>(OnCommandKeyPressed);
		// The manager is told about the window before the reference is cleared.
		this.WindowManager.mI1(this);
		WindowManager = null;
		if (ToolboxContainer != null)
		{
			ToolboxContainer.PtwN(null);
			ToolboxContainer = null;
		}
		MenuHost.Dispose();
		base.Close();
	}

	void OnCommandKeyPressed(object a, gv7 b)
	{
		// When rvPx reports true, the key is not forwarded.
		if (b.rvPx())
		{
			return;
		}
		rHT manager = WindowManager;
		// With no manager, or a client that is not hdw.Xdn, the key is dropped.
		opO client = (manager != null) ? manager.Client : null;
		hdw.Xdn a2 = client as hdw.Xdn;
		if (a2 != null)
		{
			a2.kRj(b);
		}
	}

	public override void PopDialogSize()
	{
	}

	public override void PushDialogSize(UxuM a, bool b)
	{
	}

	public void SetOpacity(double a)
	{
		base.Opacity = a;
	}
	
	protected override void WndProc(ref Message a)
	{
		if (a.Msg == 132)
		{
			// When resizing is off, every hit becomes HTNOWHERE, so the message always goes to the
			// base handler.
			HitTestResult hit = AllowResize ? HitTest(a.LParam) : HitTestResult.HTNOWHERE;
			if (hit != HitTestResult.HTNOWHERE)
			{
				// Any other result, including HTCLIENT for points outside the border ring, answers
				// message 132 directly without calling the base handler.
				a.Result = new IntPtr((int)hit);
				return;
			}
		}
		
		base.WndProc(ref a);
	}
	
	HitTestResult HitTest(nint a)
	{
		// The packed parameter is split into y and x in that out order.
		AxD8.RJiB(a, out int y, out int x);
		if (ATMp().IsVisible(x, y))
		{
			OxDe rct;
			CxK7.eJBb(base.Handle, out rct);
			int row = 1;
			int column = 1;
			// Example: at ContentScale 1.5 the border is 7 px (7.5 truncated); with rect left 100,
			// top 200, right 400, bottom 500, the point (103, 350) gets column 0 and row 1, which
			// is HTLEFT.
			if (y <= rct.sJgT + ResizeBorderWidth())
			{
				row = 0;
			}
			else if (y >= rct.BJgv - ResizeBorderWidth())
			{
				row = 2;
			}
			
			if (x <= rct.VJgy + ResizeBorderWidth())
			{
				column = 0;
			}
			else if (x >= rct.nJg0 - ResizeBorderWidth())
			{
				column = 2;
			}
			
			return HitTestTable[row][column];
		}
		return HitTestResult.HTCLIENT;
	}
	
	/// <summary>
	/// Builds a new Region each call: the window rectangle minus an inner rectangle inset by the
	/// border width on every side, leaving only the resize ring.
	/// </summary>
	public Region ATMp()
	{
		OxDe a;
		CxK7.eJBb(base.Handle, out a);
		Rectangle rect = new Rectangle(a.VJgy, a.sJgT, a.Width, a.Height);
		Region result = new Region(rect);
		rect.X += ResizeBorderWidth();
		rect.Y += ResizeBorderWidth();
		rect.Width -= ResizeBorderWidth() * 2;
		rect.Height -= ResizeBorderWidth() * 2;
		result.Exclude(rect);
		return result;
	}
	
	bool allowResize = true;
	public bool AllowResize {
		get {
			return allowResize;
		}
		set {
			allowResize = value;
		}
	}

	public bool CanDropAndSnap {
		get {
			// True only while a toolbox container is attached.
			return !IsFloating();
		}
	}
	
	bool IsFloating()
	{
		return ToolboxContainer == null;
	}
	
	public void SetRectangle(Qxqy a)
	{
		UxuM size;
		if (IsFloating())
		{
			// A floating window takes unscaled sizes and scales them here, while a window with a
			// container uses the size as given; the location is converted the same way in both
			// cases.
			size = a.Size*ContentScale;
		}
		else
		{
			size = a.Size;
		}
		Host.Ms2R(size);
		base.Size = VxjY.bBst(size);
		base.Location = VxjY.DBsw(a.Location);
	}
	
	public void SetMinSize(UxuM a)
	{
		jTMn(a.Width);
		gTM6(a.Height);
	}
}

}
