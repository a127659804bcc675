using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Quaratia.Client.Import
{
	/// <summary>
	/// Build C's summary step of the import wizard (build B holds it as svx.Rvb): a read-only text
	/// listing what the import will bring in, built once when the page is made. Building it sets
	/// Finish as the next step, so Next on this page runs the import. Its title, description,
	/// headings and notes are hidden strings whose build C ids are not known, so they are left empty.
	/// </summary>
	public class ImportSummaryStep : global::MelsaVan.Models.Grid.GridTrackSizeList, eCh.SCc
	{
		private readonly bC0.jCt importForm;

		public ImportSummaryStep(bC0.jCt form)
		{
			VxDz.txDm.oWct5B();
			nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
			importForm = form;
			CreateGui();
			EC4R().ihiN(ImportSteps.Finish);
		}

		public bC0.jCt EC4R()
		{
			return importForm;
		}

		public string Title
		{
			get
			{
				return hVv.VV2.DT1g("");
			}
		}

		public string Description
		{
			get
			{
				return hVv.VV2.DT1g("");
			}
		}

		/// <summary>
		/// The summary has no choices to hand back.
		/// </summary>
		public void GC46()
		{
		}

		/// <summary>
		/// Sections in build B's order; the option notes come last.
		/// </summary>
		private void CreateGui()
		{
			W0C.d0T summaryBox = new W0C.d0T();
			summaryBox.ReadOnly = true;
			summaryBox.SvAJ(false);
			AddControl(summaryBox, true);
			StringBuilder builder = new StringBuilder();
			AppendPageFragments(builder);
			AppendAnnotationFields(builder);
			AppendSection(builder, "", EC4R().ahiQ().Select(id => EC4R().Rhi8().Q09P().KmTz(id).zspp()));
			AppendSection(builder, "", SelectedStyleNames(EC4R().phi4()).Concat(SelectedStyleNames(EC4R().Nhix())));
			AppendSection(builder, "", SelectedStyleNames(EC4R().rhim()).Concat(SelectedStyleNames(EC4R().OhiJ())));
			AppendSection(builder, "", SelectedNames(EC4R().ohig()));
			AppendOptions(builder);
			summaryBox.Text = builder.ToString();
		}

		/// <summary>
		/// A section with nothing in it leaves no heading and no blank line behind. Returns whether
		/// it wrote anything.
		/// </summary>
		private static bool AppendSection(StringBuilder builder, string heading, IEnumerable<string> names)
		{
			if (!names.Any())
			{
				return false;
			}
			builder.Append(hVv.VV2.IT1i(heading, new object[] { Environment.NewLine }));
			foreach (string name in names)
			{
				builder.AppendFormat(wxDc.FxDB.bJku(97752), name, Environment.NewLine);
			}
			builder.Append(Environment.NewLine);
			return true;
		}

		/// <summary>
		/// The overwrite note follows the list and is left out when the list is empty.
		/// </summary>
		private void AppendPageFragments(StringBuilder builder)
		{
			if (AppendSection(builder, "", SelectedNames(EC4R().bhiM())) && EC4R().Vhi0())
			{
				builder.Append(hVv.VV2.IT1i("", new object[] { Environment.NewLine }));
			}
		}

		private void AppendAnnotationFields(StringBuilder builder)
		{
			if (AppendSection(builder, "", SelectedNames(EC4R().nhaj())) && EC4R().Whgq())
			{
				builder.Append(hVv.VV2.IT1i("", new object[] { Environment.NewLine }));
			}
		}

		/// <summary>
		/// The two choices of the guides step, in build B's order.
		/// </summary>
		private void AppendOptions(StringBuilder builder)
		{
			if (EC4R().YhiC())
			{
				builder.Append(hVv.VV2.IT1i("", new object[] { Environment.NewLine }));
			}
			if (EC4R().QhiI())
			{
				builder.Append(hVv.VV2.IT1i("", new object[] { Environment.NewLine }));
			}
		}

		private static IEnumerable<string> SelectedNames(List<Bxsc.sxsB> items)
		{
			return items.Where(item => item.Selected).Select(item => item.lmmb());
		}

		private static IEnumerable<string> SelectedStyleNames(List<Bxsc.sxsB> items)
		{
			return items.Where(item => item.Selected).Select(item => ((XxxR.jxx6)item.jmmE()).Name);
		}
	}
}
