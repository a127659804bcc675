/*
 * Records one size change on a target so it can be applied and undone. Commit and RollBack each
 * set the size before calling the base implementation.
 */
namespace vL4
{
	using CL3;
	using dln;
	using Lraj;
	using xrnm;

	public class SizeUndoRecord : EditBase
	{
		private wrnp OldSize
		{
			get
			{
				return this.oldSize;
			}
		}

		private wrnp NewSize
		{
			get
			{
				return this.newSize;
			}
		}

		public SizeUndoRecord(ulx target, wrnp newSize) : base(true)
		{
			eraw.uYtZJ6();
			this.target = target;
			// The old size is captured here, so the record must be created before the target's
			// size changes.
			this.oldSize = target.Size;
			this.newSize = newSize;
		}

		public override void Commit()
		{
			this.target.Size = this.NewSize;
			base.Commit();
		}

		public override void RollBack()
		{
			this.target.Size = this.OldSize;
			base.RollBack();
		}

		private readonly ulx target;

		private readonly wrnp oldSize;

		private readonly wrnp newSize;
	}
}
