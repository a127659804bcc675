/*
 * Holds a Guid read once from the source at construction and a replaceable list of diagram
 * objects, which starts as Element's shared empty array.
 */
namespace MelsaVan.Model.Resources {
using System;
using System.Collections.Generic;
using MelsaVan.Model.Diagram;

public class Resource : dxdh.jxdc
{
  readonly Guid identifier;
  IEnumerable<Gxd9.MxdE> diagramObjects;

  public Guid GetIdentifier() => this.identifier;

  /// <summary>
  /// Same value as GetIdentifier.
  /// </summary>
  public Guid RCFy() => this.identifier;

  public Resource(Wzu.ezq source) : base()
  {
    this.diagramObjects = Element.EmptyObjects;
    this.identifier = source.xmw4();
  }

  public IEnumerable<Gxd9.MxdE> DiagramObjects
  {
    get
    {
      return this.diagramObjects;
    }
    set
    {
      this.diagramObjects = value;
    }
  }
}

}
