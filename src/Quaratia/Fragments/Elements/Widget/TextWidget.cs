/*
 * Defines a text element whose CreateProperties removes the background fill/stroke and visibility
 * capabilities, then registers every TextElement.TEXT_PROPERTIES entry. Each entry gets a default
 * from CreateDefaultValue, which uses _defaultClearValues when it holds the name and otherwise
 * uses the base value. The static Default instance is the DefaultStyle.
 */
using System;
using System.Collections.Generic;

using Quaratia.Constants;
using Quaratia.Platform;

using Quaratia.Fragments.Elements.Widget.Property;
using Quaratia.Platform.Adpaters;
using Quaratia.Platform.Controls;

namespace Quaratia.Fragments.Elements.Widget
{
  public class TextWidget : TextElement
  {
    public static readonly ReadOnlyList<PName> DEFAULT_TEXT_PROPERTIES;
    /// <summary>
    /// Declared before Default so it exists when Default is constructed. As initialized, it holds
    /// no entries.
    /// </summary>
    private static readonly Dictionary<PName, object> _defaultClearValues = new Dictionary<PName, object>();

    protected override object CreateDefaultValue(PName pName)
    {
      if (_defaultClearValues.ContainsKey(pName))
        return _defaultClearValues[pName];
      return base.CreateDefaultValue(pName);
    }

    public static readonly TextWidget Default = new TextWidget(null, "ThisIsJustTheDefaultDummyTextWidget", true);

    public override Style DefaultStyle => Default;

    public TextWidget(SvgDescriptor descriptor, string name, bool siv = false) : base(descriptor, name, siv)
    {
    }

    public TextWidget(SvgDescriptor descriptor, Guid baseLineId) : base(descriptor, baseLineId)
    {
    }

    /// <summary>
    /// Type name comes from a rendered string id.
    /// </summary>
    public override string TypeName => VariableString.Render(299230);

    public override void CreateProperties()
    {
      // The capability bits are cleared before the ShouldCreateProperties check, so they are
      // removed even when no properties get added.
      Capabilities &= ~Capabilities.BgFillStroke;
      Capabilities &= ~Capabilities.Visibility;
      if (!ShouldCreateProperties)
        return;
      foreach (var pName in TextElement.TEXT_PROPERTIES)
        Add(DefinedProperty.Create(pName, CreateDefaultValue(pName), VariableString.Render(407824) + Name));
    }
  }
}
