/*
 * Lazy sequences over stored packages, built as hand-written enumerator classes. Each class keeps
 * an integer state that MoveNext uses to resume the nested loops where the last item was yielded.
 * Dispose closes whichever inner enumerators or streams that state says are open. zyht and yyhw
 * both walk the ids from Vyh3 first and then the entries from GyhJ().POEt(). EyhI flattens package
 * trees child-first and records every id it emits in a list shared with the caller. apf opens one
 * package by id and yields the package itself or its nested packages.
 */
using Quaratia.IO;
using BODs;
using dLvA;
using lLQ0;
using MV8j;
using Packaging;
using uOlo;
using WIxj;
using PackageStore.Keys;
using xOEy;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Jymw
{
	public partial class IymE : jODF, IDisposable
	{
		/// <summary>The keys of the stored packages, read lazily through aph.</summary>
		private IEnumerable<KeyData> zyht()
		{
			// State -2 marks an instance that has not started. A GetEnumerator call on the
			// creating thread takes this object over, and any other call gets a fresh copy in
			// state 0.
			aph iterator = new aph(-2);
			iterator.jav = this;
			return iterator;
		}

		/// <summary>The stored package entries, read lazily through apg.</summary>
		private IEnumerable<AOEI> yyhw()
		{
			apg iterator = new apg(-2);
			iterator.jam = this;
			return iterator;
		}

		private sealed partial class aph : IEnumerable<KeyData>, IEnumerable, IEnumerator<KeyData>, IEnumerator, IDisposable
		{
			/// <summary>
			/// State: -2 created, 0 ready, -3 walking the id enumerator, -4 walking the entry
			/// enumerator, 1 or 2 paused after yielding from that loop, -1 finished.
			/// </summary>
			private int jas;

			private KeyData jat;

			/// <summary>
			/// Thread that created the instance; GetEnumerator reuses this object only on that same
			/// thread.
			/// </summary>
			private int jau;

			public IymE jav;

			private IEnumerator<Guid> ids;

			private IEnumerator<AOEI> items;

			private static aph C9sf;

			[DebuggerHidden]
			public aph(int A_1)
			{
				DLvO.MTTr();
				jas = A_1;
				jau = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				int state = jas;
				// States 2 and -4 have the entry enumerator open, and states 1 and -3 have the id
				// enumerator open. Every other state holds nothing, so Dispose does nothing there.
				if (state == -4 || state == 2)
				{
					try
					{
					}
					finally
					{
						DisposeItems();
					}
				}
				else if (state == -3 || state == 1)
				{
					try
					{
					}
					finally
					{
						DisposeIds();
					}
				}
			}

			[DebuggerHidden]
			bool IEnumerator.MoveNext()
			{
				// Stays false only if something throws. The finally block then disposes whatever
				// is open, and the enumerator ends up in state -1.
				bool completed = false;
				try
				{
					IymE owner = jav;
					switch (jas)
					{
					case 0:
						// State -1 is set before Vyh3 runs, so a throw from it leaves nothing for
						// Dispose to release.
						jas = -1;
						ids = owner.Vyh3().GetEnumerator();
						jas = -3;
						break;
					case 1:
						jas = -3;
						break;
					case 2:
						jas = -4;
						break;
					default:
						completed = true;
						return false;
					}
					if (jas == -3)
					{
						if (ids.MoveNext())
						{
							Guid id = ids.Current;
							// Each id becomes a two-part key: the id formatted with a fixed format
							// string, followed by a fixed second part.
							jat = new KeyData(new string[2]
							{
								id.ToString(ELQe.ULf1(48948)),
								ELQe.ULf1(220468)
							});
							jas = 1;
							completed = true;
							return true;
						}
						// The id enumerator is exhausted, so it is released before the POEt
						// entries are walked. Setting the field to null stops Dispose from
						// touching it again.
						DisposeIds();
						ids = null;
						items = owner.GyhJ().POEt().GetEnumerator();
						jas = -4;
					}
					if (items.MoveNext())
					{
						AOEI item = items.Current;
						jat = item.ToPath();
						jas = 2;
						completed = true;
						return true;
					}
					DisposeItems();
					items = null;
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

			private void DisposeIds()
			{
				jas = -1;
				if (ids != null)
				{
					ids.Dispose();
				}
			}

			private void DisposeItems()
			{
				jas = -1;
				if (items != null)
				{
					items.Dispose();
				}
			}

			KeyData IEnumerator<KeyData>.Current
			{
				[DebuggerHidden]
				get
				{
					return jat;
				}
			}

			object IEnumerator.Current
			{
				[DebuggerHidden]
				get
				{
					return jat;
				}
			}

			[DebuggerHidden]
			IEnumerator<KeyData> IEnumerable<KeyData>.GetEnumerator()
			{
				aph aph;
				// The first enumeration on the creating thread reuses this object. Later or
				// cross-thread calls get an independent walker over the same owner.
				if (jas == -2 && jau == Environment.CurrentManagedThreadId)
				{
					jas = 0;
					aph = this;
				}
				else
				{
					aph = new aph(0);
					aph.jav = jav;
				}
				return aph;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<KeyData>)this).GetEnumerator();
			}

			[DebuggerHidden]
			void IEnumerator.Reset()
			{
				// A finished walk cannot be restarted; call GetEnumerator again for a new pass.
				throw new NotSupportedException();
			}
		}

		private sealed partial class apg : IEnumerable<AOEI>, IEnumerable, IEnumerator<AOEI>, IEnumerator, IDisposable
		{
			/// <summary>
			/// State: -3 walking ids, -4 walking the entries of the current id, -5 walking the POEt
			/// entries, 1 or 2 paused after yielding from those loops, -1 finished.
			/// </summary>
			private int jaj;

			private AOEI current;

			private int jal;

			public IymE jam;

			private IEnumerator<Guid> ids;

			private IEnumerator<AOEI> items;

			internal static apg H9sh;

			[DebuggerHidden]
			public apg(int A_1)
			{
				DLvO.MTTr();
				jaj = A_1;
				jal = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				int state = jaj;
				// States 2 and -5 hold only the POEt enumerator. States 1 and -4 also hold an
				// entry enumerator for the current id, which is closed first. States 1, -4 and -3
				// all hold the id enumerator.
				if (state == -5 || state == 2)
				{
					try
					{
					}
					finally
					{
						DisposeItems();
					}
				}
				else if (state == -4 || state == -3 || state == 1)
				{
					try
					{
						if (state == -4 || state == 1)
						{
							try
							{
							}
							finally
							{
								DisposeGroupItems();
							}
						}
					}
					finally
					{
						DisposeIds();
					}
				}
			}

			[DebuggerHidden]
			bool IEnumerator.MoveNext()
			{
				bool completed = false;
				try
				{
					IymE owner = jam;
					switch (jaj)
					{
					case 0:
						jaj = -1;
						ids = owner.Vyh3().GetEnumerator();
						jaj = -3;
						break;
					case 1:
						jaj = -4;
						break;
					case 2:
						jaj = -5;
						break;
					default:
						completed = true;
						return false;
					}
					// Example: ids {A, B}, iOEw(A) = {x}, iOEw(B) empty and POEt = {y}. The caller
					// gets x, then an empty pass for B, then y, then false.
					if (jaj != -5)
					{
						while (true)
						{
							if (jaj == -4)
							{
								if (items.MoveNext())
								{
									current = items.Current;
									jaj = 1;
									completed = true;
									return true;
								}
								DisposeGroupItems();
								items = null;
							}
							if (!ids.MoveNext())
							{
								break;
							}
							Guid id = ids.Current;
							// The next id's entries replace the drained ones. An id with no
							// entries loops straight back to the next id.
							items = owner.GyhJ().iOEw(id).GetEnumerator();
							jaj = -4;
						}
						DisposeIds();
						ids = null;
						items = owner.GyhJ().POEt().GetEnumerator();
						jaj = -5;
					}
					if (items.MoveNext())
					{
						current = items.Current;
						jaj = 2;
						completed = true;
						return true;
					}
					DisposeItems();
					items = null;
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

			private void DisposeIds()
			{
				jaj = -1;
				if (ids != null)
				{
					ids.Dispose();
				}
			}

			/// <summary>
			/// This returns to state -3 rather than -1 because only the per-id enumerator is closed
			/// and the id walk goes on.
			/// </summary>
			private void DisposeGroupItems()
			{
				jaj = -3;
				if (items != null)
				{
					items.Dispose();
				}
			}

			private void DisposeItems()
			{
				jaj = -1;
				if (items != null)
				{
					items.Dispose();
				}
			}

			AOEI IEnumerator<AOEI>.Current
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
			IEnumerator<AOEI> IEnumerable<AOEI>.GetEnumerator()
			{
				apg apg;
				if (jaj == -2 && jal == Environment.CurrentManagedThreadId)
				{
					jaj = 0;
					apg = this;
				}
				else
				{
					apg = new apg(0);
					apg.jam = jam;
				}
				return apg;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<AOEI>)this).GetEnumerator();
			}

			internal static bool x9so()
			{
				return H9sh == null;
			}

			internal static apg R9sQ()
			{
				return H9sh;
			}
		}

		/// <summary>
		/// The packages of infos, each after the packages it holds (post-order), every package id
		/// once: ids already in convertedIds are skipped and each yielded id is added to it.
		/// </summary>
		public static IEnumerable<mOlh> EyhI(IEnumerable<mOlh> infos, List<Guid> convertedIds)
		{
			apd result = new apd(-2);
			result.izn = infos;
			result.izo = convertedIds;
			return result;
		}

		private sealed partial class apd : IEnumerable<mOlh>, IEnumerable, IEnumerator<mOlh>, IEnumerator, IDisposable
		{
			/// <summary>
			/// State: -2 created, 0 ready, -3 walking infos, -4 walking the children of izq, 1
			/// paused after yielding a child, 2 paused after yielding izq, -1 finished.
			/// </summary>
			private int izk;

			private mOlh izl;

			private int izm;

			/// <summary>
			/// infos and convertedIds are the working copies. GetEnumerator copies them from the
			/// public izn and izo each time, so every enumerator reads the arguments given to EyhI.
			/// </summary>
			private IEnumerable<mOlh> infos;

			public IEnumerable<mOlh> izn;

			private List<Guid> convertedIds;

			public List<Guid> izo;

			private IEnumerator<mOlh> izp;

			/// <summary>
			/// izq is the parent whose children are being emitted; it is itself emitted only after
			/// they run out.
			/// </summary>
			private mOlh izq;

			private IEnumerator<mOlh> izr;

			internal static apd S9sB;

			[DebuggerHidden]
			public apd(int state)
			{
				izk = state;
				izm = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				int num = izk;
				// Every active state holds the infos enumerator. States -4 and 1 also hold a child
				// enumerator, which is disposed first.
				if (num == -4 || num == -3 || num == 1 || num == 2)
				{
					try
					{
						if (num == -4 || num == 1)
						{
							try
							{
							}
							finally
							{
								DisposeChildren();
							}
						}
					}
					finally
					{
						DisposeInfos();
					}
				}
			}

			[DebuggerHidden]
			bool IEnumerator.MoveNext()
			{
				bool completed = false;
				try
				{
					switch (izk)
					{
					case 0:
						izk = -1;
						izp = infos.GetEnumerator();
						izk = -3;
						break;
					case 1:
						izk = -4;
						break;
					case 2:
						izk = -3;
						// The parent was just yielded, so it is dropped and the walk moves on to
						// the next info.
						izq = null;
						break;
					default:
						completed = true;
						return false;
					}
					while (true)
					{
						if (izk == -4)
						{
							if (izr.MoveNext())
							{
								izl = izr.Current;
								izk = 1;
								completed = true;
								return true;
							}
							DisposeChildren();
							izr = null;
							// Example: infos = [P], P.mOaI() = [C], C.mOaI() empty, list empty.
							// The output is C, then P, and the list ends as [C, P]. If P's id was
							// already listed, C is still visited but P is not yielded.
							if (!convertedIds.Contains(izq.PackageId))
							{
								convertedIds.Add(izq.PackageId);
								izl = izq;
								izk = 2;
								completed = true;
								return true;
							}
							izq = null;
						}
						if (!izp.MoveNext())
						{
							break;
						}
						izq = izp.Current;
						// Every recursive enumerator shares the same list. Ids added by an earlier
						// sibling subtree are therefore skipped later, and the list changes only
						// as the caller advances.
						izr = IymE.EyhI(izq.mOaI(), convertedIds).GetEnumerator();
						izk = -4;
					}
					DisposeInfos();
					izp = null;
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

			private void DisposeInfos()
			{
				izk = -1;
				if (izp != null)
				{
					izp.Dispose();
				}
			}

			private void DisposeChildren()
			{
				izk = -3;
				if (izr != null)
				{
					izr.Dispose();
				}
			}

			mOlh IEnumerator<mOlh>.Current
			{
				[DebuggerHidden]
				get
				{
					return izl;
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
					return izl;
				}
			}

			[DebuggerHidden]
			IEnumerator<mOlh> IEnumerable<mOlh>.GetEnumerator()
			{
				apd apd;
				if (izk == -2 && izm == Environment.CurrentManagedThreadId)
				{
					izk = 0;
					apd = this;
				}
				else
				{
					apd = new apd(0);
				}
				// The arguments are copied in both branches, so a fresh copy and the reused
				// instance see the same inputs.
				apd.infos = izn;
				apd.convertedIds = izo;
				return apd;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<mOlh>)this).GetEnumerator();
			}

			internal static bool L9sY()
			{
				return S9sB == null;
			}

			internal static apd U9s3()
			{
				return S9sB;
			}
		}

		private sealed class apf : IEnumerable<ValueTypes.ValuePair<Guid, HIxT>>, IEnumerable, IEnumerator<ValueTypes.ValuePair<Guid, HIxT>>, IEnumerator, IDisposable
		{
			/// <summary>
			/// State: -2 created, 0 ready, -3 package stream open, -4 walking entry names, -5 entry
			/// stream open, 1 paused after yielding the whole package, 2 paused after yielding an
			/// entry, -1 finished.
			/// </summary>
			private int state;

			private ValueTypes.ValuePair<Guid, HIxT> current;

			private int initialThreadId;

			public IymE izz;

			private Guid pkgId;

			public Guid jaa;

			private Stream packageStream;

			private HIxT package;

			private IEnumerator<string> entryNames;

			private Stream entryStream;

			[DebuggerHidden]
			public apf(int A_1)
			{
				DLvO.MTTr();
				state = A_1;
				initialThreadId = Environment.CurrentManagedThreadId;
			}

			[DebuggerHidden]
			void IDisposable.Dispose()
			{
				// The nested finally blocks release resources innermost first: the entry stream,
				// then the name enumerator, then the package stream. States -5 and 2 hold all
				// three, -4 holds the last two, and -3 and 1 hold only the package stream.
				int num = state;
				if (num == -5 || num == -4 || num == -3 || num == 1 || num == 2)
				{
					try
					{
						if (num == -5 || num == -4 || num == 2)
						{
							try
							{
								if (num == -5 || num == 2)
								{
									try
									{
									}
									finally
									{
										DisposeEntryStream();
									}
								}
							}
							finally
							{
								DisposeEntryNames();
							}
						}
					}
					finally
					{
						DisposePackageStream();
					}
				}
			}

			[DebuggerHidden]
			bool IEnumerator.MoveNext()
			{
				bool completed = false;
				try
				{
					IymE owner = izz;
					switch (state)
					{
					case 0:
						state = -1;
						// The package is opened from GyhJ by pkgId, with an empty Guid and null as
						// the remaining arguments.
						packageStream = PackageUtilities.OpenPackageStream(owner.GyhJ(), pkgId, default(Guid), null);
						state = -3;
						// A missing stream or one shorter than 1024 bytes yields nothing, and the
						// stream is closed at once.
						if (packageStream == null || packageStream.Length < 1024L)
						{
							DisposePackageStream();
							completed = true;
							return false;
						}
						package = new HIxT(packageStream, AccessMode.Read, false);
						// When this check passes, the package is yielded once under its own id and
						// its entries are never listed.
						if (package.fIxl(ELQe.ULf1(220468), false))
						{
							current = new ValueTypes.ValuePair<Guid, HIxT>(pkgId, package);
							state = 1;
							completed = true;
							return true;
						}
						entryNames = package.DIrL().GetEnumerator();
						state = -4;
						break;
					// After the single yield the package stream is closed. The HIxT handed out is
					// usable only until the next MoveNext.
					case 1:
						state = -3;
						package = null;
						DisposePackageStream();
						packageStream = null;
						completed = true;
						return false;
					// The previous entry's stream is closed here, so each yielded nested HIxT
					// lasts only until the caller advances.
					case 2:
						state = -5;
						DisposeEntryStream();
						entryStream = null;
						break;
					default:
						completed = true;
						return false;
					}
					while (entryNames.MoveNext())
					{
						string name = entryNames.Current;
						entryStream = package.EIxe(name);
						state = -5;
						// Entries that are missing or under 1024 bytes are closed and skipped.
						if (entryStream != null && entryStream.Length >= 1024L)
						{
							// The entry name must parse as a Guid. Otherwise the constructor
							// throws, and the finally block disposes every open stream.
							Guid key = new Guid(name);
							HIxT value = new HIxT(entryStream, AccessMode.Read, false);
							current = new ValueTypes.ValuePair<Guid, HIxT>(key, value);
							state = 2;
							completed = true;
							return true;
						}
						DisposeEntryStream();
						entryStream = null;
					}
					// All names are used up, so the enumerator and the package stream are released
					// before returning false.
					DisposeEntryNames();
					entryNames = null;
					package = null;
					DisposePackageStream();
					packageStream = null;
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

			private void DisposePackageStream()
			{
				state = -1;
				if (packageStream != null)
				{
					packageStream.Dispose();
				}
			}

			private void DisposeEntryNames()
			{
				state = -3;
				if (entryNames != null)
				{
					entryNames.Dispose();
				}
			}

			private void DisposeEntryStream()
			{
				state = -4;
				if (entryStream != null)
				{
					entryStream.Dispose();
				}
			}

			ValueTypes.ValuePair<Guid, HIxT> IEnumerator<ValueTypes.ValuePair<Guid, HIxT>>.Current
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
			IEnumerator<ValueTypes.ValuePair<Guid, HIxT>> IEnumerable<ValueTypes.ValuePair<Guid, HIxT>>.GetEnumerator()
			{
				apf apf;
				if (state == -2 && initialThreadId == Environment.CurrentManagedThreadId)
				{
					state = 0;
					apf = this;
				}
				else
				{
					apf = new apf(0);
					apf.izz = izz;
				}
				// The id is read from the public jaa field at GetEnumerator time, so jaa must be
				// set before enumerating.
				apf.pkgId = jaa;
				return apf;
			}

			[DebuggerHidden]
			IEnumerator IEnumerable.GetEnumerator()
			{
				return ((IEnumerable<ValueTypes.ValuePair<Guid, HIxT>>)this).GetEnumerator();
			}
		}

		/// <summary>
		/// Stores an owner and a flag so that izv can later call FyhF on that owner with the flag
		/// and no other arguments.
		/// </summary>
		private sealed class ape
		{
			public IymE izu;

			public bool throwEx;

			public ape()
			{
				DLvO.MTTr();
			}

			internal void izv()
			{
				izu.FyhF(throwEx);
			}
		}
	}
}
