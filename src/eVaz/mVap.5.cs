/*
 * Helper types for mVap: two lazy sequences that turn a sequence of key-value pairs into its keys
 * (acu) or its values (acv), and small holders that wrap a predicate, count a sequence or format a
 * value. Each sequence object is also its own enumerator. GetEnumerator returns the same instance
 * on the first call from the creating thread while the state is -2, and a fresh instance
 * otherwise, copying the public source field into the private one that MoveNext reads. MoveNext
 * advances the source enumerator by one pair per call. Dispose releases the source enumerator only
 * while one is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using LVaf;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using lLQ0;
using TwoWayCollections;
using pVPx;

namespace eVaz
{
	public static partial class mVap
	{
		private sealed partial class act<TKey, TVal> : IEnumerable<TKey>, IEnumerable, IEnumerator<TKey>, IEnumerator, IDisposable
		{
			[DebuggerHidden]
			IEnumerator<TKey> IEnumerable<TKey>.GetEnumerator()
			{
				act<TKey, TVal> act;
				// This object is reused as the enumerator only when its state is -2 and the caller
				// is the creating thread, so a second enumeration or another thread gets its own
				// cursor.
				if (gwm == -2 && gwo == Environment.CurrentManagedThreadId)
				{
					gwm = 0;
					act = this;
				}
				else
				{
					act = new act<TKey, TVal>(0);
				}
				// The enumerator works on its own copies of the references held in gwq and gwp.
				act.source = gwq;
				act.other = gwp;
				return act;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<TKey>)this).GetEnumerator();
			}
		}

		private sealed class acu<TKey, TValue> : IEnumerable<TKey>, IEnumerable, IEnumerator<TKey>, IEnumerator, IDisposable
		{
			/// <summary>
			/// State: 0 means ready to start, -3 means the source is being advanced, 1 means
			/// positioned on an item, -1 means finished or failed, and -2 is the value
			/// GetEnumerator checks before reusing this instance.
			/// </summary>
			private int state;

			private TKey current;

			private int initialThreadId;

			private IEnumerable<KeyValuePair<TKey, TValue>> keyValuePairs;

			/// <summary>
			/// The caller sets this source, and GetEnumerator copies it into keyValuePairs.
			/// </summary>
			public IEnumerable<KeyValuePair<TKey, TValue>> gww;

			private IEnumerator<KeyValuePair<TKey, TValue>> enumerator;

			[DebuggerHidden]
			public acu(int a)
			{
				state = a;
				// The creating thread is recorded so GetEnumerator can decide whether reusing this
				// instance is allowed.
				initialThreadId = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				int num = state;
				// A source enumerator can be open only in states 1 and -3, so in every other state
				// there is nothing to release.
				if (num == 1 || num == -3)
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
				try
				{
					switch (state)
					{
					default:
						return false;
					case 0:
					{
						// The state is -1 while the source enumerator is obtained, so if that call
						// throws, the Dispose in the catch block does nothing.
						state = -1;
						enumerator = keyValuePairs.GetEnumerator();
						state = -3;
						// The loop body runs at most once per call because it returns on the first
						// pair, so each MoveNext yields exactly one key.
						while (enumerator.MoveNext())
						{
							KeyValuePair<TKey, TValue> pair = enumerator.Current;
							current = pair.Key;
							state = 1;
							return true;
						}
						// Once the source is exhausted, its enumerator is released and the state
						// becomes -1, so later MoveNext calls fall into the default case and
						// return false.
						DisposeEnumerator();
						enumerator = null;
						return false;
					}
					case 1:
						{
							// Resuming after a yielded key: the state is -3 while the source
							// advances, so an exception still disposes the source.
							state = -3;
							while (enumerator.MoveNext())
							{
								KeyValuePair<TKey, TValue> pair = enumerator.Current;
								current = pair.Key;
								state = 1;
								return true;
							}
							DisposeEnumerator();
							enumerator = null;
							return false;
						}
					}
				}
				catch
				{
					((IDisposable)this).Dispose();
					// Dispose above has already released the source enumerator, and the original
					// exception is rethrown unchanged.
					throw;
				}
			}

			private void DisposeEnumerator()
			{
				// Setting the state to -1 before disposing makes a repeated Dispose or MoveNext a
				// no-op.
				state = -1;
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}

			TKey IEnumerator<TKey>.Current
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
				// Rewinding is not supported; a new pass must call GetEnumerator again.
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
			IEnumerator<TKey> IEnumerable<TKey>.GetEnumerator()
			{
				acu<TKey, TValue> acu;
				if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
				{
					state = 0;
					acu = this;
				}
				else
				{
					acu = new acu<TKey, TValue>(0);
				}
				// Each enumerator reads from its own copy of the source reference taken from gww.
				acu.keyValuePairs = gww;
				return acu;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<TKey>)this).GetEnumerator();
			}
		}

		/// <summary>
		/// Same state machine as acu, but yields each pair's Value instead of its Key.
		/// </summary>
		private sealed class acv<TKey, TValue> : IEnumerable<TValue>, IEnumerable, IEnumerator<TValue>, IEnumerator, IDisposable
		{
			private int state;

			private TValue current;

			private int initialThreadId;

			private IEnumerable<KeyValuePair<TKey, TValue>> keyValuePairs;

			public IEnumerable<KeyValuePair<TKey, TValue>> gxc;

			private IEnumerator<KeyValuePair<TKey, TValue>> enumerator;

			[DebuggerHidden]
			public acv(int a)
			{
				state = a;
				initialThreadId = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				int num = state;
				if (num == 1 || num == -3)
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
				try
				{
					switch (state)
					{
					default:
						return false;
					case 0:
					{
						state = -1;
						enumerator = keyValuePairs.GetEnumerator();
						state = -3;
						while (enumerator.MoveNext())
						{
							KeyValuePair<TKey, TValue> pair = enumerator.Current;
							// Only the value of the pair is exposed; its key is dropped.
							current = pair.Value;
							state = 1;
							return true;
						}
						DisposeEnumerator();
						enumerator = null;
						return false;
					}
					case 1:
						{
							state = -3;
							while (enumerator.MoveNext())
							{
								KeyValuePair<TKey, TValue> pair = enumerator.Current;
								current = pair.Value;
								state = 1;
								return true;
							}
							DisposeEnumerator();
							enumerator = null;
							return false;
						}
					}
				}
				catch
				{
					((IDisposable)this).Dispose();
					throw;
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

			TValue IEnumerator<TValue>.Current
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
			IEnumerator<TValue> IEnumerable<TValue>.GetEnumerator()
			{
				acv<TKey, TValue> acv;
				if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
				{
					state = 0;
					acv = this;
				}
				else
				{
					acv = new acv<TKey, TValue>(0);
				}
				acv.keyValuePairs = gxc;
				return acv;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<TValue>)this).GetEnumerator();
			}
		}

		private sealed class acw<T>
		{
			public Predicate<T> predicate;

			public gVah<T, bool> gxf;

			/// <summary>
			/// Forwards to the stored predicate, so predicate must be assigned before this is
			/// called.
			/// </summary>
			internal bool gxg(T item)
			{
				return predicate(item);
			}
		}

		[Serializable]
		private sealed class acx<T>
		{
			/// <summary>
			/// The static constructor creates one shared instance per T, and gxi is a static slot
			/// for a delegate of matching shape.
			/// </summary>
			public static readonly acx<T> gxh;

			public static gVah<IEnumerable<T>, int> gxi;

			static acx()
			{
				gxh = new acx<T>();
			}

			internal int gxj(IEnumerable<T> x)
			{
				// Counts by calling mVap.Count on the sequence.
				return eVaz.mVap.Count(x);
			}
		}

		[Serializable]
		private sealed class acy<T>
		{
			public static readonly acy<T> gxk;

			public static gVah<T, string> gxl;

			static acy()
			{
				gxk = new acy<T>();
			}

			internal string gxm(T val)
			{
				// Inserts val into the format string returned by ELQe.ULf1(267444); string.Format
				// renders a null val as empty text.
				return string.Format(ELQe.ULf1(267444), val);
			}
		}
	}
}
