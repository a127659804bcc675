/*
 * Records drawing calls as a binary instruction stream and exposes that stream as an image. Each
 * drawing method writes one opcode byte through WriteInstruction, then its operands through the
 * Serialize helpers in drKR.cs. ReadInstruction reads the operands back in the same order, so the
 * write order here and the read order there must change together. Save and MF5f share the
 * saveCount index, which pairs every recorded restore with the save it undoes. The image members
 * either hand out the raw recorded bytes or replay them onto a fresh target and return PNG data.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace orK9
{
    /// <summary>
    /// Graphics stream implementation.
    /// </summary>
    public partial class drKR
    {
        #region IAxGraphics Members

        public void Dispose()
        {
        }

        /// <summary>
        /// Writes GfxRestore followed by the int carried in the state. The state must be one whose
        /// NativeObject unboxes to an int, such as the SaveState returned by Save, or the cast
        /// throws. On replay this index selects the target state that was stored when the matching
        /// GfxSave ran.
        /// </summary>
        public void MF5f(Brbv.Jrbh state)
        {
            WriteInstruction(Instructions.GfxRestore);
            SerializeToInt32((int)state.NativeObject);
        }

        /// <summary>
        /// Each call takes the next index from saveCount, which only grows. The first save gets 0
        /// and the second gets 1, and restoring the first writes 0 again. The same index is written
        /// after GfxSave and kept in the returned SaveState, so MF5f can write it back.
        /// </summary>
        public Brbv.Jrbh Save()
        {
            WriteInstruction(Instructions.GfxSave);
            var n = saveCount;
            saveCount++;
            int a = n;
            SerializeToInt32(a);
            return new SaveState(a);
        }

        /// <summary>
        /// The color is written as four 16-bit values, so the whole instruction is 9 bytes
        /// including the opcode.
        /// </summary>
        public void Clear(XrKJ.WrKo color)
        {
            WriteInstruction(Instructions.GfxClear);
            SerializeColor(color);
        }

        public void uF54(Rendering.Stroke pen, DrxM.prxs rectangle)
        {
            WriteInstruction(Instructions.GfxDrawEllipse);
            SerializePen(pen);
            SerializeToRectangle(rectangle);
        }

        /// <summary>
        /// This overload and the double overload both write the pen and then four doubles: 1 opcode
        /// + 8 width + 8 color + 32 coordinates = 49 bytes. Only the opcode, GfxDrawLine or
        /// GfxDrawLine1, tells replay which overload to call on the target.
        /// </summary>
        public void dF52(Rendering.Stroke pen, irxv.srxh start, irxv.srxh end)
        {
            WriteInstruction(Instructions.GfxDrawLine);
            SerializePen(pen);
            SerializeToPoint(start);
            SerializeToPoint(end);
        }

        public void dF52(Rendering.Stroke pen, double x1, double y1, double x2, double y2)
        {
            WriteInstruction(Instructions.GfxDrawLine1);
            SerializePen(pen);
            SerializeToDouble(x1);
            SerializeToDouble(y1);
            SerializeToDouble(x2);
            SerializeToDouble(y2);
        }

        /// <summary>
        /// SerializePoints stores the point count as 16 bits, so only arrays shorter than 65536
        /// points read back with the same length.
        /// </summary>
        public void qF5t(Rendering.Stroke pen, irxv.srxh[] points)
        {
            WriteInstruction(Instructions.GfxDrawLines);
            SerializePen(pen);
            SerializePoints(points);
        }

        /// <summary>
        /// The path count is also stored as 16 bits, and each path carries its own 16-bit segment
        /// count.
        /// </summary>
        public void aF5G(Rendering.Stroke pen, List<ShapeGeometry.ShapePath> paths)
        {
            WriteInstruction(Instructions.GfxDrawMultiplePath);
            SerializePen(pen);
            SerializePaths(paths);
        }

        public void yF5q(Rendering.Stroke pen, ShapeGeometry.ShapePath path)
        {
            WriteInstruction(Instructions.GfxDrawPath);
            SerializePen(pen);
            SerializePath(path);
        }

        public void rF5z(Rendering.Stroke pen, DrxM.prxs rectangle)
        {
            WriteInstruction(Instructions.GfxDrawRect);
            SerializePen(pen);
            SerializeToRectangle(rectangle);
        }

        /// <summary>
        /// Writes the same operand layout as the rectangle overload (four doubles). It gets a
        /// separate opcode so that replay calls the matching overload.
        /// </summary>
        public void rF5z(Rendering.Stroke pen, double x, double y, double width, double height)
        {
            WriteInstruction(Instructions.GfxDrawRect1);
            SerializePen(pen);
            SerializeToDouble(x);
            SerializeToDouble(y);
            SerializeToDouble(width);
            SerializeToDouble(height);
        }

        /// <summary>
        /// Writes four 32-bit ints instead of doubles, so the rectangle takes 16 bytes rather than
        /// 32. Replay reads it back through GfxDrawRect2 and calls the int overload.
        /// </summary>
        public void rF5z(Rendering.Stroke pen, int x, int y, int width, int height)
        {
            WriteInstruction(Instructions.GfxDrawRect2);
            SerializePen(pen);
            SerializeToInt32(x);
            SerializeToInt32(y);
            SerializeToInt32(width);
            SerializeToInt32(height);
        }

        public void MnMI(zrxP.Erx4 a)
        {
            WriteInstruction(Instructions.GfxExcludeClip);
            RnM7(a);
        }

        public void YFQo(PrKP.xrK4 brush, DrxM.prxs rectangle)
        {
            WriteInstruction(Instructions.GfxFillEllipse);
            SerializeBrush(brush);
            SerializeToRectangle(rectangle);
        }

        public void GFQl(PrKP.xrK4 brush, List<ShapeGeometry.ShapePath> paths)
        {
            WriteInstruction(Instructions.GfxFillMultiplePath);
            SerializeBrush(brush);
            SerializePaths(paths);
        }

        public void kFQ9(PrKP.xrK4 brush, ShapeGeometry.ShapePath path)
        {
            WriteInstruction(Instructions.GfxFillPath);
            SerializeBrush(brush);
            SerializePath(path);
        }

        /// <summary>
        /// With a solid brush this instruction is 42 bytes: 1 opcode, 1 brush type, 8 color, 32
        /// rectangle. SerializeBrush accepts only solid and linear-gradient brushes and throws for
        /// any other kind.
        /// </summary>
        public void FFQD(PrKP.xrK4 brush, DrxM.prxs rectangle)
        {
            WriteInstruction(Instructions.GfxFillRect);
            SerializeBrush(brush);
            SerializeToRectangle(rectangle);
        }

        public void FFQD(PrKP.xrK4 brush, double x, double y, double width, double height)
        {
            WriteInstruction(Instructions.GfxFillRect1);
            SerializeBrush(brush);
            SerializeToDouble(x);
            SerializeToDouble(y);
            SerializeToDouble(width);
            SerializeToDouble(height);
        }

        public void FFQD(PrKP.xrK4 brush, int x, int y, int width, int height)
        {
            WriteInstruction(Instructions.GfxFillRect2);
            SerializeBrush(brush);
            SerializeToInt32(x);
            SerializeToInt32(y);
            SerializeToInt32(width);
            SerializeToInt32(height);
        }

        /// <summary>
        /// Each rectangle becomes its own GfxFillRect instruction, with the brush serialized again
        /// every time. An empty array writes nothing. A null array throws when Length is read.
        /// </summary>
        public void cFQL(PrKP.xrK4 brush, params DrxM.prxs[] rects)
        {
            var array = rects;
            for (int i = 0; i < array.Length; i++)
            {
                var rectangle = array[i];
                FFQD(brush, rectangle);
            }
        }

        /// <summary>
        /// Has no operands, so only the opcode byte is written.
        /// </summary>
        public void MFQ1() => WriteInstruction(Instructions.GfxResetTransform);

        public void vFQc(double angle)
        {
            WriteInstruction(Instructions.GfxRotateTransform);
            SerializeToDouble(angle);
        }

        public void NFQp(double scaleX, double scaleY)
        {
            WriteInstruction(Instructions.GfxScaleTransform);
            SerializeToDouble(scaleX);
            SerializeToDouble(scaleY);
        }

        public void SetOpacity(double value)
        {
            WriteInstruction(Instructions.GfxSetOpacity);
            SerializeToDouble(value);
        }

        /// <summary>
        /// This overload and the point overload below both store two doubles. They differ only in
        /// opcode, which makes replay call the same overload that was recorded.
        /// </summary>
        public void jFQu(double dx, double dy)
        {
            WriteInstruction(Instructions.GfxTranslateTransform);
            SerializeToDouble(dx);
            SerializeToDouble(dy);
        }

        public void jFQu(irxv.srxh p)
        {
            WriteInstruction(Instructions.GfxTranslateTransform1);
            SerializeToPoint(p);
        }
        #endregion
        #region IAxImage Members

        public bool HFQK() => false;

        public Quaratia.Platform.AxImageFormat AFQ3() => Quaratia.Platform.AxImageFormat.AxGfx;

        public long nFQY() => _reservedLength;

        public xrnm.wrnp Size => _size;

        /// <summary>
        /// Size is cast to int, which truncates toward zero; a width of 99.7 reports 99.
        /// </summary>
        public int Width
        {
            get
            {
                var size = Size;
                return (int)size.Width;
            }
        }

        public int Height
        {
            get
            {
                var size = Size;
                return (int)size.Height;
            }
        }

        public double EFQd() => _xheight;

        /// <summary>
        /// Counts the whole loaded buffer, header included, not just the instruction bytes.
        /// </summary>
        public long OFQm() => instructionDataStream.Length;

        /// <summary>
        /// AxGfx returns a copy of every byte loaded into instructionDataStream, header included.
        /// Png replays this drawing onto a new target of the recorded Size and encodes the result.
        /// </summary>
        public Stream IFQN(Quaratia.Platform.AxImageFormat format, bool adjustForHighDpi = false)
        {
            switch (format)
            {
                case Quaratia.Platform.AxImageFormat.AxGfx:
                    {
                        Stream streamOut = B7o.O78.jq5V().uF7r();
                        // The current position is saved because lnMY parses from wherever the
                        // buffer stands. Before the first replay that is just past the header.
                        // Leaving the position at the end after CopyTo would make a later lnMY
                        // find no instructions.
                        var pos = instructionDataStream.Position;
                        instructionDataStream.Seek(0L, SeekOrigin.Begin);
                        instructionDataStream.CopyTo(streamOut);
                        instructionDataStream.Seek(pos, SeekOrigin.Begin);
                        return streamOut;
                    }

                case Quaratia.Platform.AxImageFormat.Png:
                    {
                        // The target is created at the recorded Size, and this stream is drawn
                        // onto it at the origin, so no scaling is applied.
                        lrbk.FrbA target = yrbn.Trbx.nn06(B7o.O78.oqyr(), Quaratia.Platform.RichTextServices.LineHeightOptions.Default, Size, true);
                        target.YFQM(this, new irxv.srxh(0d, 0d));
                        BrbP.Jrb4 image = yrbn.Trbx.Fn0s(B7o.O78.oqyr(), target);
                        // The intermediate image is disposed after its PNG stream is produced,
                        // whether or not producing it throws.
                        try
                        {
                            return image.IFQN(Quaratia.Platform.AxImageFormat.Png, false);
                        }
                        finally
                        {
                            if (image != null)
                            {
                                image.Dispose();
                            }
                        }
                    }

                default:
                    // Any format other than AxGfx and Png is rejected.
                    throw new ArgumentOutOfRangeException(nameof(format));
            }
        }

        /// <summary>
        /// A recorded drawing is not written to a stream this way (build A's SAQD.sAQ7.IFNL and
        /// build C's PxAo.FxAY.Save throw the same); IFQN gives its data.
        /// </summary>
        public void XFQI(Stream stream, Quaratia.Platform.AxImageFormat format, bool leaveOpen = false) => throw new NotSupportedException();
        #endregion
        #region IAxImageSource Members

        public RrbM.drbs Source
        {
            get => _source;
            set => _source = value;
        }
        #endregion

        #region IAxAccessibleElement Members

        public string Name
        {
            get => _name;
            set => _name = value;
        }
        #endregion
    }
}
