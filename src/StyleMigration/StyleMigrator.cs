/*
 * Gathers a project's node styles and page styles into two lists so that styles can be given new
 * parents. When project.omwB().JmyK() is at least iNq.lN7.KTb3, the lists come from a sheet loaded
 * out of the project's resources; otherwise they come from two model collections named by string.
 * Reparent looks styles up in these lists and also in the project's style sheet. Release disposes
 * every listed style and nulls both lists, so it must be the last call.
 */
using System;
using System.Collections.Generic;

namespace StyleMigration
{
	public class StyleMigrator
	{
		public StyleMigrator(Wzu.ezq project)
		{
			if (project.omwB().JmyK() >= iNq.lN7.KTb3)
			{
				var resources = project.omwB().Lmyx();
				var pathParts = new string[2];
				pathParts[0] = project.omwB().jmyG().ToString(wxDc.FxDB.bJku(50340));
				pathParts[1] = wxDc.FxDB.bJku(313626);
				zzz.yzm sheet;
				using (var stream = resources.NC5e(pathParts))
				{
					// The stream is closed when the using block ends, so the sheet is fully loaded
					// before it is used below.
					sheet = (zzz.yzm)global::Quaratia.Platform.ObjectPersistence.Load(stream, 96d, false);
				}
				sheet.smMX(project.VmwR().Vmsi().uCEn());
				zzz.yzm.nmML(sheet, false);
				sheet.fmMA();
				sheet.ImMj();
				var ss = (nxde.UxdK)sheet.pmyo();
				_nodeStyles = Wgh.zgc.ITqD<HxxX.lxxp>(ss.Styles);
				_pageStyles = Wgh.zgc.ITqD<HxxX.lxxp>(ss.zm1C().Values);
			}
			else
			{
				var pageModels = (yz5.Azg)project.Vszu(wxDc.FxDB.bJku(413894));
				_pageStyles = new List<HxxX.lxxp>();
				// A missing collection leaves the list empty rather than null.
				if (pageModels != null)
					foreach (Uz4.TzL m in pageModels)
						_pageStyles.Add((HxxX.lxxp)m.vCE1());

				var nodeModels = (yz5.Azg)project.Vszu(wxDc.FxDB.bJku(413934));
				_nodeStyles = new List<HxxX.lxxp>();
				if (nodeModels != null)
					foreach (Uz4.TzL m in nodeModels)
						_nodeStyles.Add((HxxX.lxxp)m.vCE1());
			}

			// Read in both branches, because FindPageStyle falls back to it.
			_styleSheet = project.VmwR().uCEn().StyleSheet;
		}

		public void Release()
		{
			foreach (var ns in _nodeStyles)
				ns.Dispose();
			foreach (var ps in _pageStyles)
				ps.Dispose();
			_nodeStyles = null;
			_pageStyles = null;
		}

		public void Reparent(HxxX.lxxp style, string id, string parent)
		{
			var oldId = style.qmBp().Value;
			// The style's identifier is cleared while its parents are replaced and then restored,
			// so the style keeps its original identity.
			style.tm4g(Guid.Empty);

			var oldStyle = this.FindNodeStyle(id);
			var newParent = this.FindPageStyle(parent);
			// The stack lists the matched node style first and the page parent second; a node
			// style that is not found is passed as null.
			style.TmWA<HxxX.lxxp>(new nxxY.StyleStack<HxxX.lxxp>(new HxxX.lxxp[] { oldStyle, newParent }));

			style.tm4g(oldId);
		}

		private HxxX.lxxp FindNodeStyle(string legacyName)
		{
			// The first match wins, and the result is null when nothing matches.
			HxxX.lxxp result = null;
			foreach (var style in _nodeStyles)
			{
				if (style.LegacyName == legacyName)
				{
					result = style;
					break;
				}
			}

			return result;
		}

		private HxxX.lxxp FindPageStyle(string name)
		{
			HxxX.lxxp result = null;
			foreach (var style in _pageStyles)
			{
				if (style.Name == name)
				{
					result = style;
					break;
				}
			}

			// Names missing from the page list are resolved through the project's style sheet
			// instead.
			if (result == null)
			{
				result = _styleSheet.jm1M(name, true);
			}

			return result;
		}

		private List<HxxX.lxxp> _nodeStyles;
		private List<HxxX.lxxp> _pageStyles;
		private readonly nxde.UxdK _styleSheet;
	}
}
