namespace UcM
{
	/// <summary>
	/// Undo record for the size change of an adaptive view (build B's vL4.SizeUndoRecord):
	/// Commit applies the new size, RollBack restores the old one.
	/// </summary>
	public class hc6 : global::MelsaVanLib.Edits.CommandEditBase
	{
		private readonly Jm8.Pma target;

		private readonly global::Quaratia.SizeD oldSize;

		private readonly global::Quaratia.SizeD newSize;

		public hc6(Jm8.Pma target, global::Quaratia.SizeD newSize)
			: base(true)
		{
			this.target = target;
			// The old size is captured when the record is built, so it must be created before the
			// view's size is changed.
			oldSize = target.Size;
			this.newSize = newSize;
		}

		public override void Commit()
		{
			target.Size = newSize;
			base.Commit();
		}

		public override void RollBack()
		{
			target.Size = oldSize;
			base.RollBack();
		}
	}
}
