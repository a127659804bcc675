/*
 * Holds the outcome of a search as plain data objects: SearchResultInfo records one match (its
 * match type, key, page Guid, start and end values, options and a label table), SearchResult pairs
 * that record with a names string, and two EventArgs classes carry either one to event handlers.
 * Apart from the label table, every value is set once in a constructor and only read afterwards
 * through accessor methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Text;
using System.IO;
using System.IO.Compression;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Windows.Forms.Design;
using SharpDX.Direct3D11;
using Quaratia;
using Quaratia.Client;
using Quaratia.Collections;
using Quaratia.Component;
using Quaratia.Component.API;
using Quaratia.Component.Services;
using Quaratia.Component.SelectedAssets;
using Quaratia.Context;
using Quaratia.Diagram;
using Quaratia.Geometry;
using Quaratia.Platform;
using Quaratia.Platform.AT;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.Request;
using Quaratia.UI;
using Quaratia.UI.QuaratiaWindows;
using Quaratia.UI.CommandManager;
using Quaratia.UI.Dialogs;
using Quaratia.UI.Framework;
using Quaratia.UI.Panels;
using Quaratia.UI.Search;
using Quaratia.UsageTracking;
using Component.AutoSave;
using Component.Services;
using Component.WorkAreaApplication;
using Wintellect.PowerCollections;
using RequestApplication = Quaratia.ApplicationWorker.RequestApplication;
using MelsaVan.Properties;
using System.Reflection.Emit;
using static Quaratia.UI.Controls.ToolBoxSearchEngine;
using Quaratia.UI.Controls;

namespace Quaratia
{
    public class SearchResultInfo
    {
        private readonly object _Key;
        private readonly Guid _Page;
        private readonly SearchMatchType _SearchMatchType;
        private readonly int _Start;
        private readonly int _End;
        private readonly SearchOptions _Options;
        /// <summary>
        /// The reference is fixed, but the table itself stays mutable and is handed out by
        /// LabelValuePairs, so callers fill it after construction; a SortedDictionary enumerates
        /// the keys in order under the default string comparer.
        /// </summary>
        private readonly IDictionary<string, object> _LabelValuePairs;

        /// <summary>
        /// Start and end are stored unchanged, with no check that start is not after end.
        /// </summary>
        public SearchResultInfo(SearchMatchType searchMatchType, object key, Guid page, int start, int end, SearchOptions options)
        {
            _SearchMatchType = searchMatchType;
            _Key = key;
            _Page = page;
            _Start = start;
            _End = end;
            _Options = options;
            // Starts empty for every match; Add on an existing key throws, while the indexer
            // overwrites the earlier value.
            _LabelValuePairs = new SortedDictionary<string, object>();
        }

        public object Key()
        {
            return _Key;
        }

        /// <summary>
        /// Returns the Guid given as the page argument of the constructor.
        /// </summary>
        public Guid WidgetTreeId()
        {
            return _Page;
        }

        public SearchMatchType MatchType()
        {
            return _SearchMatchType;
        }

        public int Start()
        {
            return _Start;
        }

        public int End()
        {
            return _End;
        }

        public SearchOptions Options
        {
            get { return _Options; }
        }

        public IDictionary<string, object> LabelValuePairs()
        {
            return _LabelValuePairs;
        }

        /// <summary>
        /// Each predicate below tests the single stored match type against one SearchMatchType
        /// value, so at most one of them is true for a given instance.
        /// </summary>
        public bool Annotation()
        {
            return MatchType() == SearchMatchType.Annotation;
        }

        public bool TextObject()
        {
            return MatchType() == SearchMatchType.TextObject;
        }

        public bool Interaction()
        {
            return MatchType() == SearchMatchType.Interaction;
        }

        public bool Label()
        {
            return MatchType() == SearchMatchType.Label;
        }

        public bool NotFound()
        {
            return MatchType() == SearchMatchType.NotFound;
        }

        public bool Finish()
        {
            return MatchType() == SearchMatchType.Finish;
        }

        public bool PageNote()
        {
            return MatchType() == SearchMatchType.PageNote;
        }
    }

    public class SearchResult
    {
        private readonly SearchResultInfo _ResultInfo;
        private readonly string _Names;

        /// <summary>
        /// Neither argument is checked, so a null info or names is stored and returned as is.
        /// </summary>
        public SearchResult(SearchResultInfo info, string names)
        {
            _ResultInfo = info;
            _Names = names;
        }

        public SearchResultInfo ResultInfo()
        {
            return _ResultInfo;
        }

        public string Names()
        {
            return _Names;
        }
    }

    /// <summary>
    /// Carries only the match record; SearchResultEventArgs below carries the SearchResult that
    /// also holds the names string.
    /// </summary>
    public class SearchMatchEventArgs : EventArgs
    {
        private readonly SearchResultInfo _MatchInfo;

        public SearchMatchEventArgs(SearchResultInfo matchInfo)
        {
            _MatchInfo = matchInfo;
        }

        public SearchResultInfo MatchInfo
        {
            get { return _MatchInfo; }
        }
    }

    public class SearchResultEventArgs : EventArgs
    {
        private readonly SearchResult _Result;

        public SearchResultEventArgs(SearchResult result)
        {
            _Result = result;
        }

        public SearchResult Result()
        {
            return _Result;
        }
    }
}
