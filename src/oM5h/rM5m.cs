/*
 * Holds a boolean, a sequence of strings and a file name, and lets listeners subscribe to,
 * unsubscribe from and be notified of J15P events through a WeakEvent.
 */
using System;
using System.Collections.Generic;
using lIy9;
using O155;
using bMPz;

namespace oM5h
{
	public class rM5m : jMPp
	{
		private bool flag;

		private IEnumerable<string> items;

		private string fileName;

		/// <summary>
		/// Readonly and created in the constructor, so adding, removing and raising handlers never
		/// meet a null list.
		/// </summary>
		private readonly WeakEvent<J15P> handlers;

		public bool kM5Q()
		{
			return flag;
		}

		public void uM5f(bool value)
		{
			flag = value;
		}

		public IEnumerable<string> sM5n()
		{
			return items;
		}

		public void tM5e(IEnumerable<string> value)
		{
			items = value;
		}

		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
			}
		}

		public void dM5Z(EventHandler<J15P> value)
		{
			handlers.Add(value, true);
		}

		public void KM5S(EventHandler<J15P> value)
		{
			handlers.Remove(value);
		}

		public void VM5o(J15P value)
		{
			handlers.Raise(this, value);
		}

		public rM5m()
		{
			dLvA.DLvO.MTTr();
			handlers = new WeakEvent<J15P>();
		}
	}
}
