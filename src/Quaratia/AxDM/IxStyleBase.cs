namespace Quaratia.AxDM {
	/// <summary>
	/// The style of one interaction state; IxStyle keeps these keyed by Name. Build C keeps full
	/// widget styles (HxxX.lxxp, on XxxR.jxx6) in the same place: like there, a style is made for
	/// an owner, under a name, and may be a default style.
	/// </summary>
	public abstract class IxStyleBase {
		private readonly IInternalOwner owner;

		protected IxStyleBase(IInternalOwner owner, string name, bool isDefault = false) {
			this.owner = owner;
			Name = name;
			IsDefault = isDefault;
		}

		/// <summary>The state name the style is stored under in IxStyle.</summary>
		public string Name { get; set; }

		public bool IsDefault { get; }

		/// <summary>Cleared by IxStyle.UpdateName before each style updates its names.</summary>
		public bool IsDirty { get; set; }

		/// <summary>Whether the style sets nothing.</summary>
		public abstract bool IsEmpty { get; }

		/// <summary>The owner the style was made for.</summary>
		public IInternalOwner FindOwner() {
			return owner;
		}

		/// <summary>A copy of the style made for newOwner.</summary>
		public abstract object Copy(IInternalOwner newOwner);

		public abstract void UpdateName(NameUpdater a);
	}
}
