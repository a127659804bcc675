/*
 * Builds one editable grid row for a FontMapping and keeps that mapping in step with the row's
 * controls. The constructor first fills every control from Mapping and only then attaches the
 * change handlers. Each handler writes its control's value back into the same Mapping instance. A
 * font change reloads the typeface list and blanks weight and style. A typeface change copies the
 * chosen typeface into Mapping, recomputes UseTypeface and passes it to nO94 on the weight and
 * style boxes. A remove click is re-raised through RemoveClicked.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using ArrangementInfo = iU02.GridSize;
using StackLayout = hOM0.wOMe;
using GridLayout = WUWq.GridDefinition;
using AlignLayout = vUEa.oUEl;
using Element = XOFN.YOFg;
using Label = nUd5.yUdP;
using ComboBox = Quaratia.Components.ComboBox;
using TextBox = KUQl.PUQK;
using RemoveButton = XOVF.gOVL;
using Thickness = BAW8.BoundingBox;
using FontMapping = pyHf.hyHQ;
using ClickEventArgs = b14t.c14w;
using SelectionEventArgs = B148.r144;
using HandlerList = pIyO.SimpleWeakEvent;
using Sequences = eVaz.mVap;
using Strings = lLQ0.ELQe;
using Localizer = AIVB.sIVi;
using Typeface = eAhI.tAhV;
using TypefaceInfo = gAm5.fAmP;

namespace FontMappingRows
{
	internal class FontMappingRow : GridLayout
	{
		/// <summary>
		/// Handlers change this object in place, so a caller holding the reference sees the edits
		/// as they happen.
		/// </summary>
		public readonly FontMapping Mapping;
		private readonly ComboBox fontComboBox;
		private readonly ComboBox typefaceComboBox;
		private readonly TextBox weightTextBox;
		private readonly TextBox styleTextBox;
		/// <summary>
		/// Holds the RemoveClicked subscribers; OnRemoveButtonClick raises them.
		/// </summary>
		private readonly HandlerList removeClickedHandlers;

		public FontMappingRow(FontMapping mapping)
		{
			dLvA.DLvO.MTTr();
			removeClickedHandlers = new HandlerList();
			Mapping = mapping;
			KO99(new Thickness(0.0, 10.0, 0.0, 15.0));
			EUW5(10.0);
			iUWR(new ArrangementInfo[]
			{
				ArrangementInfo.VUWy,
				ArrangementInfo.VUWy,
				ArrangementInfo.PUWI
			});
			bUWD(new ArrangementInfo[]
			{
				ArrangementInfo.VUWy,
				ArrangementInfo.VUWy
			});
			fontComboBox = CreateFontComboBox();
			// A font name that is not among the item texts keeps its text. For example, "Foo"
			// gives an index of -1 and is shown as typed.
			int index = Sequences.lVD1<string>(fontComboBox.ItemTexts).IndexOf(Mapping.Font);
			if (index >= 0)
			{
				fontComboBox.MOrh(index);
			}
			else
			{
				fontComboBox.Text = Mapping.Font;
			}
			fontComboBox.nON7(new EventHandler<SelectionEventArgs>(OnFontChanged));

			typefaceComboBox = bNgR.TNgC.eNNb(190.0, ControlSize.Regular, ControlContext.Form);
			// The typeface list is built from the mapping's saved font, not from whatever the font
			// combo later shows.
			typefaceComboBox.Items = GetTypefaceItems(Mapping.Font);
			typefaceComboBox.sOrk(Mapping.TypefaceName);
			typefaceComboBox.nON7(new EventHandler<SelectionEventArgs>(OnTypefaceChanged));
			typefaceComboBox.kONd(Localizer.UIVh(Strings.ULf1(143918)));

			var removeButton = new RemoveButton();
			removeButton.ToolTip = Localizer.UIVh(Strings.ULf1(143964));
			removeButton.KO99(new Thickness(7.0, 0.0, 0.0, 0.0));
			removeButton.GOLJ(new EventHandler<ClickEventArgs>(OnRemoveButtonClick));

			var removeButtonLayout = new AlignLayout(LayoutAlignment.Fill, LayoutAlignment.Fill, default(Thickness));
			removeButtonLayout.VerticalAlignment = LayoutAlignment.Near;
			removeButtonLayout.HorizontalAlignment = LayoutAlignment.Near;
			removeButtonLayout.Content = removeButton;

			var fontFamily = new TextBox();
			fontFamily.RO9Q(190.0);
			fontFamily.xUfe(Localizer.UIVh(Strings.ULf1(143996)));
			fontFamily.Text = Mapping.FontFamily;
			fontFamily.KO99(new Thickness(0.0, 0.0, 10.0, 0.0));
			fontFamily.FUv8(new EventHandler(OnFontFamilyChanged));

			var weight = new TextBox();
			weight.RO9Q(90.0);
			weight.xUfe(Localizer.UIVh(Strings.ULf1(144036)));
			weight.Text = Mapping.FontWeight;
			// Uses the same UseTypeface rule that OnTypefaceChanged reapplies after each typeface
			// change.
			weight.nO94(Mapping.UseTypeface);
			weightTextBox = weight;
			weightTextBox.FUv8(new EventHandler(OnFontWeightChanged));

			var style = new TextBox();
			style.RO9Q(90.0);
			style.xUfe(Localizer.UIVh(Strings.ULf1(144062)));
			style.Text = Mapping.FontStyle;
			style.nO94(Mapping.UseTypeface);
			styleTextBox = style;
			styleTextBox.FUv8(new EventHandler(OnFontStyleChanged));

			var weightStyleLayout = new StackLayout(false, 10.0, true, (IEnumerable<Element>)null);
			weightStyleLayout.WOFX(new Element[]
			{
				weightTextBox,
				styleTextBox
			});

			// The six children match the three columns and two rows defined above; a blank Element
			// is added as the sixth.
			WOFX(new Element[]
			{
				fontComboBox,
				typefaceComboBox,
				removeButtonLayout,
				fontFamily,
				weightStyleLayout,
				new Element()
			});
		}

		public event EventHandler RemoveClicked
		{
			add { removeClickedHandlers.Add(value, true); }
			remove { removeClickedHandlers.Remove(value); }
		}

		private static ComboBox CreateFontComboBox()
		{
			var comboBox = new ComboBox();
			comboBox.DOr8(ControlSize.Regular);
			comboBox.OOrb(ControlContext.Form);
			comboBox.RO9Q(190.0);
			comboBox.QOgd(true);
			comboBox.BOgM(true);
			comboBox.ROgD(true);
			comboBox.MaxDropDownItems = 50;
			comboBox.AutoSizeDropDownWidth = true;
			comboBox.KO99(new Thickness(0.0, 0.0, 10.0, 0.0));
			comboBox.ItemMargin = new Thickness?(Thickness.Zero);

			bNgR.TNgC.NNNT(comboBox);
			bNgR.TNgC.hNNj(comboBox);

			// The combo starts on Typeface.pAoj; the constructor then replaces it with the
			// mapping's font.
			comboBox.sOrk(Typeface.pAoj);
			return comboBox;
		}

		/// <summary>
		/// Takes the combo's Text rather than an item, so a typed name is stored too.
		/// </summary>
		private void OnFontChanged(object sender, SelectionEventArgs e)
		{
			string font = fontComboBox.Text;
			Mapping.Font = font;
			typefaceComboBox.Items = GetTypefaceItems(font);
			// Index 0 is always the label that GetTypefaceItems puts first, so no real typeface is
			// selected after a font change.
			typefaceComboBox.MOrh(0);
			styleTextBox.Text = "";
			weightTextBox.Text = "";
		}

		private IEnumerable<Element> GetTypefaceItems(string font)
		{
			// Loads the typefaces of the given font, then puts a label indented by 10 in front. A
			// font with three typefaces gives four items, with the typefaces at indices 1 to 3.
			List<Element> list = Sequences.lVD1<Element>(Sequences.qVkl<Element>(TypefaceInfo.XAm4(font)));
			var item = new Label(Strings.ULf1(144086), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, false);
			global::Prototype.Library.Core.ControlExtensions.SetValue<double>(item, ComboBox.IndentProperty, 10.0);
			list.Insert(0, item);
			return list;
		}

		private void OnFontFamilyChanged(object sender, EventArgs e)
		{
			Mapping.FontFamily = ((TextBox)sender).Text;
		}

		private void OnTypefaceChanged(object sender, SelectionEventArgs e)
		{
			// A cOrm() of 0 lines up with the leading label item and is handled as choosing no
			// typeface.
			if (typefaceComboBox.cOrm() != 0)
			{
				if (typefaceComboBox.hOrQ() != null)
				{
					// hOrQ() is cast to TypefaceInfo, and DAm8() gives the Typeface whose name,
					// weight, style and stretch are stored.
					Typeface typeface = ((TypefaceInfo)(object)typefaceComboBox.hOrQ()).DAm8();
					Mapping.TypefaceName = typeface.oAof;
					Mapping.TypefaceWeight = typeface.Weight;
					Mapping.TypefaceStyle = typeface.Style;
					Mapping.TypefaceStretch = typeface.Stretch;
				}
			}
			else
			{
				// On this path the stored Typeface values keep their earlier contents; only
				// UseTypeface below is cleared.
				typefaceComboBox.sOrk("");
				styleTextBox.Text = "";
				weightTextBox.Text = "";
			}

			// True only when an item is present and it is not the one at position 0.
			Mapping.UseTypeface = typefaceComboBox.hOrQ() != null && typefaceComboBox.cOrm() != 0;
			bool useTypeface = Mapping.UseTypeface;
			styleTextBox.nO94(useTypeface);
			weightTextBox.nO94(useTypeface);
		}

		private void OnFontWeightChanged(object sender, EventArgs e)
		{
			Mapping.FontWeight = ((TextBox)sender).Text;
		}

		private void OnFontStyleChanged(object sender, EventArgs e)
		{
			Mapping.FontStyle = ((TextBox)sender).Text;
		}

		private void OnRemoveButtonClick(object sender, ClickEventArgs e)
		{
			// Passes on the button's click arguments, with this row as the sender, so subscribers
			// can tell which row to remove.
			removeClickedHandlers.Raise(this, e);
		}
	}
}
