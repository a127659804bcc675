/*
 * Event arguments naming a file; handlers can set Cancel or attach a Note, which starts empty.
 */
using System;

namespace UDM
{
	public class VDs : EventArgs
	{
		private readonly string _filename;

		public string Filename => _filename;

		public bool Cancel { get; set; }

		public string Note { get; set; }

		public VDs(string filename)
		{
			Lraj.eraw.uYtZJ6();
			
			_filename = filename;
			Note = "";
		}
	}
}
