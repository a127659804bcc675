/*
 * Provides four UI controls built on the platform's control base classes. bvP shows either its
 * default image or a rounded-corner rendering of a CacheableImageSource; it draws that rendering
 * once and keeps it in an LRU cache shared by all instances. Setting the source through Pvz runs
 * Xv8, which calls Jv4 to switch between the label layout and the image layout. dnT paints a
 * coloured badge whose colour is picked from its one-character text. YnG keeps a list of items and
 * one control per item in step, lets the user drag controls to reorder both, and paints a drop
 * indicator; TeO is a YnG that copies each control's selection onto its item.
 */
using System;
using System.Collections.Generic;


namespace Qv5
{
    public class bvP : jv7.avk
    {
    	private readonly EAkj.xAkT defaultImage;
    	/// <summary>
    	/// Static, so every bvP instance shares the same cache: a rendering made for one hash and
    	/// size is reused by any other button with the same key.
    	/// </summary>
    	private static global::Caching.LruCache<ImageKey, EAkj.xAkT> imageCache = new global::Caching.LruCache<ImageKey, EAkj.xAkT>(50, null, false);
    	private SOWk.CacheableImageSource target; //field
    	private bool labelVisible; //field
    	private EAkj.xAkT DefaultImage => defaultImage;
    	public bvP(EAkj.xAkT image, JU8a.Popup binding, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.RegularWide, Quaratia.Platform.ControlContext context = Quaratia.Platform.ControlContext.Panel, string text = "", bool flag = false)
    		: base(image, binding, size, context, text, flag)
    	{
    		dLvA.DLvO.MTTr();
    		defaultImage = image;
    	}
    	public SOWk.CacheableImageSource nvp() /* getter */ { return target; }
    	/// <summary>
    	/// Each assignment re-renders through Xv8, even when the same source is assigned again.
    	/// </summary>
    	public void Pvz(SOWk.CacheableImageSource a) /* setter */ 
    	{
    		target = a;
    		Xv8();
    	}
    	public bool hnr() /* getter */ { return labelVisible; }
    	/// <summary>
    	/// Jv4 runs only when the value changes, so repeating the same value does not rebuild the
    	/// layout.
    	/// </summary>
    	public void ong(bool a) /* setter */ 
    	{
    		if (labelVisible != a) {
    			labelVisible = a;
    			Jv4(a);
    		}
    	}
    	/// <summary>
    	/// The label layout is used only when showLabel is true, the source has no image, and
    	/// labelVisible is also true. In every other case the text is cleared and the size and
    	/// corner radius follow whether an image exists: with an image the control gets Micro size,
    	/// radius 2 and sOIH(); without one it gets Small size, radius 4 and a 24 by 24 size.
    	/// </summary>
    	public void Jv4(bool showLabel)
    	{
    		if (showLabel && nvp().GetImage() == null && hnr()) {
    			Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30818));
    			JOyk(true);
    			JO1E(lLQ0.ELQe.ULf1(30840));
    			xO1B(lLQ0.ELQe.ULf1(30200));
    			GO1h(lLQ0.ELQe.ULf1(30878));
    			nOIp(Quaratia.Platform.ControlSize.Micro);
    			CornerRadius = 2;
    			RO9Q(90);
    			Width = 90;
    			mOIh(new global::Quaratia.Geometry.Vector2D(20, 0));
    			gOyc(new global::Geometry.Size2D(15, 0));
    			XOy3(25);
    			YOIk(new global::Geometry.Size2D(10, 10));
    			return;
    		}
    		Text = "";
    		var hasImage = nvp().GetImage() != null;
    		JOyk(!hasImage);
    		nOIp(hasImage ? Quaratia.Platform.ControlSize.Micro : Quaratia.Platform.ControlSize.Small);
    		CornerRadius = hasImage ? 2 : 4;
    		mOIh(new global::Quaratia.Geometry.Vector2D(0, 0));
    		xO1B("");
    		xO1B("");
    		YOIk(hasImage ? (global::Geometry.Size2D?)null : new global::Geometry.Size2D(14, 14));
    		Size = hasImage ? sOIH() : new global::Geometry.Size2D(24, 24);
    	}
    	/// <summary>
    	/// Flow: decide whether the source has an image, build a cache key from its hash and the
    	/// target size, and render only on a cache miss. The no-image branch shows DefaultImage and
    	/// returns before anything is cached, so it never adds a cache entry.
    	/// </summary>
    	public void Xv8()
    	{
    		var a = nvp().GetImage() != null;
    		nOIp(!a ? Quaratia.Platform.ControlSize.Small : Quaratia.Platform.ControlSize.Micro);
    		CornerRadius = !a ? 4 : 2;
    		ToolTip = !a ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30934)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(30956));
    		// When there is no image, the key uses DefaultImage's size; otherwise it uses sOIH().
    		// The same hash at two sizes therefore makes two cache entries.
    		var d = !a ? DefaultImage.Size : sOIH();
    		var e = new ImageKey { Hash = nvp().GetHash(), Size = d };
    		var f = imageCache[e];
    		if (f == null) {
    			var picture = B12G.C123.D1px().QFND(d, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out xAkU.PAk1 gg, false, true);
    			try {
    				JOyk(!a);
    				if (!a) {
    					Size = new global::Geometry.Size2D(24, 24);
    					Image = DefaultImage;
    					gg.Dispose();
    					Jv4(hnr());
    					COF6(false, false);
    					YOIk(new global::Geometry.Size2D(14, 14));
    					return;
    				}
    				var h = new global::Geometry.Rect(0.0, 0.0, d);
    				// CornerRadius was already set by the earlier line to 2 in the image case, so
    				// the clip path uses that radius.
    				var q = AAfl.ShapePath.CreateRoundedCornersRectangle(h, CornerRadius, null, Quaratia.Platform.BoxModel.BorderBox, Quaratia.Platform.Position.All);
    				using (eAZd.PAZt.iAZm(gg, default(global::Quaratia.Geometry.Vector2D), double.NaN, double.NaN)) {
    					gg.YFNV(q, Quaratia.Platform.Drawing.CombineMode.Replace);
    					// Fits the image's aspect ratio into the rectangle, centred, before
    					// drawing it inside the rounded clip.
    					var s = nvp().GetImage().Size.TargetAspectMovement(h, Quaratia.Platform.Position.Center);
    					gg.bFg8(nvp().GetImage(), s);
    				}
    				gg.Dispose();
    				imageCache[e] = f = VUyP.qUy6.NUy5(picture);
    			} finally {
    				// picture is disposed on every path, including after NUy5 has built the cached
    				// value from it.
    				picture?.Dispose();
    			}
    		}
    		Jv4(!a);
    		Image = null;
    		Image = f;
    		COF6(false, false);
    	}
    	/// <summary>
    	/// As a struct, it uses the default value equality, so two keys match when both Hash and
    	/// Size are equal.
    	/// </summary>
    	private struct ImageKey
    	{
    		public string Hash { get; set; }
    		public global::Geometry.Size2D Size { get; set; }
    	}
    }

}

namespace Nnj
{
    public class dnT : vUEa.oUEl
    {
    	private readonly string text;
    	private readonly double fontSize;
    	private readonly global::Geometry.Size2D badgeSize;
    	/// <summary>
    	/// Holds six entries; PaintBadge picks one by taking the text's character code modulo the
    	/// array length.
    	/// </summary>
    	private static readonly KABK.fABu[] palette = { KABK.fABu.YAdx(), KABK.fABu.vAtv(), KABK.fABu.KA3L(), KABK.fABu.EAtZ(), KABK.fABu.zA3P(), KABK.fABu.YA3Q() };
    	private void PaintBadge(object a, f1JK.i1Ju b)
    	{
    		var graphics = b.a1Jl();
    		// The third argument is 1.0 when CO95() is true and 0.2 otherwise.
    		using (eAZd.PAZt.iAZm(graphics, default(global::Quaratia.Geometry.Vector2D), CO95() ? 1.0 : 0.2, double.NaN)) {
    			// Convert.ToChar(string) needs text to be exactly one character. For example, "A"
    			// is code 65, and 65 % 6 = 5, which picks the last palette entry.
    			var g = new oABs.ColorBrush(palette[Convert.ToChar(text) % palette.Length]);
    			var bounds = new global::Geometry.Rect(0.0, 0.0, badgeSize);
    			graphics.LFgl(g, bounds);
    			var j = new FontServices.FontSpec(B12G.C123.v128().XUBP(), fontSize) { Bold = true };
    			var k = new oABs.ColorBrush(KABK.fABu.jAt1());
    			graphics.PFgp(text, j, k, bounds, EAnD.cAn7.IAn4());
    		}
    	}
    }

}

namespace rnt
{
    public abstract partial class YnG<OnE, Dnw> : vUEa.oUEl where OnE : XOFN.YOFg
    {
    	private readonly NU76.ItemList<OnE> panel;
    	/// <summary>
    	/// Maps each control created by JLWO back to its item; reordering and selection handlers
    	/// look up items through it.
    	/// </summary>
    	protected readonly Dictionary<OnE, Dnw> inD = new Dictionary<OnE, Dnw>();
    	private readonly double minimumHeight;
    	private List<Dnw> items; //field
    	private OnE draggedControl;
    	private global::Quaratia.Geometry.Vector2D pointerLocation;
    	protected abstract OnE JLWO(Dnw item);
    	public List<Dnw> qnl() /* getter */ { return items; }
    	/// <summary>
    	/// The caller's list object is stored as is, so drag reordering changes that same list. A
    	/// null list makes the foreach throw, and any control returned twice by JLWO makes inD.Add
    	/// throw.
    	/// </summary>
    	public void Mna(List<Dnw> a) /* setter */ 
    	{
    		onh();
    		items = a;
    		foreach (var b in items) {
    			var c = JLWO(b);
    			panel.AddItem(c);
    			inD.Add(c, b);
    		}
    	}
    	/// <summary>
    	/// tLWA is called for each control before panel.jLpp(), so subclasses can detach handlers
    	/// while the controls are still in the panel.
    	/// </summary>
    	public void onh()
    	{
    		items = null;
    		inD.Clear();
    		foreach (var c in panel.Items) {
    			tLWA(c);
    		}
    		panel.jLpp();
    	}
    	protected virtual void tLWA(OnE control)
    	{
    	}
    	public override void DL04(q1JU.P1J1 a)
    	{
    		// draggedControl must be captured here before zLWM runs, because MoveDraggedItem reads
    		// it.
    		draggedControl = panel.GetSelectedItem();
    		base.DL04(a);
    	}
    	public override void zLWM(q1JU.P1J1 a)
    	{
    		// No reordering happens with a single item; draggedControl is always reset afterwards.
    		if (xOFx && panel.GetCount() > 1) {
    			MoveDraggedItem(a);
    			COF6(true, false);
    		}
    		draggedControl = default;
    		base.zLWM(a);
    	}
    	private void MoveDraggedItem(q1JU.P1J1 a)
    	{
    		var location = a.Location;
    		var c = GetDropIndex(location);
    		if (panel.IndexOfItem(draggedControl) == c) {
    			return;
    		}
    		RemoveItem(draggedControl);
    		InsertItem(c, draggedControl);
    		panel.SetSelectedItem(draggedControl);
    	}
    	public override void TL0C(q1JU.P1J1 a)
    	{
    		// Storing the pointer position and repainting lets OnPaint move the drop indicator
    		// with the pointer.
    		pointerLocation = a.Location;
    		if (xOFx && panel.GetCount() > 1) {
    			COF6(false, false);
    		}
    		base.TL0C(a);
    	}
    	private gU7K.WU7S<OnE> FindDropTarget(global::Quaratia.Geometry.Vector2D a)
    	{
    		// When no child matches YOs7(), the fallback depends on whether the pointer is above
    		// panel.Top.
    		var c = eVaz.mVap.vV7G<XOFN.YOFg>(panel.mOsB(), control => control.YOs7()) as gU7K.WU7S<OnE>;
    		if (c == null) {
    			if (!(a.Y < panel.Top)) {
    				return eVaz.mVap.IV7D<gU7K.WU7S<OnE>>(panel);
    			}
    			c = eVaz.mVap.WV7Y<gU7K.WU7S<OnE>>(panel);
    		}
    		return c;
    	}
    	/// <summary>
    	/// The index is computed for the list after the dragged item is removed, because items
    	/// after it move up by one. Example: original 1, target 3 with the pointer above its centre
    	/// gives 2; after removal, the old item 3 sits at 2, so inserting there places the dragged
    	/// item before it.
    	/// </summary>
    	private int GetDropIndex(global::Quaratia.Geometry.Vector2D a)
    	{
    		var originalIndex = panel.IndexOfItem(draggedControl);
    		var dropTarget = FindDropTarget(a);
    		var targetIndex = eVaz.mVap.eVRb(panel, dropTarget);
    		if (targetIndex < originalIndex) {
    			return IsBelowCenter(dropTarget, a) ? targetIndex + 1 : targetIndex;
    		}
    		if (targetIndex <= originalIndex) {
    			return originalIndex;
    		}
    		return IsBelowCenter(dropTarget, a) ? targetIndex : targetIndex - 1;
    	}
    	private bool IsBelowCenter(XOFN.YOFg a, global::Quaratia.Geometry.Vector2D b)
    	{
    		var center = a.GO90().Center;
    		// Adds the panel's GO90().Y to the child's centre so it can be compared with the
    		// pointer's Y.
    		var n = center.Y + panel.GO90().Y;
    		return b.Y > n;
    	}
    	private void RemoveItem(OnE control)
    	{
    		var item = inD[control];
    		items.Remove(item);
    		panel.RemoveItem(control);
    	}
    	private void InsertItem(int a, OnE control)
    	{
    		var item = inD[control];
    		items.Insert(a, item);
    		panel.InsertItem(a, control);
    	}
    	private void OnContentSizeChanged(object a, EventArgs b)
    	{
    		// Example: a panel of height 100 with insets of 7 at the top and 7 at the bottom gives
    		// 114, unless minimumHeight is larger.
    		var height = Math.Max(panel.Height + panel.WO9s().Top + panel.WO9s().Bottom, minimumHeight);
    		EO9n(height);
    		Height = height;
    	}

    	public override void OnPaint(f1JK.i1Ju a)
    	{
    		base.OnPaint(a);
    		var f = a.a1Jl();
    		f.tFgK(new AxShape.AxLinePen(KABK.fABu.OABP(0xFF979797u)), wO9U());

    		var b = FindDropTarget(pointerLocation);
    		if (xOFx && panel.GetCount() > 1) {
    			// When the pointer is below the target's centre, one pair of points from its
    			// wO9U() is used; otherwise the other pair is used. Both points are offset by the
    			// target's Location.
    			var s = IsBelowCenter(b, pointerLocation)
    				? b.wO9U().SFN2()
    				: b.wO9U().rFN8();

    			var w = IsBelowCenter(b, pointerLocation)
    				? b.wO9U().WFNp()
    				: b.wO9U().lFNJ();

    			f.GFgX(new AxShape.AxLinePen(gUig.yUir.zUBD().PrimaryUiAccentColor, 2), s + b.Location, w + b.Location);
    		}
    	}
    }

}

namespace oeA
{
    public class TeO : rnt.YnG<HUwh.IUwm, SOPd.IOPt>
    {
    	public TeO(double a = 0) : base(7, 7, a)
    	{
    	}
    	protected override HUwh.IUwm JLWO(SOPd.IOPt a)
    	{
    		var control = new HUwh.IUwm(a);
    		control.zUtG(Quaratia.Platform.ControlSize.Small);
    		control.JUtU(Quaratia.Platform.AxStringTrimming.EllipsisCharacter);
    		control.uUtw(OnControlSelectionChanged);
    		return control;
    	}
    	private void OnControlSelectionChanged(object a, EventArgs b)
    	{
    		// Every control comes from JLWO, so the cast and the inD lookup match the controls
    		// this class created.
    		var control = (HUwh.IUwm)a;
    		var item = inD[control];
    		if (item != null) {
    			item.Selected = control.Selected;
    		}
    	}
    	protected override void tLWA(HUwh.IUwm control)
    	{
    		// Called from onh, this removes the handler that JLWO attached, so discarded controls
    		// stop updating items.
    		control.uUtt(OnControlSelectionChanged);
    	}
    }

}
