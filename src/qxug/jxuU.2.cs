/*
 * Builds the border outline geometry for the angle a. It either reuses a cached result keyed by
 * angle and outline mode, or collects contours from IW4v, groups them into offset curves and sorts
 * each group into primary or secondary inner/outer path lists or into the point lists xW4M and
 * OW4T. The branch taken depends on the width flag, rotation, fill and simple-outline checks. The
 * lists end up in fields and are packed into an exjD result. That result is cached when b is true
 * and applied through EWuY only when its state differs from dW4s.eChA().
 */
using System.Collections.Generic;

namespace qxug
{
	public partial class jxuU
	{
		public void nWuS(double a, bool b = true)
		{
			jxuU.bvo borderInfo = new jxuU.bvo();
			jxuU.Txje cacheKey = null;
			nxAg.NxAU color = qW4W.GmNH().Color;
			bool useSimpleOutline;
			// The simple outline is only considered when the colour is fully opaque and the inner
			// shadow is off; otherwise eWuL is not called at all.
			if (color.A != 255 || LWqA().InnerShadow.On)
			{
				useSimpleOutline = false;
			}
			else
			{
				useSimpleOutline = eWuL();
			}

			if (b)
			{
				// The key combines the angle with the outline mode, so the same angle under
				// different opacity or shadow settings gets its own entry.
				cacheKey = BWuN(a, useSimpleOutline);
				jxuU.exjD cached = XWqL[cacheKey];
				// On a hit the cached result is applied directly, without the state comparison
				// done at the end for fresh results.
				if (cached != null)
				{
					EWuY(cached);
					return;
				}
			}

			// This combined width is reused for widthFlag, contour adjustment, and the half and
			// full offsets in the rotated branches.
			borderInfo.allBorderWidth = qW4W.Width + xW40;
			bool shapeFlag = G2e.a2K.wvRH(rW4m);
			bool widthFlag = qWqw(borderInfo.allBorderWidth);
			fWqH<LxAn.xxAf>(ref IW4v);
			BWqV<LxAn.xxAf>(IW4v);
			// When this check fails, SWun runs instead and nothing is built or cached.
			if (!Wgh.zgc.PTqx<List<LxAn.xxAf>>(IW4v))
			{
				SWun();
				return;
			}

			// Angles within 1e-05 of zero count as unrotated, so a = 0.000001 takes the same path
			// as a = 0.
			bool isRotated = !global::Shared.Numerics.NumberExtensions.IsZero(a, 1e-05);
			List<List<XxAm.OffsetCurve>> groups;
			// Either flag makes each contour map to its own curve list; otherwise wmL4 builds the
			// grouping.
			if (shapeFlag | isRotated)
			{
				groups = Wgh.zgc.ITqD<List<XxAm.OffsetCurve>>(Wgh.zgc.Select<List<LxAn.xxAf>, List<XxAm.OffsetCurve>>((IEnumerable<List<LxAn.xxAf>>)IW4v, jxuU.bvr.ose ?? (jxuU.bvr.ose = jxuU.bvr.osc.ots)));
			}
			else
			{
				groups = rx7U.Jx7X.wmL4(IW4v);
			}

			List<List<Oxq5.Axqg>> primaryOuter = new List<List<Oxq5.Axqg>>();
			List<List<Oxq5.Axqg>> primaryInner = new List<List<Oxq5.Axqg>>();
			List<List<Oxq5.Axqg>> secondaryOuter = new List<List<Oxq5.Axqg>>();
			List<List<Oxq5.Axqg>> secondaryInner = new List<List<Oxq5.Axqg>>();
			xW4M = new List<List<LxAn.xxAf>>();
			iW4y = new List<List<LxAn.xxAf>>();
			OW4T = new List<List<LxAn.xxAf>>();

			// The count returned here sizes the segments array below.
			int segmentCount = fWqH<XxAm.OffsetCurve>(ref groups);
			BWqV<XxAm.OffsetCurve>(groups);
			// The offset is 0 only when qW4W exists and nWuz() returns 0; every other case uses
			// 0.5.
			double offset = (qW4W != null && nWuz() == 0) ? 0d : 0.5;
			if (!isRotated)
			{
				AdjustContours(ref groups, shapeFlag, borderInfo.allBorderWidth, offset);
			}

			XxAm.OffsetCurve[] segments = new XxAm.OffsetCurve[segmentCount];
			foreach (XxAm.OffsetCurve segment in Wgh.zgc.ATqM<List<XxAm.OffsetCurve>, XxAm.OffsetCurve>(groups, jxuU.bvr.osf ?? (jxuU.bvr.osf = jxuU.bvr.osc.otu), false))
			{
				// Segments are stored by their wWTS index, so MWqN can look up a span by first and
				// last index; each wWTS must be below segmentCount.
				segments[segment.wWTS] = segment;
			}

			foreach (List<XxAm.OffsetCurve> group in groups)
			{
				// Secondary lists are only used for unrotated groups where the osg predicate holds
				// for no member; rotated groups always go to the primary lists.
				bool useSecondary = !Wgh.zgc.WTqi<XxAm.OffsetCurve>(group, jxuU.bvr.osg ?? (jxuU.bvr.osg = jxuU.bvr.osc.otv)) && !isRotated;
				List<List<Oxq5.Axqg>> outerTarget = useSecondary ? secondaryOuter : primaryOuter;
				List<List<Oxq5.Axqg>> innerTarget = useSecondary ? secondaryInner : primaryInner;
				bool groupFlag = Wgh.zgc.WTqi<XxAm.OffsetCurve>(group, jxuU.bvr.osh ?? (jxuU.bvr.osh = jxuU.bvr.osc.otw));

				if (widthFlag)
				{
					if (isRotated)
					{
						bWuU(group);
					}
					else
					{
						List<Oxq5.Axqg> path = MWqN(segments, Wgh.zgc.First<XxAm.OffsetCurve>((IEnumerable<XxAm.OffsetCurve>)group).wWTS, Wgh.zgc.Last<XxAm.OffsetCurve>((IList<XxAm.OffsetCurve>)group).wWTS);
						// The path is reversed by TWTr unless groupFlag holds.
						innerTarget.Add(groupFlag ? path : Oxq5.Axqg.TWTr<Oxq5.Axqg>(path));
					}
				}
				else if (groupFlag && (LWqA().Fill.IsTransparent || hWuj<XxAm.OffsetCurve>(group)))
				{
					pWup(group, segments, outerTarget, isRotated);
				}
				else if (groupFlag)
				{
					if (isRotated)
					{
						pWup(group, segments, outerTarget, true);
						if (useSimpleOutline)
						{
							bWuU(group);
						}
						else
						{
							// Builds one closed rotated outline: sub-curves are remapped around
							// the group centre using half the border width, and a gap between
							// consecutive segments is bridged by a connector edge tagged -1.
							jxuU.bvp outline = new jxuU.bvp();
							outline.center = oWur(group);
							outline.halfBorder = borderInfo.allBorderWidth * 0.5;
							List<LxAn.xxAf> points = new List<LxAn.xxAf>();
							global::Geometry.Vector2D previous = global::Geometry.Vector2D.NaN;
							foreach (XxAm.OffsetCurve segment in group)
							{
								List<LxAn.xxAf> segmentPoints;
								if (segment.LmUt)
								{
									segmentPoints = Wgh.zgc.ITqD<LxAn.xxAf>(Wgh.zgc.Select<LxAn.xxAf, LxAn.xxAf>((IEnumerable<LxAn.xxAf>)segment.subCurves, outline.orv ?? new YgM.igb<LxAn.xxAf, LxAn.xxAf>(outline.orw)));
								}
								else
								{
									segmentPoints = new List<LxAn.xxAf> { (LxAn.xxAf)segment };
								}

								global::Geometry.Vector2D first = Wgh.zgc.First<LxAn.xxAf>((IEnumerable<LxAn.xxAf>)segmentPoints).kWTe;
								if ((object)segment != (object)Wgh.zgc.First<XxAm.OffsetCurve>((IEnumerable<XxAm.OffsetCurve>)group) && previous != first)
								{
									points.Add(new LxAn.xxAf(previous, first, -1));
								}
								points.AddRange(segmentPoints);
								previous = Wgh.zgc.Last<LxAn.xxAf>((IList<LxAn.xxAf>)segmentPoints).VWT5;
							}
							// A closing edge joins the last end point back to the first start
							// point.
							points.Add(new LxAn.xxAf(previous, Wgh.zgc.First<LxAn.xxAf>((IEnumerable<LxAn.xxAf>)points).kWTe, -1));
							OW4T.Add(points);
						}
					}
					else if (useSimpleOutline)
					{
						OW4T.Add(Wgh.zgc.ITqD<LxAn.xxAf>(Wgh.zgc.Select<XxAm.OffsetCurve, LxAn.xxAf>((IEnumerable<XxAm.OffsetCurve>)group, jxuU.bvr.osi ?? (jxuU.bvr.osi = jxuU.bvr.osc.otx))));
						pWup(group, segments, outerTarget, false);
					}
					else
					{
						_混合缓存(segments, group, innerTarget, outerTarget);
					}
				}
				else if (isRotated)
				{
					// Inner points are offset by half the border width and outer points by the
					// full width.
					jxuU.bvq outline = new jxuU.bvq();
					outline.orx = borderInfo;
					List<LxAn.xxAf> innerPoints = new List<LxAn.xxAf>();
					List<LxAn.xxAf> outerPoints = new List<LxAn.xxAf>();
					outline.center = oWur(group);
					outline.halfBorder = outline.orx.allBorderWidth * 0.5;
					foreach (XxAm.OffsetCurve segment in group)
					{
						if (segment.subCurves != null)
						{
							innerPoints.AddRange(Wgh.zgc.Select<LxAn.xxAf, LxAn.xxAf>((IEnumerable<LxAn.xxAf>)segment.subCurves, outline.ory ?? new YgM.igb<LxAn.xxAf, LxAn.xxAf>(outline.osa)));
							outerPoints.AddRange(Wgh.zgc.Select<LxAn.xxAf, LxAn.xxAf>((IEnumerable<LxAn.xxAf>)segment.subCurves, outline.orz ?? new YgM.igb<LxAn.xxAf, LxAn.xxAf>(outline.osb)));
						}
						else
						{
							innerPoints.Add(DWuX(segment, outline.center, outline.halfBorder));
							outerPoints.Add(DWuX(segment, outline.center, outline.orx.allBorderWidth));
						}
					}

					if (Wgh.zgc.PTqx<LxAn.xxAf>(innerPoints))
					{
						innerPoints.Add(null);
					}
					xW4M.Add(innerPoints);
					// The outer ring is stored reversed relative to the inner ring.
					OW4T.Add(Oxq5.Axqg.TWTr<LxAn.xxAf>(outerPoints));
				}
				else if (SWqh(group, borderInfo.allBorderWidth))
				{
					outerTarget.Add(MWqN(segments, Wgh.zgc.First<XxAm.OffsetCurve>((IEnumerable<XxAm.OffsetCurve>)group).wWTS, Wgh.zgc.Last<XxAm.OffsetCurve>((IList<XxAm.OffsetCurve>)group).wWTS));
				}
				else if (useSimpleOutline)
				{
					RemoveOverlaps(segments, shapeFlag, group, outerTarget);
				}
				else
				{
					PWqM(segments, shapeFlag, group, outerTarget, innerTarget);
				}
			}

			// Only primaryInner goes through these two passes; the other three lists are stored as
			// built.
			fWqH<Oxq5.Axqg>(ref primaryInner);
			BWqV<Oxq5.Axqg>(primaryInner);
			iWqz = primaryInner;
			UW4w = primaryOuter;
			pW4t = secondaryInner;
			PW4h = secondaryOuter;

			jxuU.exjD result = new jxuU.exjD();
			result.MB0P(pW4t);
			result.kB01(PW4h);
			result.kB0O(iWqz);
			result.BB0G(xW4M);
			result.RB0l(iW4y);
			result.OB0b(OW4T);
			result.mB0a(UW4w);
			gxqi.Qxqy state = dW4s.RCh7();
			// The result records the current state snapshot so it can be compared with eChA()
			// below.
			result.mB0o(state.WWyQ());
			if (b)
			{
				// The result is cached even if the check below skips applying it.
				XWqL[cacheKey] = result;
			}

			state = result.MB07();
			if (!state.Equals((object)dW4s.eChA()))
			{
				EWuY(result);
			}
		}
	}
}
