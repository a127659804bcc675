namespace Annotations.FieldValueEdits
{
  /// <summary>
  /// Records a change to one field value of an annotation so that it can be applied and reverted.
  /// The previous value is read when the edit is built, not when it is committed.
  /// </summary>
  public class AnnotationFieldValueEdit : Quaratia.Edit_ann_DiagramObject
  {
    private readonly Model.Annotation annotation;

    private readonly Model.Diagram diagram;

    private readonly System.Guid fieldId;

    private readonly Model.AnnotationValue oldValue;

    private readonly Model.AnnotationValue newValue;

    private AnnotationFieldValueEdit(Model.Annotation a, Model.Diagram b, System.Guid c, Model.AnnotationValue d)
      : base()
    {
      annotation = a;
      diagram = b;
      fieldId = c;
      // oldValue is taken here, before Commit runs. If the annotation is null, no value is read
      // and oldValue stays null.
      oldValue = (ReferenceEquals(annotation, null) ? null : annotation.GetFieldValue(c));
      newValue = d;
    }

    /// <summary>
    /// Casts each untyped argument to its model type, so an argument of the wrong runtime type
    /// throws InvalidCastException.
    /// </summary>
    public static Quaratia.Edit_Base GetEdit(object ann, object diagram, System.Guid id, object val, int indent = 0)
    {
      return new AnnotationFieldValueEdit((Model.Annotation)ann, (Model.Diagram)diagram, id, (Model.AnnotationValue)val);
    }

    /// <summary>
    /// Descends the annotation tree from the set's root when no node is given, taking the last
    /// child at each level. For example, depth 2 goes root, then its last child, then that child's
    /// last child, and returns the annotation id there. If that node is a folder, it returns
    /// Guid.Empty instead.
    /// </summary>
    public static System.Guid GetLastAnnotationId(object annotations, int depth, Model.AnnotationNode node = null)
    {
      if (node == null)
      {
        node = ((Model.AnnotationSet)annotations).Tree;
      }
      if (depth == 0)
      {
        if (node is Model.AnnotationFolder)
        {
          return System.Guid.Empty;
        }
        return ((Model.Annotation)((Model.AnnotationSet)annotations).GetAnnotation(node)).GetId();
      }
      // Each recursive call lowers depth by one until it reaches zero.
      return GetLastAnnotationId(annotations, depth - 1, Utilities.ListExtensions.Last<Model.AnnotationNode>((System.Collections.Generic.IList<Model.AnnotationNode>)node.Children));
    }

    public override Model.EditTarget Target
    {
      get
      {
        // A page annotation resolves to the diagram's page fragment. An owned annotation resolves
        // to its owner, and any other annotation has no target.
        if (annotation.IsPageAnnotation())
        {
          return diagram.PageFragment;
        }
        if (annotation.OwnerId != System.Guid.Empty)
        {
          return diagram.FindOwner(annotation);
        }
        return null;
      }
    }

    public override void Commit()
    {
      // Commit writes the new value before calling the base; Undo does the same with the old
      // value.
      ApplyValue(newValue);
      base.Commit();
    }

    public override void Undo()
    {
      ApplyValue(oldValue);
      base.Undo();
    }

    private void ApplyValue(Model.AnnotationValue value)
    {
      // The field definition is looked up by id on every apply, and the value is then written by
      // the field's name. If no definition matches, nothing changes.
      Model.AnnotationField field = annotation.GetFieldDefinitions().Find(fieldId);
      if (field == null)
      {
        return;
      }
      annotation.SetFieldValue(field.Name, value);
    }

    public override System.Collections.Generic.IEnumerable<Model.DiagramItem> GetEditedObjects(bool recursive = false)
    {
      // Yields nothing. The edited object is reported through EditedOuterObjects as the
      // annotation's owner object.
      yield break;
    }

    public override System.Collections.Generic.IEnumerable<Model.DiagramObject> EditedOuterObjects
    {
      get
      {
        yield return annotation.GetOwnerObject();
      }
    }
  }
}

namespace Annotations.OwnerEdits
{
  /// <summary>
  /// Reassigns an annotation's owner. A null item means Guid.Empty, which is no owner.
  /// </summary>
  public class AnnotationOwnerEdit : Quaratia.Edit_ann_DiagramObject
  {
    private readonly Model.Annotation annotation;

    private readonly System.Guid oldOwnerId;

    private readonly System.Guid newOwnerId;

    private readonly Model.Diagram diagram;

    public AnnotationOwnerEdit(Model.Annotation a, Model.Diagram b, Model.DiagramItem c)
      : base()
    {
      diagram = b;
      annotation = a;
      oldOwnerId = a.OwnerId;
      System.Guid ownerId;
      if (c == null)
      {
        ownerId = System.Guid.Empty;
      }
      else
      {
        ownerId = c.GetId();
      }
      newOwnerId = ownerId;
    }

    public override Model.EditTarget Target
    {
      get
      {
        // Evaluated against the current owner, so after Commit it reflects the new owner and after
        // Undo the old one.
        if (annotation.OwnerId != System.Guid.Empty)
        {
          return diagram.FindOwner(annotation);
        }
        return null;
      }
    }

    public override void Commit()
    {
      SetOwner(newOwnerId);
      base.Commit();
    }

    public override void Undo()
    {
      SetOwner(oldOwnerId);
      base.Undo();
    }

    private void SetOwner(System.Guid id)
    {
      annotation.OwnerId = id;
    }
  }
}

namespace Annotations.StaticFieldEdits
{
  /// <summary>
  /// Swaps an annotation's static field filter. The caller-supplied item is returned unchanged as
  /// the target.
  /// </summary>
  public class AnnotationStaticFieldsEdit : Quaratia.Edit_ann_DiagramObject
  {
    private readonly Model.Annotation annotation;

    private readonly Quaratia.Platform.AnnotationFieldFilter oldStaticFields;

    private readonly Quaratia.Platform.AnnotationFieldFilter newStaticFields;

    private readonly Model.DiagramItem target;

    public AnnotationStaticFieldsEdit(Model.Annotation a, Quaratia.Platform.AnnotationFieldFilter b, Model.DiagramItem c)
      : base()
    {
      annotation = a;
      // The current filter is captured at construction so that Undo can restore it.
      oldStaticFields = a.StaticFields;
      newStaticFields = b;
      target = c;
    }

    public override Model.EditTarget Target
    {
      get
      {
        return target;
      }
    }

    public override void Commit()
    {
      annotation.StaticFields = newStaticFields;
      base.Commit();
    }

    public override void Undo()
    {
      annotation.StaticFields = oldStaticFields;
      base.Undo();
    }
  }
}
