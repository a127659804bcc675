/*
 * qOmS fixes a message type and source at construction and exposes a mutable, key-sorted property
 * bag that callers fill after creation.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform.Storage.RevisionTracking;
namespace cOmu
{	public 	class qOmS
	{
		private readonly string messageSource;
		private readonly SortedDictionary<string, object> messageProperties;
		private readonly ProviderMessageType messageType;
		public qOmS(ProviderMessageType type, string source)
		{
			dLvA.DLvO.MTTr();
			messageProperties = new SortedDictionary<string,object>();
			messageType = type;
			messageSource = source;
		}
		public ProviderMessageType Type
		{
			get
			{
				return messageType;
			}
		}
		public string Source
		{
			get
			{
				return messageSource;
			}
		}
		/// <summary>
		/// Returns the live dictionary, not a copy, so caller edits change this message;
		/// enumeration comes back ordered by key.
		/// </summary>
		public IDictionary<string, object> Properties
		{
			get
			{
				return messageProperties;
			}
		}
	}
}
