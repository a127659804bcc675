/*
 * Records drawing calls as a compact binary stream and later replays that stream onto another
 * graphics target. A recording instance writes a header string, the canvas width and height, and
 * then, for each supported call, one instruction byte followed by its operands. A loading instance
 * copies a stream into its own buffer, checks the header and reads the size. On the first FmeY
 * call it decodes every instruction into a list of closures, then runs them against the target,
 * optionally scaled to a requested size. Save and Restore share integer ids: recording writes the
 * id, and replay maps it to the target's real saved state.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PxAo
{
    public partial class FxAY : Ix7j.jx7C, ttR.INativeWrapper, IDisposable, ox7b.IImage
    {
        private partial class jxja : Qx74.Nx7L, ttR.INativeWrapper
        {
            /// <summary>
            /// Holds the save id handed out by Save, boxed as an object; kCyG reads it back through
            /// NativeObject and unboxes it as an int.
            /// </summary>
            private readonly object iByK;

            public jxja(object id)
            {
                iByK = id;
            }

            public object NativeObject
            {
                get
                {
                    return iByK;
                }
            }
        }

        /// <summary>
        /// Each member is written as a single byte equal to its declaration position, so inserting
        /// or reordering members changes the meaning of existing recordings. GfxDispose has no case
        /// in ReadInstruction and would reach its default branch.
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

        /// <summary>
        /// Written as one byte equal to the declaration position. Only the solid and linear
        /// gradient brush tags and the Arc, Close, Bezier, Ellipse and Line path tags have a writer
        /// and reader branch.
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
        /// Opens the file whose path is in a and parses it as a document with an undefined size. It
        /// records the document's graphic into a new in-memory stream at the graphic's own size,
        /// then flushes the writer so all buffered bytes reach the stream before it is returned.
        /// The returned stream is left positioned after the written data; Load seeks to 0 itself,
        /// so callers need not rewind it.
        /// </summary>
        public static MemoryStream GmeK(object a)
        {
            FileInfo fileInfo = new FileInfo((string)a);
            MemoryStream axgfxStream = new MemoryStream();
            global::Quaratia.SizeD size = global::Quaratia.SizeD.Undefined;
            StreamReader streamReader = new StreamReader(fileInfo.OpenRead());
            uxaH.pxad document = new uxaH.pxad(streamReader, size);
            FxAY gfx = new FxAY(axgfxStream, document.Graphic.NmAY);
            document.Graphic.PmAD(gfx);
            gfx._writer.Flush();
            streamReader.Close();
            return axgfxStream;
        }

        /// <summary>
        /// The argument must be a seekable Stream, because the loading constructor seeks it to the
        /// start before copying.
        /// </summary>
        public static FxAY Load(object axgfxStream)
        {
            return new FxAY((Stream)axgfxStream);
        }

        /// <summary>
        /// Recording constructor. The header and version are written as one length-prefixed string,
        /// followed by the width and height as doubles. The loading constructor reads these fields
        /// back in the same order.
        /// </summary>
        private FxAY(Stream a, global::Quaratia.SizeD b)
        {
            VxDz.txDm.oWct5B();
            _commands = new List<Action<Ix7j.jx7C>>();
            _savedStates = new sPO.LPv<int, Qx74.Nx7L>();
            _usedColors = new Jr9.brh<nxAg.NxAU>();
            _writer = new BinaryWriter(a);
            _writer.Write(_header + _version.ToString());
            _writer.Write(b.Width);
            _writer.Write(b.Height);
        }

        /// <summary>
        /// Loading constructor. It copies the whole source from its start into a private
        /// MemoryStream, so later reads and GetStream work on that copy rather than on the caller's
        /// stream. Only the prefix of the header string is checked, so any version suffix is
        /// accepted. A mismatch throws InvalidDataException.
        /// </summary>
        private FxAY(Stream a)
        {
            VxDz.txDm.oWct5B();
            _commands = new List<Action<Ix7j.jx7C>>();
            _savedStates = new sPO.LPv<int, Qx74.Nx7L>();
            _usedColors = new Jr9.brh<nxAg.NxAU>();

            _buffer = new MemoryStream();
            a.Seek(0, SeekOrigin.Begin);
            a.CopyTo(_buffer);
            _buffer.Seek(0, SeekOrigin.Begin);

            _reader = new BinaryReader(_buffer);
            if (!_reader.ReadString().StartsWith(_header))
                throw new InvalidDataException();
            _size = new global::Quaratia.SizeD(_reader.ReadDouble(), _reader.ReadDouble());
        }

        static FxAY()
        {
            VxDz.txDm.oWct5B();
            // Appended to the header as text, so the stored header string is the header followed
            // by the digits of this number.
            _version = 1;
            _header = wxDc.FxDB.bJku(2540);
        }

        private static int _version;

        private static string _header;

        /// <summary>
        /// Next id handed out by Save; ids run 0, 1, 2 in call order for one recording instance.
        /// </summary>
        private int _saveCount;

        /// <summary>
        /// Replay closures in stream order, built once by FmeY from the decoded instructions and
        /// reused on later calls.
        /// </summary>
        private readonly List<Action<Ix7j.jx7C>> _commands;

        private readonly MemoryStream _buffer;

        /// <summary>
        /// Maps a save id from the stream to the state that the replay target returned when the
        /// matching Save command ran.
        /// </summary>
        private readonly sPO.LPv<int, Qx74.Nx7L> _savedStates;

        /// <summary>
        /// Set only by the recording constructor; _reader and _buffer are set only by the loading
        /// constructor, so each instance works in one mode.
        /// </summary>
        private readonly BinaryWriter _writer;

        private readonly BinaryReader _reader;

        /// <summary>
        /// Filled by ReadColor with every color decoded from the stream, including brush, pen,
        /// gradient stop and clear colors.
        /// </summary>
        private readonly Jr9.brh<nxAg.NxAU> _usedColors;

        /// <summary>
        /// Applied to each brush at replay time, not at decode time, so changing it between FmeY
        /// calls changes how the same recording is drawn.
        /// </summary>
        private Func<yxAb.GxAR, yxAb.GxAR> _brushTransform;

        private Func<global::Strokes.StrokePen, global::Strokes.StrokePen> _penTransform;

        private readonly long _length;

        private readonly global::Quaratia.SizeD _size;

        private readonly double _resolution;

        private ix7i.yx7y _source;

        private string _name;

        /// <summary>
        /// Returns the identity function when no brush transform has been set, so replay can call
        /// it without a null check.
        /// </summary>
        public Func<yxAb.GxAR, yxAb.GxAR> kmeA()
        {
            return _brushTransform ?? (brush => brush);
        }

        public void tmej(Func<yxAb.GxAR, yxAb.GxAR> a)
        {
            _brushTransform = a;
        }

        /// <summary>
        /// Returns the identity function when no pen transform has been set.
        /// </summary>
        public Func<global::Strokes.StrokePen, global::Strokes.StrokePen> Imez()
        {
            return _penTransform ?? (pen => pen);
        }

        public void dmcw(Func<global::Strokes.StrokePen, global::Strokes.StrokePen> a)
        {
            _penTransform = a;
        }

        public IEnumerable<nxAg.NxAU> rmch()
        {
            return _usedColors;
        }

        /// <summary>
        /// The ushort cast keeps only the low 16 bits, so counts written through this method wrap.
        /// For example, 65536 is stored as 0 and 70000 as 4464.
        /// </summary>
        private void WriteUInt16(int a)
        {
            _writer.Write((ushort)a);
        }

        private ushort ReadUInt16()
        {
            return _reader.ReadUInt16();
        }

        private void WriteInt32(int a)
        {
            _writer.Write(a);
        }

        private int ReadInt32()
        {
            return _reader.ReadInt32();
        }

        private void WriteDouble(double a)
        {
            _writer.Write(a);
        }

        private double ReadDouble()
        {
            return _reader.ReadDouble();
        }

        private void WriteType(Types a)
        {
            _writer.Write((byte)a);
        }

        private Types ReadType()
        {
            return (Types)_reader.ReadByte();
        }

        private void WritePoint(global::Geometry.Vector2D a)
        {
            WriteDouble(a.X);
            WriteDouble(a.Y);
        }

        private global::Geometry.Vector2D ReadPoint()
        {
            double x = ReadDouble();
            double y = ReadDouble();
            return new global::Geometry.Vector2D(x, y);
        }

        private void WriteRect(gxqi.Qxqy a)
        {
            WriteDouble(a.X);
            WriteDouble(a.Y);
            WriteDouble(a.Width);
            WriteDouble(a.Height);
        }

        private gxqi.Qxqy ReadRect()
        {
            double x = ReadDouble();
            double y = ReadDouble();
            double width = ReadDouble();
            double height = ReadDouble();
            return new gxqi.Qxqy(x, y, width, height);
        }

        /// <summary>
        /// Each channel takes two bytes even though it is cast from the color's channel values. The
        /// green channel comes from OmoQ. ReadColor must read the channels in the same A, R, G, B
        /// order.
        /// </summary>
        private void WriteColor(nxAg.NxAU a)
        {
            WriteUInt16(a.A);
            WriteUInt16(a.R);
            WriteUInt16(a.OmoQ());
            WriteUInt16(a.B);
        }

        /// <summary>
        /// Besides decoding, this records the color in _usedColors, which rmch exposes.
        /// </summary>
        private nxAg.NxAU ReadColor()
        {
            ushort alpha = ReadUInt16();
            ushort red = ReadUInt16();
            ushort green = ReadUInt16();
            ushort blue = ReadUInt16();
            nxAg.NxAU color = nxAg.NxAU.zm78(alpha, red, green, blue);
            _usedColors.Add(color);
            return color;
        }

        /// <summary>
        /// Only solid brushes and the gradient type VxAD can be stored; any other brush throws. A
        /// gradient is written in this order: rotation, centre point, bounds, a 32-bit stop count,
        /// each stop as offset then color, and finally the point array.
        /// </summary>
        private void WriteBrush(yxAb.GxAR a)
        {
            if (a is bxAi.MxAy solidBrush)
            {
                WriteType(Types.AxSolidBrush);
                WriteColor(solidBrush.Color);
                return;
            }
            if (a is gxAW.VxAD gradientBrush)
            {
                WriteType(Types.AxLinearGradientBrush);
                WriteDouble(gradientBrush.km7k().Rotation);
                WritePoint(gradientBrush.km7k().pChV());
                WriteRect(gradientBrush.km7k().pWTJ());
                WriteInt32(Wgh.zgc.Count(gradientBrush.cm7K()));
                foreach (QxQ9.WxQE stop in gradientBrush.cm7K())
                {
                    WriteDouble(stop.umAQ());
                    WriteColor(stop.Color);
                }
                WritePoints(gradientBrush.jm7l);
                return;
            }
            throw new ArgumentOutOfRangeException(wxDc.FxDB.bJku(270502));
        }

        /// <summary>
        /// Reads the fields in the order WriteBrush writes them. Within each stop the offset is
        /// read into a local before ReadColor runs, which keeps the offset-then-color byte order.
        /// </summary>
        private yxAb.GxAR ReadBrush()
        {
            Types type = ReadType();
            if (type == Types.AxSolidBrush)
            {
                return new bxAi.MxAy(ReadColor());
            }
            if (type != Types.AxLinearGradientBrush)
            {
                throw new ArgumentOutOfRangeException(wxDc.FxDB.bJku(215044));
            }

            double rotation = ReadDouble();
            global::Geometry.Vector2D center = ReadPoint();
            gxqi.Qxqy bounds = ReadRect();
            int stopCount = ReadInt32();
            List<QxQ9.WxQE> stops = new List<QxQ9.WxQE>();
            for (int i = 0; i < stopCount; i++)
            {
                double offset = ReadDouble();
                stops.Add(new QxQ9.WxQE(offset, ReadColor()));
            }
            global::Geometry.Vector2D[] points = ReadPoints();
            return new gxAW.VxAD(new SxqS.SxqM(bounds, center, rotation), stops, points);
        }

        /// <summary>
        /// Only width and color are stored, so any other pen setting is lost on replay.
        /// </summary>
        private void WritePen(global::Strokes.StrokePen a)
        {
            WriteDouble(a.Width);
            WriteColor(a.Color);
        }

        /// <summary>
        /// Width is read into a local first because it precedes the color in the stream, although
        /// the constructor takes the color first.
        /// </summary>
        private global::Strokes.StrokePen ReadPen()
        {
            double width = ReadDouble();
            return new global::Strokes.StrokePen(ReadColor(), width);
        }

        /// <summary>
        /// Writes a 16-bit item count and then, for each item, a type byte and its data. Arcs take
        /// six doubles, ellipses and lines four, a close nothing, and a Bezier a counted point
        /// array. Any other item kind throws, which can leave part of the path already written.
        /// </summary>
        private void WritePath(rxAc.PathData a)
        {
            WriteUInt16(Wgh.zgc.Count(a.qmNR()));
            foreach (rxAc.PathData.PathDataItem item in a.qmNR())
            {
                switch (item.PathType)
                {
                    case Quaratia.Platform.Drawing.PathDataType.Arc:
                        rxAc.PathData.ArcData arc = (rxAc.PathData.ArcData)item;
                        WriteType(Types.PathDataTypeArc);
                        WriteDouble(arc.X);
                        WriteDouble(arc.Y);
                        WriteDouble(arc.Width);
                        WriteDouble(arc.Height);
                        WriteDouble(arc.yByC());
                        WriteDouble(arc.hByD());
                        break;
                    case Quaratia.Platform.Drawing.PathDataType.Close:
                        WriteType(Types.PathDataTypeClose);
                        break;
                    case Quaratia.Platform.Drawing.PathDataType.Ellipse:
                        WriteType(Types.PathDataTypeEllipse);
                        rxAc.PathData.EllipseData ellipse = (rxAc.PathData.EllipseData)item;
                        WriteDouble(ellipse.X);
                        WriteDouble(ellipse.Y);
                        WriteDouble(ellipse.Width);
                        WriteDouble(ellipse.Height);
                        break;
                    case Quaratia.Platform.Drawing.PathDataType.Line:
                        rxAc.PathData.LineData line = (rxAc.PathData.LineData)item;
                        WriteType(Types.PathDataTypeLine);
                        WriteDouble(line.Start.X);
                        WriteDouble(line.Start.Y);
                        WriteDouble(line.End.X);
                        WriteDouble(line.End.Y);
                        break;
                    case Quaratia.Platform.Drawing.PathDataType.Bezier:
                        WriteType(Types.PathDataTypeBezier);
                        rxAc.PathData.BezierData bezier = (rxAc.PathData.BezierData)item;
                        WritePoints(bezier.ControlPoints);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(wxDc.FxDB.bJku(441284));
                }
            }
        }

        /// <summary>
        /// Rebuilds the path by replaying the items through the path's Add and Close methods in
        /// stream order. The path is created with no bounds and the border-box model.
        /// </summary>
        private rxAc.PathData ReadPath()
        {
            ushort count = ReadUInt16();
            rxAc.PathData path = new rxAc.PathData(default(global::Quaratia.RectD?), Quaratia.Platform.BoxModel.BorderBox);
            for (int i = 0; i < count; i++)
            {
                switch (ReadType())
                {
                    case Types.PathDataTypeArc:
                        {
                            double x = ReadDouble();
                            double y = ReadDouble();
                            double width = ReadDouble();
                            double height = ReadDouble();
                            double startAngle = ReadDouble();
                            double sweepAngle = ReadDouble();
                            path.AddArc(x, y, width, height, startAngle, sweepAngle);
                            break;
                        }
                    case Types.PathDataTypeClose:
                        path.ClosePath();
                        break;
                    case Types.PathDataTypeBezier:
                        // Control points come back as one counted array, matching WritePoints in
                        // WritePath.
                        path.AddCurve(ReadPoints(), true);
                        break;
                    case Types.PathDataTypeEllipse:
                        {
                            double x = ReadDouble();
                            double y = ReadDouble();
                            double width = ReadDouble();
                            double height = ReadDouble();
                            path.AddEllipse(x, y, width, height);
                            break;
                        }
                    case Types.PathDataTypeLine:
                        {
                            double x1 = ReadDouble();
                            double y1 = ReadDouble();
                            double x2 = ReadDouble();
                            double y2 = ReadDouble();
                            path.AddLine(x1, y1, x2, y2);
                            break;
                        }
                    default:
                        throw new ArgumentOutOfRangeException(wxDc.FxDB.bJku(441304));
                }
            }
            return path;
        }

        /// <summary>
        /// The list count shares WriteUInt16's 16-bit limit, and each path then carries its own
        /// item count.
        /// </summary>
        private void WritePaths(List<rxAc.PathData> a)
        {
            WriteUInt16(a.Count);
            foreach (rxAc.PathData path in a)
            {
                WritePath(path);
            }
        }

        private List<rxAc.PathData> ReadPaths()
        {
            ushort count = ReadUInt16();
            List<rxAc.PathData> paths = new List<rxAc.PathData>();
            for (int i = 0; i < count; i++)
            {
                paths.Add(ReadPath());
            }
            return paths;
        }

        /// <summary>Clips are not recorded; the reader has no clip command to replay either.</summary>
        private void Nmee(nxqb.IPointQuad a) => throw new NotSupportedException();

        /// <summary>
        /// Writes a 16-bit count followed by X and Y doubles for each point, so a point array costs
        /// 2 + 16×n bytes.
        /// </summary>
        private void WritePoints(global::Geometry.Vector2D[] a)
        {
            WriteUInt16(a.Length);
            foreach (global::Geometry.Vector2D point in a)
            {
                WritePoint(point);
            }
        }

        private global::Geometry.Vector2D[] ReadPoints()
        {
            ushort count = ReadUInt16();
            global::Geometry.Vector2D[] points = new global::Geometry.Vector2D[count];
            for (int i = 0; i < count; i++)
            {
                points[i] = ReadPoint();
            }
            return points;
        }

        /// <summary>
        /// Decoding happens only while _commands is empty, so the stream is read once and later
        /// calls just rerun the closures. With a requested size, the target is saved and then
        /// scaled by requested ÷ recorded size. For example, a 200×100 recording drawn at 400×50 is
        /// scaled by 2 and 0.5. The target is restored afterwards so the scale does not leak into
        /// the caller's drawing.
        /// </summary>
        public void FmeY(Ix7j.jx7C a, global::Quaratia.SizeD? b = null)
        {
            if (_commands.Count == 0)
            {
                long length = _reader.BaseStream.Length;
                long position = _reader.BaseStream.Position;
                while (position < length)
                {
                    ReadInstruction();
                    position = _reader.BaseStream.Position;
                }
            }
            // Stays null when no size is given, and then no restore is made.
            Qx74.Nx7L state = null;
            if (b.HasValue)
            {
                state = a.Save();
                double scaleX = b.Value.Width / Size.Width;
                double scaleY = b.Value.Height / Size.Height;
                a.LCxJ(scaleX, scaleY);
            }
            foreach (Action<Ix7j.jx7C> command in _commands)
            {
                command(a);
            }
            if (b.HasValue)
            {
                a.kCyG(state);
            }
        }

        private void WriteInstruction(Instructions a)
        {
            _writer.Write((byte)a);
        }

        /// <summary>
        /// Each case reads its operands immediately, so the stream position moves past them before
        /// the next instruction is read. The closure only captures the decoded values. Pen and
        /// brush transforms are looked up inside the closures, so they take effect when FmeY runs
        /// them. An exclude-clip byte or an unknown byte throws and stops decoding.
        /// </summary>
        private void ReadInstruction()
        {
            Action<Ix7j.jx7C> command;
            Instructions instruction = (Instructions)_reader.ReadByte();
            switch (instruction)
            {
                case Instructions.GfxClear:
                    {
                        nxAg.NxAU color = ReadColor();
                        command = g => g.Clear(color);
                        break;
                    }
                case Instructions.GfxDrawEllipse:
                    {
                        global::Strokes.StrokePen pen = ReadPen();
                        gxqi.Qxqy rect = ReadRect();
                        command = g => g.BCyE(Imez().Invoke(pen), rect);
                        break;
                    }
                case Instructions.GfxDrawLine:
                    {
                        global::Strokes.StrokePen pen = ReadPen();
                        global::Geometry.Vector2D pt1 = ReadPoint();
                        global::Geometry.Vector2D pt2 = ReadPoint();
                        command = g => g.oCyy(Imez().Invoke(pen), pt1, pt2);
                        break;
                    }
                case Instructions.GfxDrawLine1:
                    {
                        global::Strokes.StrokePen pen = ReadPen();
                        double x1 = ReadDouble();
                        double y1 = ReadDouble();
                        double x2 = ReadDouble();
                        double y2 = ReadDouble();
                        command = g => g.oCyy(Imez().Invoke(pen), x1, y1, x2, y2);
                        break;
                    }
                case Instructions.GfxDrawLines:
                    {
                        global::Strokes.StrokePen pen = ReadPen();
                        global::Geometry.Vector2D[] points = ReadPoints();
                        command = g => g.ICyx(Imez().Invoke(pen), points);
                        break;
                    }
                case Instructions.GfxDrawMultiplePath:
                    {
                        global::Strokes.StrokePen pen = ReadPen();
                        List<rxAc.PathData> paths = ReadPaths();
                        command = g => g.hCyh(Imez().Invoke(pen), paths);
                        break;
                    }
                case Instructions.GfxDrawPath:
                    {
                        global::Strokes.StrokePen pen = ReadPen();
                        rxAc.PathData path = ReadPath();
                        command = g => g.tCyd(Imez().Invoke(pen), path);
                        break;
                    }
                case Instructions.GfxDrawRect:
                    {
                        global::Strokes.StrokePen pen = ReadPen();
                        gxqi.Qxqy rect = ReadRect();
                        command = g => g.JCyH(Imez().Invoke(pen), rect);
                        break;
                    }
                case Instructions.GfxDrawRect1:
                    {
                        global::Strokes.StrokePen pen = ReadPen();
                        double x = ReadDouble();
                        double y = ReadDouble();
                        double width = ReadDouble();
                        double height = ReadDouble();
                        command = g => g.JCyH(Imez().Invoke(pen), x, y, width, height);
                        break;
                    }
                case Instructions.GfxDrawRect2:
                    {
                        global::Strokes.StrokePen pen = ReadPen();
                        // The int variants read 32-bit integers rather than doubles, matching the
                        // int overload of JCyH, so the two rectangle encodings are not
                        // interchangeable.
                        int x = ReadInt32();
                        int y = ReadInt32();
                        int width = ReadInt32();
                        int height = ReadInt32();
                        command = g => g.JCyH(Imez().Invoke(pen), x, y, width, height);
                        break;
                    }
                case Instructions.GfxExcludeClip:
                    throw new NotSupportedException();
                case Instructions.GfxFillEllipse:
                    {
                        yxAb.GxAR brush = ReadBrush();
                        gxqi.Qxqy rect = ReadRect();
                        command = g => g.uCyb(kmeA().Invoke(brush), rect);
                        break;
                    }
                case Instructions.GfxFillMultiplePath:
                    {
                        yxAb.GxAR brush = ReadBrush();
                        List<rxAc.PathData> paths = ReadPaths();
                        command = g => g.tCyO(kmeA().Invoke(brush), paths);
                        break;
                    }
                case Instructions.GfxFillPath:
                    {
                        yxAb.GxAR brush = ReadBrush();
                        rxAc.PathData path = ReadPath();
                        command = g => g.gCy3(kmeA().Invoke(brush), path);
                        break;
                    }
                case Instructions.GfxFillRect:
                    {
                        yxAb.GxAR brush = ReadBrush();
                        gxqi.Qxqy rect = ReadRect();
                        command = g => g.tCym(kmeA().Invoke(brush), rect);
                        break;
                    }
                case Instructions.GfxFillRect1:
                    {
                        yxAb.GxAR brush = ReadBrush();
                        double x = ReadDouble();
                        double y = ReadDouble();
                        double width = ReadDouble();
                        double height = ReadDouble();
                        command = g => g.tCym(kmeA().Invoke(brush), x, y, width, height);
                        break;
                    }
                case Instructions.GfxFillRect2:
                    {
                        yxAb.GxAR brush = ReadBrush();
                        int x = ReadInt32();
                        int y = ReadInt32();
                        int width = ReadInt32();
                        int height = ReadInt32();
                        command = g => g.tCym(kmeA().Invoke(brush), x, y, width, height);
                        break;
                    }
                case Instructions.GfxResetTransform:
                    command = g => g.jCyk();
                    break;
                case Instructions.GfxRestore:
                    {
                        int restoreId = ReadInt32();
                        // Depends on the matching Save command having run earlier in the same
                        // replay to fill this id; a missing id fails at replay time, not while
                        // decoding.
                        command = g => g.kCyG(_savedStates[restoreId]);
                        break;
                    }
                case Instructions.GfxRotateTransform:
                    {
                        double angle = ReadDouble();
                        command = g => g.MCyz(angle);
                        break;
                    }
                case Instructions.GfxSave:
                    {
                        int saveId = ReadInt32();
                        // Saving goes through SaveState so the target's real state object is
                        // stored under the recorded id for later Restore commands.
                        command = g => SaveState(g, saveId);
                        break;
                    }
                case Instructions.GfxScaleTransform:
                    {
                        double sx = ReadDouble();
                        double sy = ReadDouble();
                        command = g => g.LCxJ(sx, sy);
                        break;
                    }
                case Instructions.GfxSetOpacity:
                    {
                        double opacity = ReadDouble();
                        command = g => g.SetOpacity(opacity);
                        break;
                    }
                case Instructions.GfxTranslateTransform:
                    {
                        double dx = ReadDouble();
                        double dy = ReadDouble();
                        command = g => g.BCxN(dx, dy);
                        break;
                    }
                case Instructions.GfxTranslateTransform1:
                    {
                        global::Geometry.Vector2D point = ReadPoint();
                        command = g => g.BCxN(point);
                        break;
                    }
                default:
                    throw new ArgumentOutOfRangeException(wxDc.FxDB.bJku(441324));
            }
            _commands.Add(command);
        }

        /// <summary>
        /// Overwrites any earlier entry for the id, so a second FmeY call replaces the states saved
        /// by the first.
        /// </summary>
        private void SaveState(Ix7j.jx7C a, int id)
        {
            _savedStates[id] = a.Save();
        }

        // The recorder keeps only drawing commands: as in build A's twin (SAQD.sAQ7), the queries,
        // clips, text, images and shadow passes below are not supported.
        public gxqi.Qxqy dCyR() => throw new NotSupportedException();

        public void PCys(Quaratia.Platform.Drawing.InterpolationMode mode) => throw new NotSupportedException();

        public ColorTransforms.ImageColorTransform bCyl() => throw new NotSupportedException();

        public void bCy1(ColorTransforms.ImageColorTransform value) => throw new NotSupportedException();

        public IEnumerable<gxqi.Qxqy> FCyP() => throw new NotSupportedException();

        public Ix7j.jx7C pCy5() => throw new NotSupportedException();

        public bool sCyU() => throw new NotSupportedException();

        public void rCyS(bool value) => throw new NotSupportedException();

        public void tCyc(bool value) => throw new NotSupportedException();

        public double qCyi() => throw new NotSupportedException();

        public void CCye(double value) => throw new NotSupportedException();

        public object NativeObject => throw new NotSupportedException();

        public void fCxL(string text, pxAF.gxAJ font, yxAb.GxAR fill, gxqi.Qxqy bounds) => throw new NotSupportedException();

        public void fCxL(string text, pxAF.gxAJ font, yxAb.GxAR fill, gxqi.Qxqy bounds, bxAt.VxAv format) => throw new NotSupportedException();

        public global::Quaratia.SizeD XCxp(string text, pxAF.gxAJ font, double maxWidth = 65000.0, bool wrap = true) => throw new NotSupportedException();

        public void yCxI(ox7b.IImage image, global::Geometry.Vector2D location) => throw new NotSupportedException();

        public void yCxI(ox7b.IImage image, gxqi.Qxqy bounds) => throw new NotSupportedException();

        public void yCxI(ox7b.IImage image, gxqi.Qxqy bounds, double opacity) => throw new NotSupportedException();

        public void yCxI(ox7b.IImage image, gxqi.Qxqy bounds, double[][] colorMatrix) => throw new NotSupportedException();

        public void yCxI(ox7b.IImage image, gxqi.Qxqy bounds, gxqi.Qxqy source, double[][] colorMatrix = null) => throw new NotSupportedException();

        public void yCxI(ox7b.IImage image, double x, double y, double width, double height) => throw new NotSupportedException();

        public void UCxu(Quaratia.Platform.Drawing.AxCoordinateSpace from, Quaratia.Platform.Drawing.AxCoordinateSpace to, global::Geometry.Vector2D[] points) => throw new NotSupportedException();

        public void HCxV(double offsetX, double offsetY, double blur, nxAg.NxAU color, bool start = false) => throw new NotSupportedException();

        public void OCxK(gxqi.Qxqy area = default(gxqi.Qxqy)) => throw new NotSupportedException();

        public void fCxo() => throw new NotSupportedException();

        public void UCx7(IEnumerable<rxAc.PathData> paths, Quaratia.Platform.Drawing.CombineMode mode, bool antialias) => throw new NotSupportedException();

        public void UCx7(gxqi.Qxqy rect, Quaratia.Platform.Drawing.CombineMode mode) => throw new NotSupportedException();

        public void UCx7(rxAc.PathData path, Quaratia.Platform.Drawing.CombineMode mode) => throw new NotSupportedException();

        public void YCxZ(nxqb.IPointQuad outer, nxqb.IPointQuad inner) => throw new NotSupportedException();

        public void mCxC() => throw new NotSupportedException();

        public void Save(Stream stream, Quaratia.Platform.AxImageFormat format, bool preserveSize = false) => throw new NotSupportedException();

        public nxAg.NxAU Render(global::Geometry.Vector2D location) => throw new NotSupportedException();

        public void Dispose()
        {
        }

        /// <summary>
        /// Accepts only a state returned by this recorder's Save, because the wrapped object is
        /// unboxed directly as an int id.
        /// </summary>
        public void kCyG(Qx74.Nx7L a)
        {
            WriteInstruction(Instructions.GfxRestore);
            WriteInt32((int)((ttR.INativeWrapper)a).NativeObject);
        }

        /// <summary>
        /// Writes the id before returning its wrapper, so the stream order matches what Restore
        /// will look up on replay.
        /// </summary>
        public Qx74.Nx7L Save()
        {
            WriteInstruction(Instructions.GfxSave);
            int saveId = _saveCount;
            _saveCount = saveId + 1;
            WriteInt32(saveId);
            return new jxja(saveId);
        }

        public void Clear(nxAg.NxAU color)
        {
            WriteInstruction(Instructions.GfxClear);
            WriteColor(color);
        }

        public gxqi.Qxqy ACxj(gxqi.Qxqy a, Uxqk.uxqN b) => throw new NotSupportedException();

        public void BCyE(global::Strokes.StrokePen a, gxqi.Qxqy b)
        {
            WriteInstruction(Instructions.GfxDrawEllipse);
            WritePen(a);
            WriteRect(b);
        }

        public void oCyy(global::Strokes.StrokePen a, global::Geometry.Vector2D b, global::Geometry.Vector2D c)
        {
            WriteInstruction(Instructions.GfxDrawLine);
            WritePen(a);
            WritePoint(b);
            WritePoint(c);
        }

        public void oCyy(global::Strokes.StrokePen a, double b, double c, double d, double e)
        {
            WriteInstruction(Instructions.GfxDrawLine1);
            WritePen(a);
            WriteDouble(b);
            WriteDouble(c);
            WriteDouble(d);
            WriteDouble(e);
        }

        public void ICyx(global::Strokes.StrokePen a, global::Geometry.Vector2D[] b)
        {
            WriteInstruction(Instructions.GfxDrawLines);
            WritePen(a);
            WritePoints(b);
        }

        public void hCyh(global::Strokes.StrokePen a, List<rxAc.PathData> b)
        {
            WriteInstruction(Instructions.GfxDrawMultiplePath);
            WritePen(a);
            WritePaths(b);
        }

        public void tCyd(global::Strokes.StrokePen a, rxAc.PathData b)
        {
            WriteInstruction(Instructions.GfxDrawPath);
            WritePen(a);
            WritePath(b);
        }

        public void JCyH(global::Strokes.StrokePen a, gxqi.Qxqy b)
        {
            WriteInstruction(Instructions.GfxDrawRect);
            WritePen(a);
            WriteRect(b);
        }

        public void JCyH(global::Strokes.StrokePen a, double b, double c, double d, double e)
        {
            WriteInstruction(Instructions.GfxDrawRect1);
            WritePen(a);
            WriteDouble(b);
            WriteDouble(c);
            WriteDouble(d);
            WriteDouble(e);
        }

        public void JCyH(global::Strokes.StrokePen a, int b, int c, int d, int e)
        {
            WriteInstruction(Instructions.GfxDrawRect2);
            WritePen(a);
            WriteInt32(b);
            WriteInt32(c);
            WriteInt32(d);
            WriteInt32(e);
        }

        /// <summary>
        /// Recording an exclude clip always ends in NotSupportedException from Nmee.
        /// </summary>
        public void wmep(nxqb.IPointQuad a)
        {
            WriteInstruction(Instructions.GfxExcludeClip);
            Nmee(a);
        }

        public void uCyb(yxAb.GxAR a, gxqi.Qxqy b)
        {
            WriteInstruction(Instructions.GfxFillEllipse);
            WriteBrush(a);
            WriteRect(b);
        }

        public void tCyO(yxAb.GxAR a, List<rxAc.PathData> b)
        {
            WriteInstruction(Instructions.GfxFillMultiplePath);
            WriteBrush(a);
            WritePaths(b);
        }

        public void gCy3(yxAb.GxAR a, rxAc.PathData b)
        {
            WriteInstruction(Instructions.GfxFillPath);
            WriteBrush(a);
            WritePath(b);
        }

        public void tCym(yxAb.GxAR a, gxqi.Qxqy b)
        {
            WriteInstruction(Instructions.GfxFillRect);
            WriteBrush(a);
            WriteRect(b);
        }

        public void tCym(yxAb.GxAR a, double b, double c, double d, double e)
        {
            WriteInstruction(Instructions.GfxFillRect1);
            WriteBrush(a);
            WriteDouble(b);
            WriteDouble(c);
            WriteDouble(d);
            WriteDouble(e);
        }

        public void tCym(yxAb.GxAR a, int b, int c, int d, int e)
        {
            WriteInstruction(Instructions.GfxFillRect2);
            WriteBrush(a);
            WriteInt32(b);
            WriteInt32(c);
            WriteInt32(d);
            WriteInt32(e);
        }

        /// <summary>
        /// Records one FillRect instruction per rectangle. An empty array records nothing.
        /// </summary>
        public void zCy8(yxAb.GxAR a, params gxqi.Qxqy[] rects)
        {
            for (int i = 0; i < rects.Length; i++)
            {
                tCym(a, rects[i]);
            }
        }

        public void jCyk()
        {
            WriteInstruction(Instructions.GfxResetTransform);
        }

        public void MCyz(double a)
        {
            WriteInstruction(Instructions.GfxRotateTransform);
            WriteDouble(a);
        }

        public void LCxJ(double a, double b)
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

        public void BCxN(double a, double b)
        {
            WriteInstruction(Instructions.GfxTranslateTransform);
            WriteDouble(a);
            WriteDouble(b);
        }

        public void BCxN(global::Geometry.Vector2D a)
        {
            WriteInstruction(Instructions.GfxTranslateTransform1);
            WritePoint(a);
        }

        public bool GetIsAnimated()
        {
            return false;
        }

        public Quaratia.Platform.AxImageFormat GetFormat()
        {
            return Quaratia.Platform.AxImageFormat.AxGfx;
        }

        public long GetRevision()
        {
            return _length;
        }

        /// <summary>
        /// A recorded graphic has no pixel format of its own; it is drawn at 32 bits per pixel.
        /// </summary>
        public int GetBitsPerPixel()
        {
            return 32;
        }

        public global::Quaratia.SizeD Size
        {
            get
            {
                return _size;
            }
        }

        /// <summary>
        /// The cast truncates the recorded width. For example, 99.7 gives 99.
        /// </summary>
        public int Width
        {
            get
            {
                global::Quaratia.SizeD size = Size;
                return (int)size.Width;
            }
        }

        public int Height
        {
            get
            {
                global::Quaratia.SizeD size = Size;
                return (int)size.Height;
            }
        }

        public double GetScaleFactor()
        {
            return _resolution;
        }

        /// <summary>
        /// Measures the loaded copy of the stream; it needs an instance created by the loading
        /// constructor.
        /// </summary>
        public long GetDataLength()
        {
            return _buffer.Length;
        }

        /// <summary>
        /// For the native format, this copies the whole loaded buffer to a new stream from the host
        /// services. It restores the buffer's position afterwards so any reader on the buffer is
        /// not disturbed. For PNG, it draws this recording at the origin onto a new graphics of the
        /// recorded size, turns that graphics into an image and encodes it. The image is disposed
        /// in the finally block after encoding. Any other format throws.
        /// </summary>
        public Stream GetStream(Quaratia.Platform.AxImageFormat a, bool b = false)
        {
            if (a == Quaratia.Platform.AxImageFormat.AxGfx)
            {
                Stream result = AppRuntime.AppHost.Services.WClT();
                long position = _buffer.Position;
                _buffer.Seek(0L, SeekOrigin.Begin);
                _buffer.CopyTo(result);
                _buffer.Seek(position, SeekOrigin.Begin);
                return result;
            }
            if (a != Quaratia.Platform.AxImageFormat.Png)
            {
                throw new ArgumentOutOfRangeException(wxDc.FxDB.bJku(1518));
            }

            Ix7j.jx7C graphics = Jx78.rx7a.xmjJ(AppRuntime.AppHost.DebugConsole, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, Size, true);
            graphics.yCxI(this, new global::Geometry.Vector2D(0.0, 0.0));
            ox7b.IImage image = Jx78.rx7a.Xmju(AppRuntime.AppHost.DebugConsole, graphics);
            try
            {
                return image.GetStream(Quaratia.Platform.AxImageFormat.Png, false);
            }
            finally
            {
                if (image != null)
                {
                    image.Dispose();
                }
            }
        }

        public ix7i.yx7y Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
    }
}
