/*
 * Event payload carrying an integer key alongside a value of the generic type, both fixed at
 * construction.
 */
namespace Quaratia.Component.Events {
	using System;

	/// <summary>EventArgs for a typed value.</summary>
	public class KeyedValueEventArgs<T>: EventArgs {
		public KeyedValueEventArgs(int key, T value) {
			this.key = key;
			this.value = value;
		}

		public int GetKey() => key;
		public T Value => value;

		private readonly int key;
		private readonly T value;
	}
}
