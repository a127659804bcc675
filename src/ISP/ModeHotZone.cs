using Quaratia.Diagram;
using Quaratia.Models.Diagram;
using Quaratia.UI;
using cSr;
using LSO;
using System.Collections.Generic;
namespace ISP
{
	public abstract partial class ModeHotZone : Zone
	{
		private readonly DiagramMode _mode;
		protected ModeHotZone(DiagramMode mode) : base(mode.Editor)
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
		protected IUserClient Client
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
		public ISelection Selection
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
					return ExtensionMethods.First<YJv.oJ2>((IEnumerable<YJv.oJ2>)Selection).Rotation;
				}
				return 0.0;
			}
		}
	}
}
