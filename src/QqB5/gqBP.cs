  /*
   * Lays out and draws rich text as a vertical stack of per-paragraph DirectWrite text layouts.
   * RichTextLayout.Create builds one layout per source paragraph, sizes each through uqBJ and
   * stacks them with UpdateTops. The result is stored in a per-thread LRU cache whose key is built
   * from the text, the width and the line-height option. Under the Browser line-height option,
   * uqBJ runs dqB8 and AdjustLineSpacing, which re-space lines from font metrics and shift text
   * through drawing effects. Draw and Measure use the cached stack, and drawing goes through yqYr.
   * GetRuns and GetLineOffsets build fresh, uncached layouts for each paragraph.
   */
  using System.Collections.Generic;
  using System.Linq;
  using Quaratia.Platform.RichTextServices;
  using DAAo;
  using TextRendering;
  using pA5n = global::Geometry.Rect;
  using S1C1;
  using SharpDX.Direct2D1;
  using SharpDX.DirectWrite;
  using T1Db;
  using Utilities.Numerics;
  using u1Df;
  using uqhO;
  using Quaratia.Platform;
  using System;
  using gqmJ;
  using dqhE;
  using cqAG;
  using Quaratia.Platform.Tools;
  using eqhM;
  
  namespace QqB5 {
  
  public partial class gqBP : TextRendering.TextRendererBase {
  
  /// <summary>
  /// Owns one paragraph's TextLayout and disposes it, together with the paragraph's source, its
  /// text, measured size, top offset and, under the Browser option, its per-line records.
  /// </summary>
  private class ParagraphLayout : IDisposable , uqhO.TqhU {
  
  private TextLayout1 layout;
  public TextLayout1 Layout {
  
  get {
  
  return this.layout;
  
  }
  
  set {
  
  this.layout = value;
  
  }
  
  }
  
  private v1DQ source;
  public v1DQ GetSource() {
  
  return this.source;
  
  }
  
  public void SetSource(v1DQ value) {
  
  this.source = value;
  
  }
  
  /// <summary>
  /// Set only by the constructor, so a paragraph keeps the line-height option it was created with.
  /// </summary>
  private Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOption;
  public Quaratia.Platform.RichTextServices.LineHeightOptions nFIc() {
  
  return this.lineHeightOption;
  
  }
  
  private void SetLineHeightOption(Quaratia.Platform.RichTextServices.LineHeightOptions value) {
  
  this.lineHeightOption = value;
  
  }
  
  /// <summary>
  /// uqBJ fills this only when the line-height option is Browser; otherwise it keeps whatever was
  /// last assigned.
  /// </summary>
  private VqBX.TqBW[] lines;
  public VqBX.TqBW[] yFIb() {
  
  return this.lines;
  
  }
  
  public void NFIi(VqBX.TqBW[] value) {
  
  this.lines = value;
  
  }
  
  /// <summary>
  /// Written by uqBJ. The height includes any extra spacing that dqB8 returned.
  /// </summary>
  private global::Geometry.Size2D size;
  public global::Geometry.Size2D qFIT() {
  
  return this.size;
  
  }
  
  public void yFIj(global::Geometry.Size2D value) {
  
  this.size = value;
  
  }
  
  /// <summary>
  /// Offset from the top of the whole stack, assigned by UpdateTops from the heights of earlier
  /// paragraphs.
  /// </summary>
  private double top;
  public double BFIB() {
  
  return this.top;
  
  }
  
  public void SetTop(double value) {
  
  this.top = value;
  
  }
  
  private string text;
  
  public string Text {
  
  get {
  
  return this.text;
  
  }
  
  set {
  
  this.text = value;
  
  }
  
  }
  
  
  /// <summary>
  /// Reads through the source, so SetSource must have been called before this is used.
  /// </summary>
  public DAAo.LAAh ListInfo {
  
  get {
  
  return this.GetSource().ListInfo;
  
  }
  
  }
  
  /// <summary>
  /// Measure adds one to this length for each paragraph, to turn document positions into positions
  /// local to the paragraph.
  /// </summary>
  public int sFIY() {
  
  return this.Text.Length;
  
  }
  
  public ParagraphLayout(Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOption) {
  
  this.SetLineHeightOption(lineHeightOption);
  
  }
  
  
  
  /// <summary>
  /// Setting Layout to null after disposing makes a second Dispose call do nothing.
  /// </summary>
  public void Dispose() {
  
  
  if (Layout != null) {
  Layout.Dispose();
  }
  
  
  Layout = null;
  
  
  }
  }
  
  
  /// <summary>
  /// Ordered list of paragraph layouts stacked top to bottom. Create can return the same cached
  /// instance to several callers.
  /// </summary>
  private class RichTextLayout : IDisposable , Dqh1.Cqhy {
  
  private global::Geometry.Size2D size;
  
  public double Width {
  
  get {
  
  
  var size = Size;
  
  
  return size.Width;
  
  }
  
  }
  
  public double Height {
  
  get {
  
  
  var size = Size;
  
  
  return size.Height;
  
  }
  
  }
  
  public void Dispose() {
  
  System.GC.SuppressFinalize(this);
  
  foreach (var paragraph in Paragraphs) {
  
  paragraph.Dispose();
  
  }
  
  Paragraphs.Clear();
  
  }
  
  /// <summary>
  /// Setting Size rewraps every paragraph at the new width and restacks all tops from the first
  /// paragraph; the height part is stored but not used for wrapping.
  /// </summary>
  public global::Geometry.Size2D Size {
  
  get {
  
  return this.size;
  
  }
  
  set {
  
  this.size = value;
  
  
  ApplyWidth();
  
  UpdateTops(0);
  
  }
  
  }
  
  private Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOption;
  public Quaratia.Platform.RichTextServices.LineHeightOptions GetLineHeightOption() {
  
  return this.lineHeightOption;
  
  }
  
  private void SetLineHeightOption(Quaratia.Platform.RichTextServices.LineHeightOptions value) {
  
  this.lineHeightOption = value;
  
  }
  
  private global::Geometry.Size2D maxSize;
  public global::Geometry.Size2D GetMaxSize() {
  
  return this.maxSize;
  
  }
  
  public void SetMaxSize(global::Geometry.Size2D value) {
  
  this.maxSize = value;
  
  }
  
  private readonly List<gqBP.ParagraphLayout> paragraphs = new List<gqBP.ParagraphLayout>();
  public List<gqBP.ParagraphLayout> Paragraphs {
  
  get {
  
  return this.paragraphs;
  
  }
  
  }
  /// <summary>
  /// Exposes the same list as a sequence of the paragraph interface, which is how yqYr reads it.
  /// </summary>
  System.Collections.Generic.IEnumerable<uqhO.TqhU> Dqh1.Cqhy.Paragraphs {
  
  get {
  
  return this.Paragraphs;
  
  }
  
  }
  
  
  
  /// <summary>
  /// A cache hit returns the shared instance without rebuilding. The key takes max.Width but not
  /// the height, so requests that differ only in height share one layout.
  /// </summary>
  public static RichTextLayout Create(T1Db.CompositeTextSpan renderString, global::Geometry.Size2D max, Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOption) {
  
  var key = new CMp9(renderString, max.Width, lineHeightOption, true);
  
  if (LayoutCache[key] is RichTextLayout cached) {
  
  return cached;
  
  }
  
  var result = new RichTextLayout();
  result.SetLineHeightOption(lineHeightOption);
  
  for (var position = 0; position < renderString.Paragraphs.Count; position++) {
  
  var source = renderString.Paragraphs[position];
  // The last paragraph is laid out from Text, and every earlier one from T1D8(). The chosen string
  // is also stored as the paragraph text that sFIY counts.
  var inputString = position == renderString.Paragraphs.Count - 1 ? source.Text : source.T1D8();
  var textLayout = oqhG.aqho(source, inputString, max);
  
  var paragraph = new ParagraphLayout(lineHeightOption);
  paragraph.Layout = textLayout;
  paragraph.SetSource(source);
  paragraph.Text = inputString;
  // Sizing must happen before UpdateTops, because the tops are running sums of the measured
  // heights.
  uqBJ(paragraph, (float)max.Width);
  result.Paragraphs.Add(paragraph);
  
  }
  
  result.UpdateTops(0);
  LayoutCache[key] = result;
  return result;
  
  }
  
  private void ApplyWidth() {
  
  var max = Size;
  
  
  var width = max.Width;
  foreach (var paragraph in Paragraphs) {
  
  uqBJ(paragraph, (float)width);
  
  }
  }
  
  /// <summary>
  /// Each top is the previous paragraph's top plus its height. For example, heights 20, 30 and 25
  /// from position 0 give tops 0, 20 and 50. A nonzero position continues the stack from the
  /// paragraph just before it.
  /// </summary>
  private void UpdateTops(int position = 0) {
  
  
  var offset = 0d;
  
  
  if (position > 0) {
  
  
  var previous = Paragraphs[position - 1];
  
  
  offset = previous.BFIB() + previous.qFIT().Height;
  
  
  }
  
  
  for (var index = position; index < Paragraphs.Count; index++) {
  
  
  var paragraph = Paragraphs[index];
  
  
  paragraph.SetTop((float)offset);
  offset += paragraph.qFIT().Height;
  
  
  }
  
  }
  }
  
  /// <summary>
  /// One cache per thread, so layouts holding DirectWrite objects are not shared between threads.
  /// </summary>
  private static System.Threading.ThreadLocal<global::Caching.LruCache<TextRendering.TextRendererBase.MeasureKey, gqBP.RichTextLayout>> threadLayoutCache;
  
  public gqBP(T1Db.CompositeTextSpan renderString, Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOption) : base(renderString, lineHeightOption) {
  
  }
  
  
  private static global::Caching.LruCache<TextRendering.TextRendererBase.MeasureKey, gqBP.RichTextLayout> LayoutCache {
  
  get {
  
  return threadLayoutCache.Value;
  
  }
  
  }
  
  /// <summary>
  /// Disposes a layout when the cache reports it removed, releasing every paragraph's TextLayout.
  /// </summary>
  private static void OnLayoutRemoved(object sender, pV4t.KV4G<TextRendering.TextRendererBase.MeasureKey, gqBP.RichTextLayout> args) {
  
  args.Value.Dispose();
  
  }
  
  /// <summary>
  /// Builds one record per DirectWrite line holding the line metric, the offset added for that line
  /// and the running offset, then returns the total added height. When adjustSpacing is false the
  /// offset stays 0, so both values are zero for every line. position carries each line's starting
  /// character into AdjustLineSpacing.
  /// </summary>
  public static float dqB8(object textLayout, bool adjustSpacing, out VqBX.TqBW[] lines) {
  
  var layout = (TextLayout)textLayout;
  var lineMetrics = layout.GetLineMetrics();
  var offset = 0f;
  var position = 0;
  lines = new VqBX.TqBW[lineMetrics.Length];
  
  for (var index = 0; index < lineMetrics.Length; index++) {
  
  var lineMetric = lineMetrics[index];
  var previousOffset = offset;
  
  if (adjustSpacing) {
  AdjustLineSpacing(layout, lineMetric, ref position, ref offset);
  }
  
  var line = default(VqBX.TqBW);
  line.AqBS(lineMetric);
  line.hqBl(offset - previousOffset);
  line.KqB7(offset);
  lines[index] = line;
  
  }
  
  return offset;
  
  }
  
  /// <summary>
  /// Narrows the wrap width by the list indent and clamps it at zero. For example, 300 with an
  /// indent of 40 gives 260, and 30 gives 0.
  /// </summary>
  public static void uqBJ(object paragraph, float maxWidth) {
  
  var textParagraph = (uqhO.TqhU)paragraph;
  var listInfo = textParagraph.ListInfo;
  maxWidth = Math.Max(maxWidth - listInfo.XAAS(), 0f);
  
  var layout = textParagraph.Layout;
  layout.SetMaxWidth(maxWidth);
  
  var extraHeight = 0f;
  
  // Only the Browser option computes per-line spacing, and dqB8 adjusts it only when the layout
  // uses the Default spacing method.
  if (textParagraph.nFIc() == Quaratia.Platform.RichTextServices.LineHeightOptions.Browser) {
  
  layout.GetLineSpacing(out var method, out var spacing, out var baseline);
  extraHeight = dqB8(layout, method == LineSpacingMethod.Default, out var lines);
  textParagraph.NFIi(lines);
  
  }
  
  var metrics = layout.Metrics;
  textParagraph.yFIj(new global::Geometry.Size2D(metrics.Width, metrics.Height + extraHeight));
  
  }
  
  /// <summary>
  /// Works out one line's target height, adds the difference from DirectWrite's height to offset,
  /// shifts the line's text through drawing effects, and then advances position to the line end.
  /// </summary>
  private static void AdjustLineSpacing(TextLayout layout, LineMetrics lineMetric, ref int position, ref float offset) {
  
  var current = position;
  var end = position + lineMetric.Length;
  var extraOffset = 0f;
  layout.GetLineSpacing(out var method, out var spacing, out _);
  var halfLineGap = 0f;
  double lineHeight;
  
  if (method == LineSpacingMethod.Default) {
  
  // Starts from the height of the font at position 0 and raises it to the largest candidate from
  // the styled ranges inside the line.
  lineHeight = GetLineHeight(layout, 0, out halfLineGap);
  
  while (current < end) {
  
  TextRange range;
  using (var effect = layout.GetDrawingEffect(current, out range)) {
  
  if (effect is eqhM.fqhA style) {
  
  // The candidate is the metric height minus qqhT. A negative qqhT is subtracted again, so h = 20
  // with qqhT = -3 gives 26. A positive qqhT lowers the candidate and instead raises extraOffset,
  // which is added after the shift.
  var height = GetLineHeight(layout, current, out var gap) - style.qqhT;
  
  if (!NumericExtensions.IsZero(style.qqhT, 1e-05f)) {
  
  if (style.qqhT < 0f) {
  height = height - style.qqhT;
  }
  else {
  extraOffset = Math.Max(extraOffset, style.qqhT);
  }
  
  }
  
  if (height > lineHeight) {
  lineHeight = height;
  halfLineGap = gap;
  }
  
  }
  else {
  
  // A range without a style effect is only queried here to learn its extent.
  layout.GetFontSize(current, out range);
  
  }
  
  // A range length of 1048576 or more is treated as reaching the end of the text, which ends the
  // loop.
  current = range.Length >= 1048576 ? 1048576 : range.StartPosition + range.Length;
  
  }
  
  }
  
  }
  else {
  
  // Under non-Default spacing methods, the fixed spacing value rounded to whole units is the line
  // height.
  lineHeight = Math.Round((double)spacing);
  
  }
  
  var difference = (float)lineHeight - lineMetric.Height;
  
  if (!NumericExtensions.IsZero(difference, 1e-05f)) {
  offset = offset + difference;
  }
  
  // Every range in the line is tagged with this shift, less half of the line gap.
  var shift = offset - halfLineGap;
  
  if (!NumericExtensions.IsZero(shift, 1e-05f)) {
  
  current = position;
  
  while (current < end) {
  
  var created = false;
  TextRange range;
  // The existing effect is disposed by the using block. An effect created or copied here is
  // disposed after SetDrawingEffect. An effect whose shift is already near the target is reused
  // unchanged.
  using (var existing = layout.GetDrawingEffect(current, out range) as eqhM.fqhA) {
  
  eqhM.fqhA effect;
  
  if (existing == null) {
  effect = new eqhM.fqhA { xqhj = shift };
  created = true;
  }
  else if (NumericExtensions.IsNear(shift, existing.xqhj, 1e-05f)) {
  effect = existing;
  }
  else {
  effect = existing.Copy();
  effect.xqhj = shift;
  created = true;
  }
  
  var next = range.Length >= 1048576 ? 1048576 : range.StartPosition + range.Length;
  range.StartPosition = current;
  // Clamps the range so the effect never reaches past the end of the line.
  range.Length = next > end ? end - range.StartPosition : next - range.StartPosition;
  
  layout.SetDrawingEffect(effect, range);
  current = next;
  
  if (created) {
  effect.Dispose();
  }
  
  }
  
  }
  
  }
  
  offset = offset + extraOffset;
  position = end;
  
  }
  
  /// <summary>
  /// Scales the font metrics to the font size and rounds ascent, descent and gap separately. For
  /// example, size 16 with 2048 units per em, ascent 1854, descent 434 and gap 67 gives 14 + 3 + 1
  /// = 18, with a half gap of 0. If the metrics are unavailable it returns the rounded font size.
  /// </summary>
  private static double GetLineHeight(TextLayout layout, int position, out float halfLineGap) {
  
  halfLineGap = 0f;
  var fontSize = layout.GetFontSize(position);
  
  if (!oqhG.Kqh4(layout, position, out var fontMetrics)) {
  return NumericExtensions.Round(fontSize);
  }
  
  var scale = (double)fontSize / fontMetrics.DesignUnitsPerEm;
  var lineGap = fontMetrics.LineGap * scale;
  halfLineGap = (float)Math.Round(lineGap * 0.5);
  
  return Math.Round(fontMetrics.Ascent * scale) + Math.Round(fontMetrics.Descent * scale) + Math.Round(lineGap);
  
  }
  
  /// <summary>
  /// Uses the same rounded ascent, descent and gap formula as GetLineHeight, but for the text
  /// format derived from a style.
  /// </summary>
  public override double GetOffset(UO8i.zO8b style) {
  
  var format = rqd1.DxTextPropsExtensions.FromStyle(style);
  
  using (var textFormat = oqhG.AqhQ(format.Format)) {
  
  var fontSize = textFormat.FontSize;
  
  if (!oqhG.uqh2(textFormat, out var fontMetrics)) {
  return NumericExtensions.Round(fontSize);
  }
  
  var scale = (double)fontSize / fontMetrics.DesignUnitsPerEm;
  var lineGap = fontMetrics.LineGap * scale;
  
  return Math.Round(fontMetrics.Ascent * scale) + Math.Round(fontMetrics.Descent * scale) + Math.Round(lineGap);
  
  }
  
  }
  
  private RichTextLayout GetLayout(double width, double height = double.MaxValue) {
  
  return RichTextLayout.Create(RenderString, (global::Geometry.Size2D)(width, height), mOfX());
  
  }
  
  /// <summary>
  /// Returns without drawing when the rect is empty, or when FontSize times the context's mFgo()
  /// value is below 1. Layout uses the rect width and an unlimited height.
  /// </summary>
  public override void Draw(xAkU.PAk1 context, pA5n rect, AxStringAlignment hAlign = AxStringAlignment.Near, bool drawCaret = false, AxStringTrimming trimming = AxStringTrimming.Word) {
  
  if (rect.Width <= 0 || rect.Height <= 0) {
  
  return;
  
  }
  
  if (this.RenderString.FontSize * context.mFgo() < 1) {
  
  return;
  
  }
  
  
  var layout = GetLayout(rect.Width, double.MaxValue);
  
  if (context is VMcZ.XMcX) {
  context = context.pFgw();
  }
  
  
  yqYr(((qqFq.CqFM)context).JqFu(), layout, rect, hAlign, drawCaret);
  
  
  }
  
  
  /// <summary>
  /// Creates a trailing-aligned format from the first character's font properties for bullet text.
  /// The caller disposes it.
  /// </summary>
  public static SharpDX.DirectWrite.TextFormat vqYx(object textLayout) {
  var layout = (TextLayout)textLayout;
  TextFormat m = new TextFormat(NqA3.tqAn().DqLe(), layout.GetFontFamilyName(0), layout.GetFontCollection(0), layout.GetFontWeight(0), layout.GetFontStyle(0), layout.GetFontStretch(0), layout.GetFontSize(0));

   m.SetTextAlignment(TextAlignment.Trailing);
  
  global::Quaratia.Platform.Tools.WindowsHelper.Ignore(m);

  return m;

 }
  
  /// <summary>
  /// Aligns the stacked paragraphs inside rect and draws each one at its top. With a clip rect,
  /// drawing stops at the first paragraph starting below the clip bottom, because tops only grow.
  /// Paragraphs ending above the clip top are skipped.
  /// </summary>
  public static void yqYr(object context, object richParagraph, pA5n rect, AxStringAlignment lineVAlignOp = AxStringAlignment.Near, bool drawCaret = false, pA5n? clipRect = null) {
  
  var layout = (Dqh1.Cqhy)richParagraph;
  var contentHeight = layout.Paragraphs.Sum(x => x.qFIT().Height);
  var top = GetTop(lineVAlignOp, rect, contentHeight);
  
  
  foreach (var v in layout.Paragraphs) {
  
  
  var y = top + v.BFIB();
  
  
  if (clipRect.HasValue) {
  
  
  var clipBottom = clipRect.Value.Bottom;
  
  if (y > clipBottom) {
  
  
  break;
  
  
  }
  
  
  var clipTop = clipRect.Value.Y;
  
  if (y + v.qFIT().Height < clipTop) {
  
  
  continue;
  
  
  }
  
  }
  
  double x = 0;
  var listInfo = v.ListInfo;
  
  if (listInfo.IndentLevel > 0) {
  
  // Each indent level moves the text 40 units right. The bullet is drawn in the colour of the
  // drawing effect on the first character.
  x = listInfo.IndentLevel * 40f;
  var bulletRect = listInfo.zAAf(y, v.Layout.GetFontSize(0), 100d);
  bulletRect.X = bulletRect.X + rect.X;
  
  
  using (var color = v.Layout.GetDrawingEffect(0) as eqhM.fqhA) {
  using (var brush = global::Quaratia.Platform.Tools.WindowsHelper.Brush(color.Color, context)) {
  using (var textFormat = vqYx(v.Layout)) {
  ((RenderTarget)context).DrawText(listInfo.DAAX(), textFormat, global::Quaratia.Platform.Tools.WindowsHelper.ToRawRectangleF(bulletRect), brush);
  }}}
  
  }
  
  
  // An empty paragraph draws only its bullet.
  if (v.sFIY() > 0) {
  
  using (var d = gqmJ.Bqm8.Create(context)) {
  
  if (drawCaret) {
  d.DqhN(rect);
  }
  
  v.Layout.Draw(d, (float)(rect.X + x), (float)y);
  }}
  
  
  }
  
  
  }
  
  /// <summary>
  /// For Center, rect.Y = 10, height 100 and content 60 give a top of 30. Content taller than the
  /// rect is clamped to rect.Y, so it overflows downward. Unknown values fall back to rect.Y.
  /// </summary>
  private static double GetTop(AxStringAlignment lineVAlignOp, pA5n rect, double contentHeight) {
  switch (lineVAlignOp) {
  case AxStringAlignment.Near:
  return rect.Y;
  case AxStringAlignment.Center:
  return Math.Max(rect.Y + (rect.Height - contentHeight) / 2, rect.Y);
  case AxStringAlignment.Far:
  return Math.Max(rect.Bottom - contentHeight, rect.Y);
  }
  return rect.Y;
  }
  
  /// <summary>
  /// Returns the character length of every wrapped line, paragraph after paragraph, using throwaway
  /// layouts capped at a height of 20000.
  /// </summary>
  public override List<int> GetLineOffsets(double maxWidth) {
  
  var result = new List<int>();
  for (var position = 0; position < RenderString.Paragraphs.Count; position++) {
  
  
  var paragraph = RenderString.Paragraphs[position];
  var text = position == RenderString.Paragraphs.Count - 1 ? paragraph.Text : paragraph.T1D8();
  var maxSize = new global::Geometry.Size2D(maxWidth, 20000d);
  var layout = oqhG.aqho(paragraph, text, maxSize);
  
  using (var textLayout = layout) {
  
  result.AddRange(textLayout.GetLineMetrics().Select(x => x.Length));
  
  }
  
  }
  
  return result;
  
  }
  
  /// <summary>
  /// Pairs each run with a left x and a y. The y starts at each paragraph's text top plus rect.Top,
  /// adds the first line's baseline, then adds each later line's height. Run widths are sums of
  /// consecutive cluster widths indexed by the running character count.
  /// </summary>
  public override List<ValueTypes.ValuePair<S1C1.u1Cy, global::Quaratia.Geometry.Vector2D>> GetRuns(pA5n rect) {
  
  
  
  var lineYs = new List<ValueTypes.ValuePair<S1C1.u1Cy, global::Quaratia.Geometry.Vector2D>>();
  for (var position = 0; position < RenderString.Paragraphs.Count; position++) {
  
  var paragraph = RenderString.Paragraphs[position];
  var text = position == RenderString.Paragraphs.Count - 1 ? paragraph.Text : paragraph.T1D8();
  var maxSize = new global::Geometry.Size2D(rect.Width, 20000d);
  var layout = oqhG.aqho(paragraph, text, maxSize);
  using (var textLayout = layout) {
  var lineMetrics = textLayout.GetLineMetrics();
  var textMetrics = textLayout.Metrics;
  
  double currentY = textMetrics.Top + rect.Top;
  var isFirstLine = true;
  
  var clusterMetrics = textLayout.GetClusterMetrics();
  var lastRunPosition = 0;
  var lastRunLength = 0;
  var totalClusterIndex = 0;
  
  foreach (var lineMetric in lineMetrics) {
  
  if (isFirstLine) {
  
  currentY += lineMetric.Baseline;
  isFirstLine = false;
  }
  else {
  
  currentY += lineMetric.Height;
  
  }
  
  var lineLength = lineMetric.Length;
  var lineEnd = totalClusterIndex + lineLength;
  // The two ref counters carry run-splitting state from one line to the next within the paragraph.
  var line = paragraph.J1Dn(lineLength, ref lastRunPosition, ref lastRunLength);
  var clustersWidth = new double[line.Count];
  var clsIdx = 0;
  foreach (var run in line) {
  
  var runLen = run.Length;
  clustersWidth[clsIdx] = GetRunWidth(clusterMetrics, totalClusterIndex, runLen);
  
  totalClusterIndex += runLen;
  
  clsIdx++;
  
  }
  var leftPositions = GetLeftPositions(line, paragraph, textMetrics, clustersWidth);
  
  lineYs.AddRange(line.Select((run, j) => new ValueTypes.ValuePair<S1C1.u1Cy, global::Quaratia.Geometry.Vector2D>(run, new global::Quaratia.Geometry.Vector2D(leftPositions[j], currentY))));
  totalClusterIndex = lineEnd;
  }
  }
  }
  
  return lineYs;
  
  }
  
  /// <summary>
  /// Far lays runs out leftward from the right edge. Center starts at half the width minus half the
  /// total, so Left 0, Width 200 and runs of 30 and 50 give positions 60 and 90. Anything else
  /// starts at Left.
  /// </summary>
  private static double[] GetLeftPositions(List<u1Cy> line, v1DQ paragraph, TextMetrics textMetrics, double[] clustersWidth) {
  var leftPositions = new double[line.Count];
  if (paragraph.HorizontalAlignment == AxStringAlignment.Far) {
  double left = textMetrics.Left + textMetrics.Width;
  for (var i = line.Count - 1; i >= 0; i--) {
  left -= clustersWidth[i];
  leftPositions[i] = left;
  }
  }
  else {
  double left = textMetrics.Left;
  if (paragraph.HorizontalAlignment == AxStringAlignment.Center) {
  left = textMetrics.Left + 0.5f * textMetrics.Width - clustersWidth.Sum() * 0.5;
  }
  for (var i = 0; i < line.Count; i++) {
  leftPositions[i] = left;
  left += clustersWidth[i];
  }
  }
  
  return leftPositions;
  }
  
  private static double GetRunWidth(ClusterMetrics[] clusters, int start, int runLen) {
  var i = 0;
  
  var width = 0.0;
  while (i < runLen) {
  
  width += clusters[start + i].Width;
  i++;
  }
  
  return width;
  }
  
  /// <summary>
  /// Hit-tests each source range against its paragraph layout before uqBJ rewraps that paragraph.
  /// The y value passed is the height stacked so far. Dictionary.Add throws if two ranges share a
  /// start and length.
  /// </summary>
  protected override TextRendering.TextRendererBase.LayoutResult Measure(double maxWidth) {
  
  
  
  var layout = GetLayout(maxWidth, double.MaxValue);
  var rects = new Dictionary<nIFf.KIFQ, List<pA5n>>();
  float height = 0;
  float width = 0;
  var multiLine = false;
  var offset = 0;
  
  foreach (var paragraph in layout.Paragraphs) {
  
  foreach (var range in paragraph.GetSource().N1Dp) {
  
  var hits = paragraph.Layout.HitTestTextRange(range.DIFX - offset, range.pIFZ, 0f, height);
  rects.Add(new nIFf.KIFQ(range.DIFX, range.pIFZ), hits.Select(hit => global::Quaratia.Platform.Tools.WindowsHelper.Rect(hit)).ToList());
  
  }
  
  uqBJ(paragraph, (float)maxWidth);
  
  var size = paragraph.qFIT();
  var listInfo = paragraph.GetSource().ListInfo;
  
  // When oAAK() is true, the list indent is added back to the width.
  if (listInfo.oAAK()) {
  
  size = size + new global::Geometry.Size2D(listInfo.XAAS(), 0d);
  
  }
  
  height = height + (float)size.Height;
  
  offset += paragraph.sFIY() + 1;
  
  width = Math.Max(width, (float)size.Width);
  
  multiLine = multiLine || paragraph.Layout.GetLineMetrics().Length > 1;
  }
  
  // Multi-line is reported if any paragraph wraps to more than one line. The size is rounded up by
  // Ceiling.
  return new TextRendering.TextRendererBase.LayoutResult(new global::Geometry.Size2D(width, height).Ceiling(), rects, multiLine);
  
  }
  
  /// <summary>
  /// CreateLayoutCache runs once on each thread, the first time that thread reads LayoutCache.
  /// </summary>
  static gqBP() {
  
  threadLayoutCache = new System.Threading.ThreadLocal<global::Caching.LruCache<TextRendering.TextRendererBase.MeasureKey, gqBP.RichTextLayout>>(CreateLayoutCache);
  
  }
  }
  
  
  }
