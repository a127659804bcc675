/*
 * Records a reversible change to one named entry in a reference diagram object's override table,
 * and defines the override values. The edit snapshots the entry's current value when constructed.
 * Commit stores the new value, or removes the entry when no new value was given. RollBack restores
 * the snapshot, or removes the entry if there was none. MasterOverrides holds text, an image and a
 * view id.
 */
using System;
using System.Collections.Generic;
using MelsaVanLib.Edits;
using ImageReference = BmV.ImageAsset;

namespace Quaratia.DocumentModel.Objects
{
  public class MasterOverridesEdit : CommandEditBase
  {
    private readonly CF6.oFZ _name;
    private readonly MasterOverrides _old, _new;
    private readonly ReferenceDiagramObject _diagramObject;

    private ReferenceDiagramObject Rdo => _diagramObject;

    public YJv.oJ2 EditObject => Rdo;

    public MasterOverridesEdit(ReferenceDiagramObject rdo, CF6.oFZ name, MasterOverrides newOverrides = null)
    : base(true)
    {
      _diagramObject = rdo;
      _name = name;
      // The prior value is captured at construction, so the edit must be created before
      // MasterOverrides is changed; RollBack restores this snapshot.
      _old = rdo.GetMasterOverrides(_name);
      _new = newOverrides;
    }

    public override void Commit()
    {
      // A null new value deletes the entry instead of storing null; if both values are null,
      // nothing changes.
      if(_new != null) Rdo.ObjectOverrides[_name] = _new;
      else if(_old != null) Rdo.ObjectOverrides.Remove(_name);
      base.Commit();
    }

    public override void RollBack()
    {
      // This mirrors Commit: a missing snapshot means the entry did not exist, so it is removed.
      if(_old != null) Rdo.ObjectOverrides[_name] = _old;
      else if(_new != null) Rdo.ObjectOverrides.Remove(_name);
      base.RollBack();
    }

    public override IEnumerable<YJv.oJ2> GetObjectsToSelect(bool isValue = false)
    {
      // The diagram object is offered for selection only while IsNotCurrentState is false.
      if(!IsNotCurrentState) yield return EditObject;
    }
  }
  
  public partial class MasterOverrides
  {
    private string _text;
    private ImageReference _image;
    private Guid _viewId;

    public MasterOverrides(string text = "", ImageReference image = default, Guid? viewId = null)
    {
      Text = text;
      Image = image;
      // A null view id is stored as Guid.Empty.
      ViewId = viewId ?? Guid.Empty;
    }

    /// <summary>
    /// The default empty string counts as text; only null means no text.
    /// </summary>
    public bool HasText => Text != null;
    public bool HasImage { get { var imageReference = Image; return !imageReference.IsEmpty(); } }
    /// <summary>
    /// The argument is returned as a fallback when this override's image is empty.
    /// </summary>
    public ImageReference GetImage(ImageReference image) => HasImage ? Image : image;

    public string Text
    {
      get => _text;
      set { _text = value; }
    }
    public ImageReference Image
    {
      get => _image;
      set { _image = value; }
    }
    public Guid ViewId
    {
      get => _viewId;
      set { _viewId = value; }
    }

    public MasterOverrides Copy()
    {
      // The copy holds the three fields: text, image and view.
      return new MasterOverrides(Text, Image, ViewId);
    }
  }
}
