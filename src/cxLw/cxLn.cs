/*
 * Hosts a set of elements and diagram overlays inside a panel-renderer view, which is reached
 * through wBah() and set with EBaM, and converts between logical units and the view's scaled
 * pixels by multiplying or dividing by ControlScaleExtensions.Scale. Each element's content is
 * placed either as a child control of the view or as an embedded item under the view's root panel,
 * and qBxj repositions every element. Most members dereference the view without a null check, so
 * EBaM must be called first. The instance also serves as the drop source it passes to the native
 * DoDragDrop.
 */
namespace cxLw;

#pragma warning disable CS0108

public class cxLn : tn0.Vnt, SxeM.txei, System.IDisposable {

	/// <summary>
	/// Set by rCEY and cleared by the disposable it returns, or at the start of eCE6.
	/// </summary>
	private bool suppressed;

    private rxLf.IPanelRenderer hostView;
    /// <summary>
    /// One overlay per diagram: SCER uses Dictionary.Add, which throws on a diagram that already
    /// has one.
    /// </summary>
    private System.Collections.Generic.Dictionary<lxqj.DiagramBase, Px4a.Qx4u> overlays;
    /// <summary>
    /// Elements in the order they were added; qBxj walks this list to reposition them.
    /// </summary>
    private System.Collections.Generic.List<GOm.vOw> elements;
    public rxLf.IPanelRenderer wBah() {
        return this.hostView;
    }
    public void EBaM(rxLf.IPanelRenderer a) {
        this.hostView=a;
    }
    public cxLn() {
        VxDz.txDm.oWct5B();
        this.overlays=new System.Collections.Generic.Dictionary<lxqj.DiagramBase, Px4a.Qx4u>();
        this.elements=new System.Collections.Generic.List<GOm.vOw>();
    }
    /// <summary>
    /// Overlays are released before the view, and only if a view was set; the collections are left
    /// as they are.
    /// </summary>
    public void Dispose() {
        foreach(var overlay in this.overlays.Values) {
            overlay.sBiF();
        }
        var view=this.wBah();
        if(view!=null) {
            view.Dispose();
        }
        return;
    }

	[System.Runtime.InteropServices.DllImport("ole32.dll", EntryPoint="DoDragDrop")]
	private static extern int DoDragDrop(System.Runtime.InteropServices.ComTypes.IDataObject p0,SxeM.txei p1,int p2,int[] p3);

    /// <summary>
    /// Logical size is the pixel size divided by the scale, so a 200x100 view at scale 2 reports
    /// 100x50; zero when no view is set.
    /// </summary>
    public override global::Quaratia.SizeD SCGZ() {
        gxqi.Qxqy bounds;
        var view=this.wBah();
        if(view==null) {
            return global::Quaratia.SizeD.Zero;
        } else {
            bounds=view.Rect;
        }
        return bounds.Size / Px4R.ControlScaleExtensions.Scale(this.wBah());
    }
	/// <summary>
	/// Unlike SCGZ this returns raw pixels and assumes a view is set.
	/// </summary>
	public override global::Quaratia.SizeD rCGN() {
        return this.wBah().Rect.Size;
    }
    public override global::Geometry.Vector2D yCE5() {
        cxDy.rxDb state;
        oxKq.CxK7.FJBx(out state);
        return txLv.FxL2.TBRI(state);
    }

    public override bool WCEF() {
        return this.activeFlag;
    }
    public override void CCEc(bool a) {
        this.activeFlag=a;
    }
    private bool activeFlag;
    private uxLV.oxLP rootPanel;
    private uxLV.oxLP GetRootPanel() {
        return this.rootPanel;
    }
    private void SetRootPanel(uxLV.oxLP a) {
        this.rootPanel=a;
    }
	/// <summary>
	/// An ox4y.jx4b becomes a child control of the view; an ex4r goes under the view's root panel,
	/// which is cached in rootPanel for ACEM and positioned at once through CCEQ. Any other content
	/// is only recorded in the list.
	/// </summary>
	public override void dCEA(GOm.vOw a) {
        this.elements.Add(a);
        var target=a.FsOb().bC1w();
        if (target is ox4y.jx4b child) {
            this.wBah().AddChild(child);
        } else if (target is Bx4l.ex4r embedded) {
            SetRootPanel(this.wBah().Root);
            this.GetRootPanel().OBLb(embedded);
            this.CCEQ(a);
        } else {
            return;
        }
    }
    public override Ix7j.jx7C ACE4(Quaratia.Platform.RichTextServices.LineHeightOptions a) {
        return this.wBah().MeasureText(a);
    }
	public override void QCE2() {
    }
	/// <summary>
	/// The native call runs the drag loop with this instance as drop source; the effect it writes
	/// into the array is not read, and the requested effects b are returned.
	/// </summary>
	public override Quaratia.Platform.AxDragDropEffects eCE6(I2Z.b24 a,Quaratia.Platform.AxDragDropEffects b) {
        this.ClearSuppressed();
        int[] effect=new int[1];
        cxLn.DoDragDrop((System.Runtime.InteropServices.ComTypes.IDataObject)a.HvR3().NativeObject,this,(int)b,effect);
        return b;
    }	 
    /// <summary>
    /// Each link from view to root to window is checked, so this does nothing while the view is
    /// detached.
    /// </summary>
    public override void qCEv() {
        var view=this.wBah();
        if(view==null) {
        } else {
            var root=view.Root;
            if(root==null) {
            } else {
                var window=root.Window;
                if((object)window==null) {
                } else {
                    window.HideToolTip();
                }
            }
        }
        return;
    }
	/// <summary>
	/// Maps a view point through rCdH and divides by the scale to get logical units; returned
	/// unchanged when no view is set.
	/// </summary>
	public override global::Geometry.Vector2D XCEg(global::Geometry.Vector2D a) {
        var view=this.wBah();
        if(view==null) {
            return a;
        } else {
            return view.rCdH(a) / Px4R.ControlScaleExtensions.Scale(this.wBah());
        }
    }
	/// <summary>
	/// Inverse of XCEg: scales first, so (10,5) at scale 1.5 becomes (15,7.5) before wCdd.
	/// </summary>
	public override global::Geometry.Vector2D lCEW(global::Geometry.Vector2D a) {
        global::Geometry.Vector2D scaled;
        if(this.wBah()==null) {
            return a;
        } else {
            scaled=a * Px4R.ControlScaleExtensions.Scale(this.wBah());
        }
        return this.wBah().wCdd(scaled);
    }
    public override void HCSw(gxqi.Qxqy a) {
        var view=this.wBah();
        if(view==null) {
        } else {
            view.eCHJ().jBic((a * Px4R.ControlScaleExtensions.Scale(this.wBah())));
        }
        return;
    }
	/// <summary>
	/// Registers the overlay both in the map, so HCSw can find it, and as an element of the view.
	/// </summary>
	public override void SCER(lxqj.DiagramBase a) {
        var overlay=new Px4a.Qx4u(this.wBah(),a);
        this.overlays.Add(a,overlay);
        this.wBah().AddElement(overlay);
    }
    /// <summary>
    /// An unknown diagram is ignored; a null rectangle is passed through as null, otherwise it is
    /// multiplied by the scale and has the view's GetOffset subtracted before jBic.
    /// </summary>
    public override void HCSw(lxqj.DiagramBase a,gxqi.Qxqy? b=null) {
        if(this.overlays.ContainsKey(a)) {
            var overlay=this.overlays[a];
            gxqi.Qxqy? result;
            var requested=b;
            var scale=Px4R.ControlScaleExtensions.Scale(this.wBah());
            gxqi.Qxqy? scaled;
            if(!requested.HasValue) {
                gxqi.Qxqy? none;
                none=null;
                scaled=none;
            } else {
                scaled=requested.GetValueOrDefault() * scale;
            }
            var scaledRect=scaled;
            var offset=this.wBah().GetOffset();
            gxqi.Qxqy? shifted;
            if(!scaledRect.HasValue) {
                gxqi.Qxqy? empty;
                empty=null;
                shifted=empty;
            } else {
                shifted=scaledRect.GetValueOrDefault() - offset;
            }
            result=shifted;
            overlay.jBic(result);
        }
    }
	/// <summary>
	/// List.Remove does nothing for an element that was never added; the embedded branch relies on
	/// rootPanel having been cached by an earlier dCEA.
	/// </summary>
	public override void ACEM(GOm.vOw a) {
        var target=a.FsOb().bC1w();
        this.elements.Remove(a);
        if (target is ox4y.jx4b child) {
            this.wBah().RemoveChild(child);
        } else if (target is Bx4l.ex4r embedded) {
            this.GetRootPanel().BBLD(embedded);
        } else {
            return;
        }
    }
	/// <summary>
	/// The point is converted to screen coordinates by the control a before the tooltip with text c
	/// is shown.
	/// </summary>
	public override void HCEr(GnV.JnP a,global::Geometry.Vector2D b,string c) {
        global::Geometry.Vector2D location;
        location=a.PointToScreen(b);
        var root=this.wBah().Root;
        if(root==null) {
            return;
        } else {
            root.Window.ShowToolTip(location,c);
        }
    }
    /// <summary>
    /// Re-entry guard: the first caller gets a disposable that clears the flag, and any call made
    /// while it is set gets null, which callers must allow for.
    /// </summary>
    public override System.IDisposable rCEY() {
        if(this.suppressed) {
            return null;
        } else {
            this.suppressed = true;
            return new Disposables.DisposableAction(this.ClearSuppressed);
        }
    }

    private void ClearSuppressed() {
        this.suppressed = false;
    }

    /// <summary>
    /// Depth-first, so descendants' hosts are refreshed before this control's own host.
    /// </summary>
    private void RefreshChildHosts(ox4y.jx4b a) {
        foreach(var child in a.Children) {
            this.RefreshChildHosts(child);
        }
        var host=a.Host;
        if(host==null) {
        } else {
            host.qBxj();
        }
        return;
    }
    /// <summary>
    /// Called on nested hosts by RefreshChildHosts, so a reposition cascades down through hosted
    /// content.
    /// </summary>
    public void qBxj() {
        foreach(var element in this.elements) {
            this.CCEQ(element);
        }
        return;
    }
    /// <summary>
    /// Intersects the view's absolute rectangle with each ancestor's, leaving the part no parent
    /// clips away.
    /// </summary>
    private gxqi.Qxqy GetVisibleBounds() {
        gxqi.Qxqy bounds;
        bounds=Px4R.ControlScaleExtensions.AbsoluteRect(this.wBah());
        var view = this.wBah();
        while(view.GetParent()!=null) {
            bounds=bounds.Intersection(Px4R.ControlScaleExtensions.AbsoluteRect(view.GetParent()));
            view=view.GetParent();
        }
        return bounds;
    }
	/// <summary>
	/// Position and size are converted to pixels; only height is clamped, so a height of -3 at
	/// scale 2 gives -6 and then 0, while width is kept as computed. Missing content skips
	/// placement.
	/// </summary>
	public override void CCEQ(GOm.vOw a) {
        var position=a.PointToHost(a.RsOd(),true);
        var scale=Px4R.ControlScaleExtensions.Scale(this.wBah());
        var scaledPosition=position * scale;
        global::Quaratia.SizeD size;
        var scaledSize=(a.Size + a.zsOH()) * scale;
        size=new global::Quaratia.SizeD(scaledSize.Width,System.Math.Max(scaledSize.Height,0));
        var content=a.FsOb();
        if(content==null) {
        } else {
            var target=content.bC1w();
            if (target is ox4y.jx4b child) {
                // Rect and visibility are set before nested hosts refresh, so they lay out inside
                // the new bounds.
                child.Rect=(scaledPosition,size);
                child.Visible=a.Visible;
                this.RefreshChildHosts(child);
            } else if (target is Bx4l.ex4r embedded) {
                // Embedded items take absolute coordinates: clip to the visible bounds, then place
                // at the scaled position plus the view's absolute location.
                embedded.aBK4(this.GetVisibleBounds());
                embedded.qBKx(scaledPosition + Px4R.ControlScaleExtensions.AbsoluteLocation(this.wBah()));
                embedded.NBKg(size);
                embedded.Visible=a.Visible;
            } else {
                return;
            }
        }
        return;
    }
    protected override void VCEP() {
        this.wBah().oCHf();
    }
	/// <summary>
	/// Focuses the root window as a WinForms control unless tn0.Vnt.Psfw is set, then activates the
	/// view and records this instance in tn0.Vnt.ysf3; the result is always true.
	/// </summary>
	protected override bool FCEa() {
        if(!tn0.Vnt.Psfw) {
            var root=this.wBah().Root;
            if(root==null) {
            } else {
                ((System.Windows.Forms.Control)root.Window).Focus();
            }
        }
        this.wBah().Activate();
        tn0.Vnt.ysf3=this;
        return true;
    }
	protected override void qCED() {
        this.wBah().DCHN();
    }

    /// <summary>
    /// Shifts a by b, clamps it into the view's logical size, then shifts back. With a 100x50 view,
    /// a=(-10,40,30,20) and b zero: left 0, top 40, right 30, bottom 50, giving (0,40,30,10).
    /// </summary>
    private gxqi.Qxqy ClipToView(gxqi.Qxqy a,global::Quaratia.SizeD b) {
        global::Quaratia.SizeD viewSize;
        viewSize=this.SCGZ();
        gxqi.Qxqy shifted;
        shifted=new gxqi.Qxqy(a.X + b.Width,a.Y + b.Height,a.Width,a.Height);
        double left;
        left=System.Math.Max(0,shifted.X);
        double top;
        top=System.Math.Max(0,shifted.Y);
        var right=System.Math.Min(viewSize.Width,left + shifted.Width);
        var bottom=System.Math.Min(viewSize.Height,top + shifted.Height);
        double x;
        x=left - b.Width;
        double y;
        y=top - b.Height;
        return new gxqi.Qxqy(x,y,right - left,bottom - top);
    }
    public override global::Geometry.Vector2D GCG9() {
        return this.wBah().GetOffset() / Px4R.ControlScaleExtensions.Scale(this.wBah());
    }
	public override void NCGf(global::Geometry.Vector2D a) {
        this.rsFz(a);
    }
    /// <summary>
    /// Snaps a logical value to whole pixels: 10.3 at scale 1.5 is 15.45, rounds to 15, and returns
    /// 10.
    /// </summary>
    protected override global::Geometry.Vector2D kCEq(global::Geometry.Vector2D a) {
        var scale=Px4R.ControlScaleExtensions.Scale(this.wBah());
        var scaled=a * scale;
        return scaled.Round(0,System.MidpointRounding.AwayFromZero) / scale;
    }
    /// <summary>
    /// Scrolls by the difference a-b in whole pixels, rounding halves away from zero, so (0.5,-0.5)
    /// at scale 1 scrolls (1,-1).
    /// </summary>
    protected override void ECE0(global::Geometry.Vector2D a,global::Geometry.Vector2D b) {
        var delta = (a - b) * Px4R.ControlScaleExtensions.Scale(this.wBah());
        var rounded=delta.Round(0,System.MidpointRounding.AwayFromZero);
        this.wBah().Scroll(rounded.X, rounded.Y, true);
    }
	/// <summary>
	/// A nonzero a returns one fixed code; otherwise 0 is returned when any of the three key-state
	/// checks holds, and a second fixed code when none does.
	/// </summary>
	public uint eCHL(int a,[System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] int b) {
        Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags keyState=(Quaratia.Win32Wrapper.User32.MouseInputKeyStateFlags)b;
        if(a!=0) {
            return 262401u;
        } else {
            if(txLv.FxL2.lBxl(keyState)) {
                return 0u;
            } else {
                if(txLv.FxL2.IBxZ(keyState)) {
                    return 0u;
                } else {
                    if(txLv.FxL2.eBxD(keyState)) {
                        return 0u;
                    } else {
                        return 262400u;
                    }
                }
            }
        }
    }
	/// <summary>
	/// Always returns 0, whatever key state is passed.
	/// </summary>
	public uint zCHK([System.Runtime.InteropServices.In][System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U4)] int a) {
        return 0u;
    }
    public void MBaw() {
    }
    public void oBat() {
    }
}
#pragma warning restore CS0108
