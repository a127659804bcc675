/*
 * Offset curve built from another curve. It keeps arrays of base and margin OffsetSegment nodes
 * and numbers them, and it finds where the curve crosses itself and classifies those crossings.
 * FindJunctions runs ComputeCriticalParameters first, which fills curvature and
 * criticalParameters. HasFoldBetween, IsFolded and IsHiddenBetween read those two fields, so they
 * need that call to have run on the same curve. GetStartRange and GetEndRange each compute a range
 * once and cache it, so later calls return the same object.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Drawing;

namespace XxAm
{
	public class OffsetCurve : LxAn.xxAf
	{
		/// <summary>
		/// Starts at 0.1 and steps by 0.1 while Im6z holds for kWTe and XCxR(num) with the first
		/// base node's first distance as margin. It also requires num below 1 and xCxM(num) to have
		/// a positive dot product with the tangent at 0. If the first test already fails, the range
		/// runs from kWTe to XCxR(0.1). It needs baseNodes with at least one node that has a
		/// Distances entry.
		/// </summary>
		internal NxqP.txql GetStartRange()
		{
			bool flag = this.startRange == null;
			NxqP.txql result;
			if (flag)
			{
				double margin = this.baseNodes[0].Distances[0];
				double num = 0.1;
				global::Geometry.Vector2D startTangent = xCxM(0.0);
				// The dot-product test stops the walk once the direction at num has turned 90
				// degrees or more from the start direction.
				while (exQj.dxQC.Im6z(this.kWTe, XCxR(num), margin) && num < 1.0 && startTangent * xCxM(num) > 0.0)
				{
					num += 0.1;
				}
				this.startRange = new NxqP.txql(this.kWTe, XCxR(num));
				result = this.startRange;
			}
			else
			{
				result = this.startRange;
			}
			return result;
		}

		/// <summary>
		/// Mirror of GetStartRange. It walks down from 0.9 toward 0, compares against VWT5 and the
		/// tangent at 1, and builds the range from XCxR(num) to VWT5.
		/// </summary>
		internal NxqP.txql GetEndRange()
		{
			bool flag = this.endRange == null;
			NxqP.txql result;
			if (flag)
			{
				double margin = this.baseNodes[0].Distances[0];
				double num = 0.9;
				global::Geometry.Vector2D endTangent = xCxM(1.0);
				while (exQj.dxQC.Im6z(this.VWT5, XCxR(num), margin) && num > 0.0 && endTangent * xCxM(num) > 0.0)
				{
					num -= 0.1;
				}
				this.endRange = new NxqP.txql(XCxR(num), this.VWT5);
				result = this.endRange;
			}
			else
			{
				result = this.endRange;
			}
			return result;
		}

		/// <summary>
		/// Visits every segment of baseNodes and then marginNodes, reading only the first
		/// PointCount Offsets slots and skipping null ones. Either array may be null.
		/// </summary>
		internal void ValidateNodes()
		{
			Txq7.OffsetSegment[] array;
			bool flag = this.baseNodes != null;
			if (flag)
			{
				array = this.baseNodes;
				for (int i = 0; i < array.Length; i++)
				{
					Txq7.OffsetSegment uxqQ = array[i];
					for (int j = 0; j < uxqQ.PointCount; j++)
					{
						Oxq5.Axqg axqg = uxqQ.Offsets[j];
						bool flag2 = axqg != null;
						if (flag2)
						{
							_ = axqg.aWTY;
						}
					}
				}
			}
			bool flag3 = this.marginNodes != null;
			if (flag3)
			{
				array = this.marginNodes;
				for (int i = 0; i < array.Length; i++)
				{
					Txq7.OffsetSegment uxqQ2 = array[i];
					for (int j = 0; j < uxqQ2.PointCount; j++)
					{
						Oxq5.Axqg axqg2 = uxqQ2.Offsets[j];
						bool flag4 = axqg2 != null;
						if (flag4)
						{
							_ = axqg2.aWTY;
						}
					}
				}
			}
		}

		/// <summary>
		/// Copies seven fields from a. Node arrays, subCurves, links and the cached ranges are left
		/// at their defaults, and side starts at 0, so FindJunctions on a fresh instance returns an
		/// empty list.
		/// </summary>
		internal OffsetCurve(LxAn.xxAf a)
		{
			this.LmUt = a.LmUt;
			this.kWTn = a.kWTn;
			this.VWT5 = a.VWT5;
			this.Imnn = a.Imnn;
			this.GmnU = a.GmnU;
			this.wWTS = a.wWTS;
			this.kWTe = a.kWTe;
			// Both offset arrays get two NaN entries, so a slot that has not been filled can be
			// told apart by its NaN.
			this.startOffsets = new global::Geometry.Vector2D[]
			{
				global::Geometry.Vector2D.NaN,
				global::Geometry.Vector2D.NaN
			};
			this.endOffsets = new global::Geometry.Vector2D[]
			{
				global::Geometry.Vector2D.NaN,
				global::Geometry.Vector2D.NaN
			};
			this.ymnY = null;
			this.emn6 = null;
		}

		/// <summary>
		/// Keeps base segments whose Offsets slot at index is non-null. The lambda captures index,
		/// so each call filters on its own slot.
		/// </summary>
		internal IEnumerable<Txq7.OffsetSegment> GetBaseNodesWithMargin(int index)
		{
			return Wgh.zgc.bTuF<Txq7.OffsetSegment>(this.baseNodes, (Txq7.OffsetSegment x) => x.Offsets[index] != null);
		}

		internal IEnumerable<Txq7.OffsetSegment> GetMarginNodesWithMargin(int index)
		{
			return Wgh.zgc.bTuF<Txq7.OffsetSegment>(this.marginNodes, (Txq7.OffsetSegment x) => x.Offsets[index] != null);
		}

		/// <summary>
		/// Order follows the node arrays, each primary node coming before its optional paired Joins
		/// node.
		/// </summary>
		internal List<Oxq5.Axqg> CollectNodes(bool fromBase, int index)
		{
			List<Oxq5.Axqg> list = new List<Oxq5.Axqg>();
			// fromBase picks baseNodes, and false picks marginNodes.
			IEnumerable<Txq7.OffsetSegment> source = (!fromBase) ? this.GetMarginNodesWithMargin(index) : this.GetBaseNodesWithMargin(index);
			foreach (Txq7.OffsetSegment uxqQ in source)
			{
				list.Add(uxqQ.Offsets[index]);
				bool flag = uxqQ.Joins[index] != null;
				if (flag)
				{
					list.Add(uxqQ.Joins[index]);
				}
			}
			Wgh.zgc.PTqx<Oxq5.Axqg>(list);
			return list;
		}

		/// <summary>
		/// Clones the base part and wraps it in a new OffsetCurve with side negated. Only the
		/// fields copied by the constructor, plus side, carry over to the clone.
		/// </summary>
		public override lxqe.mxqK SCxP()
		{
			OffsetCurve obj = new OffsetCurve((LxAn.xxAf)base.SCxP())
			{
				side = -this.side
			};
			return obj;
		}

		/// <summary>
		/// Flattens the baseNodes of all curves in sequence and numbers Order 0, 1, 2 and so on
		/// across curves, so numbering continues from one curve to the next. AssignBaseNodeIndices
		/// also writes Order, so whichever of the two runs last decides the value.
		/// </summary>
		internal static void NumberNodes(IEnumerable<OffsetCurve> curves)
		{
			int num = 0;
			IEnumerator<Txq7.OffsetSegment> enumerator = Wgh.zgc.ATqM<OffsetCurve, Txq7.OffsetSegment>(curves, (OffsetCurve curve) => curve.baseNodes, false).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Txq7.OffsetSegment uxqQ = enumerator.Current;
					uxqQ.Order = num;
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
		}

		/// <summary>
		/// Base nodes get negative indices -1, -2 and so on, so they never collide with the 0-based
		/// margin indices. Index 0 entries are tagged DW0h false for Offsets and true for Joins.
		/// </summary>
		internal void AssignBaseNodeIndices()
		{
			int num = -1;
			foreach (Txq7.OffsetSegment obj in this.baseNodes)
			{
				AssignIndex(obj, num);
				num--;
			}
		}

		/// <summary>
		/// Writes each margin segment's array position, starting at 0, into its Reference.mW0t.
		/// </summary>
		internal void AssignMarginNodeIndices()
		{
			int num = 0;
			Txq7.OffsetSegment[] array = this.marginNodes;
			for (int i = 0; i < array.Length; i++)
			{
				array[i].Reference.mW0t = num;
				num++;
			}
		}

		/// <summary>
		/// Casts node to OffsetSegment, so any other type throws InvalidCastException. Only slot 0
		/// of Offsets and Joins is touched, and null entries are skipped.
		/// </summary>
		private static void AssignIndex(object node, int index)
		{
			((Txq7.OffsetSegment)node).Order = index;
			bool flag = ((Txq7.OffsetSegment)node).Offsets[0] != null;
			if (flag)
			{
				((Txq7.OffsetSegment)node).Offsets[0].mW0t = index;
				((Txq7.OffsetSegment)node).Offsets[0].DW0h = false;
			}
			bool flag2 = ((Txq7.OffsetSegment)node).Joins[0] != null;
			if (flag2)
			{
				((Txq7.OffsetSegment)node).Joins[0].mW0t = index;
				((Txq7.OffsetSegment)node).Joins[0].DW0h = true;
			}
		}

		/// <summary>
		/// Returns junction nodes for this curve's self-crossings at the given offset distance.
		/// Each crossing is a vector whose X and Y are the two curve parameters that meet there.
		/// </summary>
		internal List<Cx7w.xx7n> FindJunctions(double distance)
		{
			List<Cx7w.xx7n> list = new List<Cx7w.xx7n>();
			bool flag = this.side == 0;
			List<Cx7w.xx7n> result;
			if (flag)
			{
				result = list;
			}
			else
			{
				this.ComputeCriticalParameters(distance);
				List<global::Geometry.Vector2D> list2 = this.FindSelfIntersections(distance);
				bool flag2 = !Wgh.zgc.PTqx<global::Geometry.Vector2D>(list2);
				if (flag2)
				{
					result = list;
				}
				else
				{
					// With several crossings, each one contributes its X and its Y as two sort
					// entries. After ordering by XTqv, a crossing whose two entries end up next to
					// each other has no other crossing's parameter between them.
					bool flag3 = list2.Count > 1;
					if (flag3)
					{
						List<ValueTypes.ValuePair<int, bool>> list3 = new List<ValueTypes.ValuePair<int, bool>>();
						for (int i = 0; i < list2.Count; i++)
						{
							list3.Add(new ValueTypes.ValuePair<int, bool>(i, true));
							list3.Add(new ValueTypes.ValuePair<int, bool>(i, false));
						}
						List<global::Geometry.Vector2D> listCopy = list2;
						// The key uses X when Second is true and Y when it is false, so both
						// parameters of every crossing land in one ordered sequence.
						list3 = Wgh.zgc.ITqD<ValueTypes.ValuePair<int, bool>>(Wgh.zgc.XTqv<ValueTypes.ValuePair<int, bool>, double>(list3, delegate (ValueTypes.ValuePair<int, bool> pair)
						{
							bool isY = !pair.Second;
							double result2;
							if (isY)
							{
								global::Geometry.Vector2D vxqL = listCopy[pair.First];
								result2 = vxqL.Y;
							}
							else
							{
								global::Geometry.Vector2D vxqL2 = listCopy[pair.First];
								result2 = vxqL2.X;
							}
							return result2;
						}));
						// Example: A(0.2,0.8) and B(0.4,0.5) order as 0.2A, 0.4B, 0.5B, 0.8A. B is
						// adjacent to itself and goes to list4, while A becomes a plain Junction.
						// A(0.2,0.4) with B(0.3,0.6) gives no adjacency, so both become Junction.
						int num = -1;
						List<int> list4 = new List<int>();
						foreach (ValueTypes.ValuePair<int, bool> sPq in list3)
						{
							bool flag4 = num == sPq.First;
							if (flag4)
							{
								list4.Add(sPq.First);
							}
							num = sPq.First;
						}
						List<global::Geometry.Vector2D> list5 = new List<global::Geometry.Vector2D>();
						for (int j = 0; j < list2.Count; j++)
						{
							global::Geometry.Vector2D vxqL3 = list2[j];
							bool flag5 = !list4.Contains(j);
							if (flag5)
							{
								list.Add(new Cx7w.xx7n
								{
									qWws = this,
									JWwm = this,
									oWwW = this.FmSL(vxqL3.X, distance),
									EWwB = vxqL3.X,
									NWwJ = vxqL3.Y,
									MWwR = OffsetNodeType.Junction
								});
							}
							else
							{
								list5.Add(vxqL3);
							}
						}
						// Only crossings with adjacent parameters reach the loop below. A single
						// crossing skips the block above and always reaches it.
						list2 = list5;
					}
					foreach (global::Geometry.Vector2D vxqL4 in list2)
					{
						double r;
						double s;
						// r and s are the parameter pair passed to HasFoldBetween as its lower and
						// higher bounds.
						global::Shared.Numerics.NumberExtensions.Order(vxqL4.X, vxqL4.Y, out r, out s);
						list.Add(new Cx7w.xx7n
						{
							qWws = this,
							JWwm = this,
							oWwW = this.FmSL(vxqL4.X, distance),
							EWwB = vxqL4.X,
							NWwJ = vxqL4.Y,
							MWwR = (this.HasFoldBetween(r, s, Math.Abs(distance)) ? OffsetNodeType.JunctionAContinue : OffsetNodeType.JunctionAFinish)
						});
					}
					result = list;
				}
			}
			return result;
		}

		/// <summary>
		/// Builds the polynomial from OmnJ and stores curvature through its out parameter. flag and
		/// flag2 mark an end where nUO is positive and the curvature sign matches the sign of
		/// distance.
		/// </summary>
		internal void ComputeCriticalParameters(double distance)
		{
			bool flag = false;
			bool flag2 = false;
			Numerics.Polynomial nUO = this.OmnJ(distance, out this.curvature);
			bool flag3 = nUO.Evaluate(0.0) > 0.0;
			if (flag3)
			{
				flag = (this.curvature.Evaluate(0.0) > 0.0 == distance > 0.0);
			}
			bool flag4 = nUO.Evaluate(1.0) > 0.0;
			if (flag4)
			{
				flag2 = (this.curvature.Evaluate(1.0) > 0.0 == distance > 0.0);
			}
			// The values from pTJp of the solvers over nUO and curvature on [0,1], with tolerance
			// 1e-5, are merged and sorted ascending into criticalParameters.
			cUz.mUm mUm = new cUz.mUm(nUO, 1E-05);
			mUm.PTJn(0.0, 1.0);
			mUm.jTus();
			cUz.mUm mUm2 = new cUz.mUm(this.curvature, 1E-05);
			mUm2.PTJn(0.0, 1.0);
			mUm2.jTus();
			List<double> list = Wgh.zgc.ITqD<double>(mUm.pTJp());
			list.AddRange(mUm2.pTJp());
			list.Sort();
			this.criticalParameters = list;
			// Start and end are reset to 0 and 1 on every call, so earlier results never leak into
			// a new distance.
			this.StartParameter = 0.0;
			this.EndParameter = 1.0;
			bool flag5 = !Wgh.zgc.PTqx<double>(this.criticalParameters);
			if (flag5)
			{
				// With no critical parameters and both ends flagged, the range is reversed to
				// start 1 and end 0.
				bool flag6 = flag && flag2;
				if (flag6)
				{
					this.StartParameter = 1.0;
					this.EndParameter = 0.0;
				}
				return;
			}
			if (flag)
			{
				// StartParameter and EndParameter are taken from criticalParameters only at the
				// ends that were flagged.
				this.StartParameter = Wgh.zgc.qT4q(this.criticalParameters);
				bool flag7 = global::Shared.Numerics.NumberExtensions.IsZero(this.StartParameter, 1E-05);
				if (!flag7)
				{
					global::Geometry.Vector2D vxqL = this.kWTe - this.FmSL(this.StartParameter, distance);
					vxqL.LengthSquared();
				}
			}
			if (flag2)
			{
				this.EndParameter = Wgh.zgc.lT4i(this.criticalParameters);
				bool flag8 = global::Shared.Numerics.NumberExtensions.IsOne(this.EndParameter, 1E-05);
				if (!flag8)
				{
					global::Geometry.Vector2D vxqL2 = this.VWT5 - this.FmSL(this.EndParameter, distance);
					vxqL2.LengthSquared();
				}
			}
		}

		/// <summary>
		/// Splits (lower, higher) at the critical parameters that lie strictly inside it and tests
		/// the midpoint of each piece. Example: bounds 0.2 and 0.6 with criticals {0.3, 0.5} test
		/// 0.25, 0.4 and 0.55. If no critical value lies inside, for instance when lower is at or
		/// above higher, only the one midpoint is tested.
		/// </summary>
		internal bool HasFoldBetween(double lowerIntersect, double higherIntersect, double distance)
		{
			List<double> list = Wgh.zgc.ITqD<double>(Wgh.zgc.bTuF<double>(this.criticalParameters, (double x) => x > lowerIntersect && x < higherIntersect));
			list.Sort();
			double previous = lowerIntersect;
			foreach (double d in list)
			{
				double middle = (previous + d) / 2.0;
				bool flag = this.IsFolded(distance, middle);
				if (flag)
				{
					return true;
				}
				previous = d;
			}
			return this.IsFolded(distance, (previous + higherIntersect) / 2.0);
		}

		/// <summary>
		/// A point counts as folded only when curvature times side is negative and amnG at the
		/// parameter is below distance. With side 0 the product is never negative, so the result is
		/// always false.
		/// </summary>
		private bool IsFolded(double distance, double parameter)
		{
			bool result;
			if (this.curvature.Evaluate(parameter) * (double)this.side < 0.0)
			{
				result = (this.amnG(parameter) < distance);
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Hidden only if every sub-piece midpoint is folded or covered. IsFolded gets the absolute
		/// distance, while IsCoveredAt gets the signed one, because FmSL there uses the sign.
		/// </summary>
		internal bool IsHiddenBetween(double lowerIntersect, double higherIntersect, double distance)
		{
			double absDistance = Math.Abs(distance);
			List<double> list = Wgh.zgc.ITqD<double>(Wgh.zgc.bTuF<double>(this.criticalParameters, (double x) => x > lowerIntersect && x < higherIntersect));
			list.Sort();
			double previous = lowerIntersect;
			foreach (double num in list)
			{
				double middle = (previous + num) / 2.0;
				bool flag = !this.IsFolded(absDistance, middle) && !this.IsCoveredAt(middle, distance);
				if (flag)
				{
					return false;
				}
				previous = num;
			}
			double last = (previous + higherIntersect) / 2.0;
			return this.IsFolded(absDistance, last) || this.IsCoveredAt(last, distance);
		}

		/// <summary>
		/// Finds the first and last TmnT segments whose range contains parameter within 1e-5. The
		/// value Qmnv writes to num2 is then compared with distance squared over the parameter
		/// spans outside those segments. Covered means num2 is strictly smaller and not within 1e-5
		/// of it.
		/// </summary>
		internal bool IsCoveredAt(double parameter, double distance)
		{
			global::Geometry.Vector2D position = this.FmSL(parameter, distance);
			double num = distance * distance;
			List<GxQs.jxAz> list = this.TmnT();
			int first = -1;
			int last = 0;
			int i = 0;
			foreach (GxQs.jxAz jxAz in list)
			{
				double end = jxAz.EmYv;
				double start = jxAz.AmY0;
				bool flag = global::Shared.Numerics.NumberExtensions.IsNear(parameter, start, 1E-05) || global::Shared.Numerics.NumberExtensions.IsNear(parameter, end, 1E-05) || (start < parameter && end > parameter);
				if (flag)
				{
					last = i;
					bool flag2 = first == -1;
					if (flag2)
					{
						first = i;
					}
				}
				i++;
			}
			double num2;
			// The span before the segments is tested only when the first matching segment is not
			// segment 0.
			bool flag3 = first != 0;
			if (flag3)
			{
				Qmnv(position, 1.0, 1.0, out num2, 1E-05, 0.0, list[first].AmY0);
				bool flag4 = num2 < num && !global::Shared.Numerics.NumberExtensions.IsNear(num2, num, 1E-05);
				if (flag4)
				{
					return true;
				}
			}
			bool flag5 = last == list.Count - 1;
			if (flag5)
			{
				return false;
			}
			Qmnv(position, 1.0, 1.0, out num2, 1E-05, list[first].EmYv, 1.0);
			return num2 < num && !global::Shared.Numerics.NumberExtensions.IsNear(num2, num, 1E-05);
		}

		/// <summary>
		/// Tests every pair of TmnT segments once, giving n(n-1)/2 pairs for n segments, at the
		/// same distance on both sides.
		/// </summary>
		private List<global::Geometry.Vector2D> FindSelfIntersections(double distance)
		{
			List<global::Geometry.Vector2D> list = new List<global::Geometry.Vector2D>();
			List<GxQs.jxAz> list2 = this.TmnT();
			for (int i = 0; i < list2.Count; i++)
			{
				GxQs.jxAz jxAz = list2[i];
				for (int j = 0; j < i; j++)
				{
					GxQs.jxAz bezier = list2[j];
					double num = jxAz.AmY0;
					double num2 = bezier.EmYv;
					// For neighbouring segments, the later one's start moves up by 0.001 and the
					// earlier one's end moves down by 0.001, so their shared joint is not reported
					// as a crossing. Example: [0,0.5] and [0.5,1] become [0,0.499] and [0.501,1].
					bool flag = i == j + 1;
					if (flag)
					{
						num += 0.001;
						num2 -= 0.001;
					}
					AxAO.hxA0 hxA = new AxAO.hxA0
					{
						DmS2 = this.nmnt(),
						gmSf = this.nmnt(),
						hmS6 = new ValueTypes.ValuePair<double, double>(num, jxAz.EmYv),
						FmSr = new ValueTypes.ValuePair<double, double>(bezier.AmY0, num2),
						imSU = distance,
						SmSY = distance
					};
					List<global::Geometry.Vector2D> list3 = hxA.OmSd(0.0001, jxAz.XmU2(bezier));
					// Results with a NaN component are dropped before they are added.
					list3 = Wgh.zgc.ITqD<global::Geometry.Vector2D>(Wgh.zgc.bTuF<global::Geometry.Vector2D>(list3, (global::Geometry.Vector2D x) => !x.HasNaN()));
					list.AddRange(list3);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns false with one segment or none. Otherwise it returns false as soon as some
		/// segment's midpoint is farther than distance, by the squared-distance test, from both the
		/// span before it and the span after it. It returns true only if no segment meets that.
		/// </summary>
		internal bool SegmentsOverlap(double distance)
		{
			List<GxQs.jxAz> list = this.TmnT();
			int count = list.Count;
			bool flag = count <= 1;
			if (flag)
			{
				return false;
			}
			double num = distance * distance;
			for (int i = 0; i < count; i++)
			{
				double start = list[i].AmY0;
				double end = list[i].EmYv;
				double middle = (start + end) * 0.5;
				global::Geometry.Vector2D position = this.FmSL(middle, distance);
				bool startFar = true;
				bool endFar = true;
				double num2;
				// A segment that starts at 0 has no span before it, so startFar stays true. endFar
				// likewise stays true for a segment that ends at 1.
				bool flag2 = start > 0.0 && !global::Shared.Numerics.NumberExtensions.IsZero(start, 1E-05);
				if (flag2)
				{
					Qmnv(position, 1.0, 1.0, out num2, 1E-05, 0.0, start);
					startFar = num < num2 && !global::Shared.Numerics.NumberExtensions.IsNear(num, num2, 1E-05);
				}
				bool flag3 = end < 1.0 && !global::Shared.Numerics.NumberExtensions.IsOne(end, 1E-05);
				if (flag3)
				{
					Qmnv(position, 1.0, 1.0, out num2, 1E-05, end, 1.0);
					endFar = num < num2 && !global::Shared.Numerics.NumberExtensions.IsNear(num, num2, 1E-05);
				}
				bool flag4 = startFar && endFar;
				if (flag4)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Margin nodes come from this curve's own Kmnd(0.1), or from each subCurve in array order
		/// when subCurves is set. They replace marginNodes, and each one's aWTY points to owner,
		/// which may be a different curve from this one.
		/// </summary>
		internal void AttachMarginNodes(OffsetCurve owner, int numberOfMargins)
		{
			bool flag = this.subCurves == null;
			List<Oxq5.Axqg> list;
			if (flag)
			{
				list = Wgh.zgc.ITqD<Oxq5.Axqg>(this.Kmnd(0.1));
			}
			else
			{
				list = new List<Oxq5.Axqg>();
				LxAn.xxAf[] array = this.subCurves;
				for (int i = 0; i < array.Length; i++)
				{
					LxAn.xxAf xxAf = array[i];
					list.AddRange(xxAf.Kmnd(0.1));
				}
			}
			this.marginNodes = Wgh.zgc.vTqL<Txq7.OffsetSegment>(Wgh.zgc.Select<Oxq5.Axqg, Txq7.OffsetSegment>(list, (Oxq5.Axqg x) => new Txq7.OffsetSegment(x, numberOfMargins)));
			foreach (Oxq5.Axqg axqg in list)
			{
				axqg.aWTY = owner;
			}
		}

		/// <summary>
		/// Like AttachMarginNodes but built from Umn9(0.1) pairs. Without subCurves it is limited
		/// by nmn7 to owner's StartParameter and EndParameter, so owner's ComputeCriticalParameters
		/// should run first.
		/// </summary>
		internal void AttachMarginPoints(OffsetCurve owner, int numberOfMargins)
		{
			List<ValueTypes.ValuePair<Oxq5.Axqg, global::Geometry.Vector2D>> list = (this.subCurves == null) ? Wgh.zgc.ITqD<ValueTypes.ValuePair<Oxq5.Axqg, global::Geometry.Vector2D>>(this.nmn7(owner.StartParameter, owner.EndParameter).Umn9(0.1)) : new List<ValueTypes.ValuePair<Oxq5.Axqg, global::Geometry.Vector2D>>();
			bool flag = this.subCurves != null;
			if (flag)
			{
				LxAn.xxAf[] array = this.subCurves;
				for (int i = 0; i < array.Length; i++)
				{
					LxAn.xxAf xxAf = array[i];
					list.AddRange(xxAf.Umn9(0.1));
				}
			}
			this.marginNodes = Wgh.zgc.vTqL<Txq7.OffsetSegment>(Wgh.zgc.Select<ValueTypes.ValuePair<Oxq5.Axqg, global::Geometry.Vector2D>, Txq7.OffsetSegment>(list, (ValueTypes.ValuePair<Oxq5.Axqg, global::Geometry.Vector2D> x) => new Txq7.OffsetSegment(x.First, numberOfMargins, x.Second)));
			foreach (ValueTypes.ValuePair<Oxq5.Axqg, global::Geometry.Vector2D> sPq in list)
			{
				sPq.First.aWTY = owner;
			}
		}

		/// <summary>
		/// Sign of the offset side. SCxP negates it, IsFolded multiplies curvature by it, and 0
		/// turns off junction search.
		/// </summary>
		internal int side;

		internal Txq7.OffsetSegment[] marginNodes;

		internal Txq7.OffsetSegment[] baseNodes;

		/// <summary>
		/// Readonly guards only the array reference, so the two entries may still be overwritten.
		/// </summary>
		internal readonly global::Geometry.Vector2D[] startOffsets;

		internal readonly global::Geometry.Vector2D[] endOffsets;

		internal List<kxqu.uxqq> links;

		internal bool isVisited;

		internal bool isTruncated;

		/// <summary>
		/// Set only by ComputeCriticalParameters and null until that call.
		/// </summary>
		private Numerics.Polynomial curvature;

		/// <summary>
		/// Sorted ascending and used as split points by HasFoldBetween and IsHiddenBetween.
		/// </summary>
		private List<double> criticalParameters;

		/// <summary>
		/// StartParameter is 0 and EndParameter is 1 after each ComputeCriticalParameters call
		/// unless the call narrows them, and they can come out reversed as 1 and 0.
		/// </summary>
		public double StartParameter;

		public double EndParameter;

		/// <summary>
		/// Lazy caches filled on the first GetStartRange or GetEndRange call.
		/// </summary>
		private NxqP.txql startRange;

		private NxqP.txql endRange;

		/// <summary>
		/// When set, the margin attach methods take their nodes from these curves.
		/// </summary>
		internal LxAn.xxAf[] subCurves;
	}
}
