/*
 * Lazy filtering sequences, each acting as both the sequence and its own enumerator, that walk a
 * source sequence and yield only the items passing a test: the test is a negated predicate,
 * non-null, assignable to T, not an instance of a Type, or not matched by D21i against a second
 * sequence. Callers fill the public fields, and GetEnumerator copies them into the private working
 * fields. MoveNext then pulls from the source's enumerator until an item passes. A state integer
 * tracks progress: -2 means not yet enumerated, 0 means ready to start, -3 means inside the source
 * loop, 1 means an item was just yielded, and -1 means finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace FHt
{
	public static partial class jHD
	{
		private sealed partial class aax<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable
		{
			/// <summary>
			/// Forwards to the generic GetEnumerator so both interfaces share the same
			/// reuse-or-clone logic.
			/// </summary>
			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<T>)this).GetEnumerator();
			}

			/// <summary>
			/// Reports whether the static field ot27 has not been set.
			/// </summary>
			internal static bool ft20()
			{
				return ot27 == null;
			}

			internal static object Kt25()
			{
				return ot27;
			}
		}

		/// <summary>
		/// Yields the source items for which the predicate returns false, skipping those for which
		/// it returns true.
		/// </summary>
		private sealed class aay<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable
		{
			/// <summary>
			/// Enumeration state: -2 means fresh enumerable, 0 means ready, -3 means iterating the
			/// source, 1 means suspended after a yield, and -1 means done or being disposed.
			/// </summary>
			private int state;

			private T current;

			/// <summary>
			/// Records the creating thread so that only that thread may reuse this object as its
			/// own enumerator.
			/// </summary>
			private int initialThreadId;

			private IEnumerable<T> source;

			/// <summary>
			/// Public inputs set by the caller; GetEnumerator copies them into source and
			/// predicate, so each enumerator keeps its own copy of the reference.
			/// </summary>
			public IEnumerable<T> glx;

			private kHp.VHP<T, bool> predicate;

			public kHp.VHP<T, bool> gly;

			private IEnumerator<T> enumerator;

			[DebuggerHidden]
			public aay(int initialState)
			{
				Lraj.eraw.uYtZJ6();
				state = initialState;
				initialThreadId = Environment.CurrentManagedThreadId;
			}

			/// <summary>
			/// Releases the source enumerator only while one is open (states -3 and 1); in other
			/// states nothing is held.
			/// </summary>
			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				int num = state;
				if (num == -3 || num == 1)
				{
					try
					{
					}
					finally
					{
						DisposeEnumerator();
					}
				}
			}

			/// <summary>
			/// For example, with source [3, 8, 5] and a predicate of x &gt; 4, the first call opens
			/// the source, finds 3 &gt; 4 false and yields 3 with state 1. The second call skips 8
			/// and 5, reaches the end, disposes and returns false; any later call hits the default
			/// case.
			/// </summary>
			bool IEnumerator.MoveNext()
			{
				bool completed = false;
				try
				{
					switch (state)
					{
					case 0:
						// Setting -1 before opening the source means a throw from GetEnumerator
						// leaves no state that Dispose would try to clean up.
						state = -1;
						enumerator = source.GetEnumerator();
						state = -3;
						break;
					case 1:
						state = -3;
						break;
					default:
						completed = true;
						return false;
					}
					while (enumerator.MoveNext())
					{
						T item = enumerator.Current;
						if (!predicate.Invoke(item))
						{
							current = item;
							state = 1;
							completed = true;
							return true;
						}
					}
					// Exhaustion closes the source at once and sets state to -1, so further
					// MoveNext calls return false without touching it.
					DisposeEnumerator();
					enumerator = null;
					completed = true;
					return false;
				}
				finally
				{
					// Reached with completed still false only when an exception escaped the source
					// or predicate; disposing here closes the source before the exception
					// propagates.
					if (!completed)
					{
						((IDisposable)this).Dispose();
					}
				}
			}

			/// <summary>
			/// The state is set to -1 before disposing, so a repeated Dispose call sees neither -3
			/// nor 1 and does nothing.
			/// </summary>
			private void DisposeEnumerator()
			{
				state = -1;
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}

			T IEnumerator<T>.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				// Restarting is unsupported; call GetEnumerator again for a fresh pass.
				throw new NotSupportedException();
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			IEnumerator<T> IEnumerable<T>.GetEnumerator()
			{
				aay<T> iterator;
				// The first enumeration on the creating thread reuses this object; later calls, or
				// calls from other threads, get a separate instance starting at state 0, so
				// concurrent walks never share state.
				if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
				{
					state = 0;
					iterator = this;
				}
				else
				{
					iterator = new aay<T>(0);
				}
				iterator.source = glx;
				iterator.predicate = gly;
				return iterator;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<T>)this).GetEnumerator();
			}
		}

		/// <summary>
		/// Yields only the non-null items of the source, in their original order.
		/// </summary>
		private sealed class aaz<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable where T : class
		{
			private int state;

			private T current;

			private int initialThreadId;

			private IEnumerable<T> source;

			public IEnumerable<T> gmg;

			private IEnumerator<T> enumerator;

			[DebuggerHidden]
			public aaz(int initialState)
			{
				Lraj.eraw.uYtZJ6();
				state = initialState;
				initialThreadId = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				int num = state;
				if (num == -3 || num == 1)
				{
					try
					{
					}
					finally
					{
						DisposeEnumerator();
					}
				}
			}

			bool IEnumerator.MoveNext()
			{
				bool completed = false;
				try
				{
					switch (state)
					{
					case 0:
						state = -1;
						enumerator = source.GetEnumerator();
						state = -3;
						break;
					case 1:
						state = -3;
						break;
					default:
						completed = true;
						return false;
					}
					while (enumerator.MoveNext())
					{
						T item = enumerator.Current;
						// Null items are passed over silently; a source of only nulls yields
						// nothing.
						if (item != null)
						{
							current = item;
							state = 1;
							completed = true;
							return true;
						}
					}
					DisposeEnumerator();
					enumerator = null;
					completed = true;
					return false;
				}
				finally
				{
					if (!completed)
					{
						((IDisposable)this).Dispose();
					}
				}
			}

			private void DisposeEnumerator()
			{
				state = -1;
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}

			T IEnumerator<T>.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				throw new NotSupportedException();
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			IEnumerator<T> IEnumerable<T>.GetEnumerator()
			{
				aaz<T> iterator;
				if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
				{
					state = 0;
					iterator = this;
				}
				else
				{
					iterator = new aaz<T>(0);
				}
				iterator.source = gmg;
				return iterator;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<T>)this).GetEnumerator();
			}
		}

		/// <summary>
		/// Walks an untyped sequence and yields only the elements that are of type T.
		/// </summary>
		private sealed class aba<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable
		{
			private int state;

			private T current;

			private int initialThreadId;

			private IEnumerable source;

			public IEnumerable gmm;

			private IEnumerator enumerator;

			[DebuggerHidden]
			public aba(int initialState)
			{
				Lraj.eraw.uYtZJ6();
				state = initialState;
				initialThreadId = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				int num = state;
				if (num == -3 || num == 1)
				{
					try
					{
					}
					finally
					{
						DisposeEnumerator();
					}
				}
			}

			bool IEnumerator.MoveNext()
			{
				bool completed = false;
				try
				{
					switch (state)
					{
					case 0:
						state = -1;
						enumerator = source.GetEnumerator();
						state = -3;
						break;
					case 1:
						state = -3;
						break;
					default:
						completed = true;
						return false;
					}
					while (enumerator.MoveNext())
					{
						// The type pattern never matches null, so null elements are dropped even
						// when T is a reference type.
						if (enumerator.Current is T item)
						{
							current = item;
							state = 1;
							completed = true;
							return true;
						}
					}
					DisposeEnumerator();
					enumerator = null;
					completed = true;
					return false;
				}
				finally
				{
					if (!completed)
					{
						((IDisposable)this).Dispose();
					}
				}
			}

			private void DisposeEnumerator()
			{
				state = -1;
				// The untyped IEnumerator does not itself require IDisposable, so the enumerator
				// is disposed only when it implements it.
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}

			T IEnumerator<T>.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				throw new NotSupportedException();
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			IEnumerator<T> IEnumerable<T>.GetEnumerator()
			{
				aba<T> iterator;
				if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
				{
					state = 0;
					iterator = this;
				}
				else
				{
					iterator = new aba<T>(0);
				}
				iterator.source = gmm;
				return iterator;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<T>)this).GetEnumerator();
			}
		}

		private sealed partial class abb<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable
		{
			/// <summary>
			/// Plays the same role as state in the sibling classes, and gmu plays the role of the
			/// creating thread's id.
			/// </summary>
			private int gmq;

			private T current;

			private int gmu;

			private IEnumerable<T> source;

			public IEnumerable<T> gmv;

			private Type type;

			public Type gmw;

			private IEnumerator<T> enumerator;

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				int num = gmq;
				if (num == -3 || num == 1)
				{
					try
					{
					}
					finally
					{
						DisposeEnumerator();
					}
				}
			}

			bool IEnumerator.MoveNext()
			{
				bool completed = false;
				try
				{
					switch (gmq)
					{
					case 0:
						gmq = -1;
						enumerator = source.GetEnumerator();
						gmq = -3;
						break;
					case 1:
						gmq = -3;
						break;
					default:
						completed = true;
						return false;
					}
					while (enumerator.MoveNext())
					{
						T item = enumerator.Current;
						// Keeps items that are not instances of the given type; for example, with
						// type string over ["a", 1, null], it yields 1 and null, since
						// IsInstanceOfType is false for null.
						if (!type.IsInstanceOfType(item))
						{
							current = item;
							gmq = 1;
							completed = true;
							return true;
						}
					}
					DisposeEnumerator();
					enumerator = null;
					completed = true;
					return false;
				}
				finally
				{
					if (!completed)
					{
						((IDisposable)this).Dispose();
					}
				}
			}

			private void DisposeEnumerator()
			{
				gmq = -1;
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}

			T IEnumerator<T>.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				throw new NotSupportedException();
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			IEnumerator<T> IEnumerable<T>.GetEnumerator()
			{
				abb<T> iterator;
				if (gmq == -2 && gmu == Environment.CurrentManagedThreadId)
				{
					gmq = 0;
					iterator = this;
				}
				else
				{
					iterator = new abb<T>(0);
				}
				iterator.source = gmv;
				iterator.type = gmw;
				return iterator;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<T>)this).GetEnumerator();
			}
		}

		/// <summary>
		/// Holds the Type list for a test on a single item.
		/// </summary>
		private sealed class abc<T>
		{
			public Type[] types;

			public abc()
			{
				Lraj.eraw.uYtZJ6();
			}

			/// <summary>
			/// Captures the item in an abd and passes its IsNotInstanceOf test, applied to each
			/// Type in types, to All; the result is returned unchanged.
			/// </summary>
			internal bool gmz(T item)
			{
				abd<T> abd = new abd<T>();
				abd.item = item;
				return All(types, new kHp.VHP<Type, bool>(abd.IsNotInstanceOf));
			}
		}

		private sealed class abd<T>
		{
			public T item;

			public abd()
			{
				Lraj.eraw.uYtZJ6();
			}

			/// <summary>
			/// Returns true when the captured item is not an instance of the given type, and also
			/// for a null item.
			/// </summary>
			internal bool IsNotInstanceOf(Type type)
			{
				return !type.IsInstanceOfType(item);
			}
		}

		/// <summary>
		/// Yields the source items for which D21i, given the second sequence and the item, returns
		/// false.
		/// </summary>
		private sealed class abe<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable
		{
			private int state;

			private T current;

			private int initialThreadId;

			private IEnumerable<T> source;

			public IEnumerable<T> gnf;

			private IEnumerable<T> other;

			public IEnumerable<T> gng;

			private IEnumerator<T> enumerator;

			[DebuggerHidden]
			public abe(int initialState)
			{
				Lraj.eraw.uYtZJ6();
				state = initialState;
				initialThreadId = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				int num = state;
				if (num == -3 || num == 1)
				{
					try
					{
					}
					finally
					{
						DisposeEnumerator();
					}
				}
			}

			bool IEnumerator.MoveNext()
			{
				bool completed = false;
				try
				{
					switch (state)
					{
					case 0:
						state = -1;
						enumerator = source.GetEnumerator();
						state = -3;
						break;
					case 1:
						state = -3;
						break;
					default:
						completed = true;
						return false;
					}
					while (enumerator.MoveNext())
					{
						T item = enumerator.Current;
						// D21i runs once per source item against the whole second sequence, so its
						// cost grows with both sequences.
						if (!D21i(other, item))
						{
							current = item;
							state = 1;
							completed = true;
							return true;
						}
					}
					DisposeEnumerator();
					enumerator = null;
					completed = true;
					return false;
				}
				finally
				{
					if (!completed)
					{
						((IDisposable)this).Dispose();
					}
				}
			}

			private void DisposeEnumerator()
			{
				state = -1;
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}

			T IEnumerator<T>.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				throw new NotSupportedException();
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return current;
				}
			}

			[DebuggerHidden]
			IEnumerator<T> IEnumerable<T>.GetEnumerator()
			{
				abe<T> iterator;
				if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
				{
					state = 0;
					iterator = this;
				}
				else
				{
					iterator = new abe<T>(0);
				}
				iterator.source = gnf;
				iterator.other = gng;
				return iterator;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<T>)this).GetEnumerator();
			}
		}

		private sealed partial class abf<T> : IEnumerable<T>, IEnumerable, IEnumerator<T>, IEnumerator, IDisposable
		{
			private int gnj;

			private T gnk;

			private int gnl;

			private IEnumerable<T> source;

			public IEnumerable<T> gnm;

			/// <summary>
			/// Working copy of gno, filled when an enumerator is handed out.
			/// </summary>
			private BGc.IGt<T> set;

			public BGc.IGt<T> gno;

			private IEnumerator<T> gnp;

			private static object LtaV;

			[DebuggerHidden]
			public abf(int initialState)
			{
				Lraj.eraw.uYtZJ6();
				gnj = initialState;
				gnl = Environment.CurrentManagedThreadId;
			}

			/// <summary>
			/// Cleans up through gnq only while enumeration is open (states -3 and 1), in the same
			/// way as the other classes.
			/// </summary>
			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				int num = gnj;
				if (num == -3 || num == 1)
				{
					try
					{
					}
					finally
					{
						gnq();
					}
				}
			}
		}
	}
}
