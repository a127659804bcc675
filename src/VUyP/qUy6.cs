/*
 * Converts images between encoded streams, cacheable image sources and files, and scales image
 * sizes by resolution. Most helpers cast their object argument to xAkT and encode it with bFNq.
 * The resulting stream is then either decoded back through the image service from B12G.C123.D1px,
 * or wrapped in a CacheableImageSource that carries a name from ELQe and the image's dpi. When
 * encoding fails, the source-building methods fall back to Png. A chunk filter rewrites a
 * PNG-style byte stream without selected chunk types, and the size helpers divide or multiply by a
 * dpi factor taken against 96.
 */
namespace VUyP
{
  using System;
  using System.IO;
  using System.Linq;
  using System.Text;
  using Quaratia.Platform;
  using xAkU;
  using EAkj;
  using Size2D = global::Geometry.Size2D;
  using SAQD;
  using KABK;
  using eAZd;
  using YVS5;
  using bVak;
  using pA5n = global::Geometry.Rect;
  using lLQ0;
  using SOWk;
  using Utilities.Numerics;

  public static class qUy6
  {
    /// <summary>
    /// Static flag that fU1V reports and that the setter delegate built in fU1V writes.
    /// </summary>
    public static bool SU1O;
    /// <summary>
    /// Filled by the static constructor; zU1y treats a dpi within 0.1 of any entry as standard.
    /// </summary>
    private static readonly double[] StandardDpis;

    public static xAkT NUy5(this object image)
    {
      return IUy8(image, AxImageFormat.Png);
    }

    public static xAkT YUy4(this object image)
    {
      return IUy8(image, AxImageFormat.Bmp);
    }

    public static xAkT IUy8(this object image, AxImageFormat format)
    {
      xAkT converted = null;
      Stream stream = ((xAkT) image).bFNq(format, false);
      try
      {
        // Decodes the freshly encoded stream back into a new image, so the result is a re-encoded
        // copy in the requested format.
        converted = B12G.C123.D1px().zFNC(stream, false, true);
      }
      finally
      {
        // Runs even when decoding throws, and only after zFNC has read the stream.
        stream?.Dispose();
      }
      return converted;
    }

    public static CacheableImageSource YUyJ(this object image)
    {
      return new CacheableImageSource(((xAkT) image).bFNq(AxImageFormat.Png, false), ELQe.ULf1(2594), (string) null, true);
    }

    public static void AUy2(this object image, object path, AxImageFormat format)
    {
      // FileMode.Create replaces any existing file at the path.
      using (FileStream fileStream = new FileStream((string) path, FileMode.Create))
      {
        ((xAkT) image).IFNL((Stream) fileStream, format, false);
        fileStream.Flush();
        fileStream.Close();
      }
    }

    public static CacheableImageSource YUyp(this object image, string name = "", double dpi = -1.0, bool flag = true)
    {
      if (image == null)
        return CacheableImageSource.Empty;
      CacheableImageSource result;
      AxImageFormat format = ((xAkT) image).RFNy();
      Stream stream;
      // In-memory bitmaps are always re-encoded as Png, with the matching name and format.
      if (((xAkT) image).RFNy() == AxImageFormat.MemoryBmp)
      {
        stream = ((xAkT) image).bFNq(AxImageFormat.Png, false);
        name = ELQe.ULf1(2594);
        format = AxImageFormat.Png;
      }
      else
      {
        try
        {
          stream = ((xAkT) image).bFNq(((xAkT) image).RFNy(), false);
          if (((xAkT) image).RFNy() == AxImageFormat.AxGfx)
            name = ELQe.ULf1(2618);
        }
        catch (Exception)
        {
          // If encoding in the image's own format throws, the method falls back to a Png stream.
          stream = ((xAkT) image).bFNq(AxImageFormat.Png, false);
          name = ELQe.ULf1(2594);
          format = AxImageFormat.Png;
        }
      }
      result = new CacheableImageSource(stream, name, format, ((xAkT) image).Size, (string) null, flag);
      double resolution;
      // -1.0 is the default and means "use the image's own resolution from lFNA".
      if (dpi != -1.0)
        resolution = dpi;
      else
        resolution = ((xAkT) image).lFNA();
      result.SetDpi(resolution);
      return result;
    }

    public static CacheableImageSource uUyz(this object image, AxImageFormat format)
    {
      if (image == null)
        return CacheableImageSource.Empty;
      string str = "";
      // Formats other than the ones listed here keep an empty name.
      if (format == AxImageFormat.Jpg)
        str = ELQe.ULf1(71526);
      else if (format == AxImageFormat.Png || format == AxImageFormat.Tiff)
        str = ELQe.ULf1(2594);
      else if (format == AxImageFormat.AxGfx)
        str = ELQe.ULf1(2618);
      Stream stream;
      try
      {
        stream = ((xAkT) image).bFNq(format, false);
      }
      catch (Exception)
      {
        // On an encoding failure the stream is Png, and the name is switched to match it.
        stream = ((xAkT) image).bFNq(AxImageFormat.Png, false);
        str = ELQe.ULf1(2594);
      }
      CacheableImageSource result = new CacheableImageSource(stream, str, format, ((xAkT) image).Size, (string) null, true);
      result.SetDpi(((xAkT) image).lFNA());
      return result;
    }

    public static CacheableImageSource rU1x(this object source, bool flag = true)
    {
      return B12G.C123.D1px().zFNC((Stream) source, false, true).YUyp(string.Empty, -1.0, flag);
    }

    public static Stream wU1r(object source)
    {
      (source as Stream).Seek(0L, SeekOrigin.Begin);
      // Rewinds first because StripChunks copies from the current position; the three lookups name
      // the chunk types to drop.
      Stream stream = qUy6.StripChunks(source, ELQe.ULf1(377866), ELQe.ULf1(377878), ELQe.ULf1(377890));
      stream.Seek(0L, SeekOrigin.Begin);
      return stream;
    }

    private static Stream StripChunks(object source, params string[] targetChunks)
    {
      Stream input = (Stream) source;
      input.Seek(0L, SeekOrigin.Begin);
      byte[] buffer = new byte[4];
      Stream stream = B12G.C123.O127().fLpT();
      // The 8-byte signature is copied unchanged before chunk parsing starts.
      qUy6.CopyBytes(source, stream, 0, 8);
      long written = 8;
      long end = input.Length - written;
      while (written < end)
      {
        if (input.Read(buffer, 0, 4) < 4)
          break;
        byte[] lengthBytes = new byte[4];
        lengthBytes[0] = buffer[0];
        lengthBytes[1] = buffer[1];
        lengthBytes[2] = buffer[2];
        lengthBytes[3] = buffer[3];
        // Chunk lengths are big-endian, so they are reversed on little-endian hosts before
        // ToInt32.
        if (BitConverter.IsLittleEndian)
          Array.Reverse(lengthBytes);
        int length = BitConverter.ToInt32(lengthBytes, 0);
        // A chunk occupies 4 length bytes, 4 type bytes, its data and a 4-byte CRC, so a length of
        // 13 gives 25.
        int chunkSize = 12 + length;
        input.Read(buffer, 0, 4);
        string chunkType = Encoding.ASCII.GetString(buffer);
        // On this chunk type, the header and everything left in the input are copied verbatim and
        // parsing stops.
        if (chunkType.Equals(ELQe.ULf1(377902)))
        {
          // Flips the bytes back to big-endian order so the header is written as it was read.
          if (BitConverter.IsLittleEndian)
            Array.Reverse(lengthBytes);
          stream.Write(lengthBytes, 0, 4);
          stream.Write(buffer, 0, 4);
          qUy6.CopyBytes(source, stream, 0, (int) (input.Length - input.Position));
          break;
        }
        if (Enumerable.Contains<string>(targetChunks, chunkType))
        {
          // Skips the data plus the 4-byte CRC; nothing is written for a dropped chunk.
          input.Seek((long) (length + 4), SeekOrigin.Current);
          continue;
        }
        if (BitConverter.IsLittleEndian)
          Array.Reverse(lengthBytes);
        stream.Write(lengthBytes, 0, 4);
        stream.Write(buffer, 0, 4);
        // Copies the data and CRC after the re-written length and type.
        qUy6.CopyBytes(source, stream, 0, length + 4);
        written += chunkSize;
      }
      stream.Flush();
      return stream;
    }

    private static void CopyBytes(object source, object target, int offset, int count)
    {
      byte[] buffer = new byte[16384];
      int copied = 0;
      while (copied < count)
      {
        // Reads at most 16384 bytes per pass and stops early when the source runs out.
        int read = (source as Stream).Read(buffer, offset, Math.Min(16384, count - copied));
        if (read <= 0)
          break;
        (target as Stream).Write(buffer, 0, read);
        copied += read;
      }
    }

    public static bool UU1c(this object graphics, object content, pA5n bounds, double scale = 1.0, fABu? option = null)
    {
      // Content that is not sAQ7 draws nothing and reports false.
      if (!(content is sAQ7 sizedGraphics))
        return false;
      // The scope from iAZm, set up with the bounds origin and the scale, is disposed right after
      // drawing.
      using (PAZt.iAZm(graphics, bounds.Location, scale, double.NaN))
        sizedGraphics.TAfs((PAk1) graphics, new Size2D?(bounds.Size));
      return true;
    }

    public static dVSP fU1V()
    {
      // Passes a setter that writes SU1O along with its current value.
      return dVSP.QVS4(new tVal<bool>(val => qUy6.SU1O = val), qUy6.SU1O);
    }

    public static bool xU1I(this object image)
    {
      return ((xAkT) image).lFNA().zU1y();
    }

    public static bool zU1y(this double dpi)
    {
      return qUy6.StandardDpis.Any<double>(standardDpi => NumericExtensions.IsNear(dpi, standardDpi, 0.1));
    }

    public static Size2D IU11(this object image)
    {
      xAkT source = (xAkT) image;
      // When j1p9 is true, only 144 dpi (within 0.1) halves the size.
      if (B12G.C123.j1p9())
        return NumericExtensions.IsNear(source.lFNA(), 144.0, 0.1) ? source.Size / 2.0 : source.Size;
      // The factor is dpi/96 rounded to two places and at least 1; for example, 192 dpi gives 2.0
      // and 120 gives 1.25. Non-standard dpi such as 72 leaves the size unchanged.
      return image.xU1I() ? source.Size / Math.Max(1.0, NumericExtensions.Round(source.lFNA() / 96.0, 2, MidpointRounding.AwayFromZero)) : source.Size;
    }

    public static Size2D pU1U(this object image)
    {
      xAkT source = (xAkT) image;
      if (B12G.C123.j1p9())
        return NumericExtensions.IsNear(source.lFNA(), 144.0, 0.1) ? source.Size * 2.0 : source.Size;
      // The inverse of IU11: it multiplies by the same factor, for example doubling the size at
      // 144 or 192 dpi.
      return image.xU1I() ? source.Size * Math.Max(1.0, NumericExtensions.Round(source.lFNA() / 96.0, 2, MidpointRounding.AwayFromZero)) : source.Size;
    }

    static qUy6()
    {
      qUy6.StandardDpis = new double[9]
      {
        96.0,
        120.0,
        144.0,
        168.0,
        192.0,
        216.0,
        240.0,
        288.0,
        336.0
      };
    }
  }
}
