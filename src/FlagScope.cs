using System;

/// <summary>
/// Scopes that hold a flag set for the length of a using block, under the name the readable
/// files call them by: the flag is set to true through the setter now, and to restoreValue
/// (usually its value before the scope) when the scope is disposed. Enter, Set and Create are
/// the names the callers use for the same scope (Disposables.DisposableAction.Guard).
/// </summary>
public static class FlagScope
{
    public static IDisposable Enter(ugr.Callback<bool> setter, bool restoreValue)
    {
        return Disposables.DisposableAction.Guard(setter, restoreValue);
    }

    public static IDisposable Set(ugr.Callback<bool> setter, bool restoreValue)
    {
        return Disposables.DisposableAction.Guard(setter, restoreValue);
    }

    public static IDisposable Create(ugr.Callback<bool> setter, bool restoreValue)
    {
        return Disposables.DisposableAction.Guard(setter, restoreValue);
    }
}
