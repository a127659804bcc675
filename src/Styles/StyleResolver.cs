/*
 * Builds two lists of styles, legacy and named, when constructed, and keeps the document's style
 * sheet. The lists come from a package loaded out of the owner's storage when Services reaches a
 * threshold, and otherwise from two value lists read from the document. ApplyBaseStyles looks up
 * one style from each list by name and gives the target a two-entry stack. Release disposes both
 * lists and sets them to null, so nothing may use the resolver after it.
 */
using System;
using System.Collections.Generic;

namespace Styles
{
	/// <summary>`StyleResolver` 用于管理全局元件样式的查找。</summary>
	public class StyleResolver
	{
		/// <summary>构造全局样式管理器。</summary>
		/// <param name="document">当前的文件数据对象。</param>
		public StyleResolver(hOS0.ProjectObjectReference document)
		{
			dLvA.DLvO.MTTr();
			
			// Only when Services is at least xIFu.xIFS.uIsg are styles read from the owner's
			// package. Otherwise they come from the document.
			if (document.GetProjRef().Services >= xIFu.xIFS.uIsg)
			{
				RIxs.VIxF storage = document.GetProjRef().Owner;
				// The storage path has two parts: the owner package id as text, then a fixed name.
				string[] path = new string[2];
				path[0] = document.GetProjRef().OwnerPackageId.ToString(lLQ0.ELQe.ULf1(48948));
				path[1] = lLQ0.ELQe.ULf1(321398);
				System.IO.Stream stream = storage.gLD9(path);
				OOa2.PackageContext loaded;
				
				try
				{
					loaded = (OOa2.PackageContext) fO0g.YO0r.Load(stream, 96.0, false);
				}
				finally
				{
					// The stream is disposed even when Load throws, and loaded is used only after
					// a successful load.
					if (stream != null) ((System.IDisposable) stream).Dispose();
				}

				loaded.GOkA(document.GetBlob().FORD().rFrX());
				OOa2.PackageContext.ResolveReferences(loaded, false);
				loaded.xOkM();
				loaded.kOkq();
				vAUD.LAU7 sheet = (vAUD.LAU7) loaded.jOk6();
				legacyStyles = eVaz.mVap.lVD1<UO8i.zO8b>(sheet.WAAM);
				namedStyles = eVaz.mVap.lVD1<UO8i.zO8b>(sheet.LAOb().Values);
			}
			else
			{
				ValueModel.ValueList namedEntries = (ValueModel.ValueList) document.rOZE(lLQ0.ELQe.ULf1(424714));
				namedStyles = new List<UO8i.zO8b>();

				// When a value list is absent, its style list stays empty rather than null.
				if (namedEntries != null)
					foreach (zOuB.ObjectReference entry in namedEntries)
					{
						namedStyles.Add((UO8i.zO8b) entry.GetBlob());
					}
				
				ValueModel.ValueList legacyEntries = (ValueModel.ValueList) document.rOZE(lLQ0.ELQe.ULf1(424754));
				legacyStyles = new List<UO8i.zO8b>();

				if (legacyEntries != null)
					foreach (zOuB.ObjectReference entry in legacyEntries)
					{
						legacyStyles.Add((UO8i.zO8b) entry.GetBlob());
					}
			}
			
			styleSheet = document.GetBlob().rFrX().StyleSheet;
		}

		/// <summary>释放所有样式并清除对它们的引用。</summary>
		public void Release()
		{
		    // Both lists become null afterwards, so any lookup or a second Release fails.
		    foreach (var styleBase in legacyStyles) styleBase.Dispose();
		    foreach (var styleBase in namedStyles) styleBase.Dispose();
		    legacyStyles = null;
		    namedStyles = null;
		}
		
		/// <summary>设置样式的继承链。</summary>
		/// <param name="style">需要设置继承链的样式。</param>
		/// <param name="legacyName">需要查找的旧版样式的名称。</param>
		/// <param name="name">需要查找的全局样式的名称。</param>
		public void ApplyBaseStyles(UO8i.zO8b style, string legacyName, string name)
        {
            Guid defGuid = style.cO8X().Value;
            // The Guid is cleared while the stack is set and restored afterwards.
            style.LOzI(Guid.Empty);
            UO8i.zO8b legacyStyle = FindLegacyStyle(legacyName);
            UO8i.zO8b namedStyle = FindStyle(name);
            // Either lookup may return null, so a stack entry can be null. The legacy style comes
            // first.
            style.BO4Q<UO8i.zO8b>(new Quaratia.Styling.StyleStack<UO8i.zO8b>(new UO8i.zO8b[]{ legacyStyle, namedStyle }));
            style.LOzI(defGuid);
        }

		private UO8i.zO8b FindLegacyStyle(string legacyName)
		{
			foreach (UO8i.zO8b zO8b in legacyStyles)
			{
				// With duplicate names, the first match wins.
				if (zO8b.LegacyName == legacyName) return zO8b;
			}

			return null;
		}

		private UO8i.zO8b FindStyle(string name)
		{
			foreach (UO8i.zO8b zO8b in namedStyles)
			{
				if (zO8b.Name == name)
					return zO8b;
			}
			
			// When no named style matches, the style sheet is queried instead.
			return styleSheet.RAU6(name, true);
		}

		private List<UO8i.zO8b> namedStyles;
		private List<UO8i.zO8b> legacyStyles;
		private readonly vAUD.LAU7 styleSheet;
	}
}
