/*
 * Declares a settable client, a shareable collection, a data-session Guid and two read-only
 * feature flags.
 */
using System;
using Quaratia.IO;
using Quaratia.Platform;
using Newtonsoft.Json;

namespace RpView.Common.Hosting
{
	public interface IWindowHost
    {
		doC.coO Client { get; set; }

		SrkZ.prkB ExtensionCollectionToShare { get; }

		Guid DataSessionId { get; }

		bool DivIframesEnabled { get; }

		bool ShowCanvasEnabled { get; }
	}
}
