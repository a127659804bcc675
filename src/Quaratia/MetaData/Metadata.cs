/*
 * Wraps an IMetadata store behind a string-keyed indexer and an enumeration of key/value pairs.
 * The store is either fetched from the manager's load metadata, selected by a team flag, or passed
 * in directly. Every read and write goes straight to that store, with no copy kept here. Dispose
 * releases the store when it is disposable and then drops the reference, after which indexing or
 * enumerating the instance fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quaratia;
using Quaratia.Models.Repository;
using Quaratia.Expressions;
using Quaratia.Reporting.Config;
using Quaratia.Models;
using Quaratia.Models.Metadata;
using Quaratia.WorkspaceEvents.Services;
using Quaratia.Models.Shared;
using Quaratia.Exceptions;
namespace Quaratia.MetaData
{
    public class Metadata : IEnumerable<KeyValuePair<string, object>>, IDisposable
    {
        private bool _lockChanges;
        private IMetadata _metaDataImplementation;

        public Metadata(bool isTeam = false)
        {
            HoldConstructors.Hold();
            MetadataImplementation = Manager.Instance.GetMetadataForLoad(isTeam);
        }

        public Metadata(IMetadata metaData)
        {
            HoldConstructors.Hold();
            MetadataImplementation = metaData;
        }

        public bool LockChanges
        {
            get
            {
                return _lockChanges;
            }
            set
            {
                _lockChanges = value;
            }
        }

        public object this[string key]
        {
            get
            {
                return MetadataImplementation[key];
            }
            set
            {
                MetadataImplementation[key] = value;
            }
        }

        private string GetKeyName(Type type)
        {
            if (type == typeof(ValuationMetaData))
            {
                return "Valuation";
            }
            return type.FullName;
        }

        public IMetadata MetadataImplementation
        {
            get
            {
                return _metaDataImplementation;
            }
            private set
            {
                _metaDataImplementation = value;
            }
        }

        /// <summary>
        /// Values are fetched lazily, one indexer read per key as the caller advances, so value
        /// changes made during the walk show up in later pairs.
        /// </summary>
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            foreach (var key in MetadataImplementation.AllKeys)
            {
                yield return new KeyValuePair<string, object>(key, MetadataImplementation[key]);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }


        /// <summary>
        /// The reference is cleared whether or not the store was disposable, so a second call only
        /// clears null again.
        /// </summary>
        public void Dispose()
        {
            if (MetadataImplementation is IDisposable d)
            {
                d.Dispose();
            }
            MetadataImplementation = null;
            GC.SuppressFinalize(this);
        }
    }
}
