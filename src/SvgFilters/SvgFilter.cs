/*
 * Builds an SVG filter as an ordered list of primitives joined by named results, and can read such
 * a list back into a drop-shadow description. The static factories fill Primitives and the results
 * table for a shadow, an offset-plus-blur or a colour matrix. TryGetShadow and TryGetSpreadShadow
 * go the other way: each takes the first offset, blur, colour-matrix, composite or morphology
 * entry and turns it into a uxqN. ToXml writes the region and then every primitive in list order.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using FilterResults;

namespace SvgFilters
{
	public class SvgFilter
	{
		/// <summary>
		/// Order matters: ToXml emits the primitives in this order, and the factories append them
		/// so that each step reads a result written by an earlier step.
		/// </summary>
		internal readonly List<uxa5.gxag> Primitives;

		private readonly Dictionary<string, FilterResult> results;

		public bool Enabled;

		private gxqi.Qxqy region;

		/// <summary>
		/// Maps a base result name to the latest version number and the generated key that version
		/// is stored under in results.
		/// </summary>
		private readonly Dictionary<string, ValueTypes.ValuePair<int, string>> resultVersions;

		internal SvgFilter()
		{
			VxDz.txDm.oWct5B();
			region = gxqi.Qxqy.BWy2;
			Primitives = new List<uxa5.gxag>();
			results = new Dictionary<string, FilterResult>();
			resultVersions = new Dictionary<string, ValueTypes.ValuePair<int, string>>();
		}

		private string NextResultName(string name)
		{
			// The first clash for a name gets version 0 and each later one the previous number
			// plus one, so keys from the same base never repeat.
			int version = 0;
			if (resultVersions.ContainsKey(name))
			{
				version = resultVersions[name].First + 1;
			}
			string value = string.Format(wxDc.FxDB.bJku(538288), name, version);
			resultVersions[name] = new ValueTypes.ValuePair<int, string>(version, value);
			return value;
		}

		internal FilterResult GetResult(string name, bool forOutput)
		{
			if (!results.ContainsKey(name))
			{
				FilterResult created = new FilterResult();
				created.Name = name;
				results[name] = created;
				return created;
			}
			// Later lookups go to the newest versioned result for the name, not the first one
			// created.
			string key = resultVersions.ContainsKey(name) ? resultVersions[name].Second : name;
			FilterResult result = results[key];
			// A result may have one producer and one consumer; when the needed side is already
			// filled, a fresh versioned result is created in its place.
			bool taken = forOutput ? result.Producer != null : result.Consumer != null;
			if (taken)
			{
				key = NextResultName(name);
				result = new FilterResult();
				result.Name = key;
				results[key] = result;
			}
			return result;
		}

		public bool TryGetShadow(nxAg.NxAU color, out Uxqk.uxqN shadow)
		{
			global::Geometry.Vector2D offset = GetOffset();
			List<FxaY.kxaF> composites = Wgh.zgc.ITqD<FxaY.kxaF>(Wgh.zgc.ATu5<FxaY.kxaF>(Primitives));
			ApplyColorMatrix(ref color);
			double blurRadius = GetBlurRadius();
			// An Arithmetic composite whose input name holds the marker text cannot be expressed
			// as a plain shadow, so the call fails with a placeholder that has blur 10 and no
			// colour.
			if (Wgh.zgc.WTqi<FxaY.kxaF>(composites, composite => composite.hWiY == Quaratia.Platform.Drawing.PorterDuffOperation.Arithmetic && composite.DWi6.Name.Contains(wxDc.FxDB.bJku(558930))))
			{
				shadow = new Uxqk.uxqN(false, 0.0, 0.0, 10.0, 0.0, null);
				return false;
			}
			shadow = new Uxqk.uxqN(true, offset.X, offset.Y, blurRadius, 0.0, color);
			return true;
		}

		private double GetBlurRadius()
		{
			double result = 0.0;
			List<TxaJ.mxak> blurs = Wgh.zgc.ITqD<TxaJ.mxak>(Wgh.zgc.ATu5<TxaJ.mxak>(Primitives));
			if (Wgh.zgc.PTqx<TxaJ.mxak>(blurs))
			{
				// The factories store half the blur radius in dWin, so doubling it gives the
				// radius back: a BlurRadius of 8 is stored as 4 and read back as 8.
				result = Wgh.zgc.First<TxaJ.mxak>(blurs).dWin * 2.0;
			}
			return result;
		}

		private void ApplyColorMatrix(ref nxAg.NxAU color)
		{
			List<bxal.Jxar> matrices = Wgh.zgc.ITqD<bxal.Jxar>(Wgh.zgc.ATu5<bxal.Jxar>(Primitives));
			if (Wgh.zgc.PTqx<bxal.Jxar>(matrices))
			{
				// Only the first colour matrix changes the colour, through its oWif.
				color = Wgh.zgc.First<bxal.Jxar>(matrices).oWif(color);
			}
		}

		private global::Geometry.Vector2D GetOffset()
		{
			global::Geometry.Vector2D result = global::Geometry.Vector2D.Zero;
			List<rxaN.Exa3> offsets = Wgh.zgc.ITqD<rxaN.Exa3>(Wgh.zgc.ATu5<rxaN.Exa3>(Primitives));
			if (Wgh.zgc.PTqx<rxaN.Exa3>(offsets))
			{
				result = Wgh.zgc.First<rxaN.Exa3>(offsets).RWiS;
			}
			return result;
		}

		public bool TryGetSpreadShadow(nxAg.NxAU color, out Uxqk.uxqN shadow)
		{
			global::Geometry.Vector2D offset = global::Geometry.Vector2D.Zero;
			List<rxaN.Exa3> offsets = Wgh.zgc.ITqD<rxaN.Exa3>(Wgh.zgc.ATu5<rxaN.Exa3>(Primitives));
			if (Wgh.zgc.PTqx<rxaN.Exa3>(offsets))
			{
				offset = Wgh.zgc.First<rxaN.Exa3>(offsets).RWiS;
			}
			double spread = 0.0;
			List<QxaV.xxaP> morphologies = Wgh.zgc.ITqD<QxaV.xxaP>(Wgh.zgc.ATu5<QxaV.xxaP>(Primitives));
			if (Wgh.zgc.PTqx<QxaV.xxaP>(morphologies))
			{
				// The list is known to be non-empty here, so this rejects it whenever any
				// morphology has TWic set.
				if (!Wgh.zgc.WTqi<QxaV.xxaP>(morphologies, x => !x.TWic) || Wgh.zgc.WTqi<QxaV.xxaP>(morphologies, x => x.TWic))
				{
					shadow = new Uxqk.uxqN(false, 0.0, 0.0, 10.0, 0.0, null);
					return false;
				}
				// Only the first morphology's AWiN becomes the spread.
				spread = Wgh.zgc.First<QxaV.xxaP>(morphologies).AWiN;
			}
			ApplyColorMatrix(ref color);
			double blurRadius = GetBlurRadius();
			shadow = new Uxqk.uxqN(true, offset.X, offset.Y, blurRadius, spread, color);
			return true;
		}

		private FilterResult AddResult(string name)
		{
			FilterResult result = new FilterResult();
			result.Name = name;
			results[name] = result;
			return result;
		}

		public static SvgFilter CreateShadow(object parameters)
		{
			SvgFilter filter = new SvgFilter();
			// parameters must be a uxqN, or the cast throws.
			Uxqk.uxqN shadow = (Uxqk.uxqN)parameters;
			FilterResult source = filter.AddResult(wxDc.FxDB.bJku(538312));
			FilterResult offsetResult = filter.AddResult(wxDc.FxDB.bJku(538338));
			filter.AddResult(wxDc.FxDB.bJku(538376));
			FilterResult compositeResult = filter.AddResult(wxDc.FxDB.bJku(538402));
			FilterResult blurResult = filter.AddResult(wxDc.FxDB.bJku(538436));
			filter.Primitives.Add(new rxaN.Exa3
			{
				FWid = source,
				mWi9 = offsetResult,
				RWiS = shadow.vW0U()
			});
			filter.Primitives.Add(new TxaJ.mxak
			{
				FWid = offsetResult,
				mWi9 = blurResult,
				dWin = shadow.BlurRadius * 0.5
			});
			// Atop composites the blurred copy against the unshifted source.
			filter.Primitives.Add(new FxaY.kxaF
			{
				DWi6 = blurResult,
				FWid = source,
				mWi9 = compositeResult,
				hWiY = Quaratia.Platform.Drawing.PorterDuffOperation.Atop
			});
			// Scales a channel value into the matrix: 255 becomes 1.0 and 128 becomes about 0.502.
			double scale = 0.00392156862745098;
			double[][] matrix = new double[4][];
			matrix[0] = new double[5];
			// Each colour row has only its last, constant column set, so the output red, green and
			// blue are the shadow colour whatever the input. The alpha row keeps only the input
			// alpha, scaled by the colour's alpha.
			matrix[0][4] = shadow.Color.R * scale;
			matrix[1] = new double[5];
			matrix[1][4] = shadow.Color.OmoQ() * scale;
			matrix[2] = new double[5];
			matrix[2][4] = shadow.Color.B * scale;
			matrix[3] = new double[5];
			matrix[3][3] = shadow.Color.A * scale;
			filter.Primitives.Add(new bxal.Jxar
			{
				FWid = compositeResult,
				JWie = matrix
			});
			return filter;
		}

		internal void SetRegion(gxqi.Qxqy value)
		{
			region = value;
		}

		public static SvgFilter CreateOffsetBlur(object parameters)
		{
			SvgFilter result = new SvgFilter();
			FilterResult source = result.AddResult(wxDc.FxDB.bJku(538312));
			FilterResult offsetResult = result.AddResult(wxDc.FxDB.bJku(538338));
			result.Primitives.Add(new rxaN.Exa3
			{
				FWid = source,
				mWi9 = offsetResult,
				RWiS = ((Uxqk.uxqN)parameters).vW0U()
			});
			// No output result is set on this blur, unlike the one built in CreateShadow.
			result.Primitives.Add(new TxaJ.mxak
			{
				FWid = offsetResult,
				dWin = ((Uxqk.uxqN)parameters).BlurRadius * 0.5
			});
			return result;
		}

		public static SvgFilter CreateColorMatrix(object parameters)
		{
			SvgFilter result = new SvgFilter();
			// parameters must be an object array whose first four items are double arrays; these
			// become the matrix rows.
			FilterResult input = result.AddResult(wxDc.FxDB.bJku(538468));
			double[][] matrix = new double[4][]
			{
				(double[])((object[])parameters)[0],
				(double[])((object[])parameters)[1],
				(double[])((object[])parameters)[2],
				(double[])((object[])parameters)[3]
			};
			result.Primitives.Add(new bxal.Jxar
			{
				FWid = input,
				JWie = matrix
			});
			return result;
		}

		public XElement ToXml()
		{
			XElement xElement = new XElement(sxQR.CWidgetBase.PrimaryNamespace + wxDc.FxDB.bJku(287686));
			// When LWyC holds, a fixed box is written, from -0.5 to +2.0 in each direction, with
			// its own units value; otherwise the region's own coordinates are written.
			if (region.LWyC())
			{
				Nxuv.vxu2.bWR0(xElement, wxDc.FxDB.bJku(80828), -0.5);
				Nxuv.vxu2.bWR0(xElement, wxDc.FxDB.bJku(80834), -0.5);
				Nxuv.vxu2.bWR0(xElement, wxDc.FxDB.bJku(80840), 2.0);
				Nxuv.vxu2.bWR0(xElement, wxDc.FxDB.bJku(80854), 2.0);
				Nxuv.vxu2.DWRv(xElement, wxDc.FxDB.bJku(538498), wxDc.FxDB.bJku(538524));
			}
			else
			{
				Nxuv.vxu2.fWRT(xElement, wxDc.FxDB.bJku(80828), region.X);
				Nxuv.vxu2.fWRT(xElement, wxDc.FxDB.bJku(80834), region.Y);
				Nxuv.vxu2.fWRT(xElement, wxDc.FxDB.bJku(80840), region.Width);
				Nxuv.vxu2.fWRT(xElement, wxDc.FxDB.bJku(80854), region.Height);
				Nxuv.vxu2.DWRv(xElement, wxDc.FxDB.bJku(538498), wxDc.FxDB.bJku(537842));
			}
			sxQR.CWidgetBase.AssignNewId(xElement, wxDc.FxDB.bJku(287686));
			foreach (uxa5.gxag primitive in Primitives)
			{
				xElement.Add(primitive.qChn());
			}
			return xElement;
		}
	}
}
