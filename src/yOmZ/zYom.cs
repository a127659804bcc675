/*
 * Extension that casts any object to string and parses it as a Version.
 */
using System;
using yOmZ;
namespace yOmZ
{	public 	static class DOmX
	{
		public static System.Version Version(this object versionString)
		{
			return new System.Version((string)versionString);
		}
	}
}
