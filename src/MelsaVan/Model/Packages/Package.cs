/*
 * Stores a package's two Guids, resource data, diagram and name without validation; the
 * constructor is private and only the identifier and PackageId have public setters.
 */
namespace MelsaVan.Model.Packages {
using System;

/// <summary>
/// A package model
/// </summary>
public class Package : pxdB.IPackage
{
  Guid identifier;
  Guid packageId;
  lzI.xz1 resourcePackageData;
  dxdh.jxdc diagram;
  string name;

  private Package()
  {
  }

  /// <summary>
  /// The cast makes a non-string argument throw; the result is true when the value equals any of
  /// the three looked-up strings.
  /// </summary>
  static bool IsKnownIdentifier(object value) => (String) value == wxDc.FxDB.bJku(18258) || (String) value == wxDc.FxDB.bJku(18288) || (String) value == wxDc.FxDB.bJku(18328);

  /// <summary>
  /// Distinct from PackageId; each is set on its own.
  /// </summary>
  public Guid GetId() => this.identifier;

  public void SetIdentifier(Guid value) { this.identifier = value; }

  /// <summary>
  /// The identifier of the package
  /// </summary>
  public Guid PackageId
  {
    get
    {
      return this.packageId;
    }
    set
    {
      this.packageId = value;
    }
  }

  public lzI.xz1 GetResourcePackageData() => this.resourcePackageData;

  void SetResourcePackageData(lzI.xz1 value)
  {
    this.resourcePackageData = value;
  }

  public dxdh.jxdc Diagram
  {
    get
    {
      return this.diagram;
    }
    private set
    {
      this.diagram = value;
    }
  }

  public string Name
  {
    get
    {
      return this.name;
    }
    private set
    {
      this.name = value;
    }
  }
}
}
