/*
 * Models a link action that opens its target in the current, a new, the parent or a popup window,
 * and builds editor and display text from the target text plus a localized window label. The
 * static lastLinkType is shared by every instance: each real change of CurrentLinkType outside
 * loading stores the new value there, and the page-only constructor starts from it. Outside
 * loading, a change also raises OnActionChanged. When the type becomes Popup, a fresh IxPopup is
 * created, and Dispose releases it before the base.
 */
using System;

namespace Quaratia.DocumentModel.Interaction;

public class IxLinkWindowAction : IxLinkAction
{
    /// <summary>
    /// Shared by all instances; holds the type most recently set through CurrentLinkType while not
    /// loading.
    /// </summary>
    private static LinkType lastLinkType = LinkType.Current;

    private readonly LinkType[] linkTypes = new[]
    {
        LinkType.Current, LinkType.New, LinkType.Parent, LinkType.Popup
    };

    /// <summary>
    /// True only inside the restoring constructor, so the setter skips the shared update and the
    /// change event there.
    /// </summary>
    private readonly bool isLoading = false;
    
    private LinkType currentLinkType;
    private IxPopup popup;

    public IxLinkWindowAction(gzw.qzn page, LinkType linkType)
        : base(page)
    {
        CurrentLinkType = linkType;
        // Runs after the setter, so a popup exists whatever the type; for Popup this replaces the
        // one the setter made.
        Popup = new IxPopup(Vmsi());
    }

    /// <summary>
    /// A new link opens where the user's last link did.
    /// </summary>
    public IxLinkWindowAction(gzw.qzn page)
        : this(page, lastLinkType)
    {
    }

    /// <summary>
    /// The setter is not called, so the link type keeps its field default and Popup stays null.
    /// </summary>
    public IxLinkWindowAction(gzw.qzn page, Guid id)
        : base(page, id)
    {
    }

    public IxLinkWindowAction(gzw.qzn page, Guid id, LinkType linkType)
        : base(page, id)
    {
        // Suppresses the lastLinkType update and OnActionChanged call while restoring a saved link type;
        // Popup stays null here unless the type is Popup.
        isLoading = true;
        CurrentLinkType = linkType;
        isLoading = false;
    }

    public override string TypeName
    {
        get
        {
            return "链接切换";
        }
    }

    public override string EditorText
    {
        get
        {
            return Y2a.I2u.nv4v(hVv.VV2.DT1g("切换到 {0}{1}"), new string[] { TargetText, LinkTypeText });
        }
    }

    public string LinkTypeText
    {
        get
        {
            switch (CurrentLinkType)
            {
                case LinkType.Current:
                    return hVv.VV2.DT1g("本窗口");
                case LinkType.New:
                    return hVv.VV2.DT1g("新窗口/标签");
                case LinkType.Parent:
                    return hVv.VV2.DT1g("父窗口");
                case LinkType.Popup:
                    return hVv.VV2.DT1g("弹出窗口");
                default:
                    return "";
            }
        }
    }

    public sealed override LinkType CurrentLinkType
    {
        get { return currentLinkType; }
        set
        {
            // Setting the same value does nothing: no new popup, no shared update, no event.
            if (value != currentLinkType)
            {
                currentLinkType = value;
                // Switching away from Popup keeps the existing popup object.
                if (CurrentLinkType == LinkType.Popup)
                {
                    Popup = new IxPopup(Vmsi());
                }
                if (!isLoading)
                {
                    lastLinkType = CurrentLinkType;
                    OnActionChanged();
                }
            }
        }
    }

    public override (string, string, string) GetDisplayInfo(Guid id)
    {
        string text = TargetText;
        // Quotes the target text only when it is not empty; a "-" separated window label is
        // appended for every type except Current.
        if (!string.IsNullOrEmpty(text))
        {
            text = "“" + (text) + "”";
        }
        // For example, target "A" with type New gives the quoted target, then "-", the localized
        // open-in text, "-" and the new-window label.
        if (CurrentLinkType != LinkType.Current)
        {
            text = text + "-" + hVv.VV2.DT1g("打开在") + "-" + LinkTypeText;
        }
        return (text, "", Description);
    }

    public bool AllowReloadAndBack => CurrentLinkType == LinkType.Current;

    public bool IsPopup => CurrentLinkType == LinkType.Popup;

    public bool hasSingleBasicLinkInOnClick => CurrentLinkType == LinkType.Current ||
                                               CurrentLinkType == LinkType.New;

    public IxPopup Popup
    {
        get { return popup; }
        private set
        {
            popup = value;
        }
    }

    public override void Dispose()
    {
        if (Popup != null)
        {
            Popup.Dispose();
            // Cleared so that a repeated Dispose skips the popup.
            Popup = null;
        }
        base.Dispose();
    }

    protected override void OnLoadComplete()
    {
        base.OnLoadComplete();
    }
}
