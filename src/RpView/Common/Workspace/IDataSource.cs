/*
 * Declares a data holder with a dirty flag and two separate events, DataChanged and DataReplaced,
 * which listeners can subscribe to independently.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using System.Xml.Serialization;
using Quaratia.Platform;
using static Quaratia.Win32Wrapper.User32;
using Newtonsoft.Json;
using SharpDX;

namespace RpView.Common.Workspace
{
	public interface IDataSource
	{
		OR9.TRR Data { get; }

		bool IsDirty { get; }

		event EventHandler DataChanged;

		event EventHandler DataReplaced;
	}
}
