using Quaratia.Diagram;
using Quaratia.UI;
using cSr;
using LSO;
using System.Collections.Generic;
namespace ISP
{
	public abstract partial class ModeHotZone : Zone
	{
		private readonly DiagramMode _mode;
		protected ModeHotZone(DiagramMode mode) : base((PM6.RMZ)mode.Editor)
		{
			_mode = mode;
		}
		protected DiagramMode Mode
		{
			get
			{
				return _mode;
			}
		}
		protected hdw.Xdn Client
		{
			get
			{
				return Mode.Client;
			}
		}
		protected bool IsShared
		{
			get
			{
				return Mode.IsShared;
			}
		}
		/// <summary>
		/// True inside a history change of the client (Client.OR8); updates then wait for the
		/// editor to run them when the change ends.
		/// </summary>
		protected bool iyiY()
		{
			return Client.cCQu();
		}
		public hF7.SameContainerObjectList Selection
		{
			get
			{
				return Mode.Selection;
			}
		}
		/// <summary>
		/// Rotation is taken only when exactly one object is selected; an empty or multiple
		/// selection reports 0.
		/// </summary>
		public double Rotation
		{
			get
			{
				if (Selection.Count == 1)
				{
					return Selection[0].Rotation;
				}
				return 0.0;
			}
		}
	}
}
