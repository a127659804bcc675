/*
 * Wraps an undo delegate as an IDisposable so a temporary change can be scoped with using. The
 * static helpers apply the change immediately and return the undo, or return null when there is
 * nothing to change, which a using statement accepts.
 */
using System;
namespace Disposal
{
public class DisposableAction : IDisposable
{
private readonly IDisposable inner;
private readonly gHU.FHJ action;
public DisposableAction(gHU.FHJ action, IDisposable disposable = null)
{
this.action = action;
inner = disposable;
}
public static DisposableAction Set(sHu.JHH<bool> guard, bool skip = false)
{
if (skip)
{
return null;
}
guard(true);
return new DisposableAction(delegate()
{
guard(false);
}
);
}
public static DisposableAction Clear(sHu.JHH<bool> block, bool condition)
{
if (!condition)
{
return null;
}
block(false);
return new DisposableAction(delegate()
{
block(true);
}
);
}
public static DisposableAction Change<TValue>(sHu.JHH<TValue> set, TValue oldVal, TValue newVal)
{
if (object.Equals(oldVal, newVal))
{
return null;
}
set(newVal);
return new DisposableAction(delegate()
{
set(oldVal);
}
);
}
public void Dispose()
{
// The object's own undo runs before the wrapped disposable is released.
action();
inner?.Dispose();
}
}
}
