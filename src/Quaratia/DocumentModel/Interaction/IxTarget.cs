/*
 * Holds where an interaction link points: a target kind, a web address kept in LinkLiteral, and a
 * target page package id. Each setter that changes a value calls RaiseTargetUpdated. While updates
 * are suspended, that call only records a pending request, and clearing the suspension raises
 * TargetUpdated once. The display and description methods switch on TargetType. Page targets are
 * looked up through uCEn() and give empty text when the page is missing, its rmhH() is empty, or
 * Jm0O rejects the id.
 */
#nullable disable
using System;
using Quaratia.Localization;
using System.Collections;
using System.Collections.Generic;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Resources;
using Newtonsoft.Json;
using Element = global::pxsC.gxsT;

namespace Quaratia.DocumentModel.Interaction;

public class IxTarget : Element
{
    private IxTargetType _targetType = IxTargetType.Page;
    private Guid _targetPagePackageId;
    private readonly rVz.qVm _TargetUpdated = new rVz.qVm();
    private bool _TargetUpdatedSuspended;
    private bool _TargetUpdatedSuspendedRequested;

    public IxTarget(gzw.qzn doc)
      : base(doc)
    {
      // Only this constructor creates the literal; the id overload leaves LinkLiteral for the
      // caller to assign, and Hyperlink reads through it.
      this.LinkLiteral = new StringLiteral(doc, "");
    }

    public IxTarget(gzw.qzn doc, Guid id)
      : base(doc, id)
    {
    }

    public IxTargetType TargetType
    {
      get
      {
        return this._targetType;
      }
      set
      {
        // Skipping equal values keeps listeners from being notified when nothing changed.
        if (this._targetType == value)
          return;
        this._targetType = value;
        this.RaiseTargetUpdated();
      }
    }

    public override string TypeName
    {
      get
      {
        return "Link";
      }
    }

    public string Hyperlink
    {
      get
      {
        return this.LinkLiteral.RawValue;
      }
      set
      {
        // Compares through the getter, so nothing is written and no event fires when RawValue
        // already equals the new text.
        if (this.Hyperlink == value)
          return;
        this.LinkLiteral.LiteralValue = value;
        this.RaiseTargetUpdated();
      }
    }

    public StringLiteral LinkLiteral { get; set; }

    public Guid TargetPagePackageId
    {
      get
      {
        return this._targetPagePackageId;
      }
      set
      {
        if (this._targetPagePackageId == value)
          return;
        this._targetPagePackageId = value;
        this.RaiseTargetUpdated();
      }
    }

    public string HyperlinkDisplay
    {
      get
      {
        // ReloadPage and BackUrl show translated labels instead of an address, and unknown kinds
        // show an empty string.
        switch (this.TargetType)
        {
          case IxTargetType.WebUrl:
            return this.Hyperlink;
          case IxTargetType.Page:
            return this.PageHyperlinkDisplay();
          case IxTargetType.ReloadPage:
            return Localizer.Translate("linktargettype.ind");
          case IxTargetType.BackUrl:
            return Localizer.Translate("linktargettype.ibi");
          default:
            return "";
        }
      }
    }

    /// <summary>
    /// True exactly for Page and ReloadPage; GetShortDescription uses it to choose the "not
    /// supported yet" form.
    /// </summary>
    public bool IncludeQuerystringForPrototoype
    {
      get
      {
        return this.TargetType == IxTargetType.Page || this.TargetType == IxTargetType.ReloadPage;
      }
    }

    public event EventHandler TargetUpdated
    {
      add
      {
        this._TargetUpdated.Add(value, true);
      }
      remove
      {
        this._TargetUpdated.Remove((EventHandler) value);
      }
    }

    private void RaiseTargetUpdated()
    {
      // While suspended, repeated changes only set the pending flag, so any number of them
      // collapse into one later event.
      if (this.TargetUpdatedSuspended)
        this._TargetUpdatedSuspendedRequested = true;
      else
        this._TargetUpdated.Raise((object) this, EventArgs.Empty);
    }

    public bool TargetUpdatedSuspended
    {
      get
      {
        return this._TargetUpdatedSuspended;
      }
      set
      {
        if (this._TargetUpdatedSuspended == value)
          return;
        this._TargetUpdatedSuspended = value;
        // Acts only on the switch back to false with a request pending. The suspended flag is
        // already false, so RaiseTargetUpdated raises directly. For example, suspending, then
        // setting both TargetType and Hyperlink, yields one event on resume.
        if (value || !this._TargetUpdatedSuspendedRequested)
          return;
        this.RaiseTargetUpdated();
        this._TargetUpdatedSuspendedRequested = false;
      }
    }

    public IDisposable SuspendUpdates()
    {
      // Hands Guard the setter and the current state; the setter goes through
      // TargetUpdatedSuspended, so restoring false flushes any pending event.
      return Disposables.DisposableAction.Guard(this.SetUpdateSuspended, this.TargetUpdatedSuspended);
    }

    private string PageHyperlinkDisplay()
    {
      vzf.wzO page = this.uCEn().Wm04(this.TargetPagePackageId);
      if (page == null)
      {
        return "";
      }
      else
      {
        if (string.IsNullOrEmpty(page.rmhH()))
          return "";
        return this.uCEn().Jm0O(this.TargetPagePackageId) ? page.rmhH() : "";
      }
    }

    private static string QuoteShortDescriptionString(object target)
    {
      // Embedded double quotes become "&#34;" so the result stays one quoted string, e.g. a"b
      // becomes "a&#34;b".
      return "\"" + ((string) target).Replace("\"", "&#34;") + "\"";
    }

    public string GetShortDescription(
      Hashtable idToFullPageName,
      bool notSupportedYet = true,
      bool quoted = true)
    {
      if (this.TargetType == IxTargetType.Page)
      {
        vzf.wzO page = this.uCEn().Wm04(this.TargetPagePackageId);
        if (page == null || string.IsNullOrEmpty(page.rmhH()) || !this.uCEn().Jm0O(this.TargetPagePackageId))
          return quoted ? IxTarget.QuoteShortDescriptionString((object) "") : "";
        string str = (string) idToFullPageName[(object) this.TargetPagePackageId];
        // For a Page target this condition always holds, so with the default notSupportedYet the
        // result is the suffixed form, quoted whatever quoted says. For example, name Home gives
        // "Home (not supported yet)" in quotes, without escaping inner quotes.
        if (this.IncludeQuerystringForPrototoype && notSupportedYet)
          return "\"" + str + " (not supported yet)\"";
        if (quoted)
          return IxTarget.QuoteShortDescriptionString((object) str);
        return str;
      }
      if (this.TargetType == IxTargetType.WebUrl)
      {
        if (quoted)
          return IxTarget.QuoteShortDescriptionString((object) this.Hyperlink);
        return this.Hyperlink;
      }
      // ReloadPage, BackUrl and any other kind have no short description and give an empty string,
      // or two quote marks when quoted.
      return quoted ? IxTarget.QuoteShortDescriptionString((object) "") : "";
    }

    /// <summary>
    /// Matches HyperlinkDisplay except for the translation keys used for ReloadPage and BackUrl.
    /// </summary>
    public string GetTargetText()
    {
      switch (this.TargetType)
      {
        case IxTargetType.WebUrl:
          return this.LinkLiteral.RawValue;
        case IxTargetType.Page:
          return this.PageHyperlinkDisplay();
        case IxTargetType.ReloadPage:
          return Localizer.Translate("this.page");
        case IxTargetType.BackUrl:
          return Localizer.Translate("navigate.back");
        default:
          return "";
      }
    }

    private void SetUpdateSuspended(bool state)
    {
      this.TargetUpdatedSuspended = state;
    }
}
