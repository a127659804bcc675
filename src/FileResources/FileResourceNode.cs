/*
 * Data node tying a resource id to a file reference and a name. The public constructors either
 * take the id directly or take it from a content item or a file reference. Internal ChangeId and
 * ChangeFile let code in the same assembly rebind an existing node, and SetName is the only way
 * the name is set.
 */
using System;
using System.Runtime.CompilerServices;
using Content;
using DataModel;
using Files;
using Naming;

namespace FileResources
{
  public class FileResourceNode : DataNode
  {
    [SpecialName]
    public Guid GetId()
    {
      return this.id;
    }

    [SpecialName]
    private void SetId(Guid value)
    {
      this.id = value;
    }

    [SpecialName]
    public FileRef GetFile()
    {
      return this.file;
    }

    [SpecialName]
    private void SetFile(FileRef value)
    {
      this.file = value;
    }

    /// <summary>
    /// Only the id is set here, so GetFile returns null until ChangeFile is called.
    /// </summary>
    public FileResourceNode(Guid id)
    {
      this.SetId(id);
    }

    public FileResourceNode(ContentItem resource)
    {
      this.SetFile(new FileRef(resource));
      this.SetId(resource.GetId());
    }

    public FileResourceNode(FileRef fileRef)
    {
      this.SetFile(fileRef);
      this.SetId(fileRef.GetGuid());
    }

    internal void ChangeId(Guid value)
    {
      this.SetId(value);
    }

    internal void ChangeFile(FileRef value)
    {
      this.SetFile(value);
    }

    public void SetName(ResourceName value)
    {
      this.name = value;
    }

    private Guid id;
    private FileRef file;
    private ResourceName name;
  }
}
