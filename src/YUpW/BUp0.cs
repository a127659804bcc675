/*
 * A popup that shows a list of text items and reports which one the user clicked. Strings become
 * items through CreateItem, and CreateList builds the list with bUpS, sizes it to a measured width
 * and height plus 2 each, and sets it as Content. A click hides the popup, then raises the
 * registered handlers with the item's text and index. uUpK swaps one item's text in place, and
 * nUpl widens the list.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using B12G;
using BAW8;
using CU60;
using dLvA;
using eVaz;
using h1Jz;
using JU8a;
using LVaf;
using lIy9;
using Size2D = global::Geometry.Size2D;
using nUd5;
using P14K;
using FontServices;
using XOFN;

namespace YUpW
{
	public class BUp0 : Popup
	{
		private GU6n<yUdP> itemList;
		private readonly FontSpec itemFont;
		private WeakEvent<I1Jp> itemSelectedHandlers;

		public BUp0() : base(true)
		{
			DLvO.MTTr();
			// Default font, kept unless the other constructor gets a non-null c.
			itemFont = C123.v128().iUY9();
			base.IsDetached = false;
		}

		public BUp0(YOFg a, IEnumerable<string> b = null, FontSpec c = null)
			: this()
		{
			DLvO.MTTr();
			Host = a;
			if (c != null)
			{
				itemFont = c;
			}
			if (b != null)
			{
				Content = CreateList(b.lVD1());
			}
		}

		private YOFg CreateList(IEnumerable<string> texts)
		{
			List<yUdP> items = texts.Select(new gVah<string, yUdP>(CreateItem)).lVD1();
			// Replaces itemList with a new list on every call, so it must run before the list is
			// filled or sized.
			bUpS(6);
			itemList.GU6p(items);
			itemList.Size = new Size2D(itemList.DU5J.AUC4() + 2d, itemList.QU5V() + 2d);
			itemList.GU5W(new EventHandler<o14S<yUdP>>(OnItemClicked));
			return itemList;
		}

		public void NUpZ(IEnumerable<string> a)
		{
			YOFg content = Content;
			if (content != null)
			{
				// The old list is disposed before a new one is built.
				content.Dispose();
			}
			if (a != null)
			{
				Content = CreateList(a.lVD1());
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void FUpR(EventHandler<I1Jp> a)
		{
			if (itemSelectedHandlers == null)
			{
				// Created lazily, so sUp6 before any subscription does nothing.
				itemSelectedHandlers = new WeakEvent<I1Jp>();
			}
			itemSelectedHandlers.Add(a, true);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void sUp6(EventHandler<I1Jp> a)
		{
			if (itemSelectedHandlers != null)
			{
				itemSelectedHandlers.Remove(a);
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected Size2D hUpk()
		{
			return new Size2D(11d, 8d);
		}

		[System.Runtime.CompilerServices.SpecialName]
		protected int iUpD()
		{
			return 0;
		}

		protected void bUpS(int a)
		{
			GU6n<yUdP> list = new GU6n<yUdP>(null);
			list.EUPa(true);
			list.pUP6(true);
			list.aUP2(false);
			list.TUPF(false);
			list.tU5x(false);
			Size2D indent = hUpk();
			// With the values here the first box value is 11 + 0 = 11.
			list.LUPt(new BoundingBox(indent.Width + iUpD(), (double)a));
			list.KO99(new BoundingBox(0d, 7d));
			itemList = list;
		}

		private void OnItemClicked(object sender, o14S<yUdP> e)
		{
			Hide();
			WeakEvent<I1Jp> handlers = itemSelectedHandlers;
			if (handlers == null)
			{
				return;
			}
			// The index is read from the list as it is when the click is handled.
			handlers.Raise(sender, new I1Jp(e.o147().Text, itemList.eVRb(e.o147())));
		}

		public void uUpK(string a, string b)
		{
			yUdP found = null;
			// Only the first item whose text equals a is replaced; with no match nothing changes.
			// itemList must already exist.
			foreach (yUdP item in itemList.Items)
			{
				if (item.Text == a)
				{
					found = item;
					break;
				}
			}
			if (found != null)
			{
				int index = itemList.eVRb(found);
				itemList.RemoveItem(found);
				itemList.InsertItem(index, new yUdP(b, C123.v128().iUY9(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true));
				itemList.Size = new Size2D(itemList.DU5J.AUC4() + 2d, itemList.QU5V() + 2d);
			}
		}

		public void nUpl(double a)
		{
			// Never narrower than the measured width plus 2: for a = 50 and a measured 80, the
			// width is 82.
			itemList.Width = Math.Max(a, itemList.DU5J.AUC4() + 2d);
		}

		private yUdP CreateItem(string text)
		{
			return new yUdP(text, itemFont, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
		}
	}
}
