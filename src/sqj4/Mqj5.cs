/*
 * Wraps an editor object, exposes it through several interfaces, and forwards most properties and
 * calls straight to it. The Editor setter moves eleven event subscriptions from the old editor to
 * the new one. Mouse, key, focus and input events from the editor go on to the container returned
 * by JLzs. Text, format and selection changes are turned into content-changed and state-changed
 * notifications. A context menu is built once from entries in Oqbm. Most members use Editor
 * without a null check, so an editor must be assigned first, and the mouse, key and focus handlers
 * also need a container set through rLz9.
 */
namespace sqj4
{
    public class Mqj5 : oU7I.AU7V, XUkp.FUk2, System.IDisposable, IMdY.gMdB, LMdi.jMdb
    {
        private MqYG.cqY3 editor;
        public MqYG.cqY3 Editor
        {
            get
            {
                return editor;
            }
            // Each handler is detached from the outgoing editor before the field changes and
            // attached to the new one afterwards, so callbacks only ever come from the current
            // editor. Assigning null, as Dispose does, only detaches.
            set
            {
                if (Editor != null)
                {
                    Editor.Yqwo(OnEditorContextMenu);
                    Editor.eqwY(OnEditorTextChanged);
                    Editor.tqwb(OnEditorInputEvent);
                    Editor.Tqwd(OnEditorFormatChanged);
                    Editor.oqwE(OnEditorSelectionChanged);
                    Editor.mqwZ(OnEditorKeyDown);
                    Editor.NqwK(OnEditorGotFocus);
                    Editor.OqwC(OnEditorKeyUp);
                    Editor.Uqwk(OnEditorLostFocus);
                    Editor.wqwv(OnEditorMouseUp);
                    Editor.jqw0(OnEditorMouseDown);
                }
                editor = value;
                if (Editor != null)
                {
                    Editor.tqwh(OnEditorContextMenu);
                    Editor.wqwB(OnEditorTextChanged);
                    Editor.Nqwj(OnEditorInputEvent);
                    Editor.hqwt(OnEditorFormatChanged);
                    Editor.fqwG(OnEditorSelectionChanged);
                    Editor.yqwX(OnEditorKeyDown);
                    Editor.uqwu(OnEditorGotFocus);
                    Editor.RqwD(OnEditorKeyUp);
                    Editor.Aqwa(OnEditorLostFocus);
                    Editor.Xqwf(OnEditorMouseUp);
                    Editor.bqwe(OnEditorMouseDown);
                }
            }
        }

        /// <summary>
        /// JLzs() is not null-checked in the mouse, key and focus handlers, so a container must be
        /// set before the editor raises these events.
        /// </summary>
        void OnEditorMouseUp(object a, S18i.p18b b)
        {
            JLzs().kU4B(b);
        }

        void OnEditorMouseDown(object a, S18i.p18b b)
        {
            JLzs().yU4G(b);
        }

        /// <summary>
        /// These three static arrays are parallel: index i of each describes the same menu entry,
        /// and all three go together to eMoj when the menu is built. Entry 0 has neither shortcut
        /// text nor shortcut.
        /// </summary>
        static readonly string[] menuItemIds = new[] { lLQ0.ELQe.ULf1(32037), lLQ0.ELQe.ULf1(31999), lLQ0.ELQe.ULf1(32067), lLQ0.ELQe.ULf1(32047), lLQ0.ELQe.ULf1(31947) };
        static readonly string[] menuItemShortcutTexts = new[] { null, lLQ0.ELQe.ULf1(23445), lLQ0.ELQe.ULf1(22980), lLQ0.ELQe.ULf1(26962), lLQ0.ELQe.ULf1(27006) };
        static readonly EAkj.xAkT[] menuItemShortcuts = new[] { null, EAkj.xAkT.rRuQ('M'), EAkj.xAkT.rRuQ('X'), EAkj.xAkT.rRuQ('C'), EAkj.xAkT.rRuQ('V') };
        /// <summary>
        /// Keyed by string and read with the same keys in OnEditorContextMenu and Dispose; the
        /// indexer throws KeyNotFoundException for a key that is absent.
        /// </summary>
        public readonly System.Collections.Generic.Dictionary<string, HMfC.RMfD> Oqbm;
        private lMoT.MMoH menu;
        private lMoT.MMoH Menu
        {
            get
            {
                return menu;
            }
            set
            {
                menu = value;
            }
        }

        /// <summary>
        /// Null when no container is set; otherwise the container's Host is cast explicitly to
        /// BqHc, which throws InvalidCastException if it is another type.
        /// </summary>
        QqHV.BqHc Host
        {
            get
            {
                MU4H.IU49 a = JLzs();
                return a == null ? null : (QqHV.BqHc)a.Host;
            }
        }

        /// <summary>
        /// Reads Controller without a null check, so Controller must be assigned before the menu
        /// fires this handler.
        /// </summary>
        void OnInsertLinkClick(object a, System.EventArgs b)
        {
            Controller.InsertLink.Info.Value = true;
        }

        void OnSelectAllClick(object a, System.EventArgs b)
        {
            Editor.SelectAll();
        }

        void OnPastePlainClick(object a, System.EventArgs b)
        {
            Editor.Paste(true);
        }

        void OnPasteClick(object a, System.EventArgs b)
        {
            Editor.Paste();
        }

        void OnCopyClick(object a, System.EventArgs b)
        {
            Editor.Copy();
        }

        void OnCutClick(object a, System.EventArgs b)
        {
            Editor.Cut();
        }

        public bool BLzn()
        {
            return Editor.BqGl();
        }

        public void cLze(bool a)
        {
            Editor.nqGa(a);
        }

        public c17M.P17A AttributedString
        {
            get
            {
                MqYG.cqY3 a = Editor;
                return a.AttributedString;
            }
            set
            {
                MqYG.cqY3 a = Editor;
                a.AttributedString = value;
            }
        }

        public string Text
        {
            get
            {
                MqYG.cqY3 a = Editor;
                return a.Text;
            }
            set
            {
                MqYG.cqY3 a = Editor;
                a.Text = value;
            }
        }

        public FontServices.FontSpec Font
        {
            set
            {
                MqYG.cqY3 a = Editor;
                a.Font = value;
            }
        }

        /// <summary>
        /// sL5t and jLzW read two different fields of a fresh sq3F(true) result, so the two values
        /// come from separate calls.
        /// </summary>
        public long sL5t()
        {
            return Editor.sq3F(true).DIFX;
        }

        public long jLzW()
        {
            return Editor.sq3F(true).pIFZ;
        }

        public c17M.P17A gLzX()
        {
            return Editor.FqET();
        }

        public void PLzZ(c17M.P17A a)
        {
            Editor.iqEj(a);
        }

        public string ULzS()
        {
            return Editor.dqEi();
        }

        public void nLzu(string a)
        {
            Editor.pqEB(a);
        }

        public global::Geometry.Rect iLzK()
        {
            return Editor.eq3d();
        }

        /// <summary>
        /// Holds the last value passed to the setter; the getter may report something else.
        /// </summary>
        private Quaratia.Platform.Controls.Capabilities capabilities;
        public Quaratia.Platform.Controls.Capabilities Capabilities
        {
            get
            {
                // While ReadOnly is true this reports None whatever is stored, so vLeu and the
                // context menu's link entry see no capabilities for a read-only editor.
                return ReadOnly ? Quaratia.Platform.Controls.Capabilities.None : capabilities;
            }
            set
            {
                // The editor receives the value on every set, even an unchanged one; the early
                // return only skips rewriting the field.
                Editor.Capabilities = value;
                if (capabilities == value)
                {
                    return;
                }
                capabilities = value;
            }
        }

        public bool IL7J()
        {
            return Editor.IL7J();
        }

        public void cL72(bool a)
        {
            Editor.cL72(a);
        }

        public bool nLzl()
        {
            return B12G.C123.NotImplemented<bool>(false, 0);
        }

        public void XLza(bool a)
        {
            B12G.C123.NotImplemented(0);
        }

        public bool AcceptsReturn
        {
            get
            {
                return Editor.nqw1();
            }
            set
            {
                Editor.PqwU(value);
            }
        }

        /// <summary>
        /// The explicit AU7V members route through Tqbb and rqbi; tLzD casts its argument to GOad
        /// and throws InvalidCastException for any other type.
        /// </summary>
        object oU7I.AU7V.dLRx()
        {
            return Tqbb();
        }

        void oU7I.AU7V.tLzD(object a)
        {
            rqbi((cOam.GOad)a);
        }

        public cOam.GOad Tqbb()
        {
            return Editor.sqGV();
        }

        public void rqbi(cOam.GOad a)
        {
            Editor.hqGI(a);
        }

        public KABK.fABu ILzR()
        {
            return Editor.KqE6();
        }

        public void wLz6(KABK.fABu a)
        {
            Editor.RqEP(a);
        }

        public bool eLzP()
        {
            return Editor.cqE4();
        }

        public void ELz5(bool a)
        {
            Editor.pqE8(a);
        }

        public bool ReadOnly
        {
            get
            {
                return Editor.fqGS();
            }
            set
            {
                Editor.gqGu(value);
            }
        }

        public double lLz4()
        {
            return Editor.BqGv();
        }

        public void SLz8(double a)
        {
            Editor.iqGn(a);
        }

        public bool IsEmpty { get { return Editor.IsEmpty; } }


        public LMdi.jMdb YFck()
        {
            return this;
        }

        public object HLzF()
        {
            return Editor;
        }

        MU4H.IU49 container;
        /// <summary>
        /// The container is changed only through rLz9, and the event handlers reach it through
        /// JLzs.
        /// </summary>
        public MU4H.IU49 JLzs()
        {
            return container;
        }

        /// <summary>
        /// Moves the OnHostChanged subscription from the old container to the new one. If an editor
        /// exists, it then pushes the host's rqHL() value into it, or null when there is no host.
        /// The container must be assigned before Host is read, because Host looks it up through
        /// JLzs.
        /// </summary>
        public void rLz9(MU4H.IU49 a)
        {
            if (container != null)
            {
                container.jOHZ(OnHostChanged);
            }

            container = a;

            if (container != null)
            {
                container.XOHX(OnHostChanged);
            }

            if (Editor == null)
            {
                return;
            }

            Editor.jqGr(Host?.rqHL());
        }

        /// <summary>
        /// Repeats the push from rLz9 each time the container reports a host change, keeping the
        /// editor in step with the current host.
        /// </summary>
        void OnHostChanged(object a, System.EventArgs b)
        {
            Editor.jqGr(Host?.rqHL());
        }

        public KABK.fABu HLzH()
        {
            var a = Editor;
            return a.BackgroundColor;
        }

        public void bLzT(KABK.fABu a)
        {
            var b = Editor;
            b.BackgroundColor = a;
        }

        global::Quaratia.Geometry.Vector2D position;
        public global::Quaratia.Geometry.Vector2D TLzb()
        {
            return position;
        }

        /// <summary>
        /// Both the position and space setters store the value and then call dqbc, so the container
        /// hears of every change; the getters just return the stored values.
        /// </summary>
        public void GLzi(global::Quaratia.Geometry.Vector2D a)
        {
            position = a;
            dqbc();
        }

        global::Geometry.Size2D space;
        public virtual global::Geometry.Size2D gLzB()
        {
            return space;
        }

        public virtual void LLzY(global::Geometry.Size2D a)
        {
            space = a;
            dqbc();
        }

        /// <summary>
        /// The null-conditional makes this a no-op while no container is set.
        /// </summary>
        public void dqbc()
        {
            JLzs()?.gU4E();
        }

        bool flag;
        public bool CLz3()
        {
            return flag;
        }

        public void QLzG(bool a)
        {
            flag = a;
        }

        TextFormatting.TextFormatController controller;
        public TextFormatting.TextFormatController Controller
        {
            get
            {
                return controller;
            }
            set
            {
                controller = value;
            }
        }

        public UO8i.zO8b GLeS()
        {
            return Editor.GetSelectionStyle();
        }

        /// <summary>
        /// Each condition is evaluated only if the one before it holds, so mqb3 runs only for a
        /// writable editor with link capability.
        /// </summary>
        public bool vLeu()
        {
            return StyleSupport.CapabilityExtensions.Links(Capabilities) && !ReadOnly && mqb3();
        }

        /// <summary>
        /// Returns false when rqEm() is true, or when Pq3q() returns more than one item. Otherwise
        /// the result is true only when the format from yqEo() has no Hyperlink. For example, a
        /// Count of 2 returns false without looking at the hyperlink.
        /// </summary>
        public bool mqb3()
        {
            if (Editor.rqEm())
            {
                return false;
            }
            if (Editor.Pq3q().Count > 1)
            {
                return false;
            }
            HqmH.Yqm9 a = Editor.yqEo();
            return a.Hyperlink == null;
        }

        /// <summary>
        /// Handlers are added with a true flag in eLzo and wLeK and removed in oLzQ and ELel; Raise
        /// is called from the editor event handlers below.
        /// </summary>
        readonly pIyO.SimpleWeakEvent contentChangedHandlers;
        readonly pIyO.SimpleWeakEvent stateChangedHandlers;

        void OnEditorKeyDown(object a, O155.J15P b)
        {
            JLzs().IU4i(b);
        }

        void OnEditorGotFocus(object a, System.EventArgs b)
        {
            JLzs().OU4T(b);
        }

        void OnEditorKeyUp(object a, O155.J15P b)
        {
            JLzs().kU4b(b);
        }

        void OnEditorLostFocus(object a, System.EventArgs b)
        {
            JLzs().IU4j(b);
        }

        /// <summary>
        /// Selection, text and format changes all end in NotifyStateChanged. Text changes raise
        /// content-changed first.
        /// </summary>
        void OnEditorSelectionChanged(object a, System.EventArgs b)
        {
            NotifyStateChanged();
        }

        bool disposed;

        /// <summary>
        /// The first call subscribes the click handlers to six dictionary entries and builds Menu;
        /// later calls reuse it. Enabled states are recomputed on every call. fqGS is the value
        /// ReadOnly returns. The cut entry needs a writable editor with RqEt() false, copy needs
        /// only RqEt() false, and both paste entries need a writable editor. The link entry's
        /// enabled state comes from vLeu and its visibility from the link capability. The
        /// select-all entry is left as it is.
        /// </summary>
        void OnEditorContextMenu(object a, v14U.I141 b)
        {
            if (Menu == null)
            {
                Oqbm[lLQ0.ELQe.ULf1(551532)].Info.OnFire += OnCutClick;
                Oqbm[lLQ0.ELQe.ULf1(551558)].Info.OnFire += OnCopyClick;
                Oqbm[lLQ0.ELQe.ULf1(551586)].Info.OnFire += OnPasteClick;
                Oqbm[lLQ0.ELQe.ULf1(551616)].Info.OnFire += OnPastePlainClick;
                Oqbm[lLQ0.ELQe.ULf1(551656)].Info.OnFire += OnSelectAllClick;
                Oqbm[lLQ0.ELQe.ULf1(551694)].Info.OnFire += OnInsertLinkClick;
                Menu = lMoT.MMoH.eMoj(lLQ0.ELQe.ULf1(551734), menuItemIds, Oqbm, menuItemShortcutTexts, menuItemShortcuts);
            }
            bool e = Editor.RqEt();
            bool c = Editor.fqGS();
            HMfC.RMfD d = Oqbm[lLQ0.ELQe.ULf1(551532)];
            d.oMvq(!c && !e);
            Oqbm[lLQ0.ELQe.ULf1(551558)].oMvq(!e);
            Oqbm[lLQ0.ELQe.ULf1(551586)].oMvq(!c);
            Oqbm[lLQ0.ELQe.ULf1(551616)].oMvq(!c);
            Oqbm[lLQ0.ELQe.ULf1(551694)].oMvq(vLeu());
            Oqbm[lLQ0.ELQe.ULf1(551694)].Visible = StyleSupport.CapabilityExtensions.Links(Capabilities);
            // The event point is mapped through mqYE and shown as a zero-size rectangle, so the
            // menu is anchored at a single point.
            Host.View.ShowContextMenu(Menu, (global::Geometry.Rect)(Editor.mqYE(b.Point), global::Geometry.Size2D.Zero));
        }

        void OnEditorTextChanged(object a, System.EventArgs b)
        {
            contentChangedHandlers.Raise(this, b);
            NotifyStateChanged();
        }

        void OnEditorFormatChanged(object a, System.EventArgs b)
        {
            NotifyStateChanged();
        }

        /// <summary>
        /// Raises state-changed before asking the host to refresh its controls. It returns early
        /// without a container and skips the refresh when the container has no host.
        /// </summary>
        void NotifyStateChanged()
        {
            stateChangedHandlers.Raise(this, System.EventArgs.Empty);
            MU4H.IU49 a = JLzs();
            if (a == null)
            {
                return;
            }
            Quaratia.UI.Controls.ControlHost b = a.Host;
            b?.UpdateControls();
        }

        /// <summary>
        /// Unlike the mouse and key handlers, input events are dropped when no container is set.
        /// </summary>
        void OnEditorInputEvent(object a, j1J6.r1JR b)
        {
            JLzs()?.TU43(b);
        }

        public void eLzo(System.EventHandler a)
        {
            contentChangedHandlers.Add(a, true);
        }

        public void oLzQ(System.EventHandler a)
        {
            contentChangedHandlers.Remove(a);
        }

        public void wLeK(System.EventHandler a)
        {
            stateChangedHandlers.Add(a, true);
        }

        public void ELel(System.EventHandler a)
        {
            stateChangedHandlers.Remove(a);
        }

        public void WLzf(System.EventHandler<O155.J15P> a)
        {
            Editor.yqw9(a);
        }

        /// <summary>
        /// Returns early after Dispose, since Editor is null by then.
        /// </summary>
        public void PLzv(System.EventHandler<O155.J15P> a)
        {
            if (disposed)
            {
                return;
            }
            Editor.aqwH(a);
        }

        /// <summary>
        /// If b is given, it first replaces the text through nLzu. Props are built from a style
        /// looked up in the stylesheet reached through Tqbb(). ORing Hyperlink into Mask keeps the
        /// existing bits and marks the hyperlink field to be applied. a is set as the hyperlink
        /// value before the props go to Rq3X.
        /// </summary>
        public void lLzC(object a, string b = null)
        {
            if (b != null)
            {
                nLzu(b);
            }
            HqmH.Yqm9 c = rqd1.DxTextPropsExtensions.FromStyle(Tqbb().rFrX().StyleSheet.mAO1(lLQ0.ELQe.ULf1(16954), false));
            c.Mask = c.Mask | Quaratia.Platform.Win32.Direct2d.Text.DxTextProps.Hyperlink;
            c.Format.Hyperlink = a;
            Editor.Rq3X(c, null);
        }

        public void VLzJ()
        {
            Editor.VqY0();
        }

        public double BLz2()
        {
            return Editor.GqGR();
        }

        public void uLz0()
        {
            Editor.Paste(true);
        }

        public void nLzk()
        {
        }

        /// <summary>
        /// The long arguments are cast to int; in an unchecked context, a start of 4294967301 (2^32
        /// + 5) becomes 5.
        /// </summary>
        public void Select(long start, long length = 0L)
        {
            Editor.Select((int)start, (int)length, true);
        }

        public void SelectAll()
        {
            Editor.SelectAll();
        }

        /// <summary>
        /// b goes to PqwU, the same call the AcceptsReturn setter makes; a goes to zqwI and c to
        /// YqwM.
        /// </summary>
        public void iLz7(bool a, bool b = true, bool c = false, bool d = true)
        {
            Editor.zqwI(a);
            Editor.PqwU(b);
            Editor.YqwM(c);
        }

        public void PLzj(q1JU.P1J1 a)
        {
            Editor.Rq3x(a.Location, a.J1JM());
        }

        /// <summary>
        /// Does nothing when no editor is assigned.
        /// </summary>
        public void Focus()
        {
            Editor?.Pq3Z();
        }

        /// <summary>
        /// Setting Editor to null runs the setter, which detaches the eleven handlers from the
        /// editor just disposed. The menu handlers are removed only when Menu exists, because they
        /// are subscribed only when it is built. The disposed flag is set last, and PLzv checks it.
        /// </summary>
        public void Dispose()
        {
            Editor?.Dispose();
            Editor = null;
            if (Menu != null)
            {
                Oqbm[lLQ0.ELQe.ULf1(551532)].Info.OnFire -= new System.EventHandler(OnCutClick);
                Oqbm[lLQ0.ELQe.ULf1(551558)].Info.OnFire -= new System.EventHandler(OnCopyClick);
                Oqbm[lLQ0.ELQe.ULf1(551586)].Info.OnFire -= new System.EventHandler(OnPasteClick);
                Oqbm[lLQ0.ELQe.ULf1(551616)].Info.OnFire -= new System.EventHandler(OnPastePlainClick);
                Oqbm[lLQ0.ELQe.ULf1(551656)].Info.OnFire -= new System.EventHandler(OnSelectAllClick);
                Oqbm[lLQ0.ELQe.ULf1(551694)].Info.OnFire -= new System.EventHandler(OnInsertLinkClick);
            }
            disposed = true;
        }

        /// <summary>
        /// Passes the style to Oq3W with false as the second argument.
        /// </summary>
        public void mLea(UO8i.zO8b a)
        {
            Editor.Oq3W(a, false);
        }
    }
}
