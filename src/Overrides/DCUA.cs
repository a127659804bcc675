/*
 * Tracks a process-wide string key that scopes overridable values, and stores those values per
 * layer and per key. OverrideKeyScope keeps the current key and a stack of earlier keys in static
 * fields, so every OverridableValue of any type shares them. Enter appends a suffix, Isolate swaps
 * in a fresh stack, and ReturnTo unwinds to an earlier key; each returns a disposable that
 * restores the earlier state. OverridableValue keeps a base value plus one map per layer from key
 * to value. Override pushes a layer, so that Value reads and writes that layer's entry for the
 * current key, and Apply routes an OverrideOptions request to one operation.
 */
using System;
using System.Collections.Generic;
namespace Overrides
{
public class OverrideKeyScope
{
protected static Stack<string> keyStack = new Stack<string>();
private static string currentKey = "";
private static int nextId = 0;
public static string CurrentKey
{
get
{
return currentKey;
}
private set
{
currentKey = value;
}
}
public static int NextId()
{
return nextId++;
}
public static IDisposable Isolate(object key)
{
string oldKey = CurrentKey;
Stack<string> oldStack = keyStack;
// A null key stays null, while a non-string key throws InvalidCastException.
CurrentKey = (string)key;
keyStack = new Stack<string>();
return new Disposal.DisposableAction(delegate()
{
CurrentKey = oldKey;
keyStack = oldStack;
}
);
}
public static IDisposable ReturnTo(object key)
{
string oldKey = CurrentKey;
CurrentKey = (string)key;
Stack<string> removedKeys = new Stack<string>();
// Keys are popped until the popped one equals key, or until the stack is empty if key is absent.
// For a stack of a and ab with ab on top, ReturnTo("a") moves both, and disposal pushes a then ab
// back.
while (FHt.jHD.F2en<string>(keyStack))
{
removedKeys.Push(keyStack.Pop());
if (removedKeys.Peek() == (string)key)
{
break;
}
}
return new Disposal.DisposableAction(delegate()
{
CurrentKey = oldKey;
while (FHt.jHD.F2en<string>(removedKeys))
{
keyStack.Push(removedKeys.Pop());
}
});
}
public static IDisposable Enter(object suffix)
{
// No scope is pushed when the top already equals the current key, so callers must accept a null
// result.
if (FHt.jHD.F2en<string>(keyStack) && keyStack.Peek() == CurrentKey)
{
return null;
}
keyStack.Push(CurrentKey);
CurrentKey = CurrentKey + (string)suffix;
return new Disposal.DisposableAction(delegate()
{
// Restoring by popping requires scopes to be disposed in reverse order of entry.
CurrentKey = keyStack.Pop();
});
}
}
}
namespace OverrideValues
{
public partial class OverridableValue<T> : Overrides.OverrideKeyScope
{
private readonly bool resetOnReset;
private readonly Dictionary<int, Dictionary<string, T>> overrideMaps = new Dictionary<int, Dictionary<string, T>>();
private readonly Stack<int> layerStack = new Stack<int>();
private T baseValue;
private bool overridden = false;
private kHp.VHP<T, T> converter;
public T BaseValue
{
get
{
return baseValue;
}
}
public OverridableValue(T value, bool resetOnReset = true)
{
baseValue = value;
this.resetOnReset = resetOnReset;
}
/// <summary>
/// Creates missing maps on read, seeding a new key with the converted value produced by BaseValue.
/// </summary>
private Dictionary<string, T> OverrideMap
{
get
{
if (!overrideMaps.ContainsKey(CurrentLayer))
{
overrideMaps[CurrentLayer] = new Dictionary<string, T>();
}
Dictionary<string, T> overrideMap = overrideMaps[CurrentLayer];
if (!overrideMap.ContainsKey(CurrentKey))
{
overrideMap[CurrentKey] = ApplyConverter(BaseValue);
}
return overrideMap;
}
}
public IEnumerable<T> AllOverrideValues()
{
return FHt.jHD.D2EN<Dictionary<string, T>, T>(overrideMaps.Values, (Dictionary<string, T> map) => map.Values, false);
}
public int CurrentLayer
{
get
{
// A value of -1 means no layer is active, and OverrideMap then keeps its entries under -1.
return FHt.jHD.F2en<int>(layerStack) ? layerStack.Peek() : -1;
}
}
public bool Overridden
{
get
{
return this.overridden;
}
private set
{
this.overridden = value;
}
}
public T Value
{
get
{
return Overridden ? OverrideMap[CurrentKey] : baseValue;
}
set
{
if (Overridden)
{
OverrideMap[CurrentKey] = value;
return;
}
baseValue = value;
}
}
private T ApplyConverter(T value)
{
return (converter != null) ? converter(value) : value;
}
public void Override(Interactions.OverrideOptions info, kHp.VHP<T, T> convert = null)
{
converter = convert;
Overridden = true;
layerStack.Push(info.K2nr);
// Any earlier map for this layer is replaced, and the new converter applies to all layers.
overrideMaps[CurrentLayer] = new Dictionary<string, T>();
}
public void Disable(Interactions.OverrideOptions info)
{
// Only disabling the top layer pops, and Overridden turns false once the stack is empty.
if (info.K2nr == CurrentLayer)
{
layerStack.Pop();
Overridden = FHt.jHD.F2en<int>(layerStack);
}
if (info.s2nj)
{
overrideMaps.Remove(info.K2nr);
}
}
public void Enable(Interactions.OverrideOptions info)
{
// No map is created here, so an existing map for the layer is reused.
layerStack.Push(info.K2nr);
Overridden = true;
}
public void Reset(int layer, bool byLayer = false)
{
if (!byLayer && !Overridden)
{
return;
}
// With byLayer set, a layer that has no map throws KeyNotFoundException.
Dictionary<string, T> map = byLayer ? overrideMaps[layer] : OverrideMap;
foreach (string key in FHt.jHD.c2ed<string>(map.Keys))
{
map[key] = ApplyConverter(baseValue);
}
}
public void ResetAll()
{
foreach (int layer in FHt.jHD.c2ed<int>(overrideMaps.Keys))
{
Reset(layer, true);
}
}
public void ForEachOverride(int layer, sHu.JHH<T> action)
{
if (Overridden)
{
Dictionary<string, T> overrideMap = OverrideMap;
foreach (var key in overrideMap.Keys)
{
action(overrideMap[key]);
}
}
}
public void Apply(Interactions.OverrideOptions info, kHp.VHP<T, T> convert = null)
{
// Flags are checked in a fixed order, and only the first one set is acted on.
if (info.Override)
{
Override(info, convert);
return;
}
if (info.Disable)
{
Disable(info);
return;
}
if (info.Enable)
{
Enable(info);
return;
}
if (info.C2Y8())
{
Reset(info.K2nr, false);
return;
}
if (info.Reset && resetOnReset)
{
Reset(info.K2nr, false);
return;
}
}
// Build B's callers know the members below by these names.
public void e2nF(Interactions.OverrideOptions info, kHp.VHP<T, T> convert = null)
{
Apply(info, convert);
}
public void v2n3(int layer, sHu.JHH<T> action)
{
ForEachOverride(layer, action);
}
}
}
