namespace DataModel
{
  /// <summary>
  /// Base of the value nodes of the data model (lists, file resources and the like).
  /// </summary>
  public abstract class DataNode
  {
  }
}
