/*
 * Holds a mutable set of text formatting values (font, size, weight, stretch, style, color,
 * alignment, spacing, underline, list style, baseline and hyperlink) as plain get/set properties
 * with no validation or change notification. The constructor seeds the font name, size, weight,
 * stretch, style and color, and every other value starts at its type default. Clone branches off
 * an independent instance, while CopyTo pushes this instance's values into one that already
 * exists.
 */
using System;
using Quaratia.Platform;
using KABK;
using SharpDX.DirectWrite;

namespace Quaratia.PCan.Model.Primitives.Caches;

public class TextStyleInfoCache
{
    private string _fontName;

    private double _fontSize;

    private FontWeight _fontWeight;

    private FontStretch _fontStretch;

    private FontStyle _fontStyle;

    private global::nxAg.NxAU _color;

    /// <summary>
    /// Kept separately from _fontStyle; setting either one never changes the other.
    /// </summary>
    private bool _isItalic;

    private bool _isUnderline;

    private double _characterSpacing;

    private SharpDX.DirectWrite.TextAlignment _horizontalAlignment;

    private double _lineSpacing;

    private global::TextLists.TextListStyle _listInfo;

    private Quaratia.Platform.Baseline _textBaseline;

    /// <summary>
    /// Italic, underline, spacings, alignment, list style, baseline and Hyperlink are not set here,
    /// so they start as false, 0, the enum's zero value or null.
    /// </summary>
    public TextStyleInfoCache()
    {
        _fontName = global::xxAk.dxAN.smfz;
        // The size of 9.75 goes through the normalizer, so the stored value is whatever
        // NumberExtensions.PointsToPixels returns for it.
        _fontSize = global::Shared.Numerics.NumberExtensions.PointsToPixels(9.75);
        _fontWeight = FontWeight.Normal;
        _fontStretch = FontStretch.Normal;
        _fontStyle = global::txLv.FxL2.RBx4(AxFontStyle.Normal);
        _color = global::nxAg.NxAU.Black;
    }

    /// <summary>
    /// MemberwiseClone makes a shallow copy, so the clone shares any object stored in Hyperlink
    /// instead of duplicating it.
    /// </summary>
    public TextStyleInfoCache Clone() => (TextStyleInfoCache) this.MemberwiseClone();

    /// <summary>
    /// Writes through the target's public setters one property at a time; since the setters only
    /// store values, the order of assignment has no effect. A null target throws
    /// NullReferenceException on the first assignment.
    /// </summary>
    public void CopyTo(TextStyleInfoCache copiedTo)
    {
        copiedTo.TextBaseline = TextBaseline;
        copiedTo.FontName = FontName;
        copiedTo.FontSize = FontSize;
        copiedTo.FontWeight = FontWeight;
        copiedTo.FontStretch = FontStretch;
        copiedTo.FontStyle = FontStyle;
        copiedTo.Hyperlink = Hyperlink;
        copiedTo.IsItalic = IsItalic;
        copiedTo.IsUnderline = IsUnderline;
        copiedTo.CharacterSpacing = CharacterSpacing;
        copiedTo.HorizontalAlignment = HorizontalAlignment;
        copiedTo.LineSpacing = LineSpacing;
        copiedTo.Color = Color;
    }

    public string FontName
    {
        get => _fontName;
        set => _fontName = value;
    }

    public double FontSize
    {
        get => _fontSize;
        set => _fontSize = value;
    }

    public FontWeight FontWeight
    {
        get => _fontWeight;
        set => _fontWeight = value;
    }

    public FontStretch FontStretch
    {
        get => _fontStretch;
        set => _fontStretch = value;
    }

    public FontStyle FontStyle
    {
        get => _fontStyle;
        set => _fontStyle = value;
    }

    public global::nxAg.NxAU Color
    {
        get => _color;
        set => _color = value;
    }

    /// <summary>
    /// Auto-property with no explicit backing field, unlike its neighbours; starts as null.
    /// </summary>
    public object Hyperlink { get; set; }

    public bool IsItalic
    {
        get => _isItalic;
        set => _isItalic = value;
    }

    public bool IsUnderline
    {
        get => _isUnderline;
        set => _isUnderline = value;
    }

    public double CharacterSpacing
    {
        get => _characterSpacing;
        set => _characterSpacing = value;
    }

    public SharpDX.DirectWrite.TextAlignment HorizontalAlignment
    {
        get => _horizontalAlignment;
        set => _horizontalAlignment = value;
    }

    public double LineSpacing
    {
        get => _lineSpacing;
        set => _lineSpacing = value;
    }

    public global::TextLists.TextListStyle ListInfo
    {
        get => _listInfo;
        set => _listInfo = value;
    }

    public Quaratia.Platform.Baseline TextBaseline
    {
        get => _textBaseline;
        set => _textBaseline = value;
    }
}
