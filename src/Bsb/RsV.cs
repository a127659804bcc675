/*
 * Abstract control that pairs a root selector with a content host, a team button, a dark overlay
 * and a reconnect progress box. Picking a selector entry rebinds `_rootView` to the chosen root,
 * clears `_isLinked` and calls the `OFEq` hook. The last entry, added when multiple servers are
 * allowed, opens a dialog and rebuilds the list instead. Swapping content through `oGRn` moves the
 * state-changed handler and the content's `sFEf` from the old control to the new one, so the team
 * button follows the current content. `OGR7` hides hover, adds the overlay, sets the button to
 * Operation and starts the progress box; when it finishes, `OnReconnectFinished` undoes those
 * steps and calls `zFEG`.
 */
using System;
using System.Collections.Generic;

namespace Bsb;

/// <summary>
/// 资料夹根选项控制项基类。
/// </summary>
public abstract class RsV : mEc.hEL
{
    #region 字段

    /// <summary>
    /// These six strings are assigned only in the static constructor, each from a numbered lookup
    /// passed through `DfF.nf1.i2JE`, and are read-only afterwards.
    /// </summary>
    protected static readonly string hGRd;

    protected static readonly string jGRk;

    protected static readonly string hGRA;

    protected static readonly string uGR6;

    protected static readonly string TGRs;

    protected static readonly string fGRx;

    /// <summary>
    /// 设计工具实体。
    /// </summary>
    protected readonly doC.coO UGR9;

    /// <summary>
    /// 用于取得根节点的栏。
    /// </summary>
    private wWE.mWT _rootSelector;

    /// <summary>
    /// 显示内容的容器。
    /// </summary>
    private sO9.UIBase _contentHost;

    /// <summary>
    /// 团体按钮。
    /// </summary>
    private Esn.Dsx _teamButton;

    /// <summary>
    /// 暗色遮罩。
    /// </summary>
    private Qw3.kwG _overlay;

    /// <summary>
    /// 加入伺服器选项的索引。
    /// </summary>
    private int _addServerItemIndex;

    /// <summary>
    /// 根选项的更新视图。
    /// </summary>
    private readonly mvO.Cv7 _rootView;

    /// <summary>
    /// 是否已连线。
    /// </summary>
    private bool _isLinked;

    /// <summary>
    /// 正在重连的进度框。
    /// </summary>
    private jgh.Pgk _reconnectProgress;

    /// <summary>
    /// 是否可以悬停。
    /// </summary>
    private bool _hoverEnabled;

    /// <summary>
    /// 是否不通知选项值改变。
    /// </summary>
    private bool _suppressSelectionChanged;

    /// <summary>
    /// 切换选单前选中项。
    /// </summary>
    private int _previousIndex;

    /// <summary>
    /// 是否悬浮。
    /// </summary>
    private bool _isHover;

    /// <summary>
    /// 错误窗口。
    /// </summary>
    private wTZ.nTB _errorWindow;

    #endregion

    #region 属性

    /// <summary>
    /// 选项显示文字的前缀。
    /// </summary>
    protected abstract string dFE2();

    /// <summary>
    /// 可以悬停时内容的上边距。
    /// </summary>
    protected abstract double bFE4();

    #endregion

    #region 构造方法与析构方法

    /// <summary>
    /// 初始化 <see cref="RsV"/> 类型。
    /// </summary>
    static RsV()
    {
        // This call comes first, ahead of the six lookups that fill the static strings.
        Lraj.eraw.uYtZJ6();
        hGRd = DfF.nf1.i2JE(fraD.xraI.qESJ(165326));
        jGRk = DfF.nf1.i2JE(fraD.xraI.qESJ(165368));
        hGRA = DfF.nf1.i2JE(fraD.xraI.qESJ(165416));
        uGR6 = DfF.nf1.i2JE(fraD.xraI.qESJ(164176));
        TGRs = DfF.nf1.i2JE(fraD.xraI.qESJ(165464));
        fGRx = DfF.nf1.i2JE(fraD.xraI.qESJ(163548));
    }

    public override void Dispose()
    {
        // Disposes the root view this control holds, then lets the base class release the rest.
        _rootView.Dispose();
        base.Dispose();
    }

    #endregion

    #region 方法

    /// <summary>
    /// Called from `OnProgressAction` each time the reconnect progress box raises the action
    /// registered through `hjVy` in `FGRi`.
    /// </summary>
    protected abstract void bFIV();

    /// <summary>
    /// 重连进度框执行完成。
    /// </summary>
    protected abstract void zFEG();

    protected abstract void sFEt(object sender, P57.H55 e);

    /// <summary>
    /// 建立内容的版面。
    /// </summary>
    private void InitializeLayout()
    {
        // The first call sets three tracks (Fit, Star, Fit), so the middle one takes whatever
        // space the two content-sized tracks leave; the second call sets a single Fit track.
        GridDefinitions.GridDefinition content = new GridDefinitions.GridDefinition();
        content.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
        content.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
        Content = content;
    }

    /// <summary>
    /// 获取库选项对应的根节点路径。
    /// </summary>
    /// <returns></returns>
    public Quaratia.User iGRg()
    {
        // The selector's current index is handed to `n7l.f7j.dqTy` to get the root, so the result
        // changes whenever the selection does.
        return n7l.f7j.dqTy(_rootSelector.sYSN());
    }

    /// <summary>
    /// 更新下拉框的选项与绑定的根节点。
    /// </summary>
    private void RefreshServerItems()
    {
        // The first entry always comes from `OqZV`, and the loop below starts at 1, so index 0 of
        // `list` gets no entry of its own.
        List<string> menus = new List<string>();
        List<Quaratia.User> list = FHt.jHD.c2ed<Quaratia.User>(n7l.f7j.hqZa());
        menus.Add(GetServerDisplayName(n7l.f7j.OqZV()));

        if (Quaratia.Platform.Configuration.Configurations.Active.AllowMultipleServers)
        {
            for (int i = 1; i < list.Count; i++)
            {
                string display = GetServerDisplayName(list[i]);

                menus.Add(display);
            }

            // The extra entry goes last and its index is remembered. For example, three users give
            // entries [first, list[1], list[2], extra], so `_addServerItemIndex` becomes 3. When
            // multiple servers are not allowed, the field keeps its earlier value.
            menus.Add(fraD.xraI.qESJ(149460));
            _addServerItemIndex = menus.IndexOf(fraD.xraI.qESJ(149460));
        }

        // After the items are replaced, the selection is reset to `fqZ0`, the root view is rebound
        // to that root, and `_isLinked` is cleared so the next `CGlb` links again from scratch.
        _rootSelector.bYyf(menus);
        _rootSelector.fYS0(n7l.f7j.fqZ0());
        _rootView.j7mu(iGRg());
        _isLinked = false;
    }

    private string GetServerDisplayName(Quaratia.User serv)
    {
        // Roots for which `IsQuaratia` is true get the prefix plus a fixed suffix; any other root
        // gets the prefix, a separator and its `Host`.
        if (serv.IsQuaratia())
        {
            return dFE2() + fraD.xraI.qESJ(165060);
        }

        return dFE2() + fraD.xraI.qESJ(3272) + serv.Host;
    }

    /// <summary>
    /// 获取显示的控制项。
    /// </summary>
    /// <returns></returns>
    protected KsK.gsN OGRY()
    {
        // The hard cast throws if the host holds a non-null object of another type; an empty host
        // yields null.
        return (KsK.gsN)zGRUContent();
    }

    private object zGRUContent()
    {
        return _contentHost.Content;
    }

    /// <summary>
    /// 设置显示的控制项。
    /// </summary>
    /// <param name="content"></param>
    protected void oGRn(KsK.gsN content)
    {
        // Setting the same control again returns early, so handlers are never attached twice.
        if (_contentHost.Content == content)
        {
            return;
        }

        KsK.gsN gsN = _contentHost.Content as KsK.gsN;
        if (gsN != null)
        {
            // The old content is unhooked before the swap, so it stops driving the team button and
            // stops feeding `sFEf` into the root view.
            gsN.sGlV(OnContentStateChanged);
            _rootView.i7mF(gsN.sFEf);
            _contentHost.nFrK(gsN);
        }

        // A null `content` fails here, because the handler is attached before anything is stored.
        content.UGlH(OnContentStateChanged);
        _contentHost.Content = content;
        _rootView.c7m3(content.sFEf);
        WYUT(true, false);
    }

    /// <summary>
    /// 在连线的情况下更新组选项。
    /// </summary>
    /// <param name="forceLink">尝试连接。</param>
    /// <param name="server">选中的伺服器。</param>
    protected void CGlb(bool forceLink, Qw3.kwG server)
    {
        // Nothing happens unless `Gei.deX.yYB` accepts the current root.
        if (!Gei.deX.yYB(iGRg()))
        {
            return;
        }

        // Once linked, later calls only forward to `S7m2`; the link is rebuilt only after a
        // selection change or a list refresh clears `_isLinked`.
        if (_isLinked)
        {
            _rootView.S7m2(forceLink, server);
            return;
        }

        _rootView.j7mu(iGRg());
        string storage;
        // `forceLink` picks `O7mg` over `I7mq`, and the returned bool becomes the link state. A
        // non-null `storage` is shown as an error, with `forceLink` as the `whileCreating` flag.
        _isLinked = forceLink
            ? _rootView.O7mg(
                true,
                server,
                out storage,
                false,
                Array.Empty<Quaratia.Platform.ShortcutFileType>())
            : _rootView.I7mq(server, out storage);
        if (storage != null)
        {
            RGRO(storage, forceLink, null);
        }
    }

    /// <summary>
    /// 加入遮罩。
    /// </summary>
    protected void IGlN()
    {
        // Adds the overlay through `lYUx`; `jGl0` below removes the same instance, so the two
        // calls must be paired.
        lYUx(_overlay, true);
    }

    /// <summary>
    /// 移除遮罩。
    /// </summary>
    protected void jGl0()
    {
        nFrK(_overlay);
    }

    /// <summary>
    /// 获取按钮状态。
    /// </summary>
    /// <returns></returns>
    protected Quaratia.Platform.WindowlessControls.TeamButtonState FGRI()
    {
        return _teamButton.State;
    }

    /// <summary>
    /// 设置按钮状态。
    /// </summary>
    /// <param name="state"></param>
    protected void uGRE(Quaratia.Platform.WindowlessControls.TeamButtonState state)
    {
        _teamButton.State = state;
    }

    /// <summary>
    /// 获取按钮显示文字。
    /// </summary>
    /// <returns></returns>
    protected string KGR1()
    {
        return _teamButton.Text;
    }

    /// <summary>
    /// 设置按钮显示文字。
    /// </summary>
    protected void qGRu(string text)
    {
        _teamButton.Text = text;
    }

    /// <summary>
    /// 获取重连进度框。
    /// </summary>
    /// <returns></returns>
    public jgh.Pgk pGRR()
    {
        return _reconnectProgress;
    }

    /// <summary>
    /// 设置重连进度框。
    /// </summary>
    protected void FGRi(jgh.Pgk value)
    {
        // Handlers are taken off the old box before replacing it, so a replaced box no longer
        // calls back into this control; passing null simply detaches.
        if (_reconnectProgress != null)
        {
            _reconnectProgress.WjVJ(OnProgressAction);
            _reconnectProgress.Finished -= OnReconnectFinished;
        }

        _reconnectProgress = value;
        if (_reconnectProgress == null)
        {
            return;
        }

        _reconnectProgress.hjVy(OnProgressAction);
        _reconnectProgress.Finished += OnReconnectFinished;
    }

    private void OnProgressAction(object sender, EventArgs e)
    {
        bFIV();
    }

    private void OnReconnectFinished(object sender, EventArgs e)
    {
        // Reverses `OGR7`: removes the overlay and turns hover back on before the subclass hook
        // runs.
        jGl0();
        PGRJ(true);
        zFEG();
    }

    private void OnContentStateChanged(object sender, C5a.j5B<bool> e)
    {
        // Forwards the content's bool state straight to the team button.
        _teamButton.VYLW(e.Value);
    }

    /// <summary>
    /// 获取是否可以悬停。
    /// </summary>
    /// <returns></returns>
    protected bool qGRF()
    {
        return _hoverEnabled;
    }

    /// <summary>
    /// 设置是否可以悬停。
    /// </summary>
    /// <param name="enable"></param>
    protected void kGRS(bool enable)
    {
        _hoverEnabled = enable;
        // The selector is shown only while hover is enabled. The top padding comes from `bFE4` in
        // that case and is fixed at 30 otherwise; `ForceUpdate` applies it at once.
        _rootSelector.Visible = enable;
        double padding;
        if (enable)
        {
            padding = bFE4();
        }
        else
        {
            padding = 30.0;
        }

        _contentHost.Padding = new NrVy.prKz(0.0, padding, 0.0, 0.0);
        _contentHost.ForceUpdate();
    }

    /// <summary>
    /// 重写绘制逻辑。
    /// </summary>
    public override void OnPaint(N7s.v7P g)
    {
        base.OnPaint(g);

        if (!qGRF())
        {
            return;
        }

        // A 1-unit line in the primary border color runs across the control 29 units below its
        // top. For bounds with top 0 and right 300, it runs from (0,29) to (300,29); x starts at
        // 0, not at `bounds.Left`.
        DrxM.prxs bounds = CYQ8();
        double y = bounds.Top + 29.0;
        lrbk.FrbA path = g.OqSN();
        XrKJ.WrKo strokeColor = hOX.TOf.Uqam().PrimaryBorderColor;
        Rendering.Stroke pen = strokeColor.cnQc(1.0);
        irxv.srxh a = new irxv.srxh(0.0, y);
        bounds = CYQ8();
        irxv.srxh b = new irxv.srxh(bounds.Right, y);
        path.dF52(pen, a, b);
    }

    /// <summary>
    /// 绘制暗色背景。
    /// </summary>
    private void OnOverlayPaint(object sender, N7s.v7P e)
    {
        lrbk.FrbA path = e.OqSN();
        XrKJ.WrKo colors = hOX.TOf.Uqam().PrimaryBackgroundColor;
        // Alpha 170 out of 255 lets the background color cover about two-thirds, and the fill
        // covers the sender's bounds, which must be a `Qw3.kwG`.
        colors = colors.WithAlpha(170);
        path.FFQD(colors.mnQn(), ((Qw3.kwG)sender).CYQ8());
    }

    /// <summary>
    /// 库选项更改逻辑。
    /// </summary>
    private void OnRootSelectionChanged(object sender, B5z.g5l e)
    {
        // Choosing the extra entry never becomes a selection. If the dialog returns OK, the list
        // is rebuilt; otherwise the previous index is restored. Should that restore raise this
        // handler again, the equality check below makes it return early.
        if (_rootSelector.sYSN() == _addServerItemIndex)
        {
            _rootSelector.sYUa();
            if (new Ev1.Gvc().J7Nn() == Quaratia.Platform.AxDialogResult.OK)
            {
                RefreshServerItems();
                return;
            }

            _rootSelector.fYS0(_previousIndex);
            return;
        }

        // Reselecting the same index is ignored. A real change records the index, rebinds the root
        // view and marks it unlinked, so the next `CGlb` links the new root.
        if (_previousIndex == _rootSelector.sYSN())
        {
            return;
        }

        _previousIndex = _rootSelector.sYSN();
        _rootView.j7mu(iGRg());
        _isLinked = false;
        if (!_suppressSelectionChanged)
        {
            OFEq();
        }
    }

    /// <summary>
    /// 选项值改变时的响应。
    /// </summary>
    protected virtual void OFEq() {}

    /// <summary>
    /// 获取是否悬浮。
    /// </summary>
    /// <returns></returns>
    protected bool DGRy()
    {
        return _isHover;
    }

    /// <summary>
    /// 设置是否悬浮。
    /// </summary>
    /// <param name="isHover">更改的悬浮值。</param>
    protected void PGRJ(bool isHover)
    {
        _isHover = isHover;
    }

    /// <summary>
    /// 绘制选项。
    /// </summary>
    private void OnItemPaint(object sender, f5i.F5X e)
    {
        f5i.F5X item = e;
        // Each item is painted with `nq3w(true)` only while the hover flag is false.
        if (!DGRy())
        {
            item.nq3w(true);
        }
    }

    /// <summary>
    /// 更换按钮为操作状态并开始重连进度框。
    /// </summary>
    protected void OGR7()
    {
        // Hover is cleared first, so items paint with `nq3w(true)` while the overlay is up. This
        // fails if no progress box was set through `FGRi`.
        PGRJ(false);
        IGlN();
        uGRE(Quaratia.Platform.WindowlessControls.TeamButtonState.Operation);
        pGRR().uFI7();
    }

    /// <summary>
    /// 以指定的文件名打开获取用于设置资源库用的保存目录对话框。
    /// </summary>
    /// <param name="fileName">保存的文件名。</param>
    /// <param name="fileType">共用资源库文件类型。</param>
    /// <returns></returns>
    protected string XGRG(
        string fileName,
        Quaratia.Platform.ShortcutFileType fileType)
    {
        prhM.Yrhs dialog = new prhM.Yrhs();
        // The dialog starts in the default team path, and the filter and default extension depend
        // on whether `fileType` is TeamLib. Cancelling returns null rather than the typed name.
        dialog.lcNE(B76.u7H.DefaultTeamPath);
        dialog.FileName = fileName;
        if (fileType == Quaratia.Platform.ShortcutFileType.TeamLib)
        {
            dialog.gcbb(new string[]
            {
                DfF.nf1.i2JE(fraD.xraI.qESJ(165088)),
                fraD.xraI.qESJ(165146)
            });
            dialog.LcNR(fraD.xraI.qESJ(10400)
                .Replace(fraD.xraI.qESJ(1512), string.Empty));
        }
        else
        {
            dialog.gcbb(new string[]
            {
                DfF.nf1.i2JE(fraD.xraI.qESJ(165172)),
                fraD.xraI.qESJ(165214)
            });
            dialog.LcNR(fraD.xraI.qESJ(10366)
                .Replace(fraD.xraI.qESJ(1512), string.Empty));
        }

        if (dialog.ucbC() == Quaratia.Platform.AxDialogResult.OK)
        {
            return dialog.FileName;
        }

        return null;
    }

    /// <summary>
    /// 显示错误讯息。
    /// </summary>
    /// <param name="errorMessage">错误信息。</param>
    /// <param name="whileCreating">创建时抛出。</param>
    /// <param name="ex">异常项。</param>
    protected void RGRO(
        string errorMessage,
        bool whileCreating,
        Exception ex = null)
    {
        // Shows nothing directly: the arguments are captured in a lambda handed to `MF7g`, which
        // runs `ShowErrorWindow` later.
        B7o.O78.jq5V().MF7g(() =>
            ShowErrorWindow(errorMessage, whileCreating, ex), true);
    }

    /// <summary>
    /// 显示错误窗口。
    /// </summary>
    /// <param name="errorMessage">错误信息。</param>
    /// <param name="whileCreating">创建时抛出。</param>
    /// <param name="ex">异常项。</param>
    private void ShowErrorWindow(
        string errorMessage,
        bool whileCreating,
        Exception ex)
    {
        string title = whileCreating
            ? fraD.xraI.qESJ(165278)
            : fraD.xraI.qESJ(165234);
        // When `hUM.aUs.D2qK` accepts the message, a fixed string is shown in its place.
        string description = hUM.aUs.D2qK(errorMessage)
            ? fraD.xraI.qESJ(3272)
            : errorMessage;
        kse.vsr notification = new kse.vsr(
            title,
            description,
            ex,
            true);
        notification.z7PC(false);
        kse.vsr dialog = notification;
        // The window is anchored bottom-right to the owner. The x offset is the editor's left plus
        // its width minus the owner rect width, less 10. For example, editor X 100, width 800 and
        // owner width 1000 give -100, then -84 on PC, so the offset is (-94,-10).
        try
        {
            sQP.HQ4 editor = (sQP.HQ4)UGR9.DiagramEditor;
            irxv.srxh location = editor.yYQp();
            double left = location.X;
            DrxM.prxs rect = editor.xYLk();
            double x = left + rect.Width;
            rect = ((s2d.o23)UGR9.CF3A()).Rect;
            double diaLeft = x - rect.Width;
            if (B7o.O78.Information.MFAA() == Quaratia.Platform.OS.PC)
            {
                diaLeft += 16.0;
            }

            dialog.pYrY.nYRH(UGR9.CF3A());
            dialog.pYrY.nYRE(Quaratia.Platform.StartupLocationMode.BottomRightOwner);
            dialog.pYrY.eYip = new irxv.srxh(diaLeft - 10.0, -10.0);
        }
        catch
        {
            dialog.pYrY.nYRH(UGR9.CF3A());
            dialog.pYrY.nYRE(Quaratia.Platform.StartupLocationMode.BottomRightOwner);
            nWe.TWr tWr = dialog.pYrY;
            irxv.srxh location = D7NI().Location;
            double x = location.X;
            double num = 10.0;
            location = D7NI().Location;
            double y = num - location.Y;
            irxv.srxh srxh = new irxv.srxh(x, y);

            tWr.eYip = srxh;
        }

        // The earlier window is hidden before the new one is stored, so only the latest error
        // stays on screen.
        wTZ.nTB previous = _errorWindow;
        previous?.Hide();
        _errorWindow = dialog;
        dialog.Show(irxv.srxh.BcjK);
    }

    /// <summary>
    /// 按下 Enter 时触发团体按钮。
    /// </summary>
    protected internal override void YFvo(P7V.y7K e)
    {
        // Enter is marked handled and clicks the team button when `yYLP` allows it; the base
        // handler still runs for every key.
        if (e.sqFb() == Quaratia.Constants.AxKeys.Enter)
        {
            e.CqFz(true);
            if (_teamButton.yYLP())
            {
                _teamButton.FYmW();
            }
        }

        base.YFvo(e);
    }

    #endregion
}
