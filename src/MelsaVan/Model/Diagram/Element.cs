namespace MelsaVan.Model.Diagram {
using System;
using System.Collections.Generic;
using MelsaVan.Model.Packages;
using MelsaVan.Model.Styles;

/// <summary>
/// An element in a diagram
/// </summary>
public class Element : Gxd9.MxdE
{
  /// <summary>
  /// Shared zero-length array used as the default child list, so an element or resource never
  /// starts with a null sequence; it is shared, so it must not be treated as per-instance storage.
  /// </summary>
  public static readonly Gxd9.MxdE[] EmptyObjects = new Gxd9.MxdE[0];

  Package package;
  Guid uniqueIdentifier;
  string typeName;
  string name;
  string displayName;
  Style style;
  Dictionary<Guid, Style> adaptiveStyles;
  dxdh.jxdc owner;
  /// <summary>
  /// Defaults to EmptyObjects in the constructor; nothing shown here replaces it.
  /// </summary>
  IEnumerable<Gxd9.MxdE> subObjects;

  protected Element()
  {
    this.subObjects = EmptyObjects;
  }

  /// <summary>
  /// The package that contains this element
  /// </summary>
  public Package GetPackage() => this.package;

  public void SetPackage(Package value)
  {
    this.package = value;
  }

  /// <summary>
  /// The unique identifier for this element
  /// </summary>
  public Guid UniqueIdentifier
  {
    get
    {
      return this.uniqueIdentifier;
    }
    set
    {
      this.uniqueIdentifier = value;
    }
  }

  /// <summary>
  /// The type name of the element
  /// </summary>
  public string TypeName
  {
    get
    {
      return this.typeName;
    }
    set
    {
      this.typeName = value;
    }
  }

  /// <summary>
  /// The name of the element
  /// </summary>
  public string Name
  {
    get
    {
      return this.name;
    }
    set
    {
      this.name = value;
    }
  }

  /// <summary>
  /// The label of the element
  /// </summary>
  public string DisplayName
  {
    get
    {
      return this.displayName;
    }
    set
    {
      this.displayName = value;
    }
  }

  /// <summary>
  /// The style of the element
  /// </summary>
  public Style Style
  {
    get
    {
      return this.style;
    }
    set
    {
      this.style = value;
    }
  }

  /// <summary>
  /// Not initialised here, so it stays null until a dictionary is assigned; callers should check
  /// before indexing by Guid.
  /// </summary>
  public Dictionary<Guid, Style> AdaptiveStyles
  {
    get
    {
      return this.adaptiveStyles;
    }
    set
    {
      this.adaptiveStyles = value;
    }
  }

  public dxdh.jxdc VCau() => this.owner;

  /// <summary>
  /// Internal, so the owner can only be set from within this assembly; public code reads it through
  /// VCau.
  /// </summary>
  internal void SetOwner(dxdh.jxdc value)
  {
    this.owner = value;
  }

  public string FriendlyTypeName => hmT.NmG.XsAJ(this.TypeName);

  public IEnumerable<Gxd9.MxdE> SubObjects => this.subObjects;

  /// <summary>
  /// Replaces the child list: a setter for SubObjects under the obfuscated name that the web
  /// publisher's PanelRecord overrides (marked SpecialName there) to ignore the value.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public virtual void uCyv(IEnumerable<Gxd9.MxdE> value)
  {
    this.subObjects = value;
  }

  /// <summary>
  /// An element counts as placed once its style gives it a location.
  /// </summary>
  public bool Placed => this.style != null && this.style.Location.HasValue;

  /// <summary>
  /// A plain element carries no interactions, so it raises no events (as a widget without events
  /// of its own, YJv.oJ2).
  /// </summary>
  public IEnumerable<global::Quaratia.Constants.IxEventType> SupportedIxEventTypes => new global::Quaratia.Constants.IxEventType[0];
}

}
