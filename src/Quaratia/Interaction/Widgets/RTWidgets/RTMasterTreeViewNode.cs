/*
 * Node record for the master tree holding a name, display text, path and an editable tooltip,
 * identified by its Guid key. Equals, GetHashCode and the == and != operators all compare keys
 * only, so two nodes with different names but the same key are equal.
 */
using System;
using Quaratia.Types;

namespace Quaratia.Interaction.Widgets.RTWidgets
{
public class RTMasterTreeViewNode
{
/// <summary>
/// RootNode is one shared instance with a fixed key and empty name and text; IsRenaming is a public
/// field that callers set directly.
/// </summary>
public static readonly RTMasterTreeViewNode RootNode = new RTMasterTreeViewNode(new Guid("B671EDB1-D499-47b2-91B6-7E13F9E1DEA6"), "", "", null); private readonly string _name;private readonly string _text;private string _toolTip = "";private readonly Guid _key;private readonly string _path;public bool IsRenaming = false;
public string Name {get=>_name;}
public string Text {get=>_text;}
public string ToolTip {get=>_toolTip;set=> _toolTip=value;}
public Guid Key {get=>_key;}
public string Path {get=>_path;}
/// <summary>
/// A null text falls back to the name, and the tooltip starts as that text; for example, a node
/// built with name "A" alone gets Text and ToolTip "A".
/// </summary>
public RTMasterTreeViewNode(Guid key, string name, string text = null, string path = null){_key = key;_name = name;ToolTip = _text = text ?? name;_path = path;
}
public override bool Equals(object obj)
{var key = Key;var other = obj as RTMasterTreeViewNode;if (other != null) return key.Equals(other.Key);return false;
}
public override int GetHashCode()
{var key = Key;return key.GetHashCode();
}
/// <summary>
/// Null on the left equals only null; otherwise the result comes from Equals, which is false for
/// any right side that is not a node.
/// </summary>
public static bool operator ==(RTMasterTreeViewNode obj, object other)
{if (obj is null)return other is null;
return obj.Equals(other);
}
public static bool operator !=(RTMasterTreeViewNode obj, object other) => !(obj==other);

}
}
