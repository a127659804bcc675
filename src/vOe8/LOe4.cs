/*
 * Keeps a given stream, rewound to its start when the constructor stores it.
 */
namespace vOe8;

using System.IO;
using jO6I;

public class LOe4 : xO6V
{
	private Stream data;

	public Stream Data
	{
		get
		{
			return data;
		}
		private set
		{
			data = value;
			data.Seek(0L, SeekOrigin.Begin);
		}
	}

	public LOe4(Stream stream)
	{
		Data = stream;
	}
}
