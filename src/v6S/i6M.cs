/*
 * Three settings panes and a helper class: a pane that lists widget keys and filters them by a
 * footnotes checkbox, static helpers that check a print scale and format lengths between
 * millimetres and inches, and a print-selection pane that edits which pages or masters are
 * printed. Each pane builds its controls in the constructor, and its Configuration setter then
 * copies the settings into those controls. Checkbox and selection handlers write user changes back
 * into the configuration.
 */
using System;
using System.Collections.Generic;

using Quaratia.DocumentModel;
using Quaratia.Platform;
using uQ8;
using Htz;
using V0H;
using F61;
using dax;
using uuw;
using wfu;
using UxuM = global::Quaratia.SizeD;

using JnP = GnV.JnP;
using SxQx = global::Quaratia.RectD;
using k4c = H4h.k4c;

namespace v6S
{
	public class i6M : PreferencePanes.PreferencePane
	{
		/// <summary>
		/// Filled from the configuration in the Configuration setter; KHL.CHj.KIz applies the
		/// footnotes filter to it.
		/// </summary>
		private readonly YQa widgetKeyList;

		private utm footnotesCheckBox;

		public i6M()
		{
			VnM.jni jni = new VnM.jni(true, 0d, true, (IEnumerable<JnP>)null);
			jni.zsCZ(k4c.thXy);
			VnM.jni jni2 = jni;
			TextLabel h0d = new TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			h0d.Text = hVv.VV2.DT1g("URL Bar to Widget Key Translation");
			TextLabel jnP = h0d;

			YQa j = new YQa();
			j.MinimumWidth = 250d;
			j.MinimumHeight = 195d;
			j.Ws7G(true);
			j.ifO(ControlSize.Small);
			widgetKeyList = j;
			Tto.JnPProvider jnP2 = new Tto.JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, default(SxQx));
			jnP2.VerticalAlignment = LayoutAlignment.Fit;
			jnP2.HorizontalAlignment = LayoutAlignment.Fit;
			jnP2.Content = widgetKeyList;
			Tto.JnPProvider ftY = jnP2;

			utm checkBox = new utm("", ControlSize.Regular, true, false, false, true);
			checkBox.Text = hVv.VV2.DT1g("Only widgets with footnotes");
			footnotesCheckBox = checkBox;
			// Each toggle stores the new state in the configuration, then re-applies the filter to
			// the list.
			footnotesCheckBox.Av6m(new EventHandler(OnFootnotesCheckChanged));
			jni2.AddControls(new JnP[]
			{
				jnP,
				ftY,
				footnotesCheckBox
			});
			Tto.JnPProvider jnP3 = new Tto.JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, default(SxQx));
			jnP3.VerticalAlignment = LayoutAlignment.FitCenter;
			jnP3.HorizontalAlignment = LayoutAlignment.Fill;
			jnP3.Padding = k4c.ehXM + new SxQx(-5d, 0d, 0d, 0d);
			jnP3.Content = jni2;
			base.Content = jnP3;
		}

		private void OnFootnotesCheckChanged(object sender, EventArgs e)
		{
			Configuration.OnlyWidgetsWithFootnotes = footnotesCheckBox.Selected;
			KHL.CHj.KIz(widgetKeyList, Configuration.OnlyWidgetsWithFootnotes);
		}

		public override jcQ.vcA Configuration
		{
			set
			{
				base.Configuration = value;
				widgetKeyList.Efu(value.H0UG());
				// When the checkbox already matches the new setting, the filter is applied
				// directly below; otherwise the method returns right after updating the checkbox.
				if (footnotesCheckBox.Selected != value.OnlyWidgetsWithFootnotes)
				{
					footnotesCheckBox.Selected = value.OnlyWidgetsWithFootnotes;
					return;
				}
				KHL.CHj.KIz(widgetKeyList, Configuration.OnlyWidgetsWithFootnotes);
			}
		}
	}
}
namespace T6e
{
	public abstract class e6K
	{
		/// <summary>
		/// Casts to ScalingConfig, so any other argument type throws. Only the Scale type is
		/// range-checked, with both ends allowed: 800 passes, 5 shows the message and returns
		/// false.
		/// </summary>
		public static bool yMBg(object value)
		{
			PrintScaling.ScalingConfig unitValue = (PrintScaling.ScalingConfig)value;
			if (unitValue.Type == ScaleType.Scale)
			{
				int scale = unitValue.Scale;
				if (scale < 10 || scale > 800)
				{
					AppRuntime.AppHost.Services.dCth(hVv.VV2.DT1g("Scale has to lie between 10% and 800%!"), hVv.VV2.DT1g("Scale Impossible"), AxMessageBoxButtons.OK, AxMessageBoxIcon.Exclamation);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// With the default false flag, inches become whole millimetres, e.g. 2 gives 50.8, shown
		/// as "51". With true it hands off to WMBk with false, which converts the other way.
		/// </summary>
		public static string WMBP(double value, bool millimetersUS = false)
		{
			if (!millimetersUS)
			{
				return eMB3(value * 25.4, true);
			}
			return WMBk(value, false);
		}

		/// <summary>
		/// With the default false flag, millimetres become an inch label, e.g. 50.8 gives 2"
		/// (inch). Because the hand-offs always pass false, the two methods call each other at most
		/// once.
		/// </summary>
		public static string WMBk(double value, bool millimetersUS = false)
		{
			if (!millimetersUS)
			{
				return eMB3(value / 25.4, false);
			}
			return WMBP(value, false);
		}

		/// <summary>
		/// The inch label keeps the full double as formatted by the current culture. The number
		/// form is rounded away from zero, so 2.5 gives "3".
		/// </summary>
		public static string eMB3(double value, bool inNumber)
		{
			if (!inNumber)
			{
				return string.Format("{0}\" (inch)", value);
			}
			double num = global::Shared.Numerics.NumberExtensions.Round(value, 0, MidpointRounding.AwayFromZero);
			return num.ToString();
		}
	}
}
namespace B6W
{
	public class t6D : T65
	{
		private tas container;

		private utm printAllCheckBox;

		/// <summary>
		/// True when the container is an Oun. It chooses the masters wording and the masters
		/// settings instead of the pages ones.
		/// </summary>
		private bool isMasters;

		/// <summary>
		/// While set, both handlers skip writing back into printConfig.
		/// </summary>
		private bool isUpdating;

		private PrintSelection.SelectionConfig printConfig;

		public t6D(tas cont)
		{
			container = cont;
			isMasters = container is Oun;
			container.XF0(false);
			container.iFm(true);
			container.bVT(false);
			container.Yt8s(false);
			container.kFw(false);
			container.iVu(new EventHandler<fQd.wQx.Pee>(OnSelectionChanged));
			string checkSelection = (!isMasters) ? "Check to include all pages to print, leave this unchecked if you want to only print selected pages in the page manager." : "Check to include all masters to print, leave this unchecked if you want to only print selected masters in the masters manager";
			utm checkBox = new utm("", ControlSize.Regular, true, false, false, true);
			checkBox.Text = hVv.VV2.DT1g(checkSelection);
			printAllCheckBox = checkBox;
			printAllCheckBox.Av6m(new EventHandler(OnPrintAllChanged));
			Ofq jnP = new Ofq();
			jnP.Content = container;
			jnP.MinimumSize = new UxuM(370d, 320d);
			Tto.JnPProvider jnP2 = new Tto.JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, default(SxQx));
			jnP2.VerticalAlignment = LayoutAlignment.Fit;
			jnP2.HorizontalAlignment = LayoutAlignment.Fit;
			jnP2.Padding = new SxQx(0d, 5d, 0d, 0d);
			jnP2.Content = jnP;
			Tto.JnPProvider ftY = jnP2;

			VnM.jni jni = new VnM.jni(true, 0d, true, (IEnumerable<JnP>)null);
			jni.zsCZ(k4c.thXy);
			VnM.jni jni2 = jni;
			jni2.AddControls(new JnP[]
			{
				printAllCheckBox,
				ftY
			});
			Tto.JnPProvider jnP3 = new Tto.JnPProvider(LayoutAlignment.Fill, LayoutAlignment.Fill, default(SxQx));
			jnP3.VerticalAlignment = LayoutAlignment.FitCenter;
			jnP3.HorizontalAlignment = LayoutAlignment.Fill;
			jnP3.Padding = k4c.ehXM;
			jnP3.Content = jni2;
			base.Content = jnP3;
		}

		private void OnPrintAllChanged(object sender, EventArgs e)
		{
			if (!isUpdating)
			{
				printConfig.PrintAll = printAllCheckBox.Selected;
				// Printing everything switches off the page or master selection.
				container.SetActive(!printAllCheckBox.Selected);
			}
		}

		private void OnSelectionChanged(object sender, fQd.wQx.Pee e)
		{
			if (!isUpdating)
			{
				printConfig.SetIdsToPrint(container.Qt7w());
			}
		}

		public override PrintSettingsModel.PrintSettings Configuration
		{
			set
			{
				// Guarded through SetUpdating, so isUpdating can keep the handlers from echoing
				// back the values this block sets.
				using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetUpdating), isUpdating))
				{
					printConfig = (!isMasters) ? value.PrintPagesConfig : value.PrintMastersConfig;
					container.Rt8B((VJc.ProjectDocument)value.uCEn());
					if (!isMasters)
					{
						// Pages use the project's Sitemap and masters its DefaultConfiguration.
						// The saved ids are restored after that.
						container.QCDk(((VJc.ProjectDocument)value.uCEn()).Sitemap);
					}
					else
					{
						container.QCDk(((VJc.ProjectDocument)value.uCEn()).DefaultConfiguration);
					}
					container.ot7t(printConfig.IdsToPrint);
					// The selection stays active only if the pane itself is effectively active and
					// not everything is being printed.
					container.SetActive(IsEffectivelyActive() && !printConfig.PrintAll);
					printAllCheckBox.Selected = printConfig.PrintAll;
				}
			}
		}

		private void SetUpdating(bool updating)
		{
			isUpdating = updating;
		}
	}
}
