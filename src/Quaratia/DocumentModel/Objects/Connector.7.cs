/*
 * Produces the rectangles that a connector covers, as a lazy sequence that the caller can
 * enumerate. It first gives boxes around the connector's path. Orthogonal connectors use
 * GetOrthogonalDirtyRegionBoundingBoxes, and other connectors use NonOrthogonalPaths. It can then
 * add one box for each arrowhead and a box for the label text. All path boxes share a padding
 * value computed from BorderWidth.
 */
using System;
using System.Linq;
using System.ServiceModel;
using FPRPC;
using Quaratia.Platform;
using FA45;
using UnitConverter;
using FA7t;
using FA4u;
using WP1o;
using cO7o;
using kODW;
using HAiF;
using rmdA;
using NA5v;
using Point = FA45.EA4P;
using GqDC;
using EVXj;
using QMCr;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using aWZh;
using Wintellect.PowerCollections;
using FPRPC.Platform;
using System.Collections.Generic;
using qV3_;
using Utilities.Numerics;
using pVuc;
using dAPE = global::Quaratia.Geometry.Vector2D;
using ZA5B;
using ASdc;
using akNt;
using AqXI;
using AqXI.acADt;
using AqXI.acAA_;
using j9va;
using DqDl;
using nqPQ;
using QMBo;
using ImageMagick;
using QqEk;
using DqAp;
using DqDl.dqDc;
using DqAp.ApXZ;
using vqz5;
using qMWm;
using DqDl.dqDK;
using xAWN;
using rMmD;
using Quaratia.Widgets;
using DqAp.ApXH;

using Newtonsoft.Json;
using zAia.p2qR;
using eAiY;
using eOsc;
using gOzv;
using zAia;
using pOtC;
using qOZB;
using CAed;
using xAPB;
using eAqD;
using FA7x;
using j_Xr;
using aOXc;
using DA5y;
using GA4Z;
using qhdg;
using BA5P;
using FA7u;
using Newtonsoft.Json.Linq;
using mA0L;
using FA7p;
using jO6I;
using Size2D = global::Geometry.Size2D;
using QdCN;
using mAv4;
using Quaratia.Model;
using NA8m;
using pOtV;
using NA8k;
using OA7A;
using QdC6;
using Quaratia.Platform.Config;
using AqXI.acALe;
using Quaratia.Publish;
using NA5s;
using uApK;
using QMCr.QNxx;
using DqAp.ApXrt;
using j9va.Opt;
using VA53.KA5U;
using AA0u;
using Quaratia.DocumentModel.Flows;
using Quaratia.Model.Text;
using Quaratia.Extensibility.API;
using haie;
using Quaratia.DocumentModel.Objects.RichText;
using IOaZ;
using FA4t;
using LVaf;
using aNC8;
using Quaratia.Extensibility.DocumentModel.BuiltInFactory;
using Quaratia.Utility;
using ZA5e;
using fO99;
using eOsq;
using zOz9;
using OA5R;
using qvcE;
using oOsU;
using aOsz;
using cOzn;
using GA5C;
using MvZz;
using mA0l;
using QA7M;
using ReUL;
using ReS4;
using Quaratia.ChangeTracking;
using Quaratia.Extensibility.Utility.Objects;
using Quaratia.Interfaces;
using xO6e;
using Quaratia.Extensibility.Plugins;
using mvAZ;
using xvWX;
using IvAm;
using yA0G;
using uvAF;
using zAmH;
using Quaratia.Extensibility.Widgets;
using vA1M;
using AA0J;
using AA07;
using EvAy;
using uvEn;
using SharpDX.DXGI;
using System.Windows.Forms;
using System.Drawing;
using SharpDX.WIC;
using SharpDX.Mathematics;
using Strings = QuaratiaRP.Strings;
using NA9h;
using xV9_;
using kV91;
using jV9s;
using System.Collections;
using SharpDX.Direct2D1;
using SharpDX.Direct3D11;
using AA04;
using EVDv;
using CA9B;
using System.Text.Json;
using Quaratia.Platform.Helpers;
using Quaratia.Frontend;
using Quaratia.Frontend.Image;
using Quaratia.Utils;
using NA5Z;
using Quaratia.DocumentModel.Document;
using Quaratia.DocumentModel.UI;
using AqXI.Config;
using QdCB;
using EVVu;
using VA4o;
using qmGi;
using VA4h;
using Quaratia.Interfaces.Widgets;
using QA6K;
using Quaratia.Widgets.Connectors;
using KodA;
using Quaratia.Widgets.AxTreeNode;
using Image = System.Drawing.Image;
using Rectangle = NA5v.GA5f;
using DocPoint = global::Quaratia.Geometry.Vector2D;

namespace Quaratia.DocumentModel.Objects
{
    public partial class Connector : RichTextObject
    {
        /// <summary>
        /// Yields rectangles in a fixed order: path boxes, then the start and end arrowheads if
        /// border is true, then the text box. Boxes can overlap, and nothing here merges or removes
        /// them.
        /// </summary>
        public IEnumerable<Rectangle> GetDirtyRegions(bool border)
        {
            if (IsOrthogonal)
            {
                // The padding is half the border width, but never less than 3. A BorderWidth of 10
                // gives a pad of 5. A BorderWidth of 4 gives 2, which is raised to 3.
                var pad = Math.Max(3.0, BorderWidth / 2.0);
                foreach (var box in GetOrthogonalDirtyRegionBoundingBoxes(pad))
                {
                    yield return box;
                }
            }
            else
            {
                // This is the same padding rule as the orthogonal branch, so both kinds of path
                // are inflated alike.
                var pad = Math.Max(3.0, BorderWidth / 2.0);
                foreach (var box in NonOrthogonalPaths(pad))
                {
                    yield return box;
                }
            }
            // Arrowhead boxes are produced only when the caller asks for border.
            if (border)
            {
                // Double line types double the width passed to the arrow expansion. For example, a
                // BorderWidth of 3 is passed as 6 for a double line and as 3 otherwise.
                var width = LineType.IsDouble() ? BorderWidth * 2.0 : BorderWidth;
                // Each end is checked on its own, so a connector with only one arrowhead yields
                // only one arrow box.
                if (LineEnds.Start != ArrowStyle.None)
                    yield return (Rectangle)StartPoint.ExpandRect(width, LineEnds.Start.ToArrowType());
                if (LineEnds.End != ArrowStyle.None)
                    yield return (Rectangle)EndPoint.ExpandRect(width, LineEnds.End.ToArrowType());
            }
            // The text bounding box is included only when the rich text panel holds text, so an
            // empty label adds nothing.
            if (RichTextPanel.Text.HasValue())
            {
                yield return (Rectangle)GetTextBoundingBox();
            }
        }

        /// <summary>
        /// Gives path boxes for connectors that are not orthogonal. A line type gives one padded
        /// bounding box. A curve gives one box per flattened segment. Any other connector type
        /// yields no boxes here.
        /// </summary>
        private IEnumerable<Rectangle> NonOrthogonalPaths(double padding)
        {
            if (ConnType.Line())
            {
                yield return GetLineBoundingBox(padding);
            }
            else if (ConnType.IsCurve())
            {
                // The curve path is flattened into segments using the arguments shown. Each
                // segment's bounds are inflated by the padding, so many small boxes follow the
                // curve instead of one box around the whole shape.
                foreach (var segment in GetCurvePath().Flatten(0.5, DocPoint.Empty, 0.5))
                {
                    yield return VectorShape.InflateBounds(segment.GetBounds(), padding);
                }
            }
        }
    }
}
