/*
 * ObjectStyle is a list of rrra styles, through its base jrri<rrra>, that exposes named style
 * properties. Each property is found through the indexer by a PName key and cast to a typed entry
 * (GreV<T>, Ores or zrep); its Value is the read result. Writes go through znll under the same
 * key. On top of these entries the class builds the font and typeface used for rendering and
 * decides whether a border can be seen. It also lets callers insert styles at the front of the
 * list and later remove exactly that many, and it searches the list for a style by id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Platform;
using Err8;
using errR;
using GrVi;
using Lraj;
using NrKX;
using orKY;
using Orkk;
using MathUtilities;
using qrr0;
using Rrkv;
using Trex;
using vreM;
using vrr2;
using VrxX;
using zalrevo;
using xrnm;
using Yl3;
using irxv;
using FHt;
using hrem;
using kHp;
using nlR;
using OrVn;

namespace
 Quaratia.Model.Style {

public
 class 

ObjectStyle :
jrri<
rrra>,

BrrQ {

/// <summary>
/// The params form accepts zero arguments, which gives an instance with an empty style list.
/// </summary>
public



ObjectStyle(
params
rrra[]

styles)
:base(

styles)
{eraw.uYtZJ6();}
public
ObjectStyle(
IEnumerable<
rrra>

styles)
:
base(

styles)
{eraw.uYtZJ6();}
/// <summary>
/// Returns a new, empty ObjectStyle on each call rather than a copy of this list, so callers get a
/// blank instance of the same type.
/// </summary>
public
override



jrri<
rrra>

Create(
)
{return
new


ObjectStyle(

Array.
Empty<
rrra>(

)
)
;}
/// <summary>
/// Reads the entry for any PName through the indexer and returns what its fF50 call yields, so
/// callers can reach a value without knowing its type.
/// </summary>
public
object






ValueAsObject(

PName

name)
{return
this[

name

]

.



fF50();}
/// <summary>
/// Only an entry accessor exists for PName.BASE_STYLE; no property in this class wraps its Value.
/// </summary>
public

GreV<
Guid

>


BaseStyleEntry


()
{return
(

GreV<
Guid

>

)
this[PName.BASE_STYLE]
;}
/// <summary>
/// Builds a fresh DrKi on each read from the current font name and size values, then passes it
/// TypefaceForRender so bold and italic overrides reach the font.
/// </summary>
public



DrKi

Font {get
{
// Underline is true only when the underline entry is overridden and its Value is true; when it is
// not overridden the stored Value is ignored and false is used.
var

font
=

new


DrKi(
FontNameEntry
(

)
.

Value
,
FontSizeEntry
(

)
.

Value

)
;font.bnwG(
TypefaceForRender)
;var

target
=

font;var

underlineOverridden=
UnderlineEntry

(

)
.

Overridden;bool underline;if(underlineOverridden){underline=
UnderlineEntry

(

)
.

Value;}else{underline=
false;}target.Underline=
underline;
return

font
;}
}

public

GreV<
string

>


FontNameEntry


()
{return
(

GreV<
string

>

)
this[PName.FONT_NAME]
;}
public



string

FontName {get
{
return

FontNameEntry(

)
.

Value

;}
set
{

znll(PName.FONT_NAME,
value

)
;}
}
/// <summary>
/// True when wrrC.Jn55 holds for any of six font entries: stretch, bold, name, weight, style or
/// italic.
/// </summary>
public




bool



MustGenerateTypeface {get
{
// The checks run in a fixed order and the first true one returns at once. For example, if only the
// italic entry passes, all five ifs fall through and the final return gives true.
if(

vrr2.wrrC.
Jn55(FontStretchEntry

(

)
)
)
return

true

;if(

vrr2.wrrC.
Jn55(BoldEntry

(

)
)
)
return

true

;if(

vrr2.wrrC.
Jn55(FontNameEntry

(

)
)
)
return

true

;if(

vrr2.wrrC.
Jn55(FontWeightEntry

(

)
)
)
return

true

;if(

vrr2.wrrC.
Jn55(FontStyleEntry

(

)
)
)
return

true

;
return

vrr2.wrrC.
Jn55(ItalicEntry

(

)
)
;}
}
public



CrKf

Typeface {get
{
// Built only from name, weight, style and stretch; bold and italic overrides are not applied here,
// which is what TypefaceForRender adds.
return

new


CrKf(FontNameEntry(

)
,FontWeightEntry(

)
,FontStyleEntry(

)
,FontStretchEntry(

)
)
;}
}
public



CrKf

TypefaceForRender {get
{
// If either the bold or the italic entry passes en54, both overrides are applied, and only then is
// GetClosestInstalled called. Otherwise the plain Typeface is returned unchanged.
var

typeface=
Typeface;if(

vrr2.wrrC.
en54(BoldEntry

(

)
)
||
vrr2.wrrC.
en54(ItalicEntry

(

)
)
)
{typeface.ApplyBoldOverride(BoldEntry(

)
)
;typeface.ApplyItalicOverride(ItalicEntry(

)
)
;typeface.GetClosestInstalled(

)
;}
return

typeface
;}
}

/// <summary>
/// Passes the raw underline and strikethrough entries, not the Underline and Strikethrough property
/// values, to rrra.OncO. OncO fills both out values and supplies the return value.
/// </summary>
public


bool








GetDecorations(
out

bool


underline,
out

bool


strikethrough)
{return
Err8.
rrra.
OncO(
this[PName.UNDERLINE]

,
this[PName.STRIKETHROUGH]
,out
underline,out
strikethrough)
;}
/// <summary>
/// Each accessor of this form reads the indexer for one PName and casts the result. The entry
/// stored under that key must therefore have the matching generic form, or the cast fails at run
/// time.
/// </summary>
public

GreV<
srxh

>


LocationEntry


()
{return
(

GreV<
srxh

>

)
this[PName.LOCATION]
;}
public

GreV<
wrnp

>


SizeEntry


()
{return
(

GreV<
wrnp

>

)
this[PName.SIZE]
;}
public

GreV<
double

>


ButtonSizeEntry


()
{return
(

GreV<
double

>

)
this[PName.BUTTON_SIZE]
;}
public

GreV<
Position

>


PinHorizontalEntry


()
{return
(

GreV<
Position

>

)
this[PName.PIN_HORIZONTAL]
;}
public

GreV<
Position

>


PinVerticalEntry


()
{return
(

GreV<
Position

>

)
this[PName.PIN_VERTICAL]
;}
public

GreV<
bool

>


FixedHeightEntry


()
{return
(

GreV<
bool

>

)
this[PName.FIXED_HEIGHT]
;}
public

GreV<
bool

>


FixedWidthEntry


()
{return
(

GreV<
bool

>

)
this[PName.FIXED_WIDTH]
;}
public

GreV<
bool

>


VisibleEntry


()
{return
(

GreV<
bool

>

)
this[PName.VISIBLE]
;}
/// <summary>
/// Placed, Bold and Italic use Ores entries rather than GreV&lt;bool&gt;; their Value is a
/// BoolOverride.
/// </summary>
public

Ores


PlacedEntry


()
{return
(

Ores

)
this[PName.PLACED]
;}
public

GreV<
int

>


FontWeightEntry


()
{return
(

GreV<
int

>

)
this[PName.FONT_WEIGHT]
;}
public

GreV<
AxFontStyle

>


FontStyleEntry


()
{return
(

GreV<
AxFontStyle

>

)
this[PName.FONT_STYLE]
;}
public

GreV<
int

>


FontStretchEntry


()
{return
(

GreV<
int

>

)
this[PName.FONT_STRETCH]
;}
public

GreV<
double

>


FontSizeEntry


()
{return
(

GreV<
double

>

)
this[PName.FONT_SIZE]
;}
public

Ores


BoldEntry


()
{return
(

Ores

)
this[PName.BOLD]
;}
public

Ores


ItalicEntry


()
{return
(

Ores

)
this[PName.ITALIC]
;}
public

GreV<
bool

>


UnderlineEntry


()
{return
(

GreV<
bool

>

)
this[PName.UNDERLINE]
;}
public

GreV<
drVX

>


ForeGroundFillEntry


()
{return
(

GreV<
drVX

>

)
this[PName.FORE_GROUND_FILL]
;}
public

GreV<
drVX

>


FillEntry


()
{return
(

GreV<
drVX

>

)
this[PName.FILL]
;}
public

GreV<
drVX

>


BorderFillEntry


()
{return
(

GreV<
drVX

>

)
this[PName.BORDER_FILL]
;}
public

GreV<
double

>


OpacityEntry


()
{return
(

GreV<
double

>

)
this[PName.OPACITY]
;}
public

GreV<
double

>


CornerRadiusEntry


()
{return
(

GreV<
double

>

)
this[PName.CORNER_RADIUS]
;}
public

GreV<
AxStringAlignment

>


HorizontalAlignmentEntry


()
{return
(

GreV<
AxStringAlignment

>

)
this[PName.HORIZONTAL_ALIGNMENT]
;}
public

GreV<
AxStringAlignment

>


VerticalAlignmentEntry


()
{return
(

GreV<
AxStringAlignment

>

)
this[PName.VERTICAL_ALIGNMENT]
;}
public

GreV<
double

>


PaddingLeftEntry


()
{return
(

GreV<
double

>

)
this[PName.PADDING_LEFT]
;}
public

GreV<
double

>


PaddingTopEntry


()
{return
(

GreV<
double

>

)
this[PName.PADDING_TOP]
;}
public

GreV<
double

>


PaddingRightEntry


()
{return
(

GreV<
double

>

)
this[PName.PADDING_RIGHT]
;}
public

GreV<
double

>


PaddingBottomEntry


()
{return
(

GreV<
double

>

)
this[PName.PADDING_BOTTOM]
;}
public

GreV<
double

>


BorderWidthEntry


()
{return
(

GreV<
double

>

)
this[PName.BORDER_WIDTH]
;}
public

GreV<
LineStyle

>


LinePatternEntry


()
{return
(

GreV<
LineStyle

>

)
this[PName.LINE_PATTERN]
;}
public

GreV<
frkh

>


LineEndsEntry


()
{return
(

GreV<
frkh

>

)
this[PName.LINE_ENDS]
;}
public

GreV<
double

>


LineSpacingEntry


()
{return
(

GreV<
double

>

)
this[PName.LINE_SPACING]
;}
/// <summary>
/// The list info entry is stored under PName.BULLETED_LIST, not under a key named after list info.
/// </summary>
public

GreV<
TextIndent

>


ListInfoEntry


()
{return
(

GreV<
TextIndent

>

)
this[PName.BULLETED_LIST]
;}
public

GreV<
ImageAsset

>


ImageEntry


()
{return
(

GreV<
ImageAsset

>

)
this[PName.IMAGE]
;}
public

GreV<
ImageAsset

>


BackImageEntry


()
{return
(

GreV<
ImageAsset

>

)
this[PName.BACK_IMAGE]
;}
public

GreV<
AlignmentPair

>


ImageAlignmentEntry


()
{return
(

GreV<
AlignmentPair

>

)
this[PName.IMAGE_ALIGNMENT]
;}
public

GreV<
ImageRepeat

>


ImageRepeatEntry


()
{return
(

GreV<
ImageRepeat

>

)
this[PName.IMAGE_REPEAT]
;}
public

GreV<

SrVx

>


ImageFilterEntry


()
{return
(

GreV<

SrVx

>

)
this[PName.IMAGE_FILTER]
;}
/// <summary>
/// The interaction-state styles use a zrep entry whose Value is a StateStyleCollection.
/// </summary>
public

zrep


IxStylesEntry


()
{return
(

zrep

)
this[PName.IX_STYLES]
;}
public

GreV<
double

>


RotationEntry


()
{return
(

GreV<
double

>

)
this[PName.ROTATION]
;}
public

GreV<

brxf

>


OuterShadowEntry


()
{return
(

GreV<

brxf

>

)
this[PName.OUTER_SHADOW]
;}
public

GreV<

brxf

>


InnerShadowEntry


()
{return
(

GreV<

brxf

>

)
this[PName.INNER_SHADOW]
;}
public

GreV<

brxf

>


TextShadowEntry


()
{return
(

GreV<

brxf

>

)
this[PName.TEXT_SHADOW]
;}
public

GreV<
Position

>


BorderVisibilityEntry


()
{return
(

GreV<
Position

>

)
this[PName.BORDER_VISIBILITY]
;}
public

GreV<
Position

>


CornerVisibilityEntry


()
{return
(

GreV<
Position

>

)
this[PName.CORNER_VISIBILITY]
;}
public

GreV<
double

>


CharacterSpacingEntry


()
{return
(

GreV<
double

>

)
this[PName.CHARACTER_SPACING]
;}
public

GreV<
Baseline

>


TextBaselineEntry


()
{return
(

GreV<
Baseline

>

)
this[PName.TEXT_BASELINE]
;}
public

GreV<
LetterCasing

>


LetterCaseEntry


()
{return
(

GreV<
LetterCasing

>

)
this[PName.LETTER_CASE]
;}
public

GreV<
bool

>


StrikethroughEntry


()
{return
(

GreV<
bool

>

)
this[PName.STRIKETHROUGH]
;}
public

GreV<
Guid

>


MasterViewEntry


()
{return
(

GreV<
Guid

>

)
this[PName.MASTER_VIEW]
;}
/// <summary>
/// Each property of this form reads through its Entry accessor and writes through znll with the
/// same PName. A key changed in one place must be changed in the other, or writes will not be seen
/// by reads.
/// </summary>
public


srxh








Location
{
get
{
return
LocationEntry

(

)
.

Value

;}
set
{

znll(PName.LOCATION,
value

)
;}
}
public


wrnp








Size
{
get
{
return
SizeEntry

(

)
.

Value

;}
set
{

znll(PName.SIZE,
value

)
;}
}
/// <summary>
/// Pin, fixed-size, master-view and interaction-style values use paired Get and Set methods instead
/// of properties, but they follow the same read-entry, write-through-znll rule.
/// </summary>
public

Position


GetPinHorizontal


()
{return
PinHorizontalEntry

(

)
.

Value

;}
public

void


SetPinHorizontal(
Position

position)
{znll(PName.PIN_HORIZONTAL,
position)
;}
public

Position


GetPinVertical


()
{return
PinVerticalEntry

(

)
.

Value

;}
public

void


SetPinVertical(
Position

position)
{znll(PName.PIN_VERTICAL,
position)
;}
public

bool


GetFixedHeight


()
{return
FixedHeightEntry

(

)
.

Value

;}
public

void


SetFixedHeight(
bool

fixedHeight)
{znll(PName.FIXED_HEIGHT,
fixedHeight)
;}
public

bool


GetFixedWidth


()
{return
FixedWidthEntry

(

)
.

Value

;}
public

void


SetFixedWidth(
bool

fixedWidth)
{znll(PName.FIXED_WIDTH,
fixedWidth)
;}
public


bool








Visible
{
get
{
return
VisibleEntry

(

)
.

Value

;}
set
{

znll(PName.VISIBLE,
value

)
;}
}
public


BoolOverride








Placed
{
get
{
return
PlacedEntry

(

)
.

Value

;}
set
{

znll(PName.PLACED,
value

)
;}
}
public


int








FontWeight
{
get
{
return
FontWeightEntry

(

)
.

Value

;}
set
{

znll(PName.FONT_WEIGHT,
value

)
;}
}
public


AxFontStyle








FontStyle
{
get
{
return
FontStyleEntry

(

)
.

Value

;}
set
{

znll(PName.FONT_STYLE,
value

)
;}
}
public


int








FontStretch
{
get
{
return
FontStretchEntry

(

)
.

Value

;}
set
{

znll(PName.FONT_STRETCH,
value

)
;}
}
public


double








FontSize
{
get
{
return
FontSizeEntry

(

)
.

Value

;}
set
{

znll(PName.FONT_SIZE,
value

)
;}
}
public


BoolOverride








Bold
{
get
{
return
BoldEntry

(

)
.

Value

;}
set
{

znll(PName.BOLD,
value

)
;}
}
public


BoolOverride








Italic
{
get
{
return
ItalicEntry

(

)
.

Value

;}
set
{

znll(PName.ITALIC,
value

)
;}
}
/// <summary>
/// This getter returns the stored Value even when it is not overridden; the Font getter treats that
/// case as false instead.
/// </summary>
public


bool








Underline
{
get
{
return
UnderlineEntry

(

)
.

Value

;}
set
{

znll(PName.UNDERLINE,
value

)
;}
}
public


double








CharacterSpacing
{
get
{
return
CharacterSpacingEntry

(

)
.

Value

;}
set
{

znll(PName.CHARACTER_SPACING,
value

)
;}
}
public


Baseline








TextBaseline
{
get
{
return
TextBaselineEntry

(

)
.

Value

;}
set
{

znll(PName.TEXT_BASELINE,
value

)
;}
}
public


LetterCasing








LetterCase
{
get
{
return
LetterCaseEntry

(

)
.

Value

;}
set
{

znll(PName.LETTER_CASE,
value

)
;}
}
public


bool








Strikethrough
{
get
{
return
StrikethroughEntry

(

)
.

Value

;}
set
{

znll(PName.STRIKETHROUGH,
value

)
;}
}
public

Guid


GetMasterView


()
{return
MasterViewEntry

(

)
.

Value

;}
public

void


SetMasterView(
Guid

masterView)
{znll(PName.MASTER_VIEW,
masterView)
;}
public


drVX








ForeGroundFill
{
get
{
return
ForeGroundFillEntry

(

)
.

Value

;}
set
{

znll(PName.FORE_GROUND_FILL,
value

)
;}
}
public


drVX








Fill
{
get
{
return
FillEntry

(

)
.

Value

;}
set
{

znll(PName.FILL,
value

)
;}
}
public


drVX








BorderFill
{
get
{
return
BorderFillEntry

(

)
.

Value

;}
set
{

znll(PName.BORDER_FILL,
value

)
;}
}
public


double








Opacity
{
get
{
return
OpacityEntry

(

)
.

Value

;}
set
{

znll(PName.OPACITY,
value

)
;}
}
public


double








CornerRadius
{
get
{
return
CornerRadiusEntry

(

)
.

Value

;}
set
{

znll(PName.CORNER_RADIUS,
value

)
;}
}
public


AxStringAlignment








HorizontalAlignment
{
get
{
return
HorizontalAlignmentEntry

(

)
.

Value

;}
set
{

znll(PName.HORIZONTAL_ALIGNMENT,
value

)
;}
}
public


AxStringAlignment








VerticalAlignment
{
get
{
return
VerticalAlignmentEntry

(

)
.

Value

;}
set
{

znll(PName.VERTICAL_ALIGNMENT,
value

)
;}
}
public


double








PaddingLeft
{
get
{
return
PaddingLeftEntry

(

)
.

Value

;}
set
{

znll(PName.PADDING_LEFT,
value

)
;}
}
public


double








PaddingTop
{
get
{
return
PaddingTopEntry

(

)
.

Value

;}
set
{

znll(PName.PADDING_TOP,
value

)
;}
}
public


double








PaddingRight
{
get
{
return
PaddingRightEntry

(

)
.

Value

;}
set
{

znll(PName.PADDING_RIGHT,
value

)
;}
}
public


double








PaddingBottom
{
get
{
return
PaddingBottomEntry

(

)
.

Value

;}
set
{

znll(PName.PADDING_BOTTOM,
value

)
;}
}
public


double








BorderWidth
{
get
{
return
BorderWidthEntry

(

)
.

Value

;}
set
{

znll(PName.BORDER_WIDTH,
value

)
;}
}
public


LineStyle








LinePattern
{
get
{
return
LinePatternEntry

(

)
.

Value

;}
set
{

znll(PName.LINE_PATTERN,
value

)
;}
}
public


frkh








LineEnds
{
get
{
return
LineEndsEntry

(

)
.

Value

;}
set
{

znll(PName.LINE_ENDS,
value

)
;}
}
public


double








LineSpacing
{
get
{
return
LineSpacingEntry

(

)
.

Value

;}
set
{

znll(PName.LINE_SPACING,
value

)
;}
}
public


TextIndent








ListInfo
{
get
{
return
ListInfoEntry

(

)
.

Value

;}
set
{

znll(PName.BULLETED_LIST,
value

)
;}
}
public


ImageAsset








Image
{
get
{
return
ImageEntry

(

)
.

Value

;}
set
{

znll(PName.IMAGE,
value

)
;}
}
public


ImageAsset








BackImage
{
get
{
return
BackImageEntry

(

)
.

Value

;}
set
{

znll(PName.BACK_IMAGE,
value

)
;}
}
public


AlignmentPair








ImageAlignment
{
get
{
return
ImageAlignmentEntry

(

)
.

Value

;}
set
{

znll(PName.IMAGE_ALIGNMENT,
value

)
;}
}
public


ImageRepeat








ImageRepeat
{
get
{
return
ImageRepeatEntry

(

)
.

Value

;}
set
{

znll(PName.IMAGE_REPEAT,
value

)
;}
}
public


SrVx








ImageFilter
{
get
{
return
ImageFilterEntry

(

)
.

Value

;}
set
{

znll(PName.IMAGE_FILTER,
value

)
;}
}
public

StateStyleCollection


GetIxStyles


()
{return
IxStylesEntry

(

)
.

Value

;}
public

void


SetIxStyles(
StateStyleCollection

ixStyles)
{znll(PName.IX_STYLES,
ixStyles)
;}
public


double








Rotation
{
get
{
return
RotationEntry

(

)
.

Value

;}
set
{

znll(PName.ROTATION,
value

)
;}
}
public


brxf








OuterShadow
{
get
{
return
OuterShadowEntry

(

)
.

Value

;}
set
{

znll(PName.OUTER_SHADOW,
value

)
;}
}
public


brxf








InnerShadow
{
get
{
return
InnerShadowEntry

(

)
.

Value

;}
set
{

znll(PName.INNER_SHADOW,
value

)
;}
}
public


brxf








TextShadow
{
get
{
return
TextShadowEntry

(

)
.

Value

;}
set
{

znll(PName.TEXT_SHADOW,
value

)
;}
}
public


Position








BorderVisibility
{
get
{
return
BorderVisibilityEntry

(

)
.

Value

;}
set
{

znll(PName.BORDER_VISIBILITY,
value

)
;}
}
public


Position








CornerVisibility
{
get
{
return
CornerVisibilityEntry

(

)
.

Value

;}
set
{

znll(PName.CORNER_VISIBILITY,
value

)
;}
}
public


double








ButtonSize
{
get
{
return
ButtonSizeEntry

(

)
.

Value

;}
set
{

znll(PName.BUTTON_SIZE,
value

)
;}
}
/// <summary>
/// Inserts the given styles at index 0, so they come before every existing style. The value read by
/// jnlm is then raised by their count. For example, a count of 2 followed by prepending 3 styles
/// gives a count of 5. Styles prepended later sit ahead of earlier ones. CnlR runs only after both
/// the list and the count have changed.
/// </summary>
public



void


PrependStyles(
jrri<
rrra>

styles)
{base.InsertRange(0,
styles)
;CnlU(

jnlm(

)
+
styles.
Count)
;CnlR(

)
;}

/// <summary>
/// Removes as many items from the front as jnlm reports and then resets that count to 0. This
/// relies on the front of the list still holding exactly the prepended styles: with a count of 5,
/// indexes 0–4 are removed whatever they now hold.
/// </summary>
public



void


RemovePrependedStyles(

)
{base.
RemoveRange(0,
jnlm(

)
)
;CnlU(0)
;CnlR(

)
;}

/// <summary>
/// Returns at the first rule that applies. Opacity within 0.00001 of zero counts as invisible
/// unless ignoreOpacity is set: with Opacity 0.000005 and the default argument the result is true,
/// but with ignoreOpacity true the checks move on to width, pattern and fill.
/// </summary>
public


bool








IsBorderInvisible(
bool

ignoreOpacity=
false

)
{if(

MathExtensions.
IsZero(Opacity,
0.00001

)
&&
!


ignoreOpacity)
return
true

;if(

BorderWidth
<=
0

)
return
true

;if(

Quaratia.Platform.
LineStyle.None
==
LinePattern)
return
true

;
// Reached only when opacity, width and line pattern all allow a border, so the result then rests
// on whether the border fill is transparent.
return

BorderFill.
IsTransparent

;}public



bool


ContainsStyleFor(
Guid

styleId)
{var

matcher=

new


StyleIdMatcher(

)
;matcher.guid=
styleId;
// Wraps the matcher's Matches method in a VHP delegate and passes it with this list to jHD.b2eI;
// b2eI's result is returned unchanged.
return
FHt.
jHD.
b2eI(
this,
new

VHP<
rrra,
bool

>(

matcher.
Matches)
)
;}
/// <summary>True when the chain holds the style itself, or a style derived from it.</summary>
public bool VnlI(Err8.rrra style)
{return FHt.jHD.b2eI(this, new VHP<rrra, bool>(s => s == style || s.BaseStyle == style));}

/// <summary>
/// Holds the id that Matches compares against. ContainsStyleFor sets guid right after construction
/// and before the predicate is used.
/// </summary>
private

sealed

class


StyleIdMatcher

{

public



Guid guid;

public
StyleIdMatcher(
)
{eraw.uYtZJ6();}

/// <summary>
/// True only when Kn5y holds for the style's nncl value and the style's NneZ value equals guid.
/// Because of &amp;&amp;, NneZ is not called when the first test fails.
/// </summary>
internal
bool


Matches(
Err8.
rrra

style)
{return

vrr2.wrrC.
Kn5y(style.
nncl()
)
&&style.


NneZ



(

)
==guid;}

}

}
}
