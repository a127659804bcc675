/*
 * Handles command-line style requests whose first argument selects one of four branches: building
 * a platform resource package, checking one, initializing the client, or passing two directories
 * to cIjK.mIju.FIbY. Every branch except client initialization first runs the optional callback
 * and reports through the console. The private helpers move store entries between stores, files
 * and directories.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace SOp
{
	public partial class RO2
	{
		private static string PAV;

		private static string KAI;

		private static string uAy;

		public static void CheckPlatformResourcePackage(object sourceDir)
		{
			string sourceDir2 = (string)sourceDir;
			// The check runs inside a profiling scope, which in turn runs inside CatchPoint.
			WVZH.gVZ9.CatchPoint(lLQ0.ELQe.ULf1(3032), () =>
			{
				WVZH.gVZ9.ProfilerStart(lLQ0.ELQe.ULf1(3294), () => jOz(sourceDir2));
			});
		}

		/// <summary>
		/// Returns true when the first item matches one of the four command strings, false
		/// otherwise. An empty array gives null text.
		/// </summary>
		public static bool vAx(object args, Action action = null)
		{
			object[] items = (object[])args;
			string text = items.Length != 0 ? (string)items[0] : null;
			if (text == lLQ0.ELQe.ULf1(3214))
			{
				action?.Invoke();
				B12G.C123.n12P().FL0X();
				// This branch needs at least three items, because items[1] and items[2] are cast
				// directly.
				string filePath = (string)items[1];
				string defaultsJsonFilePath = (string)items[2];
				MakePlatformResourcePackage(filePath, defaultsJsonFilePath);
				Console.Out.WriteLine(text + lLQ0.ELQe.ULf1(3272) + filePath + lLQ0.ELQe.ULf1(3272) + defaultsJsonFilePath);
				Console.Out.WriteLine(text + lLQ0.ELQe.ULf1(3278));
				return true;
			}
			if (text == lLQ0.ELQe.ULf1(3294))
			{
				action?.Invoke();
				B12G.C123.n12P().FL0X();
				CheckPlatformResourcePackage(items[1]);
				return true;
			}
			if (text == lLQ0.ELQe.ULf1(3354))
			{
				try
				{
					// A failure here is only logged, and the command still counts as handled.
					B12G.C123.n12P().FL0X();
					ClientApp.AppHost.Initialize();
					Quaratia.Client.ClientSettings.CAB();
					IrMg.srMr.JrMH(true, out bool _);
				}
				catch (Exception ex)
				{
					global::Logging.Logger.cVzH(ex);
				}
				return true;
			}
			if (text != lLQ0.ELQe.ULf1(104))
			{
				return false;
			}
			action?.Invoke();
			// Too few items prints a message but still returns true.
			if (items.Length < 3)
			{
				Console.Out.WriteLine(lLQ0.ELQe.ULf1(3378));
				return true;
			}
			string sourceDir = (string)items[1];
			string sourceDir2 = (string)items[2];
			cIjK.mIju.FIbY(sourceDir, sourceDir2, true);
			Console.Out.WriteLine(text + lLQ0.ELQe.ULf1(3272) + sourceDir + lLQ0.ELQe.ULf1(3272) + sourceDir2);
			Console.Out.WriteLine(text + lLQ0.ELQe.ULf1(3278));
			return true;
		}

		private static void SaveStoreEntry(object path, object targetPath, tAL8.hAL4 targetStore)
		{
			// The entry stream is opened with a null date, saved to targetPath, then closed.
			yALa.FALl stream = targetStore.BAL2((string)path, default(DateTime?));
			fO0g.YO0r.Save(targetPath, stream, xIFu.xIFS.rIFl());
			stream.Close();
		}

		private static qOZB.iOZi LoadStoreEntries(object path, tAL8.hAL4 multiStore)
		{
			return (qOZB.iOZi)fO0g.YO0r.Load(multiStore.bALp((string)path), 96d, false);
		}

		internal static void WriteEntries(object entries, object directory, object fileSuffix)
		{
			foreach (KeyValuePair<eO6M.RO6A, jO6I.xO6V> item in (qOZB.iOZi)entries)
			{
				// Each entry becomes the file directory/key+suffix; File.Create overwrites any
				// existing file.
				Stream stream = File.Create(Path.Combine((string)directory, item.Key?.ToString() + (string)fileSuffix));
				Stream data = ((vOe8.LOe4)(object)item.Value).Data;
				data.CopyTo(stream);
				data.Close();
				stream.Close();
			}
		}
	}
}
