/*
 * A windowless button control that can act as a text button, image button, image-and-text button,
 * link, toggle, split button or custom-drawn button, chosen by bit flags held in one ButtonMode
 * field. Setters for text, image, font, size and padding re-measure the control through
 * FitToContent, FitToText or HYdn and then call WYUT(false, false). The overrides that take event
 * arguments flip the checked state, track a pressed flag and raise click or checked-changed
 * handlers kept in weak event lists. OnPaint builds a render state from focus, capture, checked,
 * hover, enabled and default flags, then passes drawing to one renderer path chosen by the active
 * modes.
 */
namespace sWC
{
	public partial class MWO : Ywq.Gwu
	{
		/// <summary>
		/// Set by GFvf for a split button when no popup is attached, or copied from popup
		/// visibility by OnPopupVisibleChanged; bFrM clears it only while no popup is attached.
		/// </summary>
		private bool pressed;

		[global::System.Runtime.CompilerServices.SpecialName]
		public Quaratia.Platform.ControlContext HYdl()
		{
			return context;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void vYdR(Quaratia.Platform.ControlContext value)
		{
			context = value;
		}

		/// <summary>
		/// Drawing context. Tab switches the height table in UYdO and the checked colour in aYA7;
		/// AdaptiveBar changes text colours and PublishDialog suppresses Selected in the paint
		/// code.
		/// </summary>
		private Quaratia.Platform.ControlContext context;

		[global::System.Runtime.CompilerServices.SpecialName]
		public irxv.srxh hYd3()
		{
			return style;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void MYdF(irxv.srxh value)
		{
			style = value;
		}

		private irxv.srxh style;

		private bool isDefault;

		public bool Default
		{
			get
			{
				return isDefault;
			}
			set
			{
				isDefault = value;
			}
		}

		/// <summary>
		/// When true, OnPaint draws an extra frame through OqMP after the main content, which is
		/// why UYd4 calls WYUT on every change.
		/// </summary>
		private bool contextFrame;

		/// <summary>
		/// Image button. The Image setter turns on Picture mode and sizes the control from the
		/// image; LYdH then re-fits with the given padding, but only if it differs from the current
		/// padding. Flat style and the base option are stored after sizing and trigger no re-fit.
		/// </summary>
		public MWO(BrbP.Jrb4 image, xrnm.wrnp padding, bool flatStyle = false, bool baseOption = false, System.Func<PrKP.xrK4, PrKP.xrK4> brushTransform = null)
			: this()
		{
			Lraj.eraw.uYtZJ6();
			Image = image;
			UYdA(brushTransform);
			LYdH(padding);
			uYkm(flatStyle);
			bYLx(baseOption);
		}

		public MWO(BrbP.Jrb4 image, string text, Quaratia.Platform.Position position, int spacing, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular)
			: this()
		{
			Lraj.eraw.uYtZJ6();
			// Position and spacing are stored before Text and Image, so the layout pass started by
			// the Image setter already uses them. CYdp then zeroes the text padding and re-fits,
			// which goes to HYdn whenever SYkO holds.
			RYkq(position);
			OYkc(spacing);
			Text = text;
			Image = image;
			fYdw(size);
			CYdp(new xrnm.wrnp(0d, 0d));
			bYLx(true);
		}

		/// <summary>
		/// A text button: the text-only counterpart of the image constructor above, with the
		/// context it is drawn for.
		/// </summary>
		public MWO(string text, Quaratia.Platform.ControlSize size, bool flatStyle, bool baseOption, Quaratia.Platform.ControlContext context)
			: this()
		{
			Lraj.eraw.uYtZJ6();
			Text = text;
			bYLx(baseOption);
			// The context is set before fYdw, so when ApplyControlSize reaches UYdO it already
			// reads the Tab height table for tab buttons.
			vYdR(context);
			fYdw(size);
			uYkm(flatStyle);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public bool YYdJ()
		{
			return contextFrame;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void UYd4(bool value)
		{
			contextFrame = value;
			WYUT(false, false);
		}

		private System.Func<PrKP.xrK4, PrKP.xrK4> brushFilter;

		[global::System.Runtime.CompilerServices.SpecialName]
		public System.Func<PrKP.xrK4, PrKP.xrK4> TYdk()
		{
			return brushFilter;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void UYdA(System.Func<PrKP.xrK4, PrKP.xrK4> value)
		{
			brushFilter = value;
		}

		private System.Func<Rendering.Stroke, Rendering.Stroke> penFilter;

		[global::System.Runtime.CompilerServices.SpecialName]
		public System.Func<Rendering.Stroke, Rendering.Stroke> kYds()
		{
			return penFilter;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void CYdx(System.Func<Rendering.Stroke, Rendering.Stroke> value)
		{
			penFilter = value;
		}

		/// <summary>
		/// Returns false whenever the base does. Otherwise it returns true when lYko is set, or for
		/// a flat button that is not a link. Example: base true, lYko false, flat true and Link
		/// true gives false.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public override bool IFjh()
		{
			if (!base.IFjh())
			{
				return false;
			}
			if (lYko())
			{
				return true;
			}
			if (fYk9())
			{
				return !Link;
			}
			return false;
		}

		/// <summary>
		/// Created on first subscription, and each handler is added with true. SYAl and AFv4 do
		/// nothing while it is still null.
		/// </summary>
		private WeakEvents.WeakEvent<K7T.C7v> clickHandlers;

		[global::System.Runtime.CompilerServices.SpecialName]
		public void UYAu(System.EventHandler<K7T.C7v> handler)
		{
			if (clickHandlers == null)
			{
				clickHandlers = new WeakEvents.WeakEvent<K7T.C7v>();
			}
			clickHandlers.Add(handler, true);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void SYAl(System.EventHandler<K7T.C7v> handler)
		{
			WeakEvents.WeakEvent<K7T.C7v> binder = clickHandlers;
			if (binder == null)
			{
				return;
			}
			binder.Remove(handler);
		}

		/// <summary>
		/// Raises the click handlers. GFvf calls it for split buttons, and YFvo calls it for the Up
		/// and Down keys with a synthetic single left-button argument.
		/// </summary>
		protected virtual void AFv4(K7T.C7v args)
		{
			WeakEvents.WeakEvent<K7T.C7v> handlers = clickHandlers;
			if (handlers != null)
			{
				handlers.Raise(this, args);
			}
		}

		private BrbP.Jrb4 image;

		protected override void FFdF(System.EventArgs args)
		{
			WYUT(false, false);
			base.FFdF(args);
		}

		/// <summary>
		/// Setting a value turns Picture mode on, and nothing here turns it off. From then on, text
		/// changes size the control through FitToContent or HYdn instead of plain text measuring.
		/// </summary>
		public BrbP.Jrb4 Image
		{
			get
			{
				return image;
			}
			set
			{
				image = value;
				SetMode(Quaratia.Platform.WindowlessControls.ButtonMode.Picture, true);
				FitToContent();
				WYUT(false, false);
			}
		}

		/// <summary>
		/// Drawn instead of Image in OnPaint. Image-and-text buttons use it only in the Selected
		/// state; picture-only buttons use it when Selected or Disabled.
		/// </summary>
		private BrbP.Jrb4 alternateImage;

		[global::System.Runtime.CompilerServices.SpecialName]
		public BrbP.Jrb4 hYdQ()
		{
			return alternateImage;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void RYdL(BrbP.Jrb4 value)
		{
			alternateImage = value;
		}

		private Quaratia.Platform.WindowlessControls.CustomDrawType customDrawType;

		[global::System.Runtime.CompilerServices.SpecialName]
		public Quaratia.Platform.WindowlessControls.CustomDrawType rYdo()
		{
			return customDrawType;
		}

		/// <summary>
		/// Turns CustomDraw mode on and calls WYUT without re-fitting; JYke is the path that
		/// re-fits after changing that mode.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public void OYdK(Quaratia.Platform.WindowlessControls.CustomDrawType value)
		{
			customDrawType = value;
			SetMode(Quaratia.Platform.WindowlessControls.ButtonMode.CustomDraw, true);
			WYUT(false, false);
		}

		private int customDrawIndex;

		[global::System.Runtime.CompilerServices.SpecialName]
		public int RYdT()
		{
			return customDrawIndex;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void bYdZ(int value)
		{
			customDrawIndex = value;
		}

		/// <summary>
		/// ApplyControlSize assigns this property, so every real size change passes through here
		/// and re-fits to text when FYLs holds.
		/// </summary>
		public override orKY.DrKi Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				if (FYLs())
				{
					FitToText();
				}
			}
		}

		private Quaratia.Platform.ControlSize controlSize;

		[global::System.Runtime.CompilerServices.SpecialName]
		public Quaratia.Platform.ControlSize eYdW()
		{
			return controlSize;
		}

		/// <summary>
		/// Equal values are ignored, so ApplyControlSize runs only on a real change, and a
		/// constructor that passes the current size leaves the font as it is.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public void fYdw(Quaratia.Platform.ControlSize value)
		{
			if (controlSize != value)
			{
				controlSize = value;
				ApplyControlSize();
			}
		}

		/// <summary>
		/// Height for a size, taken from the shared metrics object: tab-context buttons use fqMm
		/// and all others use uqM9.
		/// </summary>
		protected double UYdO(Quaratia.Platform.ControlSize size)
		{
			if (HYdl() == Quaratia.Platform.ControlContext.Tab)
			{
				return B7o.O78.cq50().fqMm(size);
			}
			return B7o.O78.cq50().uqM9(size);
		}

		/// <summary>
		/// Picks the font for the size. Small and Mini share one font, Micro and the two
		/// double-tall sizes each have their own, and every other size falls back to the static
		/// HYAU. Picture or custom-draw buttons then re-fit to content. Otherwise, when FYLs holds,
		/// only the height is reset from UYdO after the Font setter has already fitted the text.
		/// </summary>
		private void ApplyControlSize()
		{
			switch (controlSize)
			{
				case Quaratia.Platform.ControlSize.Small:
				case Quaratia.Platform.ControlSize.Mini:
					{
						Font = B7o.O78.cq50().EqHg();
						break;
					}

				case Quaratia.Platform.ControlSize.Micro:
					{
						Font = B7o.O78.cq50().VqHn();
						break;
					}

				case Quaratia.Platform.ControlSize.RegularDoubleTallRegularFont:
					{
						Font = B7o.O78.cq50().uqHr();
						break;
					}

				case Quaratia.Platform.ControlSize.RegularDoubleTall:
					{
						Font = B7o.O78.cq50().BqaN();
						break;
					}

				default:
					{
						Font = HYAU;
						break;
					}
			}
			if (uYk7() || IYkE())
			{
				FitToContent();
			}
			else if (FYLs())
			{
				double height = UYdO(eYdW());
				uYL4(height);
				Height = height;
			}
		}

		/// <summary>
		/// Added to the image or metric size in WYdq, and to the layout sums in HYdn.
		/// </summary>
		private xrnm.wrnp imagePadding;

		[global::System.Runtime.CompilerServices.SpecialName]
		public xrnm.wrnp XYda()
		{
			return imagePadding;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void LYdH(xrnm.wrnp value)
		{
			if (imagePadding != value)
			{
				imagePadding = value;
				FitToContent();
			}
		}

		private xrnm.wrnp textPadding;

		[global::System.Runtime.CompilerServices.SpecialName]
		public xrnm.wrnp IYdD()
		{
			return textPadding;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void CYdp(xrnm.wrnp value)
		{
			// Unlike LYdH, this re-fits even when the value is unchanged.
			textPadding = value;
			FitToText();
		}

		/// <summary>
		/// Public field read only by the custom-draw path of OnPaint, which passes it to nqMJ.
		/// </summary>
		public xrnm.wrnp QYAh;

		private string text;

		public override string Text
		{
			get
			{
				return text;
			}
			set
			{
				// Equal strings are ignored. A new string re-fits when FYLs holds and then calls
				// WYUT.
				if (text != value)
				{
					text = value;
					if (FYLs())
					{
						FitToText();
					}
					WYUT(false, false);
				}
			}
		}

		/// <summary>
		/// When FYLs holds, picture buttons re-fit to content and the others to text, before the
		/// base handler runs.
		/// </summary>
		protected override void OF7H(System.EventArgs args)
		{
			if (FYLs())
			{
				if (uYk7())
				{
					FitToContent();
				}
				else
				{
					FitToText();
				}
			}
			base.OF7H(args);
		}

		/// <summary>
		/// Image-and-text buttons (SYkO) are laid out by HYdn. All others take the size from WYdq,
		/// which is passed to LYL7 and then assigned to Size.
		/// </summary>
		private void FitToContent()
		{
			if (SYkO())
			{
				HYdn();
				return;
			}
			xrnm.wrnp contentSize = WYdq();
			LYL7(contentSize);
			Size = contentSize;
		}

		/// <summary>
		/// Uses the image size plus image padding for a picture button when FYLs holds and an image
		/// is set. Otherwise it uses the GqMo metric size for the current control size plus the
		/// same padding.
		/// </summary>
		public xrnm.wrnp WYdq()
		{
			if (uYk7() && FYLs() && Image != null)
			{
				return Image.Size + XYda();
			}
			return B7o.O78.cq50().GqMo(eYdW()) + XYda();
		}

		/// <summary>
		/// Checks run in this order: image-and-text layout, then picture-only, then text measured
		/// by cYUn with a 10000 bound. A link with an image widens the text by the renderer's oqH9
		/// amount and keeps the text height. A plain link uses the bare text size. Any other button
		/// adds text padding to the width and takes its height from UYdO, so the measured text
		/// never sets a normal button's height.
		/// </summary>
		private void FitToText()
		{
			if (SYkO())
			{
				HYdn();
				return;
			}
			if (uYk7())
			{
				FitToContent();
				return;
			}
			xrnm.wrnp textSize = Qw3.kwG.cYUn(Text, Font, 10000d, true);
			if (Link && Image != null)
			{
				xrnm.wrnp linkSize = new xrnm.wrnp(textSize.Width + hOX.TOf.Current.oqH9, textSize.Height);
				Size = linkSize;
				LYL7(linkSize);
				return;
			}
			xrnm.wrnp newSize;
			if (Link)
			{
				newSize = textSize;
			}
			else
			{
				xrnm.wrnp paddedSize = textSize + IYdD();
				newSize = new xrnm.wrnp(paddedSize.Width, UYdO(eYdW()));
			}
			Size = newSize;
			LYL7(newSize);
		}

		/// <summary>
		/// For Left or Right, the width sums text, text padding, image padding, image width and
		/// spacing, and the height is the uqM9 metric, so the Tab table is not used. For Top or
		/// Bottom, the height sums the same vertical parts and the width is the wider of padded
		/// text and padded image. Example: text 40x12, zero paddings, image 16x16 and spacing 4
		/// give width 60 for Left, or height 32 and width 40 for Top. Any other position leaves
		/// both at zero.
		/// </summary>
		protected void HYdn()
		{
			xrnm.wrnp textSize = hUM.aUs.Y2qf(Text) ? Qw3.kwG.cYUn(Text, Font, 10000d, true) : xrnm.wrnp.ncIT;
			xrnm.wrnp imageSize = Image.Size;
			double height = 0d;
			double width = 0d;
			switch (JYkg())
			{
				case Quaratia.Platform.Position.Left:
				case Quaratia.Platform.Position.Right:
					{
						width = textSize.Width + IYdD().Width + XYda().Width + imageSize.Width + LYkn();
						height = B7o.O78.cq50().uqM9(eYdW());
						break;
					}

				case Quaratia.Platform.Position.Top:
				case Quaratia.Platform.Position.Bottom:
					{
						height = textSize.Height + IYdD().Height + XYda().Height + imageSize.Height + LYkn();
						width = System.Math.Max(textSize.Width + IYdD().Width, imageSize.Width + XYda().Width);
						break;
					}
			}
			xrnm.wrnp newSize = new xrnm.wrnp(width, height);
			LYL7(newSize);
			Size = newSize;
		}

		/// <summary>
		/// Bit flags. Link, Toggle, Picture, CustomDraw and SplitButton, plus the two inverted
		/// capture and hover flags, are all read and written through HasMode and SetMode.
		/// </summary>
		private Quaratia.Platform.WindowlessControls.ButtonMode mode;

		[global::System.Runtime.CompilerServices.SpecialName]
		public Quaratia.Platform.WindowlessControls.ButtonMode jYdX()
		{
			return mode;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void RYdB(Quaratia.Platform.WindowlessControls.ButtonMode value)
		{
			mode = value;
		}

		public bool Link
		{
			get
			{
				return HasMode(Quaratia.Platform.WindowlessControls.ButtonMode.Link);
			}
			set
			{
				SetMode(Quaratia.Platform.WindowlessControls.ButtonMode.Link, value);
			}
		}

		private Quaratia.Platform.WindowlessControls.LinkUnderlineMode linkUnderlineMode;

		[global::System.Runtime.CompilerServices.SpecialName]
		public Quaratia.Platform.WindowlessControls.LinkUnderlineMode HYdC()
		{
			return linkUnderlineMode;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void PYd8(Quaratia.Platform.WindowlessControls.LinkUnderlineMode value)
		{
			linkUnderlineMode = value;
		}

		private Quaratia.Platform.AxStringAlignment textAlignment;

		[global::System.Runtime.CompilerServices.SpecialName]
		public Quaratia.Platform.AxStringAlignment uYdz()
		{
			return textAlignment;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void pYkr(Quaratia.Platform.AxStringAlignment value)
		{
			textAlignment = value;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public bool uYk7()
		{
			return HasMode(Quaratia.Platform.WindowlessControls.ButtonMode.Picture);
		}

		/// <summary>
		/// True for a Picture-mode button whose Text passes Y2qf. This selects the HYdn layout and
		/// the combined image-and-text paint path.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public bool SYkO()
		{
			return hUM.aUs.Y2qf(Text) && uYk7();
		}

		private Quaratia.Platform.Position imagePosition;

		[global::System.Runtime.CompilerServices.SpecialName]
		public Quaratia.Platform.Position JYkg()
		{
			return imagePosition;
		}

		/// <summary>
		/// Re-lays out only when the value changes and SYkO holds; OYkc below applies the same rule
		/// to spacing.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public void RYkq(Quaratia.Platform.Position value)
		{
			if (imagePosition != value)
			{
				imagePosition = value;
				if (SYkO())
				{
					HYdn();
				}
			}
		}

		private double imageSpacing;

		[global::System.Runtime.CompilerServices.SpecialName]
		public double LYkn()
		{
			return imageSpacing;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void OYkc(double value)
		{
			if (imageSpacing != value)
			{
				imageSpacing = value;
				if (SYkO())
				{
					HYdn();
				}
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public bool IYkE()
		{
			return HasMode(Quaratia.Platform.WindowlessControls.ButtonMode.CustomDraw);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void JYke(bool value)
		{
			SetMode(Quaratia.Platform.WindowlessControls.ButtonMode.CustomDraw, value);
			FitToContent();
		}

		private bool forceMouseOver;

		/// <summary>
		/// Inverted flag: true unless NotCapturable is set, so by default GFvf calls jYQP(true).
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public bool RYku()
		{
			return !HasMode(Quaratia.Platform.WindowlessControls.ButtonMode.NotCapturable);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void pYkl(bool value)
		{
			SetMode(Quaratia.Platform.WindowlessControls.ButtonMode.NotCapturable, !value);
		}

		private bool extraOption;

		/// <summary>
		/// Also inverted: dYdu shows hover from FYQh only while NotMouseOverable is clear.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public bool LYki()
		{
			return !HasMode(Quaratia.Platform.WindowlessControls.ButtonMode.NotMouseOverable);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void KYk3(bool value)
		{
			SetMode(Quaratia.Platform.WindowlessControls.ButtonMode.NotMouseOverable, !value);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public bool nYkS()
		{
			return forceMouseOver;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void PYk5(bool value)
		{
			forceMouseOver = value;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public bool LYkJ()
		{
			return HasMode(Quaratia.Platform.WindowlessControls.ButtonMode.SplitButton);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void QYk4(bool value)
		{
			SetMode(Quaratia.Platform.WindowlessControls.ButtonMode.SplitButton, value);
		}

		private bool focusable;

		[global::System.Runtime.CompilerServices.SpecialName]
		public bool uYkk()
		{
			return extraOption;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void GYkA(bool value)
		{
			extraOption = value;
		}

		public bool Toggle
		{
			get
			{
				return HasMode(Quaratia.Platform.WindowlessControls.ButtonMode.Toggle);
			}
			set
			{
				SetMode(Quaratia.Platform.WindowlessControls.ButtonMode.Toggle, value);
			}
		}

		/// <summary>
		/// Requires every bit of flag to be set, not just one of them.
		/// </summary>
		private bool HasMode(Quaratia.Platform.WindowlessControls.ButtonMode flag)
		{
			return (jYdX() & flag) == flag;
		}

		private bool flat;

		[global::System.Runtime.CompilerServices.SpecialName]
		public bool fYk9()
		{
			return flat;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void uYkm(bool value)
		{
			flat = value;
		}

		private bool compact;

		[global::System.Runtime.CompilerServices.SpecialName]
		public bool CYkQ()
		{
			return compact;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void NYkL(bool value)
		{
			compact = value;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public bool lYko()
		{
			return focusable;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void BYkK(bool value)
		{
			focusable = value;
		}

		/// <summary>
		/// Setting ORs the bits in. Clearing goes through int with a complement, which removes
		/// exactly the given bits and keeps all others.
		/// </summary>
		private void SetMode(Quaratia.Platform.WindowlessControls.ButtonMode flag, bool enabled)
		{
			if (enabled)
			{
				RYdB(jYdX() | flag);
			}
			else
			{
				RYdB((Quaratia.Platform.WindowlessControls.ButtonMode)((int)jYdX() & ~(int)flag));
			}
		}

		private double extraWidth;

		[global::System.Runtime.CompilerServices.SpecialName]
		public double uYkT()
		{
			return extraWidth;
		}

		/// <summary>
		/// Adds the difference between the new and old extra width to the current width, so
		/// repeated calls do not stack. Example: width 80 with extra going from 0 to 10 gives 90; a
		/// second change from 10 to 4 gives 84.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public void PYkZ(double value)
		{
			if (extraWidth != value)
			{
				double previous = extraWidth;
				extraWidth = value;
				xrnm.wrnp currentSize = Size;
				xrnm.wrnp newSize = new xrnm.wrnp(currentSize.Width + extraWidth - previous, Size.Height);
				Size = newSize;
				LYL7(newSize);
			}
		}

		/// <summary>
		/// Created on first subscription; RYA3 and tFNJ do nothing while it is still null.
		/// </summary>
		private EventHelpers.WeakEvent checkedChangedHandlers;

		[global::System.Runtime.CompilerServices.SpecialName]
		public void gYAi(System.EventHandler handler)
		{
			if (checkedChangedHandlers == null)
			{
				checkedChangedHandlers = new EventHelpers.WeakEvent();
			}
			checkedChangedHandlers.Add(handler, true);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void RYA3(System.EventHandler handler)
		{
			EventHelpers.WeakEvent binder = checkedChangedHandlers;
			if (binder == null)
			{
				return;
			}
			binder.Remove(handler);
		}

		protected virtual void tFNJ(System.EventArgs args)
		{
			EventHelpers.WeakEvent handlers = checkedChangedHandlers;
			if (handlers != null)
			{
				handlers.Raise(this, args);
			}
		}

		private bool indeterminate;

		public bool Indeterminate
		{
			get
			{
				return indeterminate;
			}
			set
			{
				indeterminate = value;
			}
		}

		private bool isChecked;

		[global::System.Runtime.CompilerServices.SpecialName]
		public bool EYkM()
		{
			return isChecked;
		}

		/// <summary>
		/// Clears Indeterminate, stores the value and raises checked-changed. GYkV below does the
		/// same without raising. Both ignore an unchanged value, even while Indeterminate is set.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public void lYka(bool value)
		{
			if (isChecked != value)
			{
				Indeterminate = false;
				isChecked = value;
				tFNJ(System.EventArgs.Empty);
				WYUT(false, false);
			}
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void GYkV(bool value)
		{
			if (isChecked != value)
			{
				Indeterminate = false;
				isChecked = value;
				WYUT(false, false);
			}
		}

		public void cYdE(Trex.GreV<bool> state)
		{
			KYde(state.Value, state.Indeterminate);
		}

		/// <summary>
		/// Returns early only when both the value and the indeterminate flag match. An
		/// indeterminate state forces the stored check to false: KYde(true, true) leaves EYkM false
		/// and Indeterminate true, and raises checked-changed.
		/// </summary>
		public void KYde(bool value, bool isIndeterminate)
		{
			if (EYkM() == value && Indeterminate == isIndeterminate)
			{
				return;
			}
			Indeterminate = isIndeterminate;
			isChecked = value && !isIndeterminate;
			tFNJ(System.EventArgs.Empty);
			WYUT(false, false);
		}

		/// <summary>
		/// Ignored when yYLP fails. A toggle button flips its checked state through lYka, so
		/// checked-changed fires before WYUT and the base handler.
		/// </summary>
		protected override void JFvA(P57.H55 args)
		{
			if (!yYLP())
			{
				return;
			}
			if (Toggle)
			{
				lYka(!EYkM());
			}
			WYUT(false, false);
			base.JFvA(args);
		}

		/// <summary>
		/// When yYLP fails, only the base handler runs. A split button raises the click handlers
		/// itself, skips the base handler and sets pressed unless a popup is attached, in which
		/// case the popup's visibility drives pressed. Any other button calls jYQP(true) if capture
		/// is allowed and then the base. Both paths end with WYUT and fqSw(true) on the args.
		/// </summary>
		public override void GFvf(K7T.C7v args)
		{
			if (!yYLP())
			{
				base.GFvf(args);
				return;
			}
			if (LYkJ())
			{
				AFv4(args);
				if (IYkC() == null)
				{
					pressed = true;
				}
			}
			else
			{
				if (RYku())
				{
					jYQP(true);
				}
				base.GFvf(args);
			}
			WYUT(false, false);
			args.fqSw(true);
		}

		/// <summary>
		/// Space calls ManualDrag when XYkp is set. Up and Down raise the click handlers when their
		/// flags are set. Each key that acts calls CqFz(true), and the base handler always runs
		/// afterwards.
		/// </summary>
		protected internal override void YFvo(P7V.y7K args)
		{
			Quaratia.Constants.AxKeys key = args.sqFb();
			switch (key)
			{
				case Quaratia.Constants.AxKeys.Space:
					{
						if (XYkp())
						{
							ManualDrag();
							args.CqFz(true);
						}
						break;
					}

				case Quaratia.Constants.AxKeys.Up:
					{
						if (sYkN())
						{
							AFv4(new K7T.C7v(Quaratia.Platform.AxMouseButtons.Left, 1L, irxv.srxh.BcjK, 0d, 0d, 0d, 0d, false));
							args.CqFz(true);
						}
						break;
					}

				case Quaratia.Constants.AxKeys.Down:
					{
						if (OYkB())
						{
							AFv4(new K7T.C7v(Quaratia.Platform.AxMouseButtons.Left, 1L, irxv.srxh.BcjK, 0d, 0d, 0d, 0d, false));
							args.CqFz(true);
						}
						break;
					}
			}
			base.YFvo(args);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public bool XYkp()
		{
			return spaceActivates;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void gYkv(bool value)
		{
			spaceActivates = value;
		}

		private bool spaceActivates;

		private readonly bool downKeyClicks;

		[global::System.Runtime.CompilerServices.SpecialName]
		public bool OYkB()
		{
			return downKeyClicks;
		}

		private readonly bool upKeyClicks;

		[global::System.Runtime.CompilerServices.SpecialName]
		public bool sYkN()
		{
			return upKeyClicks;
		}

		private nWe.TWr popup;

		[global::System.Runtime.CompilerServices.SpecialName]
		public nWe.TWr IYkC()
		{
			return popup;
		}

		/// <summary>
		/// Unsubscribes from the previous popup before storing the new one, so only the current
		/// popup's visibility changes update pressed. Passing null detaches without subscribing.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public void sYk8(nWe.TWr value)
		{
			if (popup != null)
			{
				popup.XYiu(new System.EventHandler(OnPopupVisibleChanged));
			}
			popup = value;
			if (popup == null)
			{
				return;
			}
			popup.bYi1(new System.EventHandler(OnPopupVisibleChanged));
		}

		private string checkedColorKey;

		[global::System.Runtime.CompilerServices.SpecialName]
		public string iYkz()
		{
			return checkedColorKey;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void hYAr(string value)
		{
			checkedColorKey = value;
		}

		/// <summary>
		/// Checked text colour: the tab context uses the theme's RqdP colour, and every other
		/// context looks up checkedColorKey.
		/// </summary>
		[global::System.Runtime.CompilerServices.SpecialName]
		public XrKJ.WrKo aYA7()
		{
			if (HYdl() == Quaratia.Platform.ControlContext.Tab)
			{
				return hOX.TOf.Uqam().RqdP();
			}
			return hOX.TOf.Uqam().GetThemeColor(iYkz());
		}

		private void OnPopupVisibleChanged(object sender, System.EventArgs args)
		{
			pressed = IYkC().Visible;
			WYUT(false, false);
		}

		/// <summary>
		/// Releases pressed only when no popup drives it, and always calls jYQP(false) before the
		/// base handler.
		/// </summary>
		public override void bFrM(K7T.C7v args)
		{
			if (IYkC() == null)
			{
				pressed = false;
			}
			jYQP(false);
			base.bFrM(args);
		}

		protected internal override void FF7X(System.EventArgs args)
		{
			WYUT(false, false);
			base.FF7X(args);
		}

		protected override void NFd4(System.EventArgs args)
		{
			WYUT(false, false);
			base.NFd4(args);
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public override bool NFNU()
		{
			return false;
		}

		private GrVi.drVX overlay;

		[global::System.Runtime.CompilerServices.SpecialName]
		public GrVi.drVX zYAO()
		{
			return overlay;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void AYA2(GrVi.drVX value)
		{
			overlay = value;
		}

		private XrKJ.WrKo backgroundColor;

		[global::System.Runtime.CompilerServices.SpecialName]
		public XrKJ.WrKo oYAq()
		{
			return backgroundColor;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void MYAY(XrKJ.WrKo value)
		{
			backgroundColor = value;
		}

		private string borderColorKey;

		[global::System.Runtime.CompilerServices.SpecialName]
		public string lYAc()
		{
			return borderColorKey;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public void jYAI(string value)
		{
			borderColorKey = value;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		public XrKJ.WrKo NYAe()
		{
			return hOX.TOf.Uqam().GetThemeColor(lYAc());
		}

		/// <summary>
		/// Paint paths run in priority order: image-and-text, custom-draw, picture, link, then
		/// plain text. The frame and the overlay are drawn afterwards on top of whichever path ran.
		/// </summary>
		public override void OnPaint(N7s.v7P args)
		{
			base.OnPaint(args);
			lrbk.FrbA graphics = args.OqSN();
			hOX.TOf renderer = hOX.TOf.Current;
			Quaratia.Platform.ButtonRenderState state = dYdu();
			if (SYkO())
			{
				// The alternate image is used here only in the Selected state, and checked buttons
				// take the aYA7 colour instead of CYLN.
				bool useAlternate = hYdQ() != null && l50.i5Q.Selected(state);
				BrbP.Jrb4 shownImage = useAlternate ? hYdQ() : Image;
				XrKJ.WrKo textColor = EYkM() ? aYA7() : CYLN();
				renderer.CqMW(graphics, state, Text, Link, Font, shownImage, XYda(), JYkg(), LYkn(), hYd3(), CYQ8(), eYdW(), HYdl(), fYk9(), CYkQ(), textColor, CornerRadius, useAlternate, TYdk(), kYds());
			}
			else if (IYkE())
			{
				renderer.nqMJ(graphics, state, fYk9(), rYdo(), CYQ8(), eYdW(), QYAh, Text, HYdl(), RYdT(), IYdD());
			}
			else if (uYk7())
			{
				BrbP.Jrb4 shownImage = hYdQ() != null && (l50.i5Q.Selected(state) || l50.i5Q.Disabled(state)) ? hYdQ() : Image;
				// RegularWide gets a margin of 2, and every other size gets 4.
				int margin = eYdW() == Quaratia.Platform.ControlSize.RegularWide ? 2 : 4;
				orK9.drKR bitmap = shownImage as orK9.drKR;
				// The brush and stroke filters are passed only when the image is a drKR and at
				// least one filter is set; otherwise both go as null.
				if (bitmap != null && (TYdk() != null || kYds() != null))
				{
					renderer.FqMi(graphics, state, fYk9(), CYkQ(), bitmap, hYd3(), CYQ8(), eYdW(), HYdl(), uYkT(), hYdQ() != null, TYdk(), kYds(), false, NYAe(), margin);
				}
				else
				{
					renderer.FqMi(graphics, state, fYk9(), CYkQ(), shownImage, hYd3(), CYQ8(), eYdW(), HYdl(), uYkT(), hYdQ() != null, null, null, false, NYAe(), margin);
				}
			}
			else if (Link)
			{
				renderer.mqMw(graphics, state, Text, Font, CYQ8(), HYdl(), HYdC(), uYdz());
			}
			else
			{
				DrxM.prxs bounds = CYQ8();
				// An empty bounds rectangle draws nothing in this path, but the frame and overlay
				// below still run.
				if (!bounds.IsEmpty(false))
				{
					if (fYk9())
					{
						g7i.Q7X options = new g7i.Q7X();
						options.PqsL(HYdl());
						options.nqsK(eYdW());
						options.oqx7(CYkQ());
						options.Pqsx(Quaratia.Platform.ControlType.Button);
						options.State = l50.i5Q.gq3g(state);
						options.Iqsw(CYQ8());
						options.Text = Text;
						hOX.TOf.sqMB(graphics, options, false, CornerRadius, oYAq(), NYAe());
					}
					else
					{
						DrxM.prxs textBounds = CYQ8();
						// Non-flat plain text is drawn centred in the bounds, shifted up by the
						// UqMT amount for the size.
						textBounds.Y = textBounds.Y - B7o.O78.cq50().UqMT(eYdW());
						XrKJ.WrKo normalColor = CYLN();
						XrKJ.WrKo checkedColor = aYA7();
						// AdaptiveBar replaces both colours with the theme's primary text colour
						// and WnfR. The disabled colour still wins over both, and the checked
						// colour wins over the normal one.
						if (HYdl() == Quaratia.Platform.ControlContext.AdaptiveBar)
						{
							normalColor = hOX.TOf.Uqam().PrimaryTextColor;
							checkedColor = XrKJ.WrKo.WnfR();
						}
						XrKJ.WrKo textColor;
						if (!yYLP())
						{
							textColor = hOX.TOf.Uqam().DisabledTextColor;
						}
						else if (EYkM())
						{
							textColor = checkedColor;
						}
						else
						{
							textColor = normalColor;
						}
						graphics.FFQe(Text, Font, new FrKM.ErKs(textColor), textBounds, TextFormatting.TextFormat.Centered());
					}
				}
			}
			if (YYdJ())
			{
				renderer.OqMP(graphics, state, CYQ8(), HYdl());
			}
			// Skipped when disabled. Otherwise it fills a fixed rectangle with the fnfz brush
			// first, then with the overlay's own brush for the same bounds.
			if (zYAO() != null && !l50.i5Q.Disabled(state))
			{
				DrxM.prxs overlayBounds = new DrxM.prxs(8d, 17d, 11d, 3d);
				PrKP.xrK4 backgroundBrush = XrKJ.WrKo.fnfz().mnQn();
				graphics.FFQD(backgroundBrush, overlayBounds);
				PrKP.xrK4 overlayBrush = zYAO().CFQa((zrxP.Erx4)overlayBounds, true);
				graphics.FFQD(overlayBrush, overlayBounds);
			}
		}

		/// <summary>
		/// Checked counts as Selected except in the PublishDialog context. Hover shows when nYkS
		/// forces it, or when FYQh holds and LYki allows it. Example: a checked, enabled, hovered
		/// button without focus or capture in PublishDialog yields Normal plus MouseOver only.
		/// </summary>
		protected Quaratia.Platform.ButtonRenderState dYdu()
		{
			Quaratia.Platform.ButtonRenderState state = Quaratia.Platform.ButtonRenderState.Normal;
			if (CYhI())
			{
				state = state | Quaratia.Platform.ButtonRenderState.Focused;
			}
			if (CYQZ())
			{
				state = state | Quaratia.Platform.ButtonRenderState.Capture;
			}
			if (EYkM() && HYdl() != Quaratia.Platform.ControlContext.PublishDialog)
			{
				state = state | Quaratia.Platform.ButtonRenderState.Selected;
			}
			if (nYkS() || (FYQh() && LYki()))
			{
				state = state | Quaratia.Platform.ButtonRenderState.MouseOver;
			}
			if (!yYLP())
			{
				state = state | Quaratia.Platform.ButtonRenderState.Disabled;
			}
			if (Default)
			{
				state = state | Quaratia.Platform.ButtonRenderState.Default;
			}
			return state;
		}

		/// <summary>
		/// Fallback font for sizes without their own case in ApplyControlSize. The static
		/// constructor sets it once from uqHr, the same font RegularDoubleTallRegularFont uses.
		/// </summary>
		public static readonly orKY.DrKi HYAU;

		static MWO()
		{
			Lraj.eraw.uYtZJ6();
			HYAU = B7o.O78.cq50().uqHr();
		}
	}
}
