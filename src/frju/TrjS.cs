/*
 * Tracks FI6j objects together with the disposable that each one's TrapPreviewStyle(-1) call
 * returned, and adds or releases them inside a client edit opened with BeginEdit(true, null).
 */
using System;
using System.Collections.Generic;
using eI6b;
using eIpl;
using eVaz;
using pA5n = global::Geometry.Rect;
using qsM;

namespace frju
{
	public class TrjS
	{
		private readonly Dictionary<FI6j, IDisposable> previewStyles;
		private readonly MsA client;
		private readonly bool initiallyDeferred;

		internal TrjS()
		{
			previewStyles = new Dictionary<FI6j, IDisposable>();
			client = new MsA();
			initiallyDeferred = client.ValidateEditProvider;
		}

		public bool srja()
		{
			return mVap.yV7Q<KeyValuePair<FI6j, IDisposable>>(previewStyles);
		}

		public int nrj7()
		{
			return previewStyles.Count * 5;
		}

		public void erjK(List<FI6j> a)
		{
			using (client.BeginEdit(true, null))
			{
				// ExceptObjects against the dictionary keys skips objects already tracked, so Add
				// never meets a duplicate key; each new object then gets qI6E with an empty array.
				foreach (FI6j item in DiagramObjectExtensions.ExceptObjects<FI6j>(a, previewStyles.Keys))
				{
					previewStyles.Add(item, item.TrapPreviewStyle(-1));
					item.qI6E(Array.Empty<pA5n>());
				}
			}
		}

		public void Xrjl()
		{
			using (client.BeginEdit(true, null))
			{
				foreach (KeyValuePair<FI6j, IDisposable> entry in previewStyles)
				{
					// oLRw(true) is read before the disposable is released, and its result is
					// passed to qI6E afterwards.
					pA5n edit = entry.Key.oLRw(true);
					entry.Value.Dispose();
					entry.Key.qI6E(new pA5n[] { edit });
				}
				previewStyles.Clear();
			}
		}
	}
}
