using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Runtime.CompilerServices;
using Quaratia.Constants;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Quaratia.DocumentModel.Objects
{
	/// <summary>
	/// The placement of InlineLink inside its rich text panel; the members that wait on pieces
	/// build C's model lacks are in InlineLink.3.cs.
	/// </summary>
	public partial class InlineLink
	{
		public void UpdateStructuredLocation(IEnumerable<gxqi.Qxqy> points, double rotation)
		{
			// Each text-run rectangle is shifted by the panel location and rotated about the
			// center of the normalized owner rect. One rectangle per run, so a link that wraps
			// over several lines keeps several bounds.
			Bounds = points.Select(rect => { var newRect = rect + ContainingPanel.Location; var owner = ContainingObject.Rect.Normalized(); return new SxqS.SxqM(newRect, owner.Center, rotation); }).ToList();
		}

		/// <summary>
		/// Used to allow the link to move around freely within the rich text panel.
		/// </summary>
		public RichTextPanel ContainingPanel
		{
			get { return _containingPanel; }
			set
			{
				_containingPanel = value;
				// The style chain is rebuilt on every assignment, null included, because
				// ContainingObject and so the inherited styles depend on the panel.
				W00R(new Sxxh.ixxc(InternalDefaultChain()));
				if (ContainingPanel != null)
				{
					// Runs only once the panel is set, since Range looks up this link in the
					// panel's ranges.
					ContainingPanel.ApplyInlineLinkStyle(Range.Hyperlink);
				}
			}
		}

		/// <summary>
		/// Gets the AttributedString from containingPanel with the link's range.
		/// </summary>
		public override Y2a.I2u AttributedString
		{
			get
			{
				return GetFilteredString(ContainingPanel.AttributedString);
			}
		}

		public m2H.q2d Range
		{
			get
			{
				try
				{
					// The lookup uses BaseAttrString, while the failure message is built from
					// AttributedString.
					return ContainingPanel.BaseAttrString.iv42().First(r => r.Hyperlink.NvuA().Equals(this));
				}
				catch (InvalidOperationException ex)
				{
					// The rethrown message carries the panel text, every bound and every range so
					// that a link that lost its range can be diagnosed.
					var str = ContainingPanel.AttributedString;
					string message = str.ToString();
					message += " | ";
					message = Bounds.Aggregate(message, (cur, bound) => cur + bound + ", ");
					message += " | ";
					var ranges = str.iv42().ToList();
					message += ranges.Aggregate($"Ranges: {ranges.Count()}: ", (cur, r) => cur + string.Format(" [Start: {0}, Length: {1}, Hyperlink: {2}", r.Start, r.Length, r.Hyperlink) + ", Sizes: " + Bounds.Aggregate("", (sizes, bound) => sizes + bound + ", ") + "], ");
					throw new Exception(message, ex);
				}
			}
		}
	}
}
