/*
 * Holds the format and replay side of a recorded drawing. A writing constructor starts a header
 * (version string, width, height) on a caller's stream; the drawing methods then append
 * opcode-plus-operand instructions to it. Load copies a recorded stream into memory and checks the
 * header. On first use, lnMY parses every remaining instruction into a list of actions, which it
 * replays onto another graphics target, optionally scaled. Writer and reader state live in
 * separate instances: the writing constructor sets only instructionWriter, and the loading one
 * sets only instructionDataStream and instructionReader. Every Serialize helper has a Deserialize
 * partner that must read the same bytes in the same order.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace orK9
{
    /// <summary>
    /// Graphics stream implementation.
    /// </summary>
    public partial class drKR : lrbk.FrbA, ttR.INativeWrapper, IDisposable, BrbP.Jrb4
    {
        /// <summary>
        /// The header string is supportedGfxVersion with the digits of supportedDataVersion
        /// appended. The reader checks only that it starts with supportedGfxVersion, so the
        /// appended version digits are never compared.
        /// </summary>
        private static int supportedDataVersion = 1;
        private static string supportedGfxVersion = fraD.xraI.qESJ(2540);

        /// <summary>
        /// Next save index handed out by Save. It is never decremented, so indices stay unique
        /// within one recording.
        /// </summary>
        private int saveCount;
        /// <summary>
        /// One action per parsed instruction, in stream order. Its being non-empty is the only sign
        /// that lnMY has already parsed the stream.
        /// </summary>
        private readonly List<Action<lrbk.FrbA>> drawActions = new List<Action<lrbk.FrbA>>();
        /// <summary>
        /// Set only by the loading constructor; it holds the full input, header included.
        /// </summary>
        private readonly MemoryStream instructionDataStream;
        /// <summary>
        /// Target states captured during replay, keyed by the save index that was recorded with
        /// GfxSave.
        /// </summary>
        private readonly hdO.ydF<int, Brbv.Jrbh> savedStates = new hdO.ydF<int, Brbv.Jrbh>();
        /// <summary>
        /// Set only by the writing constructor, so the drawing methods need an instance built that
        /// way.
        /// </summary>
        private readonly BinaryWriter instructionWriter;
        private readonly BinaryReader instructionReader;
        /// <summary>
        /// Filled only as colors are deserialized, so it is empty until instructions have been
        /// parsed.
        /// </summary>
        private readonly BGc.IGt<XrKJ.WrKo> usedColors = new BGc.IGt<XrKJ.WrKo>();
        /// <summary>
        /// Null means no transform; lnMe substitutes the identity function.
        /// </summary>
        private Func<PrKP.xrK4, PrKP.xrK4> brushTransform;
        private Func<Rendering.Stroke, Rendering.Stroke> penTransform;
        private readonly long _reservedLength;
        private readonly xrnm.wrnp _size;
        private readonly double _xheight;
        private RrbM.drbs _source;
        private string _name;

        /// <summary>
        /// Parses a text file into a drawing and records that drawing into a new MemoryStream. The
        /// argument must be a string path, or the cast throws. The parser's graphic supplies the
        /// recorded size and receives the recording instance through RnNv.
        /// </summary>
        public static MemoryStream KnwP(object fileName)
        {
            var fileInfo = new FileInfo((string)fileName);
            MemoryStream stream1 = new MemoryStream();
            var defaultSize = xrnm.wrnp.qcIW;

            using (var reader = new StreamReader(fileInfo.OpenRead()))
            {
                var parser = new erSr.BrSy(reader, defaultSize);
                // The writing constructor puts the header into stream1 before any instruction
                // arrives.
                var graphicsStream = new drKR(stream1, parser.Graphic.cn0Y);
                parser.Graphic.RnNv(graphicsStream);
                // BinaryWriter may buffer, so it is flushed before stream1 is returned; otherwise
                // bytes could be missing from it.
                graphicsStream.instructionWriter.Flush();
                reader.Close();
            }

            // The stream is returned with its position at the end. Load seeks to the start itself,
            // so the result can be passed to it directly.
            return stream1;
        }

        /// <summary>
        /// The argument must be a Stream, or the cast throws. The loading constructor checks the
        /// header.
        /// </summary>
        public static drKR Load(object axgfxStream)
        {
            return new drKR((Stream)axgfxStream);
        }


        /// <summary>
        /// Writes the header and nothing else. Width and height must be written in this order
        /// because the loading constructor reads them back as two doubles, width first.
        /// </summary>
        private drKR(Stream stream, xrnm.wrnp size)
        {
            instructionWriter = new BinaryWriter(stream);
            instructionWriter.Write(supportedGfxVersion + supportedDataVersion);
            instructionWriter.Write(size.Width);
            instructionWriter.Write(size.Height);
        }

        /// <summary>
        /// Copies the whole input from its beginning into a private MemoryStream. This needs a
        /// seekable input, and it leaves the caller's stream at its end. Parsing then reads the
        /// private copy only.
        /// </summary>
        private drKR(Stream stream)
        {

            instructionDataStream = new MemoryStream();
            stream.Seek(0L, SeekOrigin.Begin);
            stream.CopyTo(instructionDataStream);
            instructionDataStream.Seek(0L, SeekOrigin.Begin);

            instructionReader = new BinaryReader(instructionDataStream);

            // Throws InvalidDataException when the first string does not begin with
            // supportedGfxVersion, before any size or instruction is read.
            if (!instructionReader.ReadString().StartsWith(supportedGfxVersion))
            {
                throw new InvalidDataException();
            }

            // C# evaluates arguments left to right, so the first double read becomes the width and
            // the second the height.
            _size = new xrnm.wrnp(instructionReader.ReadDouble(), instructionReader.ReadDouble());
        }

        /// <summary>
        /// The returned function is what replay applies to every brush; with no transform set it
        /// passes the brush through unchanged.
        /// </summary>
        public Func<PrKP.xrK4, PrKP.xrK4> lnMe()
        {
            return brushTransform ?? (brush => brush);
        }

        public void HnM1(Func<PrKP.xrK4, PrKP.xrK4> value)
        {
            brushTransform = value;
        }

        /// <summary>
        /// Same rule for pens: null gives the identity function.
        /// </summary>
        public Func<Rendering.Stroke, Rendering.Stroke> mnMl()
        {
            return penTransform ?? (pen => pen);
        }

        public void tnMR(Func<Rendering.Stroke, Rendering.Stroke> value)
        {
            penTransform = value;
        }

        /// <summary>
        /// Returns the live collection, so it grows if more instructions are parsed later.
        /// </summary>
        public IEnumerable<XrKJ.WrKo> gnM3()
        {
            return usedColors;
        }

        /// <summary>
        /// The cast to ushort keeps only the low 16 bits in the default unchecked context. For
        /// example, a count of 70000 is written as 4464, and the reader then reads too few items.
        /// </summary>
        private void SerializeToUint16(int d)
        {
            instructionWriter.Write((ushort)d);
        }


        private ushort DeserializeFromUint16()
        {
            return instructionReader.ReadUInt16();
        }

        private void SerializeToInt32(int i)
        {
            instructionWriter.Write(i);
        }

        private int DeserializeFromInt32()
        {
            return instructionReader.ReadInt32();
        }

        private void SerializeToDouble(double d)
        {
            instructionWriter.Write(d);
        }

        private double DeserializeFromDouble()
        {
            return instructionReader.ReadDouble();
        }

        /// <summary>
        /// Writes the enum's numeric value as one byte, so the order of declarations in Types is
        /// part of the stored format.
        /// </summary>
        private void SerializeToTypes(Types type)
        {
            instructionWriter.Write((byte)type);
        }

        private Types DeserializeToTypes()
        {
            return (Types)instructionReader.ReadByte();
        }


        private void SerializeToPoint(irxv.srxh point)
        {
            SerializeToDouble(point.X);
            SerializeToDouble(point.Y);
        }

        private irxv.srxh DeserializePoint()
        {
            var x = DeserializeFromDouble();
            var y = DeserializeFromDouble();
            return new irxv.srxh(x, y);
        }

        private void SerializeToRectangle(DrxM.prxs rectangle)
        {
            SerializeToDouble(rectangle.X);
            SerializeToDouble(rectangle.Y);
            SerializeToDouble(rectangle.Width);
            SerializeToDouble(rectangle.Height);
        }

        private DrxM.prxs DeserializeRectangle()
        {
            var x = DeserializeFromDouble();
            var y = DeserializeFromDouble();
            var width = DeserializeFromDouble();
            var height = DeserializeFromDouble();
            return new DrxM.prxs(x, y, width, height);
        }

        /// <summary>
        /// Each channel takes two bytes, eight per color, in the order A, R, lnQH(), B that
        /// DeserializeColor expects.
        /// </summary>
        private void SerializeColor(XrKJ.WrKo color)
        {
            SerializeToUint16(color.A);
            SerializeToUint16(color.R);
            SerializeToUint16(color.lnQH());
            SerializeToUint16(color.B);
        }

        /// <summary>
        /// Every color read is also added to usedColors, which is how gnM3 learns which colors the
        /// drawing uses.
        /// </summary>
        private XrKJ.WrKo DeserializeColor()
        {
            var a = DeserializeFromUint16();
            var r = DeserializeFromUint16();
            var g = DeserializeFromUint16();
            var b = DeserializeFromUint16();
            var color = XrKJ.WrKo.snU8(a, r, g, b);
            usedColors.Add(color);
            return color;
        }


        /// <summary>
        /// A solid brush is stored as a type byte and one color. A linear gradient is stored as
        /// type byte, rotation, point, rectangle, stop count, each stop's offset and color, then
        /// its point list. Any other brush type throws ArgumentOutOfRangeException.
        /// </summary>
        private void SerializeBrush(PrKP.xrK4 brush)
        {
            switch (brush)
            {
                case FrKM.ErKs solidBrush:
                    SerializeToTypes(Types.AxSolidBrush);
                    SerializeColor(solidBrush.Color);

                    return;

                case crKZ.LinearGradient linearBrush:
                    SerializeToTypes(Types.AxLinearGradientBrush);
                    SerializeToDouble(linearBrush.mnUW().Rotation);
                    SerializeToPoint(linearBrush.mnUW().MFWJ());
                    SerializeToRectangle(linearBrush.mnUW().pcG6());

                    // The stop count is a full 32-bit int, unlike point and path counts, which are
                    // 16-bit.
                    SerializeToInt32(FHt.jHD.Count(linearBrush.OnUa()));
                    foreach (var colorStop in linearBrush.OnUa())
                    {
                        SerializeToDouble(colorStop.gnNW());
                        SerializeColor(colorStop.Color);
                    }

                    SerializePoints(linearBrush.MnUv);

                    return;

                default:
                    throw new ArgumentOutOfRangeException(nameof(brush));
            }
        }

        /// <summary>
        /// Reads the exact layout SerializeBrush writes. Any type byte other than the two brush
        /// kinds, including AxRadialGradientBrush, throws ArgumentOutOfRangeException.
        /// </summary>
        private PrKP.xrK4 DeserializeBrush()
        {
            var type = DeserializeToTypes();
            switch (type)
            {
                case Types.AxSolidBrush:
                    {
                        var color = DeserializeColor();

                        return new FrKM.ErKs(color);
                    }
                case Types.AxLinearGradientBrush:
                    {
                        var rotation = DeserializeFromDouble();
                        var point = DeserializePoint();
                        var rectangle = DeserializeRectangle();
                        var gradientStopsCount = DeserializeFromInt32();
                        var colorStops = new List<jrVc.SrVL>();
                        for (int i = 0; i < gradientStopsCount; i++)
                        {
                            // Relies on left-to-right argument evaluation: the offset double is
                            // read before the color, matching the write order.
                            var gs = new jrVc.SrVL(DeserializeFromDouble(), DeserializeColor());
                            colorStops.Add(gs);
                        }
                        var points = DeserializePoints();

                        return new crKZ.LinearGradient(new qrxm.Irxp(rectangle, point, rotation), colorStops, points);
                    }
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));

            }
        }

        /// <summary>
        /// The width is written before the color, so a pen takes 16 bytes.
        /// </summary>
        private void SerializePen(Rendering.Stroke pen)
        {
            SerializeToDouble(pen.Width);
            SerializeColor(pen.Color);
        }

        private Rendering.Stroke DeserializePen()
        {
            var width = DeserializeFromDouble();
            // Reads the width first to match the stream, then passes it as the constructor's
            // second argument.
            return new Rendering.Stroke(DeserializeColor(), width);
        }

        /// <summary>
        /// The count is cast to 16 bits, so a list of 65536 paths would be written with count 0.
        /// </summary>
        private void SerializePaths(List<ShapeGeometry.ShapePath> paths)
        {
            SerializeToUint16(paths.Count);
            foreach (var figure in paths)
            {
                SerializePath(figure);
            }
        }

        private List<ShapeGeometry.ShapePath> DeserializePaths()
        {
            var count = DeserializeFromUint16();
            var paths = new List<ShapeGeometry.ShapePath>();
            for (int i = 0; i < count; i++)
            {
                var path = DeserializePath();
                paths.Add(path);
            }
            return paths;
        }

        private void SerializePoints(irxv.srxh[] points)
        {
            SerializeToUint16(points.Length);
            for (int i = 0; i < points.Length; i++)
            {
                var p = points[i];
                SerializeToPoint(p);
            }
        }

        /// <summary>
        /// The array is sized from the stored count; a count of 0 yields an empty array.
        /// </summary>
        private irxv.srxh[] DeserializePoints()
        {
            ushort pointsCount = DeserializeFromUint16();
            var points = new irxv.srxh[pointsCount];
            for (int i = 0; i < pointsCount; i++)
            {
                points[i] = DeserializePoint();
            }

            return points;
        }


        /// <summary>
        /// A clip shape has no stored form, so writing one fails, as replaying an exclude-clip
        /// instruction does.
        /// </summary>
        private void RnM7(zrxP.Erx4 a) => throw new NotSupportedException();

        /// <summary>
        /// Stores a 16-bit segment count, then one type byte per segment followed by that kind's
        /// fields. Close has no fields. Bezier stores its control points with their own 16-bit
        /// count. Any other segment kind throws.
        /// </summary>
        private void SerializePath(ShapeGeometry.ShapePath path)
        {
            SerializeToUint16(FHt.jHD.Count(path.TnaU()));
            foreach (var segment in path.TnaU())
            {
                switch (segment.PathType)
                {
                    case Quaratia.Platform.Drawing.PathDataType.Arc:
                        {
                            var pathArc = (ShapeGeometry.ShapePath.ArcSegment)segment;
                            SerializeToTypes(Types.PathDataTypeArc);
                            SerializeToDouble(pathArc.X);
                            SerializeToDouble(pathArc.Y);
                            SerializeToDouble(pathArc.Width);
                            SerializeToDouble(pathArc.Height);
                            // The two extra arc values come from mI7M() and jI7H(), in that order;
                            // DeserializePath passes them to ArcBy in the same order.
                            SerializeToDouble(pathArc.mI7M());
                            SerializeToDouble(pathArc.jI7H());
                            break;
                        }
                    case Quaratia.Platform.Drawing.PathDataType.Close:
                        SerializeToTypes(Types.PathDataTypeClose);
                        break;
                    case Quaratia.Platform.Drawing.PathDataType.Ellipse:
                        {
                            SerializeToTypes(Types.PathDataTypeEllipse);
                            var pathEllipse = (ShapeGeometry.ShapePath.EllipseSegment)segment;
                            SerializeToDouble(pathEllipse.X);
                            SerializeToDouble(pathEllipse.Y);
                            SerializeToDouble(pathEllipse.Width);
                            SerializeToDouble(pathEllipse.Height);
                            break;
                        }
                    case Quaratia.Platform.Drawing.PathDataType.Line:
                        {
                            var pathLine = (ShapeGeometry.ShapePath.LineSegment)segment;
                            SerializeToTypes(Types.PathDataTypeLine);
                            SerializeToDouble(pathLine.Start.X);
                            SerializeToDouble(pathLine.Start.Y);
                            SerializeToDouble(pathLine.End.X);
                            SerializeToDouble(pathLine.End.Y);
                            break;
                        }
                    case Quaratia.Platform.Drawing.PathDataType.Bezier:
                        {
                            SerializeToTypes(Types.PathDataTypeBezier);
                            var pathBezier = (ShapeGeometry.ShapePath.BezierSegment)segment;
                            SerializePoints(pathBezier.ControlPoints);
                            break;
                        }
                    default:
                        throw new ArgumentOutOfRangeException(nameof(path));
                }
            }
        }

        private ShapeGeometry.ShapePath DeserializePath()
        {
            var count = DeserializeFromUint16();
            // Each path is rebuilt from scratch, with a null first argument and BorderBox, and
            // segments are appended in stored order.
            var path = new ShapeGeometry.ShapePath(default(Nullable<NrVy.prKz>), Quaratia.Platform.BoxModel.BorderBox);
            for (int i = 0; i < count; i++)
            {
                var type = DeserializeToTypes();
                switch (type)
                {
                    case Types.PathDataTypeArc:
                        {
                            var x = DeserializeFromDouble();
                            var y = DeserializeFromDouble();
                            var width = DeserializeFromDouble();
                            var height = DeserializeFromDouble();
                            var arcParameter1 = DeserializeFromDouble();
                            var arcParameter2 = DeserializeFromDouble();
                            path.ArcBy(x, y, width, height, arcParameter1, arcParameter2);
                            break;
                        }
                    case Types.PathDataTypeClose:
                        path.ClosePath();
                        break;
                    case Types.PathDataTypeBezier:
                        {
                            var points = DeserializePoints();
                            // The stored control points are passed with true as the second
                            // argument.
                            path.Bezier(points, true);
                            break;
                        }
                    case Types.PathDataTypeEllipse:
                        {
                            var x = DeserializeFromDouble();
                            var y = DeserializeFromDouble();
                            var width = DeserializeFromDouble();
                            var height = DeserializeFromDouble();
                            path.EllipseBy(x, y, width, height);
                            break;
                        }
                    case Types.PathDataTypeLine:
                        {
                            var x1 = DeserializeFromDouble();
                            var y1 = DeserializeFromDouble();
                            var x2 = DeserializeFromDouble();
                            var y2 = DeserializeFromDouble();
                            path.LineTo(x1, y1, x2, y2);
                            break;
                        }
                    default:
                        throw new ArgumentOutOfRangeException(nameof(type));
                }
            }

            return path;
        }

        /// <summary>
        ///  Draws the recorded elements of this stream into another graphics target.
        /// </summary>
        public void lnMY(lrbk.FrbA graphics, Nullable<xrnm.wrnp> size = default(Nullable<xrnm.wrnp>))
        {
            if (drawActions.Count == 0)
            {
                var end = instructionReader.BaseStream.Length;
                var position = instructionReader.BaseStream.Position;
                while (position < end)
                {
                    ReadInstruction();
                    position = instructionReader.BaseStream.Position;
                }
            }

            Brbv.Jrbh saved = null;
            // When a size is given, the target's state is saved and then scaled by requested size
            // over recorded Size. A recorded 100×50 drawn at 200×25 scales by 2 and 0.5. A zero
            // recorded dimension makes the factor infinite or NaN.
            if (size.HasValue)
            {
                saved = graphics.Save();
                var width = size.Value.Width / Size.Width;
                var height = size.Value.Height / Size.Height;
                graphics.NFQp(width, height);
            }

            foreach (var i in drawActions)
            {
                i(graphics);
            }

            // Restores the state saved before scaling, so the scale does not stay on the caller's
            // target.
            if (size.HasValue)
            {
                graphics.MF5f(saved);
            }
        }

        /// <summary>
        /// The enum value is written as a single byte, so the order of Instructions is the stored
        /// opcode numbering.
        /// </summary>
        private void WriteInstruction(Instructions itype)
        {
            instructionWriter.Write((byte)itype);
        }

        /// <summary>
        /// Reads one opcode and its operands immediately. The values are captured in a closure that
        /// only draws, so replaying never touches the stream again. Unknown opcodes, GfxExcludeClip
        /// and GfxDispose all throw, which stops parsing.
        /// </summary>
        private void ReadInstruction()
        {
            Action<lrbk.FrbA> e = null;
            var itype = (Instructions)instructionReader.ReadByte();
            switch (itype)
            {
                default:
                    throw new ArgumentOutOfRangeException(nameof(itype));
                case Instructions.GfxSetOpacity:
                    {
                        var opacity = DeserializeFromDouble();
                        e = (graphics) => graphics.SetOpacity(opacity);
                        break;
                    }
                case Instructions.GfxExcludeClip:
                    throw new NotSupportedException();
                case Instructions.GfxFillPath:
                    {
                        var brush = DeserializeBrush();
                        var p = DeserializePath();
                        // lnMe() is called when the action runs, not at parse time. A brush
                        // transform set through HnM1 after parsing therefore still applies to the
                        // next lnMY.
                        e = (graphics) => { graphics.kFQ9(lnMe().Invoke(brush), p); };
                        break;
                    }
                case Instructions.GfxFillMultiplePath:
                    {
                        var brush = DeserializeBrush();
                        var paths = DeserializePaths();
                        e = (graphics) => { graphics.GFQl(lnMe().Invoke(brush), paths); };
                        break;
                    }
                case Instructions.GfxFillRect:
                    {
                        var brush = DeserializeBrush();
                        var rectangle = DeserializeRectangle();
                        e = (graphics) => { graphics.FFQD(lnMe().Invoke(brush), rectangle); };
                        break;
                    }
                case Instructions.GfxFillRect1:
                    {
                        var brush = DeserializeBrush();
                        var x = DeserializeFromDouble();
                        var y = DeserializeFromDouble();
                        var width = DeserializeFromDouble();
                        var height = DeserializeFromDouble();
                        e = (graphics) => { graphics.FFQD(lnMe().Invoke(brush), x, y, width, height); };
                        break;
                    }
                case Instructions.GfxFillRect2:
                    {
                        var brush = DeserializeBrush();
                        var x = DeserializeFromInt32();
                        var y = DeserializeFromInt32();
                        var width = DeserializeFromInt32();
                        var height = DeserializeFromInt32();
                        e = (graphics) => { graphics.FFQD(lnMe().Invoke(brush), x, y, width, height); };
                        break;
                    }
                case Instructions.GfxFillEllipse:
                    {
                        var brush = DeserializeBrush();
                        var p = DeserializeRectangle();
                        e = (graphics) => { graphics.YFQo(lnMe().Invoke(brush), p); };
                        break;
                    }
                case Instructions.GfxDrawEllipse:
                    {
                        var pen = DeserializePen();
                        var p = DeserializeRectangle();
                        // Pens likewise go through mnMl() at draw time, so tnMR changes take
                        // effect on later replays.
                        e = (graphics) => { graphics.uF54(mnMl().Invoke(pen), p); };
                        break;
                    }
                case Instructions.GfxDrawLine:
                    {
                        var pen = DeserializePen();
                        var p1 = DeserializePoint();
                        var p2 = DeserializePoint();
                        e = (graphics) => { graphics.dF52(mnMl().Invoke(pen), p1, p2); };
                        break;
                    }
                case Instructions.GfxDrawLine1:
                    {
                        var pen = DeserializePen();
                        var x1 = DeserializeFromDouble();
                        var y1 = DeserializeFromDouble();
                        var x2 = DeserializeFromDouble();
                        var y2 = DeserializeFromDouble();
                        e = (graphics) => { graphics.dF52(mnMl().Invoke(pen), x1, y1, x2, y2); };
                        break;
                    }
                case Instructions.GfxDrawLines:
                    {
                        var pen = DeserializePen();
                        var points = DeserializePoints();
                        e = (graphics) => { graphics.qF5t(mnMl().Invoke(pen), points); };
                        break;
                    }
                case Instructions.GfxDrawMultiplePath:
                    {
                        var pen = DeserializePen();
                        var figures = DeserializePaths();
                        e = (graphics) => { graphics.aF5G(mnMl().Invoke(pen), figures); };
                        break;
                    }
                case Instructions.GfxDrawPath:
                    {
                        var pen = DeserializePen();
                        var path = DeserializePath();
                        e = (graphics) => { graphics.yF5q(mnMl().Invoke(pen), path); };
                        break;
                    }
                case Instructions.GfxDrawRect:
                    {
                        var pen = DeserializePen();
                        var rectangle = DeserializeRectangle();
                        e = (graphics) => { graphics.rF5z(mnMl().Invoke(pen), rectangle); };
                        break;
                    }
                case Instructions.GfxDrawRect1:
                    {
                        var pen = DeserializePen();
                        var x = DeserializeFromDouble();
                        var y = DeserializeFromDouble();
                        var width = DeserializeFromDouble();
                        var height = DeserializeFromDouble();
                        e = (graphics) => { graphics.rF5z(mnMl().Invoke(pen), x, y, width, height); };
                        break;
                    }
                case Instructions.GfxDrawRect2:
                    {
                        var pen = DeserializePen();
                        var x = DeserializeFromInt32();
                        var y = DeserializeFromInt32();
                        var width = DeserializeFromInt32();
                        var height = DeserializeFromInt32();
                        e = (graphics) => { graphics.rF5z(mnMl().Invoke(pen), x, y, width, height); };
                        break;
                    }
                case Instructions.GfxClear:
                    {
                        var color = DeserializeColor();
                        // Clear colors are passed straight through; neither transform applies to
                        // them.
                        e = (graphics) => { graphics.Clear(color); };
                        break;
                    }
                case Instructions.GfxResetTransform:
                    {
                        e = (graphics) => { graphics.MFQ1(); };
                        break;
                    }
                case Instructions.GfxTranslateTransform:
                    {
                        var dx = DeserializeFromDouble();
                        var dy = DeserializeFromDouble();
                        e = (graphics) => { graphics.jFQu(dx, dy); };
                        break;
                    }
                case Instructions.GfxTranslateTransform1:
                    {
                        var point = DeserializePoint();
                        e = (graphics) => { graphics.jFQu(point); };
                        break;
                    }
                case Instructions.GfxRotateTransform:
                    {
                        var angle = DeserializeFromDouble();
                        e = (graphics) => { graphics.vFQc(angle); };
                        break;
                    }

                case Instructions.GfxScaleTransform:
                    {
                        var scaleX = DeserializeFromDouble();
                        var scaleY = DeserializeFromDouble();
                        e = (graphics) => { graphics.NFQp(scaleX, scaleY); };
                        break;
                    }
                case Instructions.GfxSave:
                    {
                        var index = DeserializeFromInt32();
                        // The target's own state is captured only when the action runs and is
                        // stored under the recorded index.
                        e = (graphics) => SaveGraphicsState(graphics, index);
                        break;
                    }
                case Instructions.GfxRestore:
                    {
                        var index = DeserializeFromInt32();
                        // Looks up the state stored by the GfxSave that carried the same index, so
                        // a restore must replay after its save.
                        e = (graphics) => graphics.MF5f(savedStates[index]);
                        break;
                    }
                case Instructions.GfxDispose:
                    throw new ArgumentOutOfRangeException(nameof(itype));
            }

            drawActions.Add(e);
        }

        /// <summary>
        /// Keeps the target's state under the recorded index. A second replay onto a target
        /// overwrites the entry with that target's new state.
        /// </summary>
        private void SaveGraphicsState(lrbk.FrbA graphics, int index)
        {
            var state = graphics.Save();
            savedStates[index] = state;
        }

        /// <summary>
        /// Values count up from 0 in declaration order: GfxClear is 0, GfxDrawLine 3, GfxSave 21,
        /// and GfxTranslateTransform1 is 25. Inserting or reordering members renumbers the opcodes
        /// in every stored stream.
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
        /// Carries a save index as its native object so that MF5f can unbox it and write it back.
        /// </summary>
        private class SaveState : Brbv.Jrbh, ttR.INativeWrapper
        {
            private readonly object _state;

            public object NativeObject => _state;
            public SaveState(int value)
            {
                _state = value;
            }
        }

        /// <summary>
        /// Written as one byte, numbered from 0 in declaration order: AxSolidBrush is 0,
        /// AxLinearGradientBrush 1, PathDataTypeArc 3, PathDataTypeLine 7. Reordering members
        /// breaks stored brush and path data.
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
    }
}
