/*
 * Records drawing calls made on a graphics surface into a compact binary stream and replays that
 * stream onto another surface, so one class acts both as a drawing target and as an image. In the
 * recording path, uAQC parses an XML graphic and lets it draw into a recorder, and each drawing
 * method writes a one-byte opcode followed by its operands. In the loading path, the stream is
 * copied and its header and size are checked; on the first replay every instruction is decoded
 * into a closure, and TAfs runs the closures against a target, optionally scaled. Paired Write and
 * Read helpers must keep the same field order, because the stream carries no field tags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AAfl;
using AAl4;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.RichTextServices;
using B12G;
using BAW8;
using EAkj;
using EAnD;
using eVaz;
using FA45;
using Dast.Effects;
using KABK;
using AxShape;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using NA5v;
using Quaratia.Import;
using oABs;
using pA5n = global::Geometry.Rect;
using FontServices;
using RAkg;
using RAki;
using SOWk;
using uABq;
using ttR;
using VABn;
using VVJB;
using xAkA;
using xAkU;
using dAPE = global::Quaratia.Geometry.Vector2D;
using yAZN;
using zVPW;

namespace SAQD
{
  public partial class sAQ7 : PAk1, INativeWrapper, IDisposable, xAkT
  {
    /// <summary>
    /// Counter for saved-state keys while recording; the first Save writes key 0, the next key 1,
    /// and so on.
    /// </summary>
    private int nextStateId;
    /// <summary>
    /// Replay closures, one per decoded instruction, filled by the first TAfs call and reused on
    /// every later call.
    /// </summary>
    private readonly List<Action<PAk1>> actions;
    private readonly MemoryStream data;
    /// <summary>
    /// Maps a recorded save key to the state object the replay target returned, so a later
    /// GfxRestore can find it.
    /// </summary>
    private readonly cVJj<int, tAkO> savedStates;
    private readonly BinaryWriter writer;
    private readonly BinaryReader reader;
    /// <summary>
    /// Collects every color decoded while parsing brushes, pens and clears, and is exposed through
    /// qAfE.
    /// </summary>
    private readonly PVPe<fABu> colors;
    private Func<BrushBase, BrushBase> brushTransform;
    private Func<AxLinePen, AxLinePen> penTransform;
    private readonly long byteCount;
    private readonly Size2D size;
    private readonly double resolution;
    private OAkb source;
    private string name;
    private static int formatVersion = 1;
    /// <summary>
    /// Marker at the start of every stream. The writer appends the version number to it, and the
    /// reader checks only the prefix, so a stream with a different version number still loads.
    /// </summary>
    private static readonly string FormatHeader = ELQe.ULf1(2540);

    /// <summary>
    /// Takes a file path typed as object, parses the XML file at that path with an unset default
    /// size, and lets its graphic draw into a recorder sized by that graphic. The returned stream
    /// holds the header, the size and all instructions, and its position is left at the end of the
    /// data; Load rewinds before copying, so the stream can be passed straight to it.
    /// </summary>
    public static MemoryStream uAQC(object a)
    {
      FileInfo fileInfo = new FileInfo((string) a);
      MemoryStream memoryStream = new MemoryStream();
      Size2D defaultSize = Size2D.Unset;
      StreamReader streamReader = new StreamReader((Stream) fileInfo.OpenRead());
      QuaratiaXmlHandler document = new QuaratiaXmlHandler(streamReader, defaultSize);
      sAQ7 recorder = new sAQ7((Stream) memoryStream, document.Graphic.KAaw);
      document.Graphic.fAaU(recorder);
      // Flushed but not disposed, because disposing a BinaryWriter also closes the MemoryStream
      // that is returned.
      recorder.writer.Flush();
      ((TextReader) streamReader).Close();
      return memoryStream;
    }

    /// <summary>
    /// Loading copies the whole stream into a private buffer, so the caller's stream can be closed
    /// afterwards.
    /// </summary>
    public static sAQ7 Load(object axgfxStream) => new sAQ7((Stream) axgfxStream);

    /// <summary>
    /// Constructor for recording: it writes the header, then the width and then the height as
    /// doubles. The reader and buffer stay unassigned here, so this instance only records.
    /// </summary>
    private sAQ7(Stream a, Size2D b)
    {
      actions = new List<Action<PAk1>>();
      savedStates = new cVJj<int, tAkO>();
      colors = new PVPe<fABu>();
      writer = new BinaryWriter(a);
      // BinaryWriter writes the string with a length prefix, which ReadString in the loading
      // constructor relies on.
      writer.Write(FormatHeader + formatVersion);
      writer.Write(b.Width);
      writer.Write(b.Height);
    }

    /// <summary>
    /// Constructor for loading: it reads the header and the size and leaves the reader positioned
    /// at the first instruction. Parsing the instructions waits until the first TAfs call.
    /// </summary>
    private sAQ7(Stream a)
    {
      actions = new List<Action<PAk1>>();
      savedStates = new cVJj<int, tAkO>();
      colors = new PVPe<fABu>();
      data = new MemoryStream();
      // The source must be seekable, because Stream.Seek on a non-seekable stream throws
      // NotSupportedException.
      a.Seek(0L, SeekOrigin.Begin);
      a.CopyTo((Stream) data);
      ((Stream) data).Seek(0L, SeekOrigin.Begin);
      reader = new BinaryReader((Stream) data);
      if (!reader.ReadString().StartsWith(FormatHeader))
        throw new InvalidDataException();
      // Arguments are evaluated left to right, so width is read before height, matching the order
      // the recording constructor wrote them.
      size = new Size2D(reader.ReadDouble(), reader.ReadDouble());
    }

    /// <summary>
    /// Applied inside each replay closure rather than while parsing, so a transform set after
    /// loading still affects the next replay; unset means identity.
    /// </summary>
    public Func<BrushBase, BrushBase> aAfb() => brushTransform ?? (b => b);

    public void oAfi(Func<BrushBase, BrushBase> a) => brushTransform = a;

    public Func<AxLinePen, AxLinePen> zAfY() => penTransform ?? (p => p);

    public void iAf3(Func<AxLinePen, AxLinePen> a) => penTransform = a;

    public IEnumerable<fABu> qAfE() => (IEnumerable<fABu>) colors;

    /// <summary>
    /// Counts and color channels go through this 16-bit field, so a value outside 0 to 65535 wraps;
    /// for example, 65536 is stored as 0.
    /// </summary>
    private void WriteUInt16(int a)
    {
      writer.Write((ushort) a);
    }

    private ushort ReadUInt16() => reader.ReadUInt16();

    private void WriteInt32(int a)
    {
      writer.Write(a);
    }

    private int ReadInt32() => reader.ReadInt32();

    private void WriteDouble(double a)
    {
      writer.Write(a);
    }

    private double ReadDouble() => reader.ReadDouble();

    /// <summary>
    /// Each segment or brush kind is stored as one byte, which is the Types member's position.
    /// </summary>
    private void WriteType(Types a)
    {
      writer.Write((byte) a);
    }

    private Types ReadType() => (Types) reader.ReadByte();

    private void WritePoint(dAPE a)
    {
      WriteDouble(a.X);
      WriteDouble(a.Y);
    }

    /// <summary>
    /// Relies on left-to-right argument evaluation to read X before Y.
    /// </summary>
    private dAPE ReadPoint() => new dAPE(ReadDouble(), ReadDouble());

    private void WriteRect(pA5n a)
    {
      WriteDouble(a.X);
      WriteDouble(a.Y);
      WriteDouble(a.Width);
      WriteDouble(a.Height);
    }

    private pA5n ReadRect() => new pA5n(ReadDouble(), ReadDouble(), ReadDouble(), ReadDouble());

    /// <summary>
    /// Four 16-bit fields in the order alpha, red, the channel from NAYn, then blue; ReadColor
    /// reads the third slot as green, so this order must not change.
    /// </summary>
    private void WriteColor(fABu a)
    {
      WriteUInt16(a.A);
      WriteUInt16(a.R);
      WriteUInt16(a.NAYn());
      WriteUInt16(a.B);
    }

    /// <summary>
    /// Besides decoding, records the color in colors, so after parsing that list holds every color
    /// the drawing uses.
    /// </summary>
    private fABu ReadColor()
    {
      ushort alpha = this.ReadUInt16();
      ushort red = this.ReadUInt16();
      ushort green = this.ReadUInt16();
      ushort blue = this.ReadUInt16();
      fABu color = fABu.jABk(alpha, red, green, blue);
      this.colors.Add(color);
      return color;
    }

    /// <summary>
    /// Supports solid color brushes and hABv gradients only; any other brush throws before anything
    /// is written for it.
    /// </summary>
    private void WriteBrush(BrushBase a)
    {
      if (a is ColorBrush solidBrush)
      {
        WriteType(Types.AxSolidBrush);
        WriteColor(solidBrush.Color);
      }
      else
      {
        if (!(a is hABv gradientBrush))
          throw new ArgumentOutOfRangeException(ELQe.ULf1(276962));
        // Gradient layout: rotation, point, rectangle, a 32-bit stop count, each stop's double and
        // color, then a 16-bit point count and the points.
        WriteType(Types.AxLinearGradientBrush);
        WriteDouble(gradientBrush.GetMatrix().Rotation);
        WritePoint(gradientBrush.GetMatrix().PFcc());
        WriteRect(gradientBrush.GetMatrix().UA8i());
        WriteInt32(mVap.Count(gradientBrush.GetElements()));
        foreach (DAl5 stop in gradientBrush.GetElements())
        {
          WriteDouble(stop.yAl2());
          WriteColor(stop.Color);
        }
        WritePoints(gradientBrush.Points);
      }
    }

    /// <summary>
    /// Reads the type byte written by WriteBrush. AxRadialGradientBrush is never written, so a
    /// stream that holds it reaches the default case and throws.
    /// </summary>
    private BrushBase ReadBrush()
    {
      Types type = ReadType();
      switch (type)
      {
        case Types.AxSolidBrush:
          return (BrushBase) new ColorBrush(ReadColor());
        case Types.AxLinearGradientBrush:
          double rotation = ReadDouble();
          dAPE point = ReadPoint();
          pA5n rect = ReadRect();
          int count = ReadInt32();
          List<DAl5> stops = new List<DAl5>();
          for (int index = 0; index < count; ++index)
            stops.Add(new DAl5(ReadDouble(), ReadColor()));
          dAPE[] points = ReadPoints();
          // The matrix is rebuilt from rectangle, point and rotation; this argument order differs
          // from the stream order, which was already followed when reading.
          return (BrushBase) new hABv((GA5f) new EA4P(rect, point, rotation), (IEnumerable<DAl5>) stops, (IEnumerable<dAPE>) points);
        default:
          throw new ArgumentOutOfRangeException(ELQe.ULf1(220278));
      }
    }

    /// <summary>
    /// Width comes first in the stream, so ReadPen must read it into a local before the color.
    /// </summary>
    private void WritePen(AxLinePen a)
    {
      WriteDouble(a.Width);
      WriteColor(a.Color);
    }

    private AxLinePen ReadPen()
    {
      double width = ReadDouble();
      return new AxLinePen(ReadColor(), width);
    }

    /// <summary>
    /// Writes a 16-bit segment count, then for each segment a Types byte and the segment's fields.
    /// Arc, close, ellipse, line and bezier are the only segment kinds; any other PathType throws.
    /// </summary>
    private void WritePath(ShapePath a)
    {
      WriteUInt16(mVap.Count(a.tAvu()));
      foreach (ShapePath.PathSegment shape in a.tAvu())
      {
        switch (shape.PathType)
        {
          case PathDataType.Arc:
            ShapePath.ArcSegment arc = (ShapePath.ArcSegment) shape;
            WriteType(Types.PathDataTypeArc);
            WriteDouble(arc.X);
            WriteDouble(arc.Y);
            WriteDouble(arc.Width);
            WriteDouble(arc.Height);
            WriteDouble(arc.fqrK());
            WriteDouble(arc.cqra());
            break;
          case PathDataType.Close:
            WriteType(Types.PathDataTypeClose);
            break;
          case PathDataType.Ellipse:
            ShapePath.EllipseSegment ellipse = (ShapePath.EllipseSegment) shape;
            WriteType(Types.PathDataTypeEllipse);
            WriteDouble(ellipse.X);
            WriteDouble(ellipse.Y);
            WriteDouble(ellipse.Width);
            WriteDouble(ellipse.Height);
            break;
          case PathDataType.Line:
            ShapePath.LineSegment line = (ShapePath.LineSegment) shape;
            WriteType(Types.PathDataTypeLine);
            WriteDouble(line.Start.X);
            WriteDouble(line.Start.Y);
            WriteDouble(line.End.X);
            WriteDouble(line.End.Y);
            break;
          case PathDataType.Bezier:
            ShapePath.BezierSegment bezier = (ShapePath.BezierSegment) shape;
            WriteType(Types.PathDataTypeBezier);
            WritePoints(bezier.ControlPoints);
            break;
          default:
            throw new ArgumentOutOfRangeException(ELQe.ULf1(427806));
        }
      }
    }

    /// <summary>
    /// Rebuilds a path segment by segment, with no bounding box and the border-box model. Each case
    /// consumes exactly the fields its WritePath case wrote; a misread would shift every later
    /// value in the stream.
    /// </summary>
    private ShapePath ReadPath()
    {
      ushort count = ReadUInt16();
      BoundingBox? boxType = new BoundingBox?();
      ShapePath path = new ShapePath(boxType, Quaratia.Platform.BoxModel.BorderBox);
      for (int index = 0; index < (int) count; ++index)
      {
        switch (ReadType())
        {
          case Types.PathDataTypeArc:
            double arcX = ReadDouble();
            double arcY = ReadDouble();
            double arcWidth = ReadDouble();
            double arcHeight = ReadDouble();
            double arcFirst = ReadDouble();
            double arcSecond = ReadDouble();
            path.AddArc(arcX, arcY, arcWidth, arcHeight, arcFirst, arcSecond);
            break;
          case Types.PathDataTypeClose:
            path.Close();
            break;
          case Types.PathDataTypeBezier:
            dAPE[] controlPoints = ReadPoints();
            // Control points come back through ReadPoints as a counted array, matching WritePoints
            // in the writer.
            path.AddBezier(controlPoints, true);
            break;
          case Types.PathDataTypeEllipse:
            double ellipseX = ReadDouble();
            double ellipseY = ReadDouble();
            double ellipseWidth = ReadDouble();
            double ellipseHeight = ReadDouble();
            path.AddEllipse(ellipseX, ellipseY, ellipseWidth, ellipseHeight);
            break;
          case Types.PathDataTypeLine:
            double startX = ReadDouble();
            double startY = ReadDouble();
            double endX = ReadDouble();
            double endY = ReadDouble();
            path.AddLine(startX, startY, endX, endY);
            break;
          default:
            throw new ArgumentOutOfRangeException(ELQe.ULf1(427826));
        }
      }
      return path;
    }

    /// <summary>
    /// Clipping has no stream form, so any call that records a clip stops here.
    /// </summary>
    private void WriteClip(GA5f a) => throw new NotSupportedException();

    /// <summary>
    /// Path lists carry a 16-bit count followed by each path in full.
    /// </summary>
    private void WritePaths(List<ShapePath> a)
    {
      WriteUInt16(a.Count);
      foreach (ShapePath path in a)
        WritePath(path);
    }

    private List<ShapePath> ReadPaths()
    {
      ushort count = ReadUInt16();
      List<ShapePath> pathList = new List<ShapePath>();
      for (int index = 0; index < (int) count; ++index)
      {
        ShapePath path = ReadPath();
        pathList.Add(path);
      }
      return pathList;
    }

    /// <summary>
    /// Point arrays carry a 16-bit count followed by X and Y doubles for each point; an empty array
    /// writes only the count.
    /// </summary>
    private void WritePoints(dAPE[] a)
    {
      WriteUInt16(a.Length);
      for (int index = 0; index < a.Length; ++index)
      {
        dAPE point = a[index];
        WritePoint(point);
      }
    }

    private dAPE[] ReadPoints()
    {
      ushort count = ReadUInt16();
      dAPE[] points = new dAPE[(int) count];
      for (int index = 0; index < (int) count; ++index)
        points[index] = ReadPoint();
      return points;
    }

    /// <summary>
    /// Replays the recording onto a. When b is given, the target is saved, scaled so the recorded
    /// size fills b, drawn, and then restored. For example, a recorded size of 200 by 100 and a
    /// requested size of 400 by 50 scale by 2 and 0.5.
    /// </summary>
    public void TAfs(PAk1 a, Size2D? b = null)
    {
      // Parsing runs only while the list is empty. It runs from the reader's current position to
      // the end, which after the constructor is the first instruction. A stream with no
      // instructions parses to nothing and is rechecked on each call.
      if (actions.Count == 0)
      {
        long length = reader.BaseStream.Length;
        for (long position = reader.BaseStream.Position; position < length; position = reader.BaseStream.Position)
          ReadInstruction();
      }
      tAkO state = (tAkO) null;
      if (b.HasValue)
      {
        state = a.Save();
        PAk1 target = a;
        Size2D requiredSize = b.Value;
        double width1 = requiredSize.Width;
        double width2 = width1 / Size.Width;
        requiredSize = b.Value;
        double height1 = requiredSize.Height;
        double height2 = height1 / Size.Height;
        target.DFg6(width2, height2);
      }
      foreach (Action<PAk1> action in actions)
        action(a);
      if (!b.HasValue)
        return;
      // Restores the state saved before scaling, so the scale does not leak into the caller's
      // later drawing.
      a.XFg0(state);
    }

    private void WriteInstruction(Instructions a)
    {
      writer.Write((byte) a);
    }

    /// <summary>
    /// Decodes one opcode and its operands into a closure that captures the values. Replaying the
    /// closures therefore repeats the calls without touching the stream again.
    /// </summary>
    private void ReadInstruction()
    {
      Action<PAk1> action;
      switch ((Instructions) reader.ReadByte())
      {
        case Instructions.GfxClear:
          fABu clearColor = this.ReadColor();
          action = (Action<PAk1>) (g => g.Clear(clearColor));
          break;
        case Instructions.GfxDrawEllipse:
          AxLinePen pen1 = ReadPen();
          pA5n ellipseRect = ReadRect();
          // The pen transform is looked up when the closure runs, not when it is built.
          action = (Action<PAk1>) (g => g.aFgW(zAfY()(pen1), ellipseRect));
          break;
        case Instructions.GfxFillRect:
          BrushBase brush1 = ReadBrush();
          pA5n fillRect = ReadRect();
          action = (Action<PAk1>) (g => g.aFg7(aAfb()(brush1), fillRect));
          break;
        case Instructions.GfxDrawMultiplePath:
          AxLinePen pen2 = ReadPen();
          List<ShapePath> drawPaths = ReadPaths();
          action = (Action<PAk1>) (g => g.CFgS(zAfY()(pen2), drawPaths));
          break;
        case Instructions.GfxFillRect1:
          BrushBase brush2 = ReadBrush();
          double fillX = ReadDouble();
          double fillY = ReadDouble();
          double fillWidth = ReadDouble();
          double fillHeight = ReadDouble();
          action = (Action<PAk1>) (g => g.aFg7(aAfb()(brush2), fillX, fillY, fillWidth, fillHeight));
          break;
        case Instructions.GfxDrawLine:
          AxLinePen pen3 = ReadPen();
          dAPE pt1 = ReadPoint();
          dAPE pt2 = ReadPoint();
          action = (Action<PAk1>) (g => g.GFgX(zAfY()(pen3), pt1, pt2));
          break;
        case Instructions.GfxTranslateTransform:
          double dx = ReadDouble();
          double dy = ReadDouble();
          action = (Action<PAk1>) (g => g.jFgP(dx, dy));
          break;
        case Instructions.GfxSave:
          int saveKey = ReadInt32();
          // Replaying a save asks the target for a real state and stores it under the recorded
          // key, overwriting any state from an earlier replay.
          action = (Action<PAk1>) (g => SaveState(g, saveKey));
          break;
        case Instructions.GfxFillPath:
          BrushBase brush3 = ReadBrush();
          ShapePath fillPath = ReadPath();
          action = (Action<PAk1>) (g => g.QFgk(aAfb()(brush3), fillPath));
          break;
        case Instructions.GfxScaleTransform:
          double scaleX = ReadDouble();
          double scaleY = ReadDouble();
          action = (Action<PAk1>) (g => g.DFg6(scaleX, scaleY));
          break;
        // Dispose has an opcode but no recording method writes it, so meeting it while parsing is
        // treated as bad data.
        case Instructions.GfxDispose:
          throw new ArgumentOutOfRangeException(ELQe.ULf1(427846));
        case Instructions.GfxDrawRect:
          AxLinePen pen4 = ReadPen();
          pA5n drawRect = ReadRect();
          action = (Action<PAk1>) (g => g.tFgK(zAfY()(pen4), drawRect));
          break;
        case Instructions.GfxDrawRect2:
          AxLinePen pen5 = ReadPen();
          int rectX = ReadInt32();
          int rectY = ReadInt32();
          int rectWidth = ReadInt32();
          int rectHeight = ReadInt32();
          action = (Action<PAk1>) (g => g.tFgK(zAfY()(pen5), rectX, rectY, rectWidth, rectHeight));
          break;
        case Instructions.GfxFillMultiplePath:
          BrushBase brush4 = ReadBrush();
          List<ShapePath> fillPaths = ReadPaths();
          action = (Action<PAk1>) (g => g.YFga(aAfb()(brush4), fillPaths));
          break;
        case Instructions.GfxRotateTransform:
          double angle = ReadDouble();
          action = (Action<PAk1>) (g => g.gFgR(angle));
          break;
        case Instructions.GfxExcludeClip:
          // Clipping cannot be replayed, matching WriteClip on the recording side.
          throw new NotSupportedException();
        case Instructions.GfxDrawLines:
          AxLinePen pen6 = ReadPen();
          dAPE[] points = ReadPoints();
          action = (Action<PAk1>) (g => g.DFgZ(zAfY()(pen6), points));
          break;
        case Instructions.GfxDrawPath:
          AxLinePen pen7 = ReadPen();
          ShapePath drawPath = ReadPath();
          action = (Action<PAk1>) (g => g.nFgu(zAfY()(pen7), drawPath));
          break;
        case Instructions.GfxResetTransform:
          action = (Action<PAk1>) (g => g.hFgC());
          break;
        case Instructions.GfxRestore:
          int restoreKey = ReadInt32();
          // Looks up the state stored by the matching GfxSave during this replay; a key with no
          // prior save throws from the dictionary lookup.
          action = (Action<PAk1>) (g => g.XFg0(savedStates[restoreKey]));
          break;
        case Instructions.GfxSetOpacity:
          double opacity = ReadDouble();
          action = (Action<PAk1>) (g => g.SetOpacity(opacity));
          break;
        case Instructions.GfxDrawLine1:
          AxLinePen pen8 = ReadPen();
          double x1 = ReadDouble();
          double y1 = ReadDouble();
          double x2 = ReadDouble();
          double y2 = ReadDouble();
          action = (Action<PAk1>) (g => g.GFgX(zAfY()(pen8), x1, y1, x2, y2));
          break;
        case Instructions.GfxDrawRect1:
          AxLinePen pen9 = ReadPen();
          double drawX = ReadDouble();
          double drawY = ReadDouble();
          double drawWidth = ReadDouble();
          double drawHeight = ReadDouble();
          action = (Action<PAk1>) (g => g.tFgK(zAfY()(pen9), drawX, drawY, drawWidth, drawHeight));
          break;
        case Instructions.GfxTranslateTransform1:
          dAPE point = ReadPoint();
          action = (Action<PAk1>) (g => g.jFgP(point));
          break;
        case Instructions.GfxFillEllipse:
          BrushBase brush5 = ReadBrush();
          pA5n fillEllipseRect = ReadRect();
          action = (Action<PAk1>) (g => g.LFgl(aAfb()(brush5), fillEllipseRect));
          break;
        case Instructions.GfxFillRect2:
          BrushBase brush6 = ReadBrush();
          int fillRectX = ReadInt32();
          int fillRectY = ReadInt32();
          int fillRectWidth = ReadInt32();
          int fillRectHeight = ReadInt32();
          action = (Action<PAk1>) (g => g.aFg7(aAfb()(brush6), fillRectX, fillRectY, fillRectWidth, fillRectHeight));
          break;
        default:
          throw new ArgumentOutOfRangeException(ELQe.ULf1(427846));
      }
      // Appended in stream order, so replay runs the calls in the order they were recorded.
      actions.Add(action);
    }

    /// <summary>
    /// Queries and settings from here on have no stream form and throw NotSupportedException.
    /// </summary>
    public pA5n dFgj() => throw new NotSupportedException();

    public IEnumerable<pA5n> KFgb() => throw new NotSupportedException();

    public double zFgi() => throw new NotSupportedException();

    public double gFgB() => throw new NotSupportedException();

    public InterpolationMode AFgY() => throw new NotSupportedException();

    public void cFg3(InterpolationMode a) => throw new NotSupportedException();

    public bool LFgG() => throw new NotSupportedException();

    public void pFgE(bool a) => throw new NotSupportedException();

    public PAk1 pFgw() => throw new NotSupportedException();

    public bool GFgt() => throw new NotSupportedException();

    public void vFgd(bool a) => throw new NotSupportedException();

    public bool AFgm() => throw new NotSupportedException();

    public void JFgh(bool a) => throw new NotSupportedException();

    public double mFgo() => throw new NotSupportedException();

    public void aFgQ(double a) => throw new NotSupportedException();

    public bool nFgf() => throw new NotSupportedException();

    public void vFgv(bool a) => throw new NotSupportedException();

    public mAZg zFgn() => throw new NotSupportedException();

    public void uFge(mAZg a) => throw new NotSupportedException();

    public object NativeObject => throw new NotSupportedException();

    public void Dispose()
    {
    }

    /// <summary>
    /// Records a restore by key. The argument must come from this recorder's Save, because its
    /// native object is cast back to an int, and a native object that is not a boxed int throws
    /// InvalidCastException.
    /// </summary>
    public void XFg0(tAkO t)
    {
      WriteInstruction(Instructions.GfxRestore);
      WriteInt32((int) t.NativeObject);
    }

    /// <summary>
    /// Writes the opcode and a new key, then returns a state that carries the key so XFg0 can write
    /// it back.
    /// </summary>
    public tAkO Save()
    {
      WriteInstruction(Instructions.GfxSave);
      int num;
      WriteInt32(num = nextStateId++);
      return (tAkO) new SavedState(num);
    }

    /// <summary>
    /// Each recording method from here on writes its opcode, then its operands in the exact order
    /// the matching ReadInstruction case reads them.
    /// </summary>
    public void Clear(fABu a)
    {
      WriteInstruction(Instructions.GfxClear);
      WriteColor(a);
    }

    public void aFgW(AxLinePen a, pA5n b)
    {
      WriteInstruction(Instructions.GfxDrawEllipse);
      WritePen(a);
      WriteRect(b);
    }

    public void GFgX(AxLinePen a, dAPE b, dAPE c)
    {
      WriteInstruction(Instructions.GfxDrawLine);
      WritePen(a);
      WritePoint(b);
      WritePoint(c);
    }

    /// <summary>
    /// Overloads use separate opcodes, so a replay calls the same overload that was recorded.
    /// </summary>
    public void GFgX(AxLinePen a, double b, double c, double d, double e)
    {
      WriteInstruction(Instructions.GfxDrawLine1);
      WritePen(a);
      WriteDouble(b);
      WriteDouble(c);
      WriteDouble(d);
      WriteDouble(e);
    }

    public void DFgZ(AxLinePen a, dAPE[] b)
    {
      WriteInstruction(Instructions.GfxDrawLines);
      WritePen(a);
      WritePoints(b);
    }

    public void CFgS(AxLinePen a, List<ShapePath> b)
    {
      WriteInstruction(Instructions.GfxDrawMultiplePath);
      WritePen(a);
      WritePaths(b);
    }

    public void nFgu(AxLinePen a, ShapePath b)
    {
      WriteInstruction(Instructions.GfxDrawPath);
      WritePen(a);
      WritePath(b);
    }

    public void tFgK(AxLinePen a, pA5n b)
    {
      WriteInstruction(Instructions.GfxDrawRect);
      WritePen(a);
      WriteRect(b);
    }

    public void tFgK(AxLinePen a, double b, double c, double d, double e)
    {
      WriteInstruction(Instructions.GfxDrawRect1);
      WritePen(a);
      WriteDouble(b);
      WriteDouble(c);
      WriteDouble(d);
      WriteDouble(e);
    }

    /// <summary>
    /// The integer overload stores 32-bit values, unlike the double overloads, and is read back
    /// with ReadInt32.
    /// </summary>
    public void tFgK(AxLinePen a, int b, int c, int d, int e)
    {
      WriteInstruction(Instructions.GfxDrawRect2);
      WritePen(a);
      WriteInt32(b);
      WriteInt32(c);
      WriteInt32(d);
      WriteInt32(e);
    }

    /// <summary>
    /// Clipping cannot be recorded; WriteClip throws after the opcode is written.
    /// </summary>
    public void SAfT(GA5f a)
    {
      WriteInstruction(Instructions.GfxExcludeClip);
      WriteClip(a);
    }

    public void LFgl(BrushBase a, pA5n b)
    {
      WriteInstruction(Instructions.GfxFillEllipse);
      WriteBrush(a);
      WriteRect(b);
    }

    public void YFga(BrushBase a, List<ShapePath> b)
    {
      WriteInstruction(Instructions.GfxFillMultiplePath);
      WriteBrush(a);
      WritePaths(b);
    }

    public void QFgk(BrushBase a, ShapePath b)
    {
      WriteInstruction(Instructions.GfxFillPath);
      WriteBrush(a);
      WritePath(b);
    }

    public void aFg7(BrushBase a, pA5n b)
    {
      WriteInstruction(Instructions.GfxFillRect);
      WriteBrush(a);
      WriteRect(b);
    }

    public void aFg7(BrushBase a, double b, double c, double d, double e)
    {
      WriteInstruction(Instructions.GfxFillRect1);
      WriteBrush(a);
      WriteDouble(b);
      WriteDouble(c);
      WriteDouble(d);
      WriteDouble(e);
    }

    public void aFg7(BrushBase a, int b, int c, int d, int e)
    {
      WriteInstruction(Instructions.GfxFillRect2);
      WriteBrush(a);
      WriteInt32(b);
      WriteInt32(c);
      WriteInt32(d);
      WriteInt32(e);
    }

    /// <summary>
    /// Records one GfxFillRect instruction per rectangle; an empty array records nothing.
    /// </summary>
    public void fFgD(BrushBase a, params pA5n[] rects)
    {
      foreach (pA5n rect in rects)
        this.aFg7(a, rect);
    }

    /// <summary>
    /// Carries no operands; the opcode alone resets the transform on replay.
    /// </summary>
    public void hFgC() => WriteInstruction(Instructions.GfxResetTransform);

    public void gFgR(double a)
    {
      WriteInstruction(Instructions.GfxRotateTransform);
      WriteDouble(a);
    }

    public void DFg6(double a, double b)
    {
      WriteInstruction(Instructions.GfxScaleTransform);
      WriteDouble(a);
      WriteDouble(b);
    }

    public void SetOpacity(double a)
    {
      WriteInstruction(Instructions.GfxSetOpacity);
      WriteDouble(a);
    }

    public void jFgP(double a, double b)
    {
      WriteInstruction(Instructions.GfxTranslateTransform);
      WriteDouble(a);
      WriteDouble(b);
    }

    public void jFgP(dAPE a)
    {
      WriteInstruction(Instructions.GfxTranslateTransform1);
      WritePoint(a);
    }

    /// <summary>
    /// Drawing images and text, shadows, clipping and measuring text have no instruction, so the
    /// methods from here to the clipping overloads throw NotSupportedException.
    /// </summary>
    public void xFg5(GA5f a, GA5f b) => throw new NotSupportedException();

    public void nFg4(AxCoordinateSpace a, AxCoordinateSpace b, dAPE[] c) => throw new NotSupportedException();

    public void bFg8(xAkT a, dAPE b) => throw new NotSupportedException();

    public void bFg8(xAkT a, pA5n b, double[][] c) => throw new NotSupportedException();

    public void bFg8(xAkT a, pA5n b, double c) => throw new NotSupportedException();

    public void bFg8(xAkT a, pA5n b) => throw new NotSupportedException();

    public void bFg8(xAkT a, pA5n b, pA5n c, double[][] d = null) => throw new NotSupportedException();

    public void bFg8(xAkT a, double b, double c, double d, double e) => throw new NotSupportedException();

    public void bFgJ(pA5n a, List<ShapePath> b, double c, Dast.Effects.Shadow d) => throw new NotSupportedException();

    public void lFg2(CacheableImageSource a, pA5n b, bool c) => throw new NotSupportedException();

    public void PFgp(string a, FontSpec b, BrushBase c, pA5n d) => throw new NotSupportedException();

    public void bFgz(pA5n a = default) => throw new NotSupportedException();

    public void OFNx() => throw new NotSupportedException();

    public pA5n AFNr(pA5n a, Dast.Effects.Shadow b) => throw new NotSupportedException();

    public Size2D dFNg(string a, FontSpec b, double c = 65000d, bool d = true) => throw new NotSupportedException();

    public void TFNN() => throw new NotSupportedException();

    public void NFNc(double a, double b, double c, fABu d, bool e = false) => throw new NotSupportedException();

    public void PFgp(string a, FontSpec b, BrushBase c, pA5n d, cAn7 e) => throw new NotSupportedException();

    public void YFNV(pA5n a, CombineMode b) => throw new NotSupportedException();

    public void YFNV(ShapePath a, CombineMode b) => throw new NotSupportedException();

    public void YFNV(IEnumerable<ShapePath> a, CombineMode b, bool c) => throw new NotSupportedException();

    public bool UFNI() => false;

    public AxImageFormat RFNy() => AxImageFormat.AxGfx;

    public long aFN1() => byteCount;

    public Size2D Size => size;

    /// <summary>
    /// Truncates the stored size, so a width of 199.7 reports 199.
    /// </summary>
    public int Width => (int) this.Size.Width;

    public int Height => (int) this.Size.Height;

    public double lFNA() => resolution;

    /// <summary>
    /// Length in bytes of the loaded copy, covering the header, the size and all instructions.
    /// </summary>
    public long bFNM() => data.Length;

    /// <summary>
    /// AxGfx returns a copy of the raw recorded bytes. Png replays the recording onto a new surface
    /// of the recorded size and encodes that result; any other format throws.
    /// </summary>
    public Stream bFNq(AxImageFormat a, bool b = false)
    {
      switch (a)
      {
        case AxImageFormat.AxGfx:
          Stream copy = C123.O127().fLpT();
          // The reader shares this buffer, so its position is saved and put back so that later
          // parsing continues where it stopped.
          long position = ((Stream) data).Position;
          ((Stream) data).Seek(0L, SeekOrigin.Begin);
          ((Stream) data).CopyTo(copy);
          ((Stream) data).Seek(position, SeekOrigin.Begin);
          return copy;
        case AxImageFormat.Png:
          PAk1 graphics = TAkr.fAkN(C123.D1px(), LineHeightOptions.Default, Size, true);
          // Drawing this object as an image at the origin makes the new surface replay the
          // recording.
          graphics.bFg8((xAkT) this, new dAPE(0.0, 0.0));
          xAkT image = TAkr.GAkc(C123.D1px(), graphics);
          try
          {
            return image.bFNq(AxImageFormat.Png, false);
          }
          finally
          {
            // The intermediate image is disposed even if encoding throws.
            image?.Dispose();
          }
        default:
          throw new ArgumentOutOfRangeException(ELQe.ULf1(1518));
      }
    }

    public void IFNL(Stream a, AxImageFormat b, bool c = false) => throw new NotSupportedException();

    public OAkb Source
    {
      get => source;
      set => source = value;
    }

    public string Name
    {
      get => name;
      set => name = value;
    }

    public fABu gFN9(dAPE a) => throw new NotSupportedException();

    /// <summary>
    /// Runs during replay for GfxSave and keeps the target's state under the recorded key.
    /// </summary>
    private void SaveState(PAk1 a, int key)
    {
      tAkO state = a.Save();
      savedStates[key] = state;
    }

    private partial class SavedState : tAkO, INativeWrapper
    {
      /// <summary>
      /// Read back by XFg0, which expects this value to be the integer save key.
      /// </summary>
      private readonly object nativeObject;

      public object NativeObject => nativeObject;
    }

    /// <summary>
    /// Persisted as single bytes by position, so inserting or reordering members changes the
    /// meaning of streams that already exist.
    /// </summary>
    private enum Types
    {
      AxSolidBrush,
      AxLinearGradientBrush,
      AxRadialGradientBrush,
      PathDataTypeArc,
      PathDataTypeClose,
      PathDataTypeBezier,
      PathDataTypeEllipse,
      PathDataTypeLine,
      PathDataTypeTrueArc,
      PathDataTypeTransform,
    }

    /// <summary>
    /// Opcodes are written as single bytes by position, so the member order is part of the stream
    /// format and must stay fixed.
    /// </summary>
    private enum Instructions
    {
      GfxClear,
      GfxDispose,
      GfxDrawEllipse,
      GfxDrawLine,
      GfxDrawLine1,
      GfxDrawLines,
      GfxDrawMultiplePath,
      GfxDrawPath,
      GfxDrawRect,
      GfxDrawRect1,
      GfxDrawRect2,
      GfxExcludeClip,
      GfxFillEllipse,
      GfxFillMultiplePath,
      GfxFillPath,
      GfxFillRect,
      GfxFillRect1,
      GfxFillRect2,
      GfxResetTransform,
      GfxRestore,
      GfxRotateTransform,
      GfxSave,
      GfxScaleTransform,
      GfxSetOpacity,
      GfxTranslateTransform,
      GfxTranslateTransform1,
    }
  }
}
