/*
 * Supplies platform facts for the desktop host: system metrics, OS version and description,
 * storage paths, DirectWrite font lookup and matching, and the installed .NET release read from
 * the registry. A static constructor computes the OS version once and compares it against fixed
 * version thresholds, and the results are exposed through read-only flags. Description, paths and
 * release number are each computed on first use and cached in instance fields, so later calls
 * return the first result.
 */
using System;
using System.Collections.Generic;

namespace kxj2
{
	public class Sxj9 : Jtq.xt7
	{
		private static readonly fXY.SXF osVersion;

		public static readonly bool TBsb;

		public static readonly bool hBsC;

		public static readonly bool SBsD;

		public static readonly fXY.SXF QBsg;

		public static readonly fXY.SXF iBsP;

		public static readonly fXY.SXF WBsk;

		public static readonly fXY.SXF IBs3;

		public static readonly fXY.SXF xBs1;

		public static readonly fXY.SXF aBsE;

		public static readonly fXY.SXF wBsK;

		public static readonly fXY.SXF vBsI;

		public static readonly fXY.SXF YBsQ;

		public static readonly fXY.SXF mBsG;

		public static readonly fXY.SXF PBsl;

		private static readonly System.Text.RegularExpressions.Regex fontStyleRegex;

		private string osDescription;

		private string productPath;

		private string productFilePath;

		private int dotNetRelease;

		[System.Runtime.CompilerServices.SpecialName]
		public global::Quaratia.SizeD qCnQ()
		{
			return mxjo.VxjY.SBsJ(System.Windows.Forms.SystemInformation.DoubleClickSize);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public double uCnM()
		{
			return zxjE.Axjh.yBsi;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int LCn2()
		{
			return System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int kCnR()
		{
			return System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int FCnP()
		{
			return System.Windows.Forms.SystemInformation.MouseWheelScrollDelta;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public int RCnD()
		{
			return System.Windows.Forms.SystemInformation.DoubleClickTime;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public Quaratia.Platform.LockingModel WCn6()
		{
			return Quaratia.Platform.LockingModel.Mutex;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool bCn9()
		{
			return false;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool lCn4()
		{
			return false;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public Quaratia.Platform.OS wCns()
		{
			return Quaratia.Platform.OS.PC;
		}

		public fXY.SXF cCnU()
		{
			return osVersion;
		}

		public string BCnS()
		{
			if (osDescription != null)
			{
				return osDescription;
			}
			osDescription = System.Environment.OSVersion.VersionString;
			// The suffix check runs only when the OS version lies strictly between the QBsg and
			// WBsk thresholds.
			if (fXY.SXF.op_GreaterThan(osVersion, QBsg) && fXY.SXF.op_LessThan(osVersion, WBsk))
			{
				bool flag = false;
				// If the registry read throws for any reason, the exception is swallowed and flag
				// stays false, so no suffix is added.
				try
				{
					using (Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64)
							.OpenSubKey(wxDc.FxDB.bJku(559178)))
					{
						string[] subKeyNames = registryKey.GetSubKeyNames();
						// flag is derived from the subkey names that start with a fixed prefix; a
						// missing subkey makes OpenSubKey return null, and the resulting exception
						// lands in the catch.
						flag = Wgh.zgc.PTqx<string>(Wgh.zgc.ITqD<string>(Wgh.zgc.bTuF<string>(subKeyNames, (string x) => x.StartsWith(wxDc.FxDB.bJku(564332)))));
					}
				}
				catch
				{
				}
				if (flag)
				{
					osDescription += wxDc.FxDB.bJku(559336);
				}
			}
			// After the version line, the description has a current-culture line (or fixed
			// fallback text if reading the culture throws) and then a line chosen by OS bitness.
			osDescription += System.Environment.NewLine;
			try
			{
				osDescription += System.Globalization.CultureInfo.CurrentCulture;
			}
			catch (Exception)
			{
				osDescription += wxDc.FxDB.bJku(559346);
			}
			osDescription += System.Environment.NewLine;
			if (System.Environment.Is64BitOperatingSystem)
			{
				osDescription += wxDc.FxDB.bJku(559416);
			}
			else
			{
				osDescription += wxDc.FxDB.bJku(559430);
			}
			return osDescription;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public string pCn5()
		{
			// Built once from the storage root; the file system is not checked.
			return productPath ?? (productPath = System.IO.Path.Combine(AppRuntime.AppHost.Storage.bCY4(), wxDc.FxDB.bJku(559444)));
		}

		[System.Runtime.CompilerServices.SpecialName]
		public string pCnF()
		{
			// The path is cached, but existence is rechecked on every call, so this returns null
			// until the file appears.
			if (productFilePath == null)
			{
				productFilePath = System.IO.Path.Combine(AppRuntime.AppHost.Storage.bCY4(), wxDc.FxDB.bJku(559470), wxDc.FxDB.bJku(559506));
			}
			if (System.IO.File.Exists(productFilePath))
			{
				return productFilePath;
			}
			return null;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public System.Collections.Generic.IEnumerable<string> NCnc()
		{
			return OxLM.RxLi.FBJz().GetFamilyNames(false);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public string iCna()
		{
			return wxDc.FxDB.bJku(80116);
		}

		public System.Collections.Generic.IEnumerable<xxAk.dxAN> PCnY(string name)
		{
			Jr9.brh<xxAk.dxAN> fonts = new Jr9.brh<xxAk.dxAN>();
			// Null families are skipped; each family and each font is disposed right after
			// conversion, and only the converted values are kept, so the list is empty when no
			// family matches.
			foreach (SharpDX.DirectWrite.FontFamily family in OxLM.RxLi.FBJz().GetFontFamilies(name))
			{
				if (family != null)
				{
					using (family)
					{
						int fontCount = family.FontCount;
						for (int i = 0; i < fontCount; i++)
						{
							using (SharpDX.DirectWrite.Font font = family.GetFont(i))
							{
								fonts.Add(txLv.FxL2.bBxJ(font));
							}
						}
					}
				}
			}
			return fonts;
		}

		public string xCni(xxAk.dxAN font)
		{
			SharpDX.DirectWrite.Font font2 = txLv.FxL2.SBxB(font);
			try
			{
				// Returns an empty string, not null, when conversion yields no native font or no
				// face name; the native font is disposed either way.
				return (font2 != null ? txLv.FxL2.Name(font2.FaceNames) : null) ?? "";
			}
			finally
			{
				font2?.Dispose();
			}
		}

		public string zCne(xxAk.dxAN font)
		{
			return font.Family + wxDc.FxDB.bJku(3272) + xCni(font);
		}

		public int kCnn(xxAk.dxAN font1, xxAk.dxAN font2)
		{
			// Higher scores mean closer fonts: stretch difference costs 10000 per unit, weight
			// 1000 per unit, plus a style term. Example: weights 400 and 700 with stretches 5 and
			// 3 subtract 300000 + 20000 plus the style term from int.MaxValue.
			return int.MaxValue - global::Shared.Numerics.NumberExtensions.Abs(font1.Weight - font2.Weight) * 1000 - G2e.a2K.avxq(font1.Style, font2.Style) - global::Shared.Numerics.NumberExtensions.Abs(font1.Stretch - font2.Stretch) * 10000;
		}

		public void aCnt(System.Collections.Generic.List<string> tags, xxAk.dxAN font)
		{
			if (font.Family == wxDc.FxDB.bJku(559550))
			{
				tags.Add(wxDc.FxDB.bJku(559596));
				// A Regex Match that fails has an empty Value, so a face name without a match adds
				// an empty tag.
				tags.Add(fontStyleRegex.Match(xCni(font)).Value);
			}
		}

		public bool WCnl(string family)
		{
			foreach (SharpDX.DirectWrite.FontFamily fontFamily in OxLM.RxLi.FBJz().GetFontFamilies(family))
			{
				if (fontFamily == null)
				{
					continue;
				}
				using (fontFamily)
				{
					int fontCount = fontFamily.FontCount;
					for (int j = 0; j < fontCount; j++)
					{
						// Returns at the first symbol font found in any matching family; false
						// only after every font is checked.
						if (fontFamily.GetFont(j).IsSymbolFont)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public void NCn1(string fontName)
		{
		}

		public System.Net.IWebProxy HCnG(string url)
		{
			return new System.Net.WebProxy(url);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool xCny()
		{
			return false;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool HCnx()
		{
			return false;
		}

		public int DotNetRelease
		{
			get
			{
				// -1 is the unread marker set by the constructor; after the first read the value
				// is 0 (key or value missing), the registry integer, or -4 (value not castable to
				// int), and is never read again.
				if (dotNetRelease == -1)
				{
					dotNetRelease = 0;
					using (Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry32)
							.OpenSubKey(wxDc.FxDB.bJku(559638)))
					{
						if (registryKey?.GetValue(wxDc.FxDB.bJku(559744)) != null)
						{
							try
							{
								dotNetRelease = (int)registryKey.GetValue(wxDc.FxDB.bJku(559744));
								return dotNetRelease;
							}
							catch
							{
								dotNetRelease = -4;
								return dotNetRelease;
							}
						}
					}
				}
				return dotNetRelease;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool cCnh()
		{
			return false;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool fCnd()
		{
			// Mirrors the static TBsb flag, fixed at type load.
			return TBsb;
		}

		public Sxj9()
		{
			VxDz.txDm.oWct5B();
			// Must start at -1 so the first DotNetRelease read goes to the registry.
			dotNetRelease = -1;
		}

		static Sxj9()
		{
			VxDz.txDm.oWct5B();
			// The thresholds are built first because the flags below compare against them.
			QBsg = new fXY.SXF(6, 0, 0, 0);
			iBsP = new fXY.SXF(6, 1, 0, 0);
			WBsk = new fXY.SXF(6, 2, 0, 0);
			IBs3 = new fXY.SXF(6, 3, 0, 0);
			xBs1 = new fXY.SXF(10, 0, 0, 0);
			aBsE = new fXY.SXF(10, 0, 15063, 0);
			wBsK = new fXY.SXF(10, 0, 10240, 0);
			vBsI = new fXY.SXF(10, 0, 16299, 0);
			YBsQ = new fXY.SXF(10, 0, 10586, 0);
			mBsG = new fXY.SXF(10, 0, 14393, 0);
			PBsl = new fXY.SXF(10, 0, 17134, 0);
			osVersion = pXJ.qXk.vTvo(System.Environment.OSVersion.Version);
			// Checks major and minor directly, without the converted osVersion.
			SBsD = System.Environment.OSVersion.Version.Major == 6 && System.Environment.OSVersion.Version.Minor == 1;
			TBsb = fXY.SXF.op_GreaterThanOrEqual(osVersion, WBsk);
			hBsC = fXY.SXF.op_GreaterThanOrEqual(osVersion, IBs3);
			// Case-insensitive pattern used by aCnt to pull a style fragment from face names.
			fontStyleRegex = new System.Text.RegularExpressions.Regex(wxDc.FxDB.bJku(559762), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
		}
	}
}
