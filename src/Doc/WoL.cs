/*
 * Holds a document panel base that tracks one attached client object and reports its document type
 * and identifier. It also holds extension methods that cast an object to coO to get its model, and
 * event-argument types for toolbox layout changes. A text searcher reports each start position of
 * a search string as a TextMatch. SearchMatch records one hit by kind, target, id, span and
 * options, and SearchResult pairs a hit with a string that SearchResultEventArgs carries.
 */
using doC;
using SrkZ;
using System;
using yoj;

namespace Doc
{
    /// <summary>
    /// Keeps one client and one data object per panel; subclasses react to client changes by
    /// overriding the two hooks.
    /// </summary>
    public abstract class DocumentPanelBase : Kow
    {
        private coO client;
        /// <summary>
        /// Created once per panel, so GetData returns the same instance for the panel's whole life.
        /// </summary>
        private readonly prkB data = new prkB{};

        /// <summary>
        /// Runs before the field changes, so Client still returns the outgoing client here.
        /// </summary>
        protected virtual void OnClientDetaching(EventArgs a)
        {
        }

        /// <summary>
        /// Runs after the field is stored, so Client already returns the new client.
        /// </summary>
        protected virtual void OnClientAttached(EventArgs a)
        {
        }

        public virtual coO Client
        {
            get
            {
                return client;
            }
            set
            {
                // Assigning the reference already held does nothing, so neither hook fires;
                // assigning null fires only the detaching hook.
                if (ReferenceEquals(client, value))
                {
                    return;
                }
                if (client != null)
                {
                    OnClientDetaching(EventArgs.Empty);
                }
                client = value;
                if (client != null)
                {
                    OnClientAttached(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Falls back to Standard both when no client is attached and when the client's bF35()
        /// gives null.
        /// </summary>
        public Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType GetDocumentType()
        {
            if (Client == null)
            {
                return Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard;
            }
            if (Client.bF35() != null)
            {
                return Client.bF35().DocumentType;
            }
            return Quaratia.Platform.ObjectPersistanceContext.DesignDocumentType.Standard;
        }

        public virtual prkB GetData()
        {
            return data;
        }

        /// <summary>
        /// Needs an attached client, because unlike GetDocumentType there is no fallback for null.
        /// </summary>
        public virtual Guid GetDocumentId()
        {
            return Client.jF3w().NFYf();
        }

        /// <summary>
        /// The base always reports true; subclasses override to restrict availability.
        /// </summary>
        public virtual bool IsAvailable()
        {
            return true;
        }

        public virtual bool IsEnabled()
        {
            return true;
        }
    }
}

namespace SoF
{
    using doC;
    using E92;
    using N9O;
    using System;

    public static class ClientModelExtensions
    {
        /// <summary>
        /// Any argument that is not a coO fails the cast with InvalidCastException, as does
        /// GetConvertedModel below.
        /// </summary>
        public static f9C GetModel(this Object a)
        {
            return (f9C)(object)N97.mgRu(((coO)a).sFYo());
        }

        public static f9C GetConvertedModel(this Object a)
        {
            return N97.hgRl(((coO)a).sFYo());
        }
    }
}
namespace YJh
{
	using System;
	using qJV;

	/// <summary>
	/// Immutable pair of a toolbox and its layout state, both fixed at construction.
	/// </summary>
	public class ToolBoxLayoutEventArgs : EventArgs
	{
        private readonly qJK toolBox;
        public ToolBoxLayoutEventArgs(qJK a, Quaratia.Platform.ToolBoxLayoutState b)
        {
            toolBox = a;
            state = b;
        }

        public qJK GetToolBox()
        {
            return toolBox;
        }

        public Quaratia.Platform.ToolBoxLayoutState State
        {
            get
            {
                return state;
            }
        }
        private readonly Quaratia.Platform.ToolBoxLayoutState state;
    }
}

namespace JJ4
{
    /// <summary>
    /// Position and length of one hit within the searched string.
    /// </summary>
    public class TextMatch
    {
        public readonly int Start;
        public readonly int Length;

        public TextMatch(int a, int b)
        {
            Start = a;
            Length = b;
        }
    }
}

namespace pJp
{
	using System;
	using System.Collections.Generic;
	using JJ4;

    public class TextSearcher : XJs.sJP
    {
        private System.Boolean caseSensitive;
        private string searchText;
        private bool buffered;

        /// <summary>
        /// Defaults are an empty search string and case-sensitive matching.
        /// </summary>
        public TextSearcher()
        {
            SetSearchText("");
            SetCaseSensitive(true);
        }

        public bool IsCaseSensitive()
        {
            return caseSensitive;
        }

        public void SetCaseSensitive(Boolean a)
        {
            caseSensitive = a;
        }

        public string GetSearchText()
        {
            return searchText;
        }

        public void SetSearchText(string a)
        {
            searchText = a;
        }

        public bool IsBuffered()
        {
            return buffered;
        }

        public void SetBuffered(bool a)
        {
            buffered = a;
        }

        private string GetComparisonText()
        {
            if (IsCaseSensitive())
            {
                return GetSearchText();
            }
            // When case is ignored, both this string and the searched text are lowercased so the
            // two sides compare alike.
            return GetSearchText().ToLower();
        }

        /// <summary>
        /// Buffered mode runs the whole search now into a list; otherwise the search is deferred
        /// and reads the current settings only when enumerated.
        /// </summary>
        public IEnumerable<TextMatch> Search(string text)
        {
            if (IsBuffered())
            {
                var a = new List<TextMatch>(FindMatches(text));
                return a;
            }
            return FindMatches(text);
        }

        private IEnumerable<TextMatch> FindMatches(string a)
        {
            string e;
            int d;
            if (hUM.aUs.D2qK(a))
            {
                yield break;
            }
            d = 0;
            // Moving one past each hit finds overlapping matches: "aa" in "aaaa" gives starts 0, 1
            // and 2, and then IndexOf from 3 returns -1. With an empty search string, IndexOf
            // returns d itself, so "abc" gives zero-length matches at 0, 1 and 2.
            while (d >= 0 && d < a.Length)
            {
                if (IsCaseSensitive())
                {
                    e = a;
                }
                else
                {
                    e = a.ToLower();
                }
                d = e.IndexOf(GetComparisonText(), d);
                if (d < 0)
                {
                    yield break;
                }
                // The length is taken from the search text as given, not from the searched text.
                yield return new TextMatch(d, GetSearchText().Length);
                d = d + 1;
            }
        }
    }
}

namespace gJQ
{
	using Quaratia.Component;
	using aRK;
	using System;
	using System.Collections.Generic;

    /// <summary>
    /// Everything but the properties dictionary is fixed at construction; that dictionary is shared
    /// and writable through GetProperties.
    /// </summary>
    public class SearchMatch
    {
        private readonly object target;
        private readonly Guid id;
        private readonly Quaratia.Component.SearchMatchType matchType;
        private readonly int start;
        private readonly int length;
        private readonly yRN options;
        private readonly IDictionary<string, object> properties;

        /// <summary>
        /// The match kind comes first in the argument list, ahead of the target.
        /// </summary>
        public SearchMatch(SearchMatchType a, object b, Guid c, int d, int e, yRN f)
        {
            target = b;
            id = c;
            matchType = a;
            start = d;
            length = e;
            options = f;
            // Keys are kept in sorted order.
            properties = new SortedDictionary<string, object>();
        }

        public object GetTarget()
        {
            return target;
        }

        public Guid GetId()
        {
            return id;
        }

        public SearchMatchType GetMatchType()
        {
            return matchType;
        }

        public int GetStart()
        {
            return start;
        }

        public int GetLength()
        {
            return length;
        }

        public yRN Options
        {
            get
            {
                return options;
            }
        }

        public IDictionary<string, object> GetProperties()
        {
            return properties;
        }

        /// <summary>
        /// Each of these predicates tests the match kind against exactly one SearchMatchType
        /// member.
        /// </summary>
        public bool Annotation()
        {
            return GetMatchType() == SearchMatchType.Annotation;
        }

        public bool IsTextObject()
        {
            return GetMatchType() == SearchMatchType.TextObject;
        }

        public bool IsInteraction()
        {
            return GetMatchType() == SearchMatchType.Interaction;
        }

        public bool Label()
        {
            return GetMatchType() == SearchMatchType.Label;
        }

        public bool IsNotFound()
        {
            return GetMatchType() == SearchMatchType.NotFound;
        }

        public bool Finish()
        {
            return GetMatchType() == SearchMatchType.Finish;
        }

        public bool IsPageNote()
        {
            return GetMatchType() == SearchMatchType.PageNote;
        }
    }
}

namespace hJB
{
	using gJQ;

    /// <summary>
    /// Pairs a match with the string supplied alongside it.
    /// </summary>
    public class SearchResult
    {
        private readonly SearchMatch match;
        private readonly string text;

        public SearchResult(SearchMatch a, string b)
        {
            match = a;
            text = b;
        }

        public SearchMatch GetMatch()
        {
            return match;
        }

        public string GetText()
        {
            return text;
        }
    }
}

namespace PJa
{
    using gJQ;
    using System;

    public class SearchMatchEventArgs : EventArgs
    {
        private readonly SearchMatch matchInfo;

        public SearchMatch MatchInfo
        {
            get
            {
                return matchInfo;
            }
        }
    }
}

namespace UJo
{
    using hJB;
    using System;

    /// <summary>
    /// Carries one search result to event handlers.
    /// </summary>
    public class SearchResultEventArgs : EventArgs
    {
        private readonly SearchResult result;
        public SearchResultEventArgs(SearchResult a)
        {
            result = a;
        }

        public SearchResult GetResult()
        {
            return result;
        }
    }
}
