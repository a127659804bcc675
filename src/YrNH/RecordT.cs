namespace YrNH
{

/// <summary>
/// This class represents a Record content. Each Record Entry in a TableOfContents is one of this.
/// You can read and set all properties.
/// </summary>
public class RecordT
{

  private string name;

  private int id;
  /// <summary>
  /// Until SetFirstPage is called this stays 0, which is the header page.
  /// </summary>
  private int firstPage;

  private int length;

  /// <summary>
  /// This initializes a new Instance of this class with a logical invalid state.
  /// </summary>
  public RecordT()
  {
    // -1 for Id and Length marks a record that has not been filled in yet.
    Id = -1;
    Name = "";
    Length = -1;
  }

  /// <summary>
  /// Gets or sets the file name.
  /// </summary>
  public string Name
  {
    get => name;
    set {
      name = value;
    }
  }

  /// <summary>
  /// Gets or sets Id of the file.
  /// </summary>
  public int Id
  {
    get => id;
    set {
      id = value;
    }
  }

  /// <summary>
  /// Index of the page in the archive where the file begins.
  /// </summary>
  /// <returns></returns>
	public int GetFirstPage()
    => firstPage;

  /// <summary>
  /// Sets the index of the page in the archive where the file begins.
  /// </summary>
  /// <param name="page"></param>
  public void SetFirstPage(int page)
  {
    firstPage = page;
  }

  /// <summary>
  /// Length of the File.
  /// </summary>
  public int Length
  {
    get => length;
    set {
      length = value;
    }
  }

}
}
