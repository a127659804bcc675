/*
 * Builds several static context menus and applies property changes to elements returned by
 * rOYF(true). Each Build method casts its parameter to Wrkl.irkj and creates a new erkJ.MenuItem.
 * It adds entries that each pair a value taken from that parameter with a label from
 * DfF.nf1.i2JE(fraD.xraI.qESJ(n)), and most of these menus end with uOYk(parameter). The built
 * menus are kept in static properties with private setters, so each Build call replaces the
 * earlier instance. Menu handlers with the (parameter, client) signature call the Update methods
 * with null names; those methods filter by type and names through CRj.LogicExtensions.OfTypeNames
 * and hand the value with a getter and setter lambda to fOYy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace LQ5
{
	public abstract partial class rQF
	{
		/// <summary>
		/// Unlike the other builders, this menu is not stored in a property: it goes to oOIi, and
		/// each later entry is added to whatever aOIR() returns. The entry list begins and ends
		/// with urkG.hrkq.ycLs. A parameter that is not a Wrkl.irkj throws InvalidCastException, as
		/// in every builder here.
		/// </summary>
		public static void BuildPrimaryMenu(object parameter)
		{
			oOIi(new erkJ.MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(190526)), 0));
			aOIR().lcQQ(urkG.hrkq.ycLs);
			aOIR().lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).TriggerMouseIxCommand, DfF.nf1.i2JE(fraD.xraI.qESJ(85776)), null));
			aOIR().lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).ERROR, DfF.nf1.i2JE(fraD.xraI.qESJ(13144)), null));
			aOIR().lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).WcMj(), DfF.nf1.i2JE(fraD.xraI.qESJ(85516)), null));
			aOIR().lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).gcMO(), DfF.nf1.i2JE(fraD.xraI.qESJ(85536)), null));
			aOIR().lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).ucMt(), DfF.nf1.i2JE(fraD.xraI.qESJ(190086)), null));
			aOIR().lcQQ(uOYk(parameter));
			aOIR().lcQQ(urkG.hrkq.ycLs);
		}

		public static erkJ.MenuItem CompactMenu
		{
			get
			{
				return lOEA;
			}
			private set
			{
				lOEA = value;
			}
		}

		public static void BuildCompactMenu(object parameter)
		{
			// The menu is built with a null label and its Text is set afterwards. CompactMenu is
			// assigned before the entries are added, so the property already returns the menu
			// being filled.
			erkJ.MenuItem menu = new erkJ.MenuItem(null, 0);
			menu.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(190550));
			CompactMenu = menu;
			CompactMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).Hcwa(), DfF.nf1.i2JE(fraD.xraI.qESJ(90198)), null));
			CompactMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).WcMj(), DfF.nf1.i2JE(fraD.xraI.qESJ(85516)), null));
			CompactMenu.lcQQ(uOYk(parameter));
		}

		public static erkJ.MenuItem CommandMenu
		{
			get
			{
				return SOE6;
			}
			private set
			{
				SOE6 = value;
			}
		}

		/// <summary>
		/// Same entries in the same order as BuildSeparatedCommandMenu, but without the ycLs entry
		/// after the first item and with a different label.
		/// </summary>
		public static void BuildCommandMenu(object parameter)
		{
			CommandMenu = new erkJ.MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(112944)), 0);
			CommandMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).CcwX(), DfF.nf1.i2JE(fraD.xraI.qESJ(190576)), null));
			CommandMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).ERROR, DfF.nf1.i2JE(fraD.xraI.qESJ(13144)), null));
			CommandMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).WcMj(), DfF.nf1.i2JE(fraD.xraI.qESJ(85516)), null));
			CommandMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).gcMO(), DfF.nf1.i2JE(fraD.xraI.qESJ(85536)), null));
			CommandMenu.lcQQ(sOYA(parameter));
			CommandMenu.lcQQ(uOYk(parameter));
		}

		public static erkJ.MenuItem SingleItemMenu
		{
			get
			{
				return FOEs;
			}
			private set
			{
				FOEs = value;
			}
		}

		public static void BuildSingleItemMenu(object parameter)
		{
			SingleItemMenu = new erkJ.MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(190616)), 0);
			SingleItemMenu.lcQQ(uOYk(parameter));
		}

		public static erkJ.MenuItem SeparatedCommandMenu
		{
			get
			{
				return QOEx;
			}
			private set
			{
				QOEx = value;
			}
		}

		public static void BuildSeparatedCommandMenu(object parameter)
		{
			SeparatedCommandMenu = new erkJ.MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(112914)), 0);
			SeparatedCommandMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).CcwX(), DfF.nf1.i2JE(fraD.xraI.qESJ(190576)), null));
			SeparatedCommandMenu.lcQQ(urkG.hrkq.ycLs);
			SeparatedCommandMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).ERROR, DfF.nf1.i2JE(fraD.xraI.qESJ(13144)), null));
			SeparatedCommandMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).WcMj(), DfF.nf1.i2JE(fraD.xraI.qESJ(85516)), null));
			SeparatedCommandMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).gcMO(), DfF.nf1.i2JE(fraD.xraI.qESJ(85536)), null));
			SeparatedCommandMenu.lcQQ(sOYA(parameter));
			SeparatedCommandMenu.lcQQ(uOYk(parameter));
		}

		public static erkJ.MenuItem FullCommandMenu
		{
			get
			{
				return iOE9;
			}
			private set
			{
				iOE9 = value;
			}
		}

		public static void BuildFullCommandMenu(object parameter)
		{
			// Entries in order are Hcwa, lcMn, ERROR, WcMj, gcMO, then sOYA and uOYk.
			FullCommandMenu = new erkJ.MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(190648)), 0);
			FullCommandMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).Hcwa(), DfF.nf1.i2JE(fraD.xraI.qESJ(90198)), null));
			FullCommandMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).lcMn(), DfF.nf1.i2JE(fraD.xraI.qESJ(85932)), null));
			FullCommandMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).ERROR, DfF.nf1.i2JE(fraD.xraI.qESJ(13144)), null));
			FullCommandMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).WcMj(), DfF.nf1.i2JE(fraD.xraI.qESJ(85516)), null));
			FullCommandMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).gcMO(), DfF.nf1.i2JE(fraD.xraI.qESJ(85536)), null));
			FullCommandMenu.lcQQ(sOYA(parameter));
			FullCommandMenu.lcQQ(uOYk(parameter));
		}

		public static erkJ.MenuItem ReservedMenu
		{
			get
			{
				return ROEm;
			}
			private set
			{
				ROEm = value;
			}
		}

		private static void EditMaxLength(object parameter, object client)
		{
			bs9.vsR textBoxMaxLengthDialog = new bs9.vsR();
			// The dialog is seeded from the first element of rOYF(true) only. First throws if
			// there is none, and the cast throws if that element is not a TextBox.
			textBoxMaxLengthDialog.MaxLength = ((TextBox)rOYF(true).First()).MaxLength;
			if (textBoxMaxLengthDialog.J7Nn() == AxDialogResult.OK)
			{
				UpdateMaxLength(null, textBoxMaxLengthDialog.MaxLength);
			}
		}

		/// <summary>
		/// ToList makes Any and fOYy see the same snapshot. fOYy is skipped when every box already
		/// has the length or the list is empty. Example: boxes at 10 and 20 with length 20 make Any
		/// true, so fOYy gets both boxes.
		/// </summary>
		public static void UpdateMaxLength(ICollection<string> names, int length)
		{
			var textBoxes = CRj.LogicExtensions.OfTypeNames<TextBox>(rOYF(true), names).ToList();
			if (textBoxes.Any(p => p.MaxLength != length))
			{
				fOYy(textBoxes, length, tb => tb.MaxLength, (tb, value) => tb.MaxLength = value);
			}
		}

		public static void UpdateHint(ICollection<string> names, object value)
		{
			// A non-string value throws InvalidCastException, while null stays null and is
			// compared like any other hint.
			string hint = (string)value;
			var textBoxes = CRj.LogicExtensions.OfTypeNames<PlainTextObject>(rOYF(true), names).ToList();
			if (textBoxes.Any(p => p.PlaceholderText != hint))
			{
				fOYy(textBoxes, hint, tb => tb.PlaceholderText, (tb, newHint) => tb.PlaceholderText = newHint);
			}
		}

		private static void InputTypeSelected(object parameter, object client)
		{
			// The index from iFHc() picks from the list of InputTypeFunctions.Values(), so index 2
			// selects the third value. An index outside that list throws
			// ArgumentOutOfRangeException.
			UpdateInputType(null, InputTypeFunctions.Values().ToList<InputType>()[((drhn.Xrhx)parameter).iFHc()]);
		}

		public static void UpdateInputType(ICollection<string> names, InputType value)
		{
			// Unlike the max-length and hint updates, there is no Any check and no ToList, so fOYy
			// receives the lazy filtered sequence.
			var textBoxes = CRj.LogicExtensions.OfTypeNames<TextBox>(rOYF(true), names);
			var inputType = value;
			fOYy(textBoxes, inputType, tb => tb.InputType, (tb, newType) => tb.InputType = newType);
		}

		public static erkJ.MenuItem OptionMenu
		{
			get
			{
				return KOEQ;
			}
			private set
			{
				KOEQ = value;
			}
		}

		public static void BuildOptionMenu(object parameter)
		{
			OptionMenu = new erkJ.MenuItem(DfF.nf1.i2JE(fraD.xraI.qESJ(190754)), 0);
			OptionMenu.lcQQ(new urkG.hrkq(((Wrkl.irkj)parameter).ocwC(), DfF.nf1.i2JE(fraD.xraI.qESJ(190050)), null));
		}

		public static erkJ.MenuItem ExtraMenu
		{
			get
			{
				return BOEZ;
			}
			private set
			{
				BOEZ = value;
			}
		}

		public static void EditTarget(IEnumerable<InlineFrame> frames, object client)
		{
			// Frames are listed once because they are walked here and indexed and enumerated again
			// below. An empty sequence fails later at inlineFrames[0].
			List<InlineFrame> inlineFrames = frames.ToList<InlineFrame>();
			IxTarget ixTarget = null;
			foreach (IxTarget target in inlineFrames.Select<InlineFrame, IxTarget>(f => f.Target))
			{
				if (ixTarget == null)
				{
					// The first target is copied, so the dialog works on a copy rather than on a
					// frame's own target.
					ixTarget = (IxTarget)target.Copy(target.TngZ());
				}
				else if (ixTarget.TargetType != IxTargetType.Literal || target.TargetType != IxTargetType.Literal || ixTarget.LinkLiteral.LiteralTextValue != target.LinkLiteral.LiteralTextValue)
				{
					if (ixTarget.TargetType != IxTargetType.Page || target.TargetType != IxTargetType.Page || ixTarget.TargetPagePackageId != target.TargetPagePackageId)
					{
						ixTarget = new IxTarget(inlineFrames[0].TngZ());
						break;
					}
				}
			}
			XIe.CIr repeaterItem = s1Z.d1B.mqOy<XIe.CIr, InlineFrame>(inlineFrames, f => f.RepeaterItem);
			OR9.TRR repeaterData;
			// When mqOy yields no repeater item, the dialog gets null repeater data.
			if (repeaterItem == null)
			{
				repeaterData = null;
			}
			else
			{
				repeaterData = repeaterItem.Repeater.Data;
			}
			if (new ApL.Fpt((iej.eew)client, ixTarget, false, repeaterData, inlineFrames[0], false).J7Nn() == AxDialogResult.OK)
			{
				// After OK, the same ixTarget instance given to the dialog goes into every frame's
				// edit. Each frame keeps its own ShowBorder and Scrollbars, and all edits reach
				// fOYJ together as one CompositeEdit.
				yLB.CompositeEdit edits = new yLB.CompositeEdit(Array.Empty<CL3.EditBase>());
				foreach (InlineFrame item in inlineFrames)
				{
					edits.Add(new InlineFrameEdit(item, ixTarget, item.ShowBorder, item.Scrollbars));
				}
				fOYJ(edits);
			}
		}

		private static void EditSelectedFrameTarget(object parameter, object client)
		{
			// Only the first selected element is used. It must be an InlineFrame, and an empty
			// selection throws.
			EditTarget(new[] { (InlineFrame)((IEnumerable<FRF.sR1>)Selection).First() }, client);
		}

		private static void AutoHideSelectedFrames(object parameter, object client)
		{
			// OfType skips selected elements that are not frames. The value is always true, so
			// this handler can only turn auto-hide on.
			IEnumerable<InlineFrame> frames = Selection.OfType<InlineFrame>();
			bool autoHidden = true;
			fOYy(frames, autoHidden, frame => frame.AutoHidden, (frame, value) => frame.AutoHidden = value);
		}

		private static void ScrollbarsAuto(object parameter, object client)
		{
			// The three scrollbar handlers map to Auto, Scroll and Hidden and all pass null names
			// through SetScrollbars.
			SetScrollbars(FrameScrollBars.Auto);
		}

		private static void ScrollbarsAlways(object parameter, object client)
		{
			SetScrollbars(FrameScrollBars.Scroll);
		}

		private static void ScrollbarsNever(object parameter, object client)
		{
			SetScrollbars(FrameScrollBars.Hidden);
		}

		private static void SetScrollbars(FrameScrollBars type)
		{
			UpdateScrollbars(null, type);
		}

		public static void UpdateScrollbars(ICollection<string> names, FrameScrollBars type)
		{
			var frames = CRj.LogicExtensions.OfTypeNames<InlineFrame>(rOYF(true), names);
			var scrollbars = type;
			fOYy(frames, scrollbars, frame => frame.Scrollbars, (frame, value) => frame.Scrollbars = value);
		}

		private static void PreviewSelected(object parameter, object client)
		{
			// Index 1 maps to Video and 2 to Map. Index 3 asks for an image, and any other index,
			// 0 included, falls through to None.
			FramePreview framePreview = FramePreview.None;
			switch (((drhn.Xrhx)parameter).iFHc())
			{
			case 1:
				framePreview = FramePreview.Video;
				break;
			case 2:
				framePreview = FramePreview.Map;
				break;
			case 3:
				{
					Yl3.ImageAsset? image = uBJ.YBo.IO4d(false);
					// If no image is chosen, the method returns before anything changes. Otherwise
					// the preview type is set to Custom before SOny receives the image.
					if (!image.HasValue)
					{
						return;
					}
					UpdatePreview(null, FramePreview.Custom);
					SOny(null, image.Value);
					return;
				}
			}
			UpdatePreview(null, framePreview);
		}

		public static void UpdatePreview(ICollection<string> names, FramePreview value)
		{
			// Same pattern as UpdateScrollbars: no change check here, so the decision is left to
			// fOYy.
			var frames = CRj.LogicExtensions.OfTypeNames<InlineFrame>(rOYF(true), names);
			var framePreview = value;
			fOYy(frames, framePreview, frame => frame.PreviewType, (frame, preview) => frame.PreviewType = preview);
		}
	}
}
