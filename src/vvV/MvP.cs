/*
 * Wraps a path string either as a raw local path or as a parsed C30.I3t, and each accessor
 * branches on isLocal to answer from one or the other. Local answers come from splitting the
 * string on backslashes.
 */
using System;
using System.Collections.Generic;

namespace vvV
{
	public class MvP
	{
		private readonly bool isLocal; // Whether the path is a local file system path rather than a URL
		private readonly string localPath;
		private readonly C30.I3t uri;
		public MvP(string path)
		{
			if (!ShouldParseAsUri(path)) { isLocal = true; localPath = path; return; }
			// A parse failure is rethrown with the path in the message and the original as inner
			// exception.
			try { uri = new C30.I3t(path); } catch (Exception error) { throw new Exception("Error when treating path: " + path, error); }
		}
		private static bool ShouldParseAsUri(object path) { return !((string)path).StartsWith("https://"); }
		public override string ToString() { if (isLocal) return localPath; return uri.ToString(); }
		public string AbsoluteUri { get { if (isLocal) return "file://" + localPath.Replace("\\", "/"); else return uri.AbsoluteUri; } }
		public bool uvQl() { if (isLocal) return true; else return uri.ITlA(); }
		public string KvQC() { if (!isLocal) return uri.zTlL(); return localPath; }
		public string FileName { get { return IVT.HVG.FileName(KvQC(), false); } }
		public string[] dvQ7() { if (isLocal) return YvQE(localPath); return uri.NTZs(); }
		public static string[] YvQE(object path)
		{
			// For \\srv\share\dir the parts are empty, empty, srv, share, dir, so the result is /,
			// share, dir.
			List<string> segments; int index; string[] parts = ((string)path).Split('\\'); segments = new List<string>(); segments.Add("/");
			for (index = 3; index < parts.Length; index++) { segments.Add(parts[index]); }
			return segments.ToArray();
		}
		/// <summary>
		/// For the same path parts[3] is share; fewer than four parts throws
		/// IndexOutOfRangeException.
		/// </summary>
		public string Host { get { if (isLocal) return localPath.Split('\\')[3]; else return uri.Host; } }
		/// <summary>
		/// Valid only for non-local instances, since uri stays null for local ones; DvQV has the
		/// same precondition.
		/// </summary>
		public string HvQd() { return uri.xTZ0(); }
		public bool SvQH() { if (isLocal) return true; return uri.TTl6(); }
		public override bool Equals(object other) { if (isLocal) return localPath.Equals(other.ToString()); return other is MvP otherPath && uri.Equals(otherPath.uri); }
		public override int GetHashCode() { if (isLocal) return localPath.GetHashCode(); return uri.GetHashCode(); }
		public string DvQV() { return uri.TTl6() || uri.ITlA() ? uri.zTlL() : uri.AbsoluteUri; }
	}
}
