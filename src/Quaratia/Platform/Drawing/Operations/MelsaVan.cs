/*
 * Defines drawing operations kept in an ordered list and reduces that list to the clip paths in
 * effect after all of it. Transform operations carry an SvgTransform, and clip operations carry a
 * path, a combine mode and a reset flag. ClipOperationList.GetClipPaths walks Operations in order,
 * folding transforms into one running transform and each clip into a working list of paths. Each
 * type reads its own static instance through IsInstanceNull and GetInstance, the derived ones
 * hiding the base versions with new.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.Drawing.Operations;
using Quaratia.Platform.Drawing.Operations.Clipping;
using Quaratia.Platform.Drawing.Operations.Transforms;
using AAfl;
using CA2X;
using dLvA;
using eVaz;
using fAkD;
using kVK3 = global::Geometry.Matrix;
using KAKc;
using oMML;
using SvgImport.Transforms;
using ttR;
using xAkA;
using zAia;
namespace Quaratia.Platform.Drawing.Operations
{
	internal class DrawingOperation
	{
		private static DrawingOperation instance;

		public DrawingOperation()
		{
			DLvO.MTTr();
		}

		internal static bool IsInstanceNull()
		{
			return DrawingOperation.instance == null;
		}

		internal static DrawingOperation GetInstance()
		{
			return DrawingOperation.instance;
		}
	}
}
namespace Quaratia.Platform.Drawing.Operations.Transforms
{
	internal class TransformOperation : DrawingOperation
	{
		internal SvgTransform Transform;

		internal static TransformOperation instance;

		public TransformOperation()
		{
			DLvO.MTTr();
		}

		internal new static bool IsInstanceNull()
		{
			return TransformOperation.instance == null;
		}

		internal new static TransformOperation GetInstance()
		{
			return TransformOperation.instance;
		}
	}
}
namespace Quaratia.Platform.Drawing.Operations.Markup
{
	internal class ElementOperation : DrawingOperation
	{
		internal double Value;

		internal List<XElement> Elements;

		internal static ElementOperation instance;

		public ElementOperation()
		{
			DLvO.MTTr();
		}

		internal new static bool IsInstanceNull()
		{
			return ElementOperation.instance == null;
		}

		internal new static ElementOperation GetInstance()
		{
			return ElementOperation.instance;
		}
	}
}
namespace Quaratia.Platform.Drawing.Operations.Clipping
{
	internal class ClipOperation : DrawingOperation
	{
		internal CombineMode Mode;

		internal HAKN Path;

		internal bool ResetsClip;

		private static ClipOperation instance;

		public ClipOperation()
		{
			DLvO.MTTr();
		}

		internal new static bool IsInstanceNull()
		{
			return ClipOperation.instance == null;
		}

		internal new static ClipOperation GetInstance()
		{
			return ClipOperation.instance;
		}
	}
}
namespace Quaratia.Platform.Drawing.Operations.Lists
{
	internal class ClipOperationList : tAkO, INativeWrapper
	{
		internal List<DrawingOperation> Operations;

		internal static ClipOperationList instance;

		public object NativeObject
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Copies only the list, so both instances share the same DrawingOperation objects; a null
		/// Operations makes the List constructor throw.
		/// </summary>
		internal ClipOperationList Copy()
		{
			return new ClipOperationList
			{
				Operations = new List<DrawingOperation>(this.Operations)
			};
		}

		internal IEnumerable<HAKN> GetClipPaths()
		{
			// Returns a fresh empty list when yV7Q rejects the ClipOperation entries selected by
			// qVk1.
			if (!mVap.yV7Q<ClipOperation>(mVap.qVk1<ClipOperation>(this.Operations)))
			{
				return new List<HAKN>();
			}
			// Running transform; null means none has been seen since the start or since the last
			// replace.
			SvgTransform transform = null;
			List<HAKN> list = new List<HAKN>();
			foreach (DrawingOperation operation in this.Operations)
			{
				TransformOperation transformOperation = operation as TransformOperation;
				if (transformOperation != null)
				{
					if (transform == null)
					{
						transform = transformOperation.Transform;
					}
					else
					{
						// Cloning leaves the TransformOperation's own object unchanged; for A then
						// B the result is a clone of B chained to A.
						SvgTransform combined = transformOperation.Transform.Clone();
						combined.ChainTo(transform);
						transform = combined;
					}
					continue;
				}
				ClipOperation clip = operation as ClipOperation;
				if (clip == null)
				{
					continue;
				}
				// A resetting clip discards earlier paths, whatever its Mode, and keeps one copy
				// under the running transform.
				if (clip.ResetsClip)
				{
					HAKN path = clip.Path.Copy();
					path.Transform = transform;
					list = new List<HAKN>
					{
						path
					};
				}
				else if (clip.Mode == CombineMode.Replace || !mVap.yV7Q<HAKN>(list))
				{
					// Replace, or any clip while yV7Q fails for the working list, also drops the
					// running transform, so the added copy gets a null Transform.
					list.Clear();
					transform = null;
					ClipOperationList.AddPath(clip, transform, list);
				}
				else if (clip.Mode == CombineMode.Union)
				{
					ClipOperationList.AddPath(clip, transform, list);
				}
				else
				{
					// Other modes intersect: the new path, and each existing path lacking iAKQ, is
					// prepared with vAK9 and cAKT(true), then every contour from HAk7.Intersection
					// becomes a ShapePath.
					HAKN clipPath = clip.Path.Copy();
					clipPath.Transform = transform;
					clipPath.vAK9();
					clipPath.cAKT(true);
					List<ShapePath> shapes = new List<ShapePath>();
					foreach (HAKN existing in list)
					{
						if (existing.iAKQ == null)
						{
							existing.vAK9();
							existing.cAKT(true);
						}
						foreach (List<PathAdjuster> contour in HAk7.Intersection(clipPath.iAKQ, existing.iAKQ))
						{
							List<ShapePath.PathSegment> segments = YA2W.MA2p(contour);
							ShapePath item = new ShapePath(null, BoxModel.BorderBox);
							item.AddSegments(segments, true);
							shapes.Add(item);
						}
					}
					HAKN intersection = new HAKN(double.NaN, (kMMq)null, (double[])null, (kMMq)null, FillRuleSvg.Unspecified);
					// Any contour collapses the list to one HAKN built from all of them; none
					// leaves no clip paths.
					if (mVap.yV7Q<ShapePath>(shapes))
					{
						intersection.SAKi(shapes, kVK3.BVK6());
						list = mVap.yVDZ<HAKN>(intersection);
					}
					else
					{
						list.Clear();
					}
				}
			}
			// A remaining transform whose matrix fails UVKw has its combined matrix passed through
			// bVKh and applied by VAKm to every result path.
			if (transform != null && !transform.Matrix.UVKw())
			{
				kVK3 offset = transform.GetCombinedMatrix();
				kVK3 onlyTranslation = offset.bVKh();
				foreach (HAKN path in list)
				{
					path.VAKm(new SvgImport.Transforms.MatrixTransform(onlyTranslation, (SvgTransform)null));
				}
			}
			return list;
		}

		/// <summary>
		/// Works on a copy so the operation's own path never receives this Transform.
		/// </summary>
		private static void AddPath(ClipOperation operation, SvgTransform transform, List<HAKN> paths)
		{
			HAKN item = operation.Path.Copy();
			item.Transform = transform;
			paths.Add(item);
		}

		public ClipOperationList()
		{
			DLvO.MTTr();
		}

		internal static bool IsInstanceNull()
		{
			return ClipOperationList.instance == null;
		}

		internal static ClipOperationList GetInstance()
		{
			return ClipOperationList.instance;
		}
	}
}
