using global::MelsaVanLib.Edits;
using BmV;

namespace AcU;

/// <summary>
/// Undoable change to a link's custom flag, drag operations, drop effect and text.
/// </summary>
public class icX : CommandEditBase
{
    private readonly Lcp.JcW m_link;
    private readonly bool m_oldCustom;
    private readonly ImageAsset m_oldAllowableDragOperations;
    private readonly ImageAsset m_oldDropEffect;
    private readonly string m_oldLinkText;
    private readonly bool m_newCustom;
    private readonly ImageAsset m_newAllowableDragOperations;
    private readonly ImageAsset m_newDropEffect;
    private readonly string m_newLinkText;

    private Lcp.JcW Link => m_link;

    /// <summary>
    /// The old values are taken from the link when the command is built, so it must be built before
    /// the link is changed.
    /// </summary>
    public icX(Lcp.JcW link, bool custom, ImageAsset allowableDragOperations, ImageAsset dropEffect, string linkText) : base(true)
    {
        m_link = link;
        m_oldCustom = link.Custom;
        m_oldAllowableDragOperations = link.AllowableDragOperations;
        m_oldDropEffect = link.DropEffect;
        m_oldLinkText = link.LinkText;
        m_newCustom = custom;
        m_newAllowableDragOperations = allowableDragOperations;
        m_newDropEffect = dropEffect;
        m_newLinkText = linkText;
    }

    /// <summary>
    /// Renames only (the library settings panel's name box); the other values stay as they are.
    /// </summary>
    public icX(Lcp.JcW link, string linkText) : this(link, link.Custom, link.AllowableDragOperations, link.DropEffect, linkText)
    {
    }

    /// <summary>
    /// Switches only the custom flag (the panel's default/custom icon radios).
    /// </summary>
    public icX(Lcp.JcW link, bool custom) : this(link, custom, link.AllowableDragOperations, link.DropEffect, link.LinkText)
    {
    }

    /// <summary>
    /// Replaces one image: the second one (the retina icon) when retina is set, else the first
    /// (the icon), as build B's panel passes its image and retina flag to the same edit.
    /// </summary>
    public icX(Lcp.JcW link, ImageAsset image, bool retina)
        : this(link, link.Custom, retina ? link.AllowableDragOperations : image, retina ? image : link.DropEffect, link.LinkText)
    {
    }

    public override void Commit()
    {
        // IsStart is set to true both on commit and on rollback; its previous value is not
        // restored.
        Link.IsStart = true;
        Link.Custom = m_newCustom;
        Link.AllowableDragOperations = m_newAllowableDragOperations;
        Link.DropEffect = m_newDropEffect;
        Link.LinkText = m_newLinkText;
        base.Commit();
    }

    public override void RollBack()
    {
        Link.IsStart = true;
        Link.Custom = m_oldCustom;
        Link.AllowableDragOperations = m_oldAllowableDragOperations;
        Link.DropEffect = m_oldDropEffect;
        Link.LinkText = m_oldLinkText;
        base.RollBack();
    }
}
