/*
 * Static helpers on the partial class yUir that draw icons and small glyphs into a graphics
 * context, which is cast to PAk1 wherever it is used. MUiv is the common drawing path: it swaps a
 * vector icon's brush and pen transforms for state-specific ones, draws the icon inside an offset
 * and opacity scope, then puts the old transforms back. fUiS matches a string key to an HU1M icon
 * and a placement rect and hands both to MUiv in the Default state. lUiu maps most of the same
 * keys to icons without drawing. nUiX and xUiZ fill a rect and draw a cross through it, and VUiK
 * draws a rounded outline with three lines, adding a plus through vUil when asked.
 */
using pU1q;
using Quaratia.Platform;
using NA5v;
using BAW8;
using AAfl;
using dAPE = global::Quaratia.Geometry.Vector2D;
using Size2D = global::Geometry.Size2D;
using eAZd;
using KABK;
using EAkj;
using AxShape;
using lLQ0;
using xAkU;
using oABs;

namespace gUig 
{
	public abstract partial class yUir 
	{
		/// <summary>
		/// Draws a vector icon into bounds, at 0.2 opacity when disabled and 0.8 when the mouse is
		/// over it, recoloured for the state as gUif does (B's hOX.TOf.XqMF, C's norratra.HtN.Cveo);
		/// any other icon is not drawn. The icon's own transforms are put back after the draw.
		/// </summary>
		public static void MUiv(object graphicsContext, xAkT icon, global::Geometry.Rect bounds, ButtonRenderState state)
		{
			SAQD.sAQ7 vector = icon as SAQD.sAQ7;
			if (vector == null)
				return;
			// Disabled is tested first, so a disabled icon under the mouse still gets 0.2. In any
			// other state the value stays NaN and is passed to the PAZt.iAZm scope as it is.
			double opacity = double.NaN;
			if (PlatformEnumExtensions.Disabled(state))
				opacity = 0.2;
			else if (PlatformEnumExtensions.MouseOver(state))
				opacity = 0.8;
			// The current delegates are saved before being replaced; without restoring them, later
			// draws of the same icon object would keep this state's colours.
			System.Func<uABq.BrushBase, uABq.BrushBase> previousBrush = vector.aAfb();
			System.Func<AxLinePen, AxLinePen> previousPen = vector.zAfY();
			// HUie and xUi0 get the render state and null as their last argument.
			vector.oAfi(brush => HUie(brush, state, null));
			vector.iAf3(pen => xUi0(pen, state, null));
			// The scope places the drawing at bounds.Location and is disposed before the
			// transforms are restored; the icon itself is drawn at bounds.Size.
			using (PAZt.iAZm((PAk1)graphicsContext, bounds.Location, opacity))
				vector.TAfs((PAk1)graphicsContext, bounds.Size);
			vector.oAfi(previousBrush);
			vector.iAf3(previousPen);
		}

		/// <summary>
		/// Fills rectf with iconSelectedColor, then strokes a cross with a pen of
		/// iconSelectedColor2 and the given thickness through xUiZ. The fill comes first so the
		/// lines stay on top.
		/// </summary>
		public static 
	void nUiX ( 
	object graphicsContext1 , 
	global::Geometry.Rect rectf , 
	fABu iconSelectedColor , 
	fABu iconSelectedColor2 ,
	 double iconSelectedBorderThickness , 
	BoundingBox paddingInRect )
{
	AxLinePen pen = default ( AxLinePen ) ;
	ColorBrush brush = default ( ColorBrush ) ;
	{
		brush = new ColorBrush ( iconSelectedColor ) ;
		  (( PAk1 )(graphicsContext1 )). LFgl  ( brush , rectf );
		pen = new AxLinePen ( iconSelectedColor2 , iconSelectedBorderThickness ) ;
		xUiZ ( graphicsContext1 , rectf , pen , paddingInRect ) ;
	}
}

/// <summary>
/// Draws one horizontal and one vertical line through the rect's midpoint. padding insets the line
/// ends. The pen argument must be an AxLinePen, because it is cast without a check.
/// </summary>
public static 
void xUiZ ( 
object graphicsContext ,  
global::Geometry.Rect rect ,  
object pen , 
BoundingBox padding )
{
	double penWidth = (( AxLinePen )(pen )). Width ;
	// Width is compared exactly to 1. For that width a line sits at IA4B() - 0.5; for any other
	// width it sits at IA4B() - width/2 + 1. With IA4B() = 10, widths 1 and 3 both give y 9.5, and
	// width 2 gives 10. The vertical line uses bA4b() the same way.
	if ( (( AxLinePen )(pen )). Width == 1 )
	{
		(( PAk1 )(graphicsContext )). GFgX (  ( AxLinePen ) pen ,  rect . Left + padding . Left ,  rect . IA4B() - penWidth / 2 ,  rect . Right - padding . Right ,  rect . IA4B() - penWidth / 2 );
		(( PAk1 )(graphicsContext )). GFgX (  ( AxLinePen ) pen ,  rect . bA4b() - penWidth / 2 ,  rect . Top + padding . Top ,  rect . bA4b() - penWidth / 2 ,  rect . Bottom - padding . Bottom );
	}
	else
	{
		(( PAk1 )(graphicsContext )). GFgX (  ( AxLinePen ) pen ,  rect . Left + padding . Left ,  rect . IA4B() - penWidth / 2 + 1 ,  rect . Right - padding . Right ,  rect . IA4B() - penWidth / 2 + 1 );
		(( PAk1 )(graphicsContext )). GFgX (  ( AxLinePen ) pen ,  rect . bA4b() - penWidth / 2 + 1 ,  rect . Top + padding . Top ,  rect . bA4b() - penWidth / 2 + 1 ,  rect . Bottom - padding . Bottom );
	}
}


	/// <summary>
	/// Compares key with the ULf1 strings in order, and the first match picks the icon and its
	/// placement. A key that matches nothing draws nothing. Every branch draws in the Default
	/// state, so no opacity is chosen in MUiv.
	/// </summary>
	public 
		void 
	fUiS ( 
		PAk1 graphicsContext , 
		global::Geometry.Rect rect , 
		string key )
	{
		// Computed once up front, though only some branches place their icon in it rather than in
		// the full rect.
		global::Geometry.Rect innerRect = rect . WA5K ( false ) ;
		EAkj . xAkT icon ;
		if ( key == lLQ0 . ELQe . ULf1 ( 91836 ) )
		{
			icon = pU1q . HU1M . jUsx ( ) ;
			MUiv ( graphicsContext , icon , innerRect , Quaratia . Platform . ButtonRenderState . Default ) ;
		}
		else if ( key == lLQ0 . ELQe . ULf1 ( 12554 ) || key == lLQ0 . ELQe . ULf1 ( 212356 ) )
		{
			icon = pU1q . HU1M . page ;
			// GUBe works from the full rect, not innerRect.
			MUiv ( graphicsContext , icon , GUBe ( icon . Size , rect ) , Quaratia . Platform . ButtonRenderState . Default ) ;
		}
		else if ( key == lLQ0 . ELQe . ULf1 ( 63520 ) || key == lLQ0 . ELQe . ULf1 ( 63492 ) )
		{
			icon = pU1q . HU1M . folder ;
			// A rect of the icon's own size starts at rect.Location and is then centred within
			// rect.
			global::Geometry.Rect iconRect = eAZd . PAZt . Center ( new global::Geometry.Rect ( rect . Location , icon . Size ) , rect ) ;
			MUiv ( graphicsContext , icon , iconRect , Quaratia . Platform . ButtonRenderState . Default ) ;
		}
		else if ( key == lLQ0 . ELQe . ULf1 ( 400854 ) )
		{
			icon = pU1q . HU1M . master_lock ;
			MUiv ( graphicsContext , icon , fUB0 ( icon . Size , innerRect ) , Quaratia . Platform . ButtonRenderState . Default ) ;
		}
		else if ( key == lLQ0 . ELQe . ULf1 ( 49950 ) )
		{
			icon = pU1q . HU1M . sitemap_flow_icon ;
			global::Geometry.Rect iconRect = GUBe ( icon . Size , rect ) ;
			// GUBe's result is passed through lA5l(0) before drawing.
			MUiv ( graphicsContext , icon , iconRect . lA5l ( 0 ) , Quaratia . Platform . ButtonRenderState . Default ) ;
		}
		else if ( key == lLQ0 . ELQe . ULf1 ( 400890 ) )
		{
			icon = pU1q . HU1M . master_breakaway ;
			global::Geometry.Rect iconRect = eAZd . PAZt . Center ( new global::Geometry.Rect ( rect . Location , icon . Size ) , rect ) ;
			MUiv ( graphicsContext , icon , iconRect , Quaratia . Platform . ButtonRenderState . Default ) ;
		}
		else if ( key == lLQ0 . ELQe . ULf1 ( 66838 ) || key == lLQ0 . ELQe . ULf1 ( 2338 ) )
		{
			icon = pU1q . HU1M . master_icon ;
			global::Geometry.Rect iconRect = eAZd . PAZt . Center ( new global::Geometry.Rect ( rect . Location , icon . Size ) , rect ) ;
			MUiv ( graphicsContext , icon , iconRect , Quaratia . Platform . ButtonRenderState . Default ) ;
		}
		else if ( key == lLQ0 . ELQe . ULf1 ( 15540 ) )
		{
			icon = pU1q . HU1M . dynamic_panel_icon ;
			global::Geometry.Rect iconRect = eAZd . PAZt . Center ( new global::Geometry.Rect ( rect . Location , icon . Size ) , rect ) ;
			MUiv ( graphicsContext , icon , iconRect , Quaratia . Platform . ButtonRenderState . Default ) ;
		}
		else if ( key == lLQ0 . ELQe . ULf1 ( 92352 ) )
		{
			icon = pU1q . HU1M . interactions_12 ;
			// Drawn at its own size from innerRect's top-left, moved down by 1, so it is not
			// centred.
			MUiv ( graphicsContext , icon , new global::Geometry.Rect ( innerRect . X , innerRect . Y + 1 , icon . Size ) , Quaratia . Platform . ButtonRenderState . Default ) ;
		}
		else if ( key == lLQ0 . ELQe . ULf1 ( 17342 ) )
		{
			icon = pU1q . HU1M . dynamic_panel_state ;
			global::Geometry.Rect iconRect = eAZd . PAZt . Center ( new global::Geometry.Rect ( rect . Location , icon . Size ) , rect ) ;
			MUiv ( graphicsContext , icon , iconRect , Quaratia . Platform . ButtonRenderState . Default ) ;
		}
		else if ( key == lLQ0 . ELQe . ULf1 ( 92228 ) )
		{
			icon = pU1q . HU1M . case_12 ;
			MUiv ( graphicsContext , icon , new global::Geometry.Rect ( innerRect . X , innerRect . Y + 1 , icon . Size ) , Quaratia . Platform . ButtonRenderState . Default ) ;
		}
		else if ( key == lLQ0 . ELQe . ULf1 ( 66810 ) )
		{
			// widgets_below and widgets_right can only be drawn here; lUiu returns null for these
			// two keys.
			icon = pU1q . HU1M . widgets_below ;
			MUiv ( graphicsContext , icon , innerRect , Quaratia . Platform . ButtonRenderState . Default ) ;
		}
		else if ( key == lLQ0 . ELQe . ULf1 ( 66782 ) )
		{
			icon = pU1q . HU1M . widgets_right ;
			MUiv ( graphicsContext , icon , innerRect , Quaratia . Platform . ButtonRenderState . Default ) ;
		}
	}

/// <summary>
/// Returns the icon that fUiS would draw for the same key, without drawing it. A non-string key
/// throws InvalidCastException on the cast. A null key matches no test and returns null, as does
/// any unknown key.
/// </summary>
public 
	static 
		EAkj . xAkT 
	lUiu ( 
		object key ) 
{
	string name = ( string ) key ;
	if ( name == lLQ0 . ELQe . ULf1 ( 91836 ) )
		return pU1q . HU1M . jUsx ( ) ;
	if ( name == lLQ0 . ELQe . ULf1 ( 12554 ) || name == lLQ0 . ELQe . ULf1 ( 212356 ) )
		return pU1q . HU1M . page ;
	if ( name == lLQ0 . ELQe . ULf1 ( 63520 ) || name == lLQ0 . ELQe . ULf1 ( 63492 ) )
		return pU1q . HU1M . folder ;
	if ( name == lLQ0 . ELQe . ULf1 ( 49950 ) )
		return pU1q . HU1M . sitemap_flow_icon ;
	if ( name == lLQ0 . ELQe . ULf1 ( 400854 ) )
		return pU1q . HU1M . master_lock ;
	if ( name == lLQ0 . ELQe . ULf1 ( 400890 ) )
		return pU1q . HU1M . master_breakaway ;
	if ( name == lLQ0 . ELQe . ULf1 ( 66838 ) || name == lLQ0 . ELQe . ULf1 ( 2338 ) )
		return pU1q . HU1M . master_icon ;
	if ( name == lLQ0 . ELQe . ULf1 ( 15540 ) )
		return pU1q . HU1M . dynamic_panel_icon ;
	if ( name == lLQ0 . ELQe . ULf1 ( 92352 ) )
		return pU1q . HU1M . interactions_12 ;
	if ( name == lLQ0 . ELQe . ULf1 ( 17342 ) )
		return pU1q . HU1M . dynamic_panel_state ;
	if ( name == lLQ0 . ELQe . ULf1 ( 92228 ) )
		return pU1q . HU1M . case_12 ;
	return null ;
}

/// <summary>
/// Pen colour comes from zUBD(): IconSelectedColor when selected or highlighted, otherwise
/// StrongContrastUiColor. The glyph is anchored at rect's top-left and uses a fixed size, so rect's
/// width and height are ignored.
/// </summary>
private static
	void
VUiK (
	object graphicsContext , 
	global::Geometry.Rect rect , 
	ControlSize controlSize , 
	double thickness , 
	bool isSelected , 
	bool isHighlighted , 
	bool showPlus )
{
	AxLinePen pen ;
	Size2D size ;
	{
		if ( isSelected || isHighlighted )
		{
			pen = new AxLinePen ( zUBD ( ) . IconSelectedColor , thickness ) ;
		}
		else
		{
			pen = new AxLinePen ( zUBD ( ) . StrongContrastUiColor , thickness ) ;
		}
		if ( controlSize == ControlSize . Small )
		{
			size = new Size2D ( 9 , 11 ) ;
		}
		else
		{
			size = new Size2D ( 12 , 14 ) ;
		}
		global::Geometry.Rect bounds = new global::Geometry.Rect ( new global::Quaratia.Geometry.Vector2D ( rect . X , rect . Y ) , size ) ;
		double lineSpacing = 2.5 ;
		double top ;
		// Small gives lines at Y+3.5, Y+6 and Y+8.5. Other sizes give Y+4, Y+6.5 and Y+9, all 2.5
		// apart.
		if ( controlSize != ControlSize . Small )
		{
			top = bounds . Y + 4 ;
		}
		else
		{
			top = lineSpacing + bounds . Y + 1 ;
		}
		// Lines are inset 3 on each side. Small (width 9) runs from X+3 to X+6; the larger size
		// (width 12) runs from X+3 to X+9.
		double left = bounds . X + 3 ;
		double right = left + ( size . Width - 6 ) ;
		// The outline is a BorderBox path with a box of the stroke thickness set through XAvW. It
		// gets a 1.5-radius rounded rectangle on all corners and is closed before nFgu strokes it
		// after the three lines.
		AAfl . ShapePath outline = new AAfl . ShapePath ( default ( BAW8 . BoundingBox ? ) , Quaratia . Platform . BoxModel . BorderBox ) ;
		outline . XAvW ( new BAW8 . BoundingBox ( thickness ) ) ;
		outline . AddRoundedRectangle ( ( NA5v . GA5f ) bounds , 1.5 , Quaratia . Platform . Position . All ) ;
		outline . Close ( ) ;
		(( PAk1 )(graphicsContext )). GFgX ( pen , left , top , right , top ) ;
		(( PAk1 )(graphicsContext )). GFgX ( pen , left , top + lineSpacing , right , top + lineSpacing ) ;
		(( PAk1 )(graphicsContext )). GFgX ( pen , left , top + lineSpacing * 2 , right , top + lineSpacing * 2 ) ;
		(( PAk1 )(graphicsContext )). nFgu ( pen , outline ) ;
		if ( showPlus )
		{
			// The plus is centred on bounds.WFNp(), computed from the fixed-size bounds rather
			// than rect.
			vUil ( graphicsContext , bounds . WFNp ( ) ) ;
		}
	}
}

/// <summary>
/// Always uses IconSelectedColor with a width-1 pen, whatever the caller's selection state. Each
/// arm runs from -3 to +4 around the centre, so it is 7 units long and reaches one unit further
/// right and down.
/// </summary>
private 
	static 
		void 
	vUil ( 
		object graphicsContext , 
		global::Quaratia.Geometry.Vector2D center )
{
	double x , y ;
	fABu color ;
	
	{
		color = zUBD ( ) . IconSelectedColor ;
		AxLinePen pen = color . VABz ( 1 ) ;
		x = center . X ;
		y = center . Y ;
		
		(( PAk1 )(graphicsContext )). GFgX (  ( AxLinePen ) pen ,  x ,  y - 3 ,  x ,  y + 4 );
		(( PAk1 )(graphicsContext )). GFgX (  ( AxLinePen ) pen ,  x - 3 ,  y ,  x + 4 ,  y );
	}
}
	}
}
