/*
 * YAMc is a lAMw.UAME subtype that exposes a read-only package Guid through PackageId.
 */
using System;
namespace aAMV {
  public class YAMc : lAMw.UAME {
      private readonly System.Guid packageId; public System.Guid PackageId { get => packageId; }
  }
}
