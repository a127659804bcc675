/*
 * Builds XML elements for several filter primitives and counts how often paths wind around a
 * point. Each primitive's ToXml creates an element in the vector element namespace and sets
 * attributes through shared helpers. All but LrS9 finish with WriteReferences. IrSu can also apply
 * its colour matrix to a colour. FrSD gathers shapes from nested groups and picks a stroke
 * alignment from marker shapes, while FrSL adds up signed quadrant steps of path segments around a
 * point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace frSq
{
	public class IrSu : WrSU.FilterPrimitive
	{
		/// <summary>
		/// Rows 0 to 3 produce R, the EnQV channel, B and A; each row needs at least five entries
		/// because ApplyRow reads row[4].
		/// </summary>
		internal double[][] ec37;

		/// <summary>
		/// Every output channel is computed from the unchanged input colour, so the order of
		/// assignments does not matter. The double results are cast to int without clamping.
		/// </summary>
		internal XrKJ.WrKo tc3r(XrKJ.WrKo color)
		{
			XrKJ.WrKo result = default(XrKJ.WrKo);
			result.A = (int)ApplyRow(color, ec37[3]);
			result.R = (int)ApplyRow(color, ec37[0]);
			result.EnQV((int)ApplyRow(color, ec37[1]));
			result.B = (int)ApplyRow(color, ec37[2]);
			return result;
		}

		private double ApplyRow(XrKJ.WrKo color, double[] row)
		{
			// The fifth entry is an offset scaled by 255. For example, with R=100 and row
			// {0.5,0,0,0,0.1} the result is 50+25.5=75.5, which tc3r truncates to 75.
			return color.R * row[0] + color.lnQH() * row[1] + color.B * row[2] + color.A * row[3] + row[4] * 255.0;
		}

		public override System.Xml.Linq.XElement ToXml()
		{
			XElement xElement = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + fraD.xraI.qESJ(530888));
			MrnF.Trn1.LcuJ(xElement, fraD.xraI.qESJ(214688), fraD.xraI.qESJ(532716));
			StringBuilder stringBuilder = new StringBuilder();
			double[][] matrix = ec37;
			// Each value is followed by the separator, and each row adds one more, so a row
			// boundary shows up as a doubled separator.
			for (int i = 0; i < matrix.Length; i++)
			{
				double[] row = matrix[i];
				for (int j = 0; j < row.Length; j++)
				{
					stringBuilder.Append(hUM.aUs.f2Y2(row[j]));
					stringBuilder.Append(fraD.xraI.qESJ(3272));
				}
				stringBuilder.Append(fraD.xraI.qESJ(3272));
			}
			MrnF.Trn1.LcuJ(xElement, fraD.xraI.qESJ(533626), stringBuilder.ToString());
			WriteReferences(xElement);
			return xElement;
		}

		public IrSu()
		{
			Lraj.eraw.uYtZJ6();
		}
	}
}
namespace lrS3
{
	public class HrSG : WrSU.FilterPrimitive
	{
		/// <summary>
		/// Defaults to true and picks which of two strings ToXml writes.
		/// </summary>
		internal bool cc3G;
		internal double Vc3O;

		internal HrSG()
		{
			Lraj.eraw.uYtZJ6();
			cc3G = true;
			Vc3O = 0.0;
		}

		public override System.Xml.Linq.XElement ToXml()
		{
			XElement xElement = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + fraD.xraI.qESJ(531324));
			MrnF.Trn1.CcuS(xElement, fraD.xraI.qESJ(378438), Vc3O);
			MrnF.Trn1.LcuJ(xElement, fraD.xraI.qESJ(533690), cc3G ? fraD.xraI.qESJ(533710) : fraD.xraI.qESJ(538484));
			WriteReferences(xElement);
			return xElement;
		}
	}
}
namespace MrSf
{
	public class DrSd : WrSU.FilterPrimitive
	{
		internal irxv.srxh dc32;

		public override System.Xml.Linq.XElement ToXml()
		{
			XElement xElement = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + fraD.xraI.qESJ(531352));
			// Writes both coordinates of dc32 under the two given attribute names.
			SvgImport.Transforms.Transform.AssignCoordinates(xElement, dc32, fraD.xraI.qESJ(403908), fraD.xraI.qESJ(533726));
			WriteReferences(xElement);
			return xElement;
		}

		public DrSd()
		{
			Lraj.eraw.uYtZJ6();
		}
	}
}
namespace JrSi
{
	public class DrSX : WrSU.FilterPrimitive
	{
		internal double Oc3g;

		public override System.Xml.Linq.XElement ToXml()
		{
			XElement xElement = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + fraD.xraI.qESJ(531230));
			MrnF.Trn1.CcuS(xElement, fraD.xraI.qESJ(533734), Oc3g);
			WriteReferences(xElement);
			return xElement;
		}

		public DrSX()
		{
			Lraj.eraw.uYtZJ6();
		}
	}
}
namespace IrSR
{
	public class urSY : WrSU.FilterPrimitive
	{
		internal Quaratia.Platform.Drawing.PorterDuffOperation dc3Y;
		internal jrS6.FilterNode yc3n;
		/// <summary>
		/// The four optional values start as NaN, which marks them as unset so ToXml leaves out
		/// their attributes.
		/// </summary>
		private readonly double[] parameters;
		/// <summary>
		/// The two-way map lets Hc3q look up an operation by name and lets ToXml turn the operation
		/// back into its name.
		/// </summary>
		private static readonly TwoWayCollections.TwoWayDictionary<string, Quaratia.Platform.Drawing.PorterDuffOperation> operationsByName;

		/// <summary>
		/// A name that is not in the map is ignored and leaves dc3Y unchanged.
		/// </summary>
		internal void Hc3q(string name)
		{
			if (operationsByName.ContainsKey(name))
			{
				dc3Y = operationsByName[name];
			}
		}

		public override System.Xml.Linq.XElement ToXml()
		{
			XElement xElement = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + fraD.xraI.qESJ(530960));
			xElement.Add(yc3n.ToAttribute(fraD.xraI.qESJ(533762)));
			if (!global::MathUtilities.MathExtensions.IsNaN(parameters[0]))
			{
				MrnF.Trn1.CcuS(xElement, fraD.xraI.qESJ(538498), parameters[0]);
			}
			if (!global::MathUtilities.MathExtensions.IsNaN(parameters[1]))
			{
				MrnF.Trn1.CcuS(xElement, fraD.xraI.qESJ(538506), parameters[1]);
			}
			if (!global::MathUtilities.MathExtensions.IsNaN(parameters[2]))
			{
				MrnF.Trn1.CcuS(xElement, fraD.xraI.qESJ(538514), parameters[2]);
			}
			if (!global::MathUtilities.MathExtensions.IsNaN(parameters[3]))
			{
				MrnF.Trn1.CcuS(xElement, fraD.xraI.qESJ(538522), parameters[3]);
			}
			MrnF.Trn1.LcuJ(xElement, fraD.xraI.qESJ(533690), operationsByName.GetKeyFromValue(dc3Y));
			WriteReferences(xElement);
			return xElement;
		}

		public urSY()
		{
			Lraj.eraw.uYtZJ6();
			parameters = new double[4]
			{
				double.NaN,
				double.NaN,
				double.NaN,
				double.NaN
			};
		}
	}
}
namespace GrSI
{
	public class LrS9 : WrSU.FilterPrimitive
	{
		/// <summary>
		/// The list reference is readonly, but its contents may change; each node becomes one child
		/// element in ToXml.
		/// </summary>
		internal readonly List<jrS6.FilterNode> Jc3E;

		public override System.Xml.Linq.XElement ToXml()
		{
			XElement xElement = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + fraD.xraI.qESJ(531280));
			// Each layer is wrapped in its own child element. Unlike the other writers here, WriteReferences
			// is not called on this one.
			foreach (jrS6.FilterNode item in Jc3E)
			{
				XElement xElement2 = new XElement(Quaratia.View.Core.VectorElement.StandardNamespace + fraD.xraI.qESJ(531298));
				xElement2.Add(item.ToAttribute(fraD.xraI.qESJ(158568)));
				xElement.Add(xElement2);
			}
			return xElement;
		}

		public LrS9()
		{
			Lraj.eraw.uYtZJ6();
			Jc3E = new List<jrS6.FilterNode>();
		}
	}
}
namespace erSt
{
	public class FrSD : Quaratia.View.Core.VectorElement
	{
		public List<Quaratia.View.Core.VectorShape> Nc3F;

		/// <summary>
		/// Oc3u and its helpers read Nc3F, so it has to be filled here first; each call replaces
		/// the previous list.
		/// </summary>
		internal void Qc3e(IEnumerable<ArVF.grV1> items)
		{
			Nc3F = new List<Quaratia.View.Core.VectorShape>();
			CollectPaths(items, Nc3F);
		}

		/// <summary>
		/// Walks depth-first and keeps the original order. A group's children are searched
		/// recursively through JnNe, so shapes nested at any depth are collected.
		/// </summary>
		private static void CollectPaths(IEnumerable<ArVF.grV1> items, ICollection<Quaratia.View.Core.VectorShape> paths)
		{
			foreach (ArVF.grV1 item in items)
			{
				Quaratia.View.Core.VectorShape path = item as Quaratia.View.Core.VectorShape;
				if (path != null)
				{
					paths.Add(path);
				}
				crV3.crVG group = item as crV3.crVG;
				if (group != null)
				{
					CollectPaths(group.JnNe, paths);
				}
			}
		}

		/// <summary>
		/// The inner check runs first, so when both markers are present the result is Inwards; with
		/// neither it is Centered.
		/// </summary>
		public Quaratia.Platform.StrokeAlignment Oc3u(string name, DrxM.prxs sordaOuterFrame)
		{
			if (HasInnerMarker(name))
			{
				return Quaratia.Platform.StrokeAlignment.Inwards;
			}
			if (HasOuterMarker(name, sordaOuterFrame))
			{
				return Quaratia.Platform.StrokeAlignment.Outwards;
			}
			return Quaratia.Platform.StrokeAlignment.Centered;
		}

		private bool HasInnerMarker(string name)
		{
			return FHt.jHD.b2eI<Quaratia.View.Core.VectorShape>(Nc3F, new kHp.VHP<Quaratia.View.Core.VectorShape, bool>(elt => NameMatches(name, elt) && FillColorIs(elt, XrKJ.WrKo.WnfR())));
		}

		/// <summary>
		/// Needs two separate matches: a shape whose geometry passes Tc7I for the frame with a WnfR
		/// fill, and also a shape with this style class and a black fill.
		/// </summary>
		private bool HasOuterMarker(string name, DrxM.prxs sordaOuterFrame)
		{
			if (!FHt.jHD.b2eI<Quaratia.View.Core.VectorShape>(Nc3F, new kHp.VHP<Quaratia.View.Core.VectorShape, bool>(elt => elt.Geometry.Tc7I(sordaOuterFrame) && FillColorIs(elt, XrKJ.WrKo.WnfR()))))
			{
				return false;
			}
			return FHt.jHD.b2eI<Quaratia.View.Core.VectorShape>(Nc3F, new kHp.VHP<Quaratia.View.Core.VectorShape, bool>(elt => NameMatches(name, elt) && FillColorIs(elt, XrKJ.WrKo.Black)));
		}

		/// <summary>
		/// Uses string.Equals, so the match is exact and case-sensitive, and a null StyleClass
		/// gives false.
		/// </summary>
		private static bool NameMatches(object name, object element)
		{
			return ((string)name).Equals(((Quaratia.View.Core.VectorElement)element).StyleClass);
		}

		private static bool FillColorIs(object element, XrKJ.WrKo color)
		{
			// A null element or a fill that is not a PrSZ counts as no match.
			MrSQ.brSm fill = element != null ? ((Quaratia.View.Core.VectorShape)element).Fill : null;
			ArSa.PrSZ solidFill = fill as ArSa.PrSZ;
			if (solidFill == null)
			{
				return false;
			}
			return solidFill.dcim == color;
		}

		public FrSD()
		{
			Lraj.eraw.uYtZJ6();
		}
	}
}
namespace vrSc
{
	internal class FrSL
	{
		/// <summary>
		/// Whole turns, set in Add as mc3s divided by 4 and truncated; the public constructor sets
		/// it to 0.
		/// </summary>
		internal int zc3d;

		private int startQuadrant;

		private int endQuadrant;

		private bool isCounterClockwise;

		/// <summary>
		/// Signed count of quadrant steps: positive is counterclockwise, negative is clockwise.
		/// </summary>
		internal int mc3s;

		private irxv.srxh startPoint;

		private irxv.srxh endPoint;

		internal FrSL(irxv.srxh from, irxv.srxh to, bool computeDirection, bool counterClockwise = true)
		{
			Lraj.eraw.uYtZJ6();
			zc3d = 0;
			startQuadrant = bc3S(from);
			endQuadrant = bc3S(to);
			startPoint = from;
			endPoint = to;
			if (computeDirection)
			{
				// Subtraction binds before ^, so this is from ^ (to - from); a zero result counts
				// as counterclockwise.
				isCounterClockwise = (from ^ to - from) >= 0.0;
			}
			else
			{
				isCounterClockwise = counterClockwise;
			}
			int num = startQuadrant;
			int num2 = endQuadrant;
			// Unwraps the quadrant jump. Counterclockwise from 3 to 0 gives 4-3=1, and clockwise
			// from 0 to 3 gives -1-0=-1.
			if (endQuadrant < startQuadrant && isCounterClockwise)
			{
				num2 += 4;
			}
			if (endQuadrant > startQuadrant && !isCounterClockwise)
			{
				num2 -= 4;
			}
			mc3s = num2 - num;
		}

		private FrSL()
		{
			Lraj.eraw.uYtZJ6();
		}

		/// <summary>
		/// Quadrants 0 to 3 go counterclockwise starting at X&gt;0,Y&gt;0. A point on the positive
		/// X axis falls in 3, and the origin falls in 2.
		/// </summary>
		internal static int bc3S(irxv.srxh point)
		{
			if (point.X > 0.0)
			{
				if (point.Y > 0.0)
				{
					return 0;
				}
				return 3;
			}
			if (point.Y > 0.0)
			{
				return 1;
			}
			return 2;
		}

		/// <summary>
		/// True when the steps make whole turns, including zero, or when the segment starts and
		/// ends in the same quadrant.
		/// </summary>
		internal bool Fc35()
		{
			if (mc3s % 4 == 0)
			{
				return true;
			}
			return startQuadrant == endQuadrant;
		}

		internal FrSL qc3y(FrSL next)
		{
			// Distance from this end quadrant to the next start quadrant. End 3 to start 0 gives
			// 1, a +1 bridge; end 0 to start 3 gives 3, a -1 bridge; 0 or 2 returns null.
			int gap = global::MathUtilities.MathExtensions.Mod(next.startQuadrant + 4 - endQuadrant, 4);
			if (gap == 1)
			{
				FrSL bridge = new FrSL();
				bridge.startQuadrant = endQuadrant;
				bridge.endQuadrant = next.startQuadrant;
				bridge.mc3s = 1;
				bridge.zc3d = 0;
				bridge.isCounterClockwise = true;
				bridge.endPoint = next.startPoint;
				bridge.startPoint = endPoint;
				return bridge;
			}
			if (gap == 3)
			{
				FrSL bridge = new FrSL();
				bridge.startQuadrant = endQuadrant;
				bridge.endQuadrant = next.startQuadrant;
				bridge.mc3s = -1;
				bridge.zc3d = 0;
				bridge.isCounterClockwise = false;
				bridge.endPoint = next.startPoint;
				bridge.startPoint = endPoint;
				return bridge;
			}
			return null;
		}

		internal FrSL Add(FrSL other)
		{
			// When the segments meet at the same point but in different quadrants, the one-step
			// bridge is added first so no step is lost.
			if (other.startQuadrant != endQuadrant && endPoint == other.startPoint)
			{
				return Add(qc3y(other).Add(other));
			}
			int num = mc3s + other.mc3s;
			// Truncates toward zero: 5 steps give 1 turn, -5 give -1 and 3 give 0.
			int num2 = (int)Math.Truncate((decimal)(num / 4.0));
			FrSL result = new FrSL();
			result.startQuadrant = startQuadrant;
			result.endQuadrant = other.endQuadrant;
			result.mc3s = num;
			result.zc3d = num2;
			result.isCounterClockwise = num >= 0;
			result.startPoint = startPoint;
			result.endPoint = other.endPoint;
			return result;
		}

		/// <summary>
		/// Adds the per-path counts and reports whether the total is nonzero; with no paths the sum
		/// is 0 and the result is false.
		/// </summary>
		internal static bool zc3J<T>(irxv.srxh scaledPoint, IEnumerable<List<T>> paths) where T : vrx0.CrxQ
		{
			return paths.Sum(path => Qc34(scaledPoint, path)) != 0;
		}

		/// <summary>
		/// Folds the segments that each item's MFQ7 produces for the point, in path order, through
		/// Add. An empty path gives 0, and a single item gives its own zc3d.
		/// </summary>
		internal static int Qc34<T>(irxv.srxh scaledPoint, List<T> path) where T : vrx0.CrxQ
		{
			FrSL total = null;
			foreach (T item in path)
			{
				FrSL segment = item.MFQ7(scaledPoint);
				if (total == null)
				{
					total = segment;
					continue;
				}
				total = total.Add(segment);
			}
			if (total != null)
			{
				return total.zc3d;
			}
			return 0;
		}
	}
}
