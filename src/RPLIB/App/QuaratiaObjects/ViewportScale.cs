using System;
using System.Collections.Generic;
using dAPE = global::Geometry.Vector2D;
using ExtentSize = global::Quaratia.SizeD;

namespace RPLIB.App.QuaratiaObjects
{
	/// <summary>
	/// Viewport scale data, used to scale content when the target size isn't exactly the BuildExtent
	/// </summary>
	public class ViewportScale
	{
		#region Member Instance Variables
		/// <summary>
		/// Adaptive view part dialog's unique ID.  Used if loaded by AdaptiveViewHelper
		/// </summary>
		private Guid adaptiveViewPartPropertiesDialogUid;
		/// <summary>
		/// RenderTarget Window ID
		/// </summary>
		private Guid renderTargetWindowId;
		/// <summary>
		/// Scale Factor
		/// </summary>
		private double scaleFactor;
		/// <summary>
		/// Target Size -- the size of the RenderTarget
		/// </summary>
		private ExtentSize targetSize;
		/// <summary>
		/// True if we're supposed to scale a dimension.  If set to false, scaling isn't done for that dimension
		/// </summary>
		private bool scaleWidth;
		/// <summary>
		/// The unscaled content size.  GetBounds (with all items visbile) is good for this, but GetBounds isn't thread safe so the values are stored here for access
		/// </summary>
		private ExtentSize unscaledExtentBounds;
		/// <summary>
		/// Filters.  The way it works is that all view component GUIDs are serialized to RenderedObjectInfo.
		/// Whichever ones are visible are put in.  Then all that need to be scaled are scaled.
		/// </summary>
		private Guid adaptiveViewId;
		/// <summary>
		/// Filters, list of civs to scale
		/// </summary>
		private List<Guid> adaptiveViewIdFilters;
		#endregion

		#region Quaratia Accessor Methods
		/// <summary>
		/// Adaptive view part dialog's unique ID.  Used if loaded by AdaptiveViewHelper
		/// </summary>
		public Guid AdaptiveViewPartPropertiesDialogUID
		{
			get
			{
				return this.adaptiveViewPartPropertiesDialogUid;
			}
			set
			{
				this.adaptiveViewPartPropertiesDialogUid = value;
			}
		}
		/// <summary>
		/// RenderTarget Window ID
		/// </summary>
		public Guid RenderTargetWindowId
		{
			get
			{
				return this.renderTargetWindowId;
			}
			set
			{
				this.renderTargetWindowId = value;
			}
		}
		/// <summary>
		/// Scale Factor
		/// </summary>
		public double ScaleFactor
		{
			get
			{
				return this.scaleFactor;
			}
			set
			{
				// Any double is stored unchecked, including 0, negatives and NaN, so code that
				// scales by this value should check it.
				this.scaleFactor = value;
			}
		}
		/// <summary>
		/// Target Size -- the size of the RenderTarget
		/// </summary>
		public ExtentSize TargetSize
		{
			get
			{
				return this.targetSize;
			}
			set
			{
				this.targetSize = value;
			}
		}
		/// <summary>
		/// True if we're supposed to scale a dimension.  If set to false, scaling isn't done for that dimension
		/// </summary>
		public bool ScaleWidth
		{
			get
			{
				return this.scaleWidth;
			}
			set
			{
				this.scaleWidth = value;
			}
		}
		/// <summary>
		/// The unscaled content size.  GetBounds (with all items visbile) is good for this, but GetBounds isn't thread safe so the values are stored here for access
		/// </summary>
		public ExtentSize UnscaledExtentBounds
		{
			get
			{
				return this.unscaledExtentBounds;
			}
			set
			{
				// Kept here so the unscaled size can be read later without calling GetBounds
				// again.
				this.unscaledExtentBounds = value;
			}
		}
		/// <summary>
		/// Filters.  The way it works is that all view component GUIDs are serialized to RenderedObjectInfo.
		/// Whichever ones are visible are put in.  Then all that need to be scaled are scaled.
		/// </summary>
		public Guid AdaptiveViewId
		{
			get
			{
				return this.adaptiveViewId;
			}
			set
			{
				this.adaptiveViewId = value;
			}
		}
		/// <summary>
		/// Filters, list of civs to scale
		/// </summary>
		public List<Guid> AdaptiveViewIdFilters
		{
			get
			{
				// Returns the held list itself, so changes a caller makes to it show up here and
				// in every other holder of the same list.
				return this.adaptiveViewIdFilters;
			}
			set
			{
				// Null is accepted and stored as is, so readers of AdaptiveViewIdFilters must
				// allow for a missing list.
				this.adaptiveViewIdFilters = value;
			}
		}
		#endregion

		/// <summary>
		/// Every field keeps its default until set, so ScaleFactor starts at 0, ScaleWidth at
		/// false, both Guids at Guid.Empty and AdaptiveViewIdFilters at null.
		/// </summary>
		public ViewportScale()
		{
		}
	}
}
