/*
 * Collects disposables into one list so they can all be disposed together when the group itself is
 * disposed.
 */
using System;
using System.Collections.Generic;
namespace DisposalGroups
{
public class DisposableGroup : IDisposable
{
private readonly List<IDisposable> items = new List<IDisposable>();
public DisposableGroup(params IDisposable[] traps)
{
// Constructor arguments go through AddAll, so they are handled the same way as later batches.
this.AddAll(traps);
}
/// <summary>
/// Disposes items through T21d, last added first.
/// </summary>
public void Dispose()
{
foreach (IDisposable item in FHt.jHD.T21d<IDisposable>(items))
{
item.Dispose();
}
}
public void AddAll(IEnumerable<IDisposable> disposables)
{
items.AddRange(FHt.jHD.O2EL<IDisposable>(disposables));
}
public void Add(IDisposable disposable)
{
// Null arguments are skipped here rather than stored.
if (disposable != null)
{
items.Add(disposable);
}
}
}
}
