/*
 * StyleChange keeps a main style in CqIh and per-Guid styles in AqIo, and pushes them onto xqr3.
 * Apply sets MyStyle, rebuilds Jg34 from AqIo and then calls YgRP(null). DiffersFrom checks a
 * given E92.f9C against the same values using vnnF.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using Quaratia.IO;
using Quaratia.IO.Rplan;
using Quaratia.Platform;
using Quaratia.Platform.Extensibility.Core;
using Quaratia.Platform.Extensibility.Core.Interfaces;
using Utility;
using static System.Linq.Expressions.Expression;
using PlatformExtensibility = Quaratia.Platform.Extensibility;

namespace RpView.Common.Canvas
{
    public partial class CanvasDef : dLC.zLO
    {

		public partial class StyleChange : qLL.yLD<E92.f9C>
		{
			public override void Apply()
			{
				xqr3.MyStyle = (errH.zrrU)CqIh.UFi4();
				// Clearing first drops every key that is not in AqIo, so Jg34 ends up holding
				// exactly AqIo's keys.
				xqr3.Jg34.Clear();
				foreach (KeyValuePair<Guid, errH.zrrU> current in AqIo)
				{
					xqr3.Jg34[current.Key] = (errH.zrrU)current.Value.UFi4();
				}
				// This call runs only after both MyStyle and Jg34 have been updated.
				xqr3.YgRP(null);
			}

			public bool DiffersFrom(E92.f9C target)
			{
				if (!target.MyStyle.vnnF(CqIh))
				{
					return true;
				}
				// The loop covers only keys present in target.Jg34, so extra keys in AqIo play no
				// part in the result.
				return !FHt.jHD.All<KeyValuePair<Guid, errH.zrrU>>(target.Jg34, IsEntryUnchanged);
			}

			private bool IsEntryUnchanged(KeyValuePair<Guid, errH.zrrU> entry)
			{
				// The lookup uses the key from the target's entry, so that key must exist in AqIo.
				return entry.Value.vnnF(AqIo[entry.Key]);
			}
		}
	}
}
