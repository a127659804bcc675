/*
 * Holds one stored file's name, id, first page index and length as plain settable values.
 */
namespace QuaratiaRP.Drawio.X.VN
{
	public class VirtualFileMetaData
	{
		private string name;
		private int id;
		private int position;
		private int length;

		/// <summary>
		/// Id and Length start at -1 and the name starts empty until a caller sets them.
		/// </summary>
		public VirtualFileMetaData()
		{
			Id = -1;
			Name = "";
			Length = -1;
		}

		public string Name
		{
			get { return name; }
			set
			{
				name = value;
			}
		}

		public int Id
		{
			get { return id; }
			set
			{
				id = value;
			}
		}

		public int Position
		{
			get { return position; }
			set { position = value; }
		}

		public int Length
		{
			get { return length; }
			set
			{
				length = value;
			}
		}
	}
}
