/*
 * A drop-down button that lets the user pick a link target: either a page from the project's page
 * tree or one of three fixed targets (web URL, reload page, back). Clicking the button loads the
 * project's pages into a nested popup grid with a search box above the tree and, when requested,
 * three link buttons below it. Picking a page or a target button updates targetType, refreshes the
 * button caption, raises the target-changed notification and closes the popup. isUpdating is
 * written only through SetUpdating and SetHandlingClick, which are handed to scope helpers around
 * event raising; while it is true, SetTargetType refreshes the caption but raises no event.
 */
using System.Linq;
using IxTargetType = Quaratia.DocumentModel.Interaction.IxTargetType;

namespace Quaratia.Viewer.Components {
  public class LinkTargetPicker {
    public oOIL.zOIq DropDownButton;

    public LinkTargetPicker.TargetPopup Popup;

    private readonly qsM.MsA project;

    /// <summary>
    /// Initial caption of the drop-down button, looked up once per instance.
    /// </summary>
    private readonly string defaultText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(185768));

    /// <summary>
    /// A new picker starts in page mode until a target button is chosen.
    /// </summary>
    private IxTargetType targetType = IxTargetType.Page;

    private bool isUpdating;

    private bool showPageActions = true;

    /// <summary>
    /// Subscribers to the target-changed notification; OnTargetChanged raises it.
    /// </summary>
    private readonly pIyO.SimpleWeakEvent targetChangedHandlers = new pIyO.SimpleWeakEvent();

    public JU8a.Popup GetPopupHost() => Popup.PopupHost;

    public EgJ3.cgJY Search => Popup.SearchBox;

    public urKz.OrKp GetPageTree() => Popup.PageTree;

    private qsM.MsA GetProject() => project;

    public IxTargetType GetTargetType() => targetType;

    /// <summary>
    /// Setting the current value is a no-op, with no caption refresh and no event.
    /// </summary>
    public void SetTargetType(IxTargetType value) {
      if (targetType == value) {
        return;
      }

      targetType = value;
      UpdateButtonText();
      if (isUpdating) {
        return;
      }

      // The event is raised inside a scope built from the SetUpdating setter and the current flag
      // value.
      using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetUpdating), isUpdating)) {
        OnTargetChanged(System.EventArgs.Empty);
      }
    }

    /// <summary>
    /// The popup is anchored to the drop-down button, so it is built only after DropDownButton is
    /// assigned. Without withTargetButtons the three button fields in the popup stay null, which is
    /// why TargetPopup reads them through null-conditional checks.
    /// </summary>
    public LinkTargetPicker(qsM.MsA projectModel, bool withTargetButtons = false) {
      project = projectModel;
      oOIL.zOIq button = new oOIL.zOIq(defaultText, Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel);
      button.hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.WidgetDropDown);
      button.mOyP(true);
      DropDownButton = button;
      DropDownButton.GOLJ(OnDropDownClick);
      Popup = new LinkTargetPicker.TargetPopup(DropDownButton, withTargetButtons);
      GetPageTree().nKM(OnPageSelected);
      if (withTargetButtons) {
        Popup.WebUrlButton.GOLJ(OnTargetButtonClick);
        Popup.ReloadPageButton.GOLJ(OnTargetButtonClick);
        Popup.BackButton.GOLJ(OnTargetButtonClick);
      }
    }

    /// <summary>
    /// In page mode the caption is the selected page's text, or the generic page label when nothing
    /// is selected; every other mode shows its own label regardless of the selection.
    /// </summary>
    public void UpdateButtonText() {
      if (GetTargetType() == IxTargetType.Page) {
        oOIL.zOIq button = DropDownButton;
        string text;

        if (GetPageTree().Sus() == null) {
          text = GetTargetTypeText(IxTargetType.Page);
        }

        else {
          text = GetSelectedPage().Text;
        }

        button.Text = text;
        return;
      }

      DropDownButton.Text = GetTargetTypeText(targetType);
    }

    /// <summary>
    /// Any enum value without a case here yields an empty caption.
    /// </summary>
    public static string GetTargetTypeText(IxTargetType type) {
      switch (type) {
        case IxTargetType.WebUrl:
          return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(185794));
        case IxTargetType.ReloadPage:
          return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(185838));
        case IxTargetType.BackUrl:
          return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(185880));
        case IxTargetType.Page:
          return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(185926));
      }

      return "";
    }

    private void OnDropDownClick(object sender, b14t.c14w e) {
      Popup.ShowPopup(GetProject());
    }

    /// <summary>
    /// Clicks are ignored while isUpdating is already true.
    /// </summary>
    private void OnTargetButtonClick(object sender, b14t.c14w e) {
      if (!isUpdating) {
        using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetHandlingClick), isUpdating)) {
          // Switching to Page first means that the following SetTargetType always sees a change
          // when the sender is one of the three buttons, so the caption is refreshed even when the
          // same target is clicked twice.
          SetTargetType(IxTargetType.Page);
          if (sender == Popup.WebUrlButton) {
            SetTargetType(IxTargetType.WebUrl);
          } else if (sender == Popup.ReloadPageButton) {
            SetTargetType(IxTargetType.ReloadPage);
          } else if (sender == Popup.BackButton) {
            SetTargetType(IxTargetType.BackUrl);
          }

          // Raised explicitly so that subscribers hear about every click, even when the final
          // target equals the previous one.
          OnTargetChanged(System.EventArgs.Empty);
          // For a non-page target the tree selection is cleared, so a later return to page mode
          // shows the generic label until a page is picked.
          Popup.ClosePopup(GetTargetType() != IxTargetType.Page);
        }
      }
    }

    private void OnPageSelected(object sender, System.EventArgs e) {
      // SetTargetType skips the caption refresh when the mode is already Page, so UpdateButtonText
      // is called directly to show the newly selected page's name.
      SetTargetType(IxTargetType.Page);
      UpdateButtonText();
      OnTargetChanged(System.EventArgs.Empty);
      Popup.ClosePopup(false);
    }

    public fD0.rDe GetSelectedPage() => GetPageTree().Sus();

    public void SetSelectedPage(fD0.rDe value) {
      GetPageTree().Cu9(value);
    }

    public System.Guid GetSelectedPageId() => GetPageTree().drKQ();

    public bool GetShowPageActions() => showPageActions;

    /// <summary>
    /// Toggles only the reload and back entries; the web URL entry is left as it is.
    /// </summary>
    public void SetShowPageActions(bool value) {
      if (showPageActions == value) {
        return;
      }

      showPageActions = value;
      Popup.ReloadPageButton.vO9I().Visible = Popup.BackButton.vO9I().Visible = value;
    }

    public void AddTargetChanged(System.EventHandler handler) {
      targetChangedHandlers.Add(handler, true);
    }

    public void RemoveTargetChanged(System.EventHandler handler) {
      targetChangedHandlers.Remove(handler);
    }

    public void OnTargetChanged(System.EventArgs e) {
      targetChangedHandlers.Raise(this, e);
    }

    private void SetUpdating(bool value) {
      isUpdating = value;
    }

    /// <summary>
    /// Writes the same flag as SetUpdating, so a click scope and a SetTargetType scope both see
    /// each other.
    /// </summary>
    private void SetHandlingClick(bool value) {
      isUpdating = value;
    }

    /// <summary>
    /// A one-column grid holding the search box, the tree panel and the optional link buttons,
    /// shown inside a Popup placed directly below the anchor control.
    /// </summary>
    public class TargetPopup : WUWq.GridDefinition {
      public readonly JU8a.Popup PopupHost;

      public readonly EgJ3.cgJY SearchBox;

      public readonly urKz.OrKp PageTree;

      public oOIL.zOIq WebUrlButton;

      public oOIL.zOIq ReloadPageButton;

      public oOIL.zOIq BackButton;

      public TargetPopup(XOFN.YOFg anchor, bool withTargetButtons) {
        EgJ3.cgJY searchBox = new EgJ3.cgJY(new System.EventHandler<V15o.N15m<bool>>(OnSearchTextChanged), true, true, false, Quaratia.Platform.ControlSize.RegularTall, true);
        searchBox.sg2I = true;
        SearchBox = searchBox;
        SearchBox.TgJp.eOsH(Quaratia.Platform.BorderStyle.None);
        urKz.OrKp pageTree = new urKz.OrKp();
        pageTree.nO94(false);
        pageTree.gug(false);
        pageTree.pLWS(false);
        PageTree = pageTree;
        // Connects the search box to the page tree it filters.
        SearchBox.DgJl(PageTree);
        YUp2.JUpJ treePanel = new YUp2.JUpJ(lLQ0.ELQe.ULf1(212860), true, false, (AppUI.IAppWindow)null);
        treePanel.NUzB(false);
        treePanel.eOsH(Quaratia.Platform.BorderStyle.None);
        treePanel.Content = PageTree;
        treePanel.Size = new global::Geometry.Size2D(260d, 260d);
        KO99(new BAW8.BoundingBox(0d, 0d, 0d, 0d));
        iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
        EUW5(B12G.C123.v128().QUYX());
        if (withTargetButtons) {
          // The row sizes list one entry per child passed to WOFX below, in the same order.
          bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
          XOFN.YOFg webUrlItem = CreateLinkButton(GetTargetTypeText(IxTargetType.WebUrl), out WebUrlButton);
          XOFN.YOFg reloadPageItem = CreateLinkButton(GetTargetTypeText(IxTargetType.ReloadPage), out ReloadPageButton);
          XOFN.YOFg backItem = CreateLinkButton(GetTargetTypeText(IxTargetType.BackUrl), out BackButton);
          WOFX(new XOFN.YOFg[] { SearchBox, treePanel, webUrlItem, reloadPageItem, backItem });
        } else {
          bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
          WOFX(new XOFN.YOFg[] { SearchBox, treePanel });
        }

        JU8a.Popup host = new JU8a.Popup(true);
        host.CloseOnClickOutside = true;
        // The offset by the anchor's height places the popup just under the button's left edge.
        host.Position = new global::Quaratia.Geometry.Vector2D(0d, anchor.Height);
        host.Host = anchor;
        host.Content = this;
        PopupHost = host;
        PopupHost.VisibleChanged += OnPopupVisibleChanged;
        OOsG(true);
      }

      public override void OnPaint(f1JK.i1Ju e) {
        base.OnPaint(e);
        xAkU.PAk1 graphics = e.a1Jl();
        // Draws a separator along the bottom of every child except the last, from x = 1 to Right -
        // 1; with five children that gives four lines.
        foreach (XOFN.YOFg child in mOsB().Take(mOsB().Count() - 1)) {
          graphics.GFgX(gUig.yUir.zUBD().PopupBorderColor.VABz(B12G.C123.v128().QUYX()), new global::Quaratia.Geometry.Vector2D(1d, child.Bottom), new global::Quaratia.Geometry.Vector2D(Right - 1d, child.Bottom));
        }
      }

      /// <summary>
      /// Returns the padded container that goes into the grid, while the inner button is handed
      /// back through the out parameter so the caller can wire its clicks.
      /// </summary>
      public XOFN.YOFg CreateLinkButton(string text, out oOIL.zOIq button) {
        oOIL.zOIq linkButton = new oOIL.zOIq(text, Quaratia.Platform.ControlSize.Small, false, true, Quaratia.Platform.ControlContext.Panel);
        linkButton.TOIt(Quaratia.Platform.ControlContext.PanelExt);
        linkButton.Link = true;
        linkButton.mOyP(true);
        linkButton.EOyF(Quaratia.Platform.AxStringAlignment.Center);
        button = linkButton;
        vUEa.oUEl container = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Center, default(BAW8.BoundingBox));
        container.Content = button;
        container.Padding = new BAW8.BoundingBox(15d, 0d);
        return container;
      }

      /// <summary>
      /// Pages are reloaded on every opening because OnPopupVisibleChanged drops them on hide; the
      /// current search text is then applied again.
      /// </summary>
      public void LoadPages(rVnT.aVnH projectModel) {
        PageTree.vrKX(projectModel.hLn7());
        PageTree.Document = projectModel.hLn7().Sitemap;
        ApplySearch(false);
      }

      private void OnSearchTextChanged(object sender, System.EventArgs e) {
        ApplySearch(true);
      }

      private void ApplySearch(bool value) {
        PageTree.Search(SearchBox.GgJe(null), "", value);
      }

      private bool IsWebUrlVisible() => WebUrlButton?.Visible ?? false;

      private bool IsReloadPageVisible() => ReloadPageButton?.Visible ?? false;

      private bool IsBackVisible() => BackButton?.Visible ?? false;

      public void ShowPopup(rVnT.aVnH projectModel) {
        LoadPages(projectModel);
        // Pages still load while the host is not settled, but the popup is then neither sized nor
        // shown.
        if (!PopupHost.IsSettled) {
          return;
        }

        // The height is the tree's Cuv() value plus 40, plus 26 for each visible target button,
        // capped at 400. For example, 300 + 40 + 3 × 26 = 418 becomes 400. The width is the
        // anchor's width, but at least 210.
        var extraHeight = 40;
        if (IsWebUrlVisible()) {
          extraHeight += 26;
        }

        if (IsReloadPageVisible()) {
          extraHeight += 26;
        }

        if (IsBackVisible()) {
          extraHeight += 26;
        }

        Size = new global::Geometry.Size2D(System.Math.Max(PopupHost.Host.Width, 210d), System.Math.Min(PageTree.Cuv() + extraHeight, 400));
        PopupHost.Show();
        SearchBox.rLSC();
      }

      public void ClosePopup(bool clearSelection = false) {
        if (clearSelection) {
          PageTree.Cu9(null);
        }

        PopupHost.Hide();
      }

      private void OnPopupVisibleChanged(object sender, System.EventArgs e) {
        // On hide the tree lets go of the project document and sitemap; ShowPopup loads them again
        // on the next opening.
        if (!PopupHost.Visible) {
          PageTree.vrKX(null);
          PageTree.Document = null;
        }
      }

      protected internal override void OL0r(S18i.p18b e) {
        // Keys are handled only while the popup is visible.
        if (PopupHost.Visible) {
          var key = e.Q18m();
          if (key == Quaratia.Constants.AxKeys.Enter) {
            bool handled = true;
            // Enter activates the first visible button whose tOHB() is true, checked in the order
            // web URL, reload, back. When none qualifies, the key is reported as unhandled.
            if (IsWebUrlVisible() && WebUrlButton.tOHB()) {
              WebUrlButton.POLP();
            } else if (IsReloadPageVisible() && ReloadPageButton.tOHB()) {
              ReloadPageButton.POLP();
            } else if (IsBackVisible() && BackButton.tOHB()) {
              BackButton.POLP();
            } else {
              handled = false;
            }

            e.J18n(handled);
          }

          else if (key == Quaratia.Constants.AxKeys.Escape) {
            PopupHost.Hide();
            e.J18n(true);
          }
        }

        // The base handler runs for every key, whether or not it was handled above.
        base.OL0r(e);
      }
    }
  }
}
