/*
 * Holds process-wide settings as static state: five style slots, a color mode, proxy settings,
 * default paths and a cache of community login pages keyed by Guid. A style slot is picked by
 * RememberedStyle or is the default slot. Uv1m fills a slot from a StyleStack only while
 * rememberStyles is on, and CollectStyleEntries reads a slot back as property values. Changing a
 * proxy setting clears WebRequestHelper's cancelled-login flag. Caching a page raises a weak event
 * to handlers added through Vv1p.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;

namespace DvI
{
    public abstract partial class Yv1
    {
        /// <summary>
        /// The property-name set that Uv1m passes to SelectProps. It is built from Xxsz.fxsm.UmW1
        /// together with BASE_STYLE and LINE_ENDS.
        /// </summary>
        public static readonly Jr9.brh<PName> vv1j = Wgh.zgc.jTqX<PName>(Wgh.zgc.vTql<PName>(new Jr9.brh<PName>(Xxsz.fxsm.UmW1), new PName[] { PName.BASE_STYLE, PName.LINE_ENDS }));

        public static ConnectorType ConnectorType { get; set; }

        private static bool rememberStyles;
        /// <summary>
        /// Hands DisposableAction.Guard a setter for rememberStyles along with the flag's current
        /// value.
        /// </summary>
        public static IDisposable Yv1T()
        {
            return Disposables.DisposableAction.Guard(new ugr.Callback<bool>(value => rememberStyles = value), rememberStyles);
        }
        
		/// <summary>
		/// style1 is the default slot, used by Nv10 and zv1W. style2 to style5 are reached through
		/// GetRememberedStyle. Each setter casts, so passing a non-lxxp object throws
		/// InvalidCastException.
		/// </summary>
		private static HxxX.lxxp style1; public static HxxX.lxxp xv1a() { return style1; } public static void kv1i(object value) { style1 = (HxxX.lxxp)value; }
		private static HxxX.lxxp style2; public static HxxX.lxxp lv1g() { return style2; } public static void Bv1P(object value) { style2 = (HxxX.lxxp)value; }
		private static HxxX.lxxp style3; public static HxxX.lxxp Hv1k() { return style3; } public static void mv13(object value) { style3 = (HxxX.lxxp)value; }
		private static HxxX.lxxp style4; public static HxxX.lxxp zv11() { return style4; } public static void yv1K(object value) { style4 = (HxxX.lxxp)value; }
		private static HxxX.lxxp style5; public static HxxX.lxxp pv1Q() { return style5; } public static void Rv1G(object value) { style5 = (HxxX.lxxp)value; }
		/// <summary>
		/// The setter calls mvev on the current HtN every time, even when the value is unchanged.
		/// </summary>
		private static UiColorMode colorMode; public static UiColorMode xv1E() { return colorMode; } public static void Fv1I(UiColorMode value) { colorMode = value; norratra.HtN.Current.mvev(); }
		/// <summary>
		/// The names argument is not read; the source is always recorded into the default slot.
		/// </summary>
		public static void Nv10(object source, IEnumerable<PName> names) { Uv1m(source, xv1a()); }
		/// <summary>
		/// Maps Misc, Text, Rect and Vector to slots two to five. None and any other value give
		/// null, so Uv1m then does nothing and CollectStyleEntries returns an empty list.
		/// </summary>
		private static HxxX.lxxp GetRememberedStyle(RememberedStyle kind) { switch (kind) { case RememberedStyle.Vector: return pv1Q(); case RememberedStyle.Rect: return zv11(); case RememberedStyle.Text: return Hv1k(); case RememberedStyle.Misc: return lv1g(); default: return null; } }
		public static void Iv1s(object source, RememberedStyle kind) { Uv1m(source, GetRememberedStyle(kind)); }
		/// <summary>
		/// Nothing is written while rememberStyles is false or the slot is null. Otherwise only the
		/// vv1j properties of the source stack are passed to smWr, with both flags true.
		/// </summary>
		public static void Uv1m(object source, object style) { if (!rememberStyles) { return; } if (style == null) { return; } ((XxxR.jxx6)style).smWr(((nxxY.StyleStack<HxxX.lxxp>)source).SelectProps(vv1j), true, true); }
		public static IEnumerable<dxd7.PropertyValue> zv1W(nxde.UxdK lookup = null) { return CollectStyleEntries(xv1a(), lookup); } public static IEnumerable<dxd7.PropertyValue> tv1B(RememberedStyle kind, nxde.UxdK lookup = null) { return CollectStyleEntries(GetRememberedStyle(kind), lookup); }
		/// <summary>
		/// A null style yields a new empty list. When Fm3h accepts the key entry found by omWs,
		/// that entry is dropped unless a lookup is given and GetStyle resolves key.Value to a
		/// non-null style.
		/// </summary>
		private static IEnumerable<dxd7.PropertyValue> CollectStyleEntries(object style, object lookup) { if (style == null) { return new List<dxd7.PropertyValue>(); } var entries = Wgh.zgc.ITqD<dxd7.PropertyValue>(((HxxX.lxxp)style).SmBq()); var key = Xxsz.fxsm.omWs(entries); if (Jxxn.nxxf.Fm3h(key)) { if (lookup == null || ((Quaratia.Types.Repositorydef.StyleReposity<HxxX.lxxp>)lookup).GetStyle(key.Value, true) == null) { entries.Remove((dxd7.PropertyValue)key); } } return entries; }
		/// <summary>
		/// Uses the same guard pattern as Yv1T, here for CvK0.
		/// </summary>
		public static bool CvK0; public static IDisposable Nv1u() { return Disposables.DisposableAction.Guard(new ugr.Callback<bool>(value => CvK0 = value), CvK0); }
		public static bool zvKs;
		private static bool flag; public static bool Iv1Z() { return flag; } public static void ov1C(bool value) { flag = value; }
		/// <summary>
		/// Assigning the current value returns early. Only a real change clears
		/// ProxyLoginCancelled.
		/// </summary>
		private static bool proxyEnabled; public static bool ProxyEnabled { get { return proxyEnabled; } set { if (proxyEnabled == value) { return; } proxyEnabled = value; mw7.WebRequestHelper.ProxyLoginCancelled = false; } }
		private static string text1; public static string ProxyServer { get { return text1; } set { if (text1 != value) { text1 = value; mw7.WebRequestHelper.ProxyLoginCancelled = false;
}  } }
		private static string text2; public static string ProxyUser { get { return text2; } set { if (text2 != value) { text2 = value; mw7.WebRequestHelper.ProxyLoginCancelled = false;
} } }
		// The path names follow the order Yd3 sets them in (cv15 keeps its own slot).
		public static string DefaultSpecificationPath { get; set; }
		public static string DefaultPrototypePath { get; set; }
		/// <summary>
		/// The cast accepts null; any non-string value throws.
		/// </summary>
		private static string text5; public static string Tv1f() { return text5; } public static void cv15(object value) { text5 = (string)value; }
		public static string DefaultLibraryPath { get; set; }
		public static string DefaultReportPath { get; set; }
		public static string DefaultTeamPath { get; set; }
		public static string CurrentLibraryName { get; set; }
		/// <summary>
		/// Event data for a page stored in the cache: its id in FWA7 and the page in fWAo.
		/// </summary>
		public class LxCD : EventArgs
		{
			public Guid FWA7; public LxCD(Guid pageId, TtF.CommunityLoginForQuaratia page) { FWA7 = pageId; fWAo = page; } public readonly TtF.CommunityLoginForQuaratia fWAo;
		}
		/// <summary>
		/// Jv1q overwrites any page already cached under the same id and then raises the weak event
		/// with a null sender. Xv14 returns null for an unknown id.
		/// </summary>
		public static readonly ConcurrentDictionary<Guid, TtF.CommunityLoginForQuaratia> YvKa = new ConcurrentDictionary<Guid, TtF.CommunityLoginForQuaratia>(); public static void Jv1q(Guid pageId, object page) { YvKa[pageId] = (TtF.CommunityLoginForQuaratia)page; RaisePageCached(new LxCD(pageId, (TtF.CommunityLoginForQuaratia)page)); } public static TtF.CommunityLoginForQuaratia Xv14(Guid pageId)
			{
				TtF.CommunityLoginForQuaratia page; if (YvKa.TryGetValue(pageId, out page))
				{
					// Every successful lookup moves the page's cachedDate to the current UTC time.
					page.cachedDate = DateTime.UtcNow;
				} return page;
			} static readonly global::Events.WeakEvent<LxCD> pageCachedHandlers = new global::Events.WeakEvent<LxCD>(); public static void Vv1p(EventHandler<LxCD> handler) { pageCachedHandlers.Add(handler, true); } public static void fv1X(EventHandler<LxCD> handler) { pageCachedHandlers.Remove(handler); } static void RaisePageCached(LxCD e) { pageCachedHandlers.Raise(null, e); }

        /// <summary>
        /// None has no slot, so it selects a null style.
        /// </summary>
        public enum RememberedStyle { None = 0, Vector = 1, Rect = 2, Text = 3, Misc = 4 }
    }
}
