using System;
using System.Linq;
using System.IO;
using System.Text;
using Quaratia.Core;

namespace UriUtilities
{
    public class UriBuilder
    {
        /// <summary>
        /// Only ToString reads these part fields to build the text. SetQuery and SetFragment store
        /// a non-empty query or fragment with its prefix already added, so ToString can append them
        /// unchanged.
        /// </summary>
        private string scheme;
        private string host;
        private int port;
        private string path;
        private string query;
        private string fragment;
        private string userName;
        private string password;
        /// <summary>
        /// Cached result of GetUri. It is rebuilt only while modified is true, and every
        /// constructor and setter sets modified to true.
        /// </summary>
        private C30.I3t uri;
        private bool modified;

        /// <summary>
        /// Copies each part from the given value. The text from kTZJ is split at its first ':', so
        /// "ann:pw" gives userName "ann" and password "pw", while "ann" gives an empty password.
        /// Setting modified means the first GetUri builds a new value from ToString instead of
        /// returning the one passed in.
        /// </summary>
        public UriBuilder(C30.I3t uri)
        {
            this.query = uri.jTZy();
            this.fragment = uri.pTle();
            this.path = uri.dTlF();
            this.scheme = uri.xTZ0();
            this.host = uri.Host;
            this.port = uri.mTZh();
            this.userName = uri.kTZJ();
            int pos = userName.IndexOf(':');
            if (pos != -1)
            {
                this.password = userName.Substring(pos + 1);
                this.userName = userName.Substring(0, pos);
            }
            else
            {
                this.password = string.Empty;
            }
            this.modified = true;
        }

        /// <summary>
        /// The scheme and path go through their setters, so the scheme is cut at any colon and
        /// lower-cased, and the empty path becomes the default string from bJku(29808). A port of
        /// -1 marks "no port", and ToString writes only ports above zero.
        /// </summary>
        public UriBuilder(string scheme, string host)
        {
            this.SetScheme(scheme);
            this.Host = host;
            this.port = -1;
            this.Path = string.Empty;
            this.query = string.Empty;
            this.fragment = string.Empty;
            this.userName = string.Empty;
            this.password = string.Empty;
            this.modified = true;
        }

        public UriBuilder(string scheme, string host, int portValue)
            : this(scheme, host)
        {
            // Goes through SetPort, so a value below -1 throws here, after the two-argument
            // constructor has already run.
            this.SetPort(portValue);
        }

        public UriBuilder(string scheme, string host, int portValue, string pathValue)
            : this(scheme, host, portValue)
        {
            // Passes through the Path setter, so null or empty becomes the default path and
            // backslashes become '/'.
            this.Path = pathValue;
        }

        public UriBuilder(string scheme, string host, int portValue, string pathValue, string extraValue)
            : this(scheme, host, portValue, pathValue)
        {
            // The optional last argument must start with '?' or '#'. That character is removed and
            // the rest goes to SetQuery or SetFragment, which add their own prefix. For example,
            // "?a=1" calls SetQuery("a=1"). Null or empty leaves both empty, and any other first
            // character throws ArgumentException.
            if (extraValue != null)
            {
                if (extraValue.Length > 0)
                {
                    if (extraValue[0] == '?')
                    {
                        this.SetQuery(extraValue.Remove(0, 1));
                    }
                    else if (extraValue[0] == '#')
                    {
                        this.SetFragment(extraValue.Remove(0, 1));
                    }
                    else
                    {
                        throw new ArgumentException(wxDc.FxDB.bJku(256110));
                    }
                }
            }
        }

        public string GetFragment()
        {
            return this.fragment;
        }

        /// <summary>
        /// Null gives an empty fragment, and an empty string is stored as is. A non-empty value
        /// gets the string from bJku(34780) in front, and every occurrence of bJku(71704) inside it
        /// is replaced with that same string.
        /// </summary>
        public void SetFragment(string value)
        {
            if (value == null)
            {
                this.fragment = string.Empty;
            }
            else if (value.Length > 0)
            {
                this.fragment = wxDc.FxDB.bJku(34780) + value.Replace(wxDc.FxDB.bJku(71704), wxDc.FxDB.bJku(34780));
            }
            else
            {
                this.fragment = value;
            }
            this.modified = true;
        }

        public string Host
        {
            get
            {
                return this.host;
            }
            set
            {
                // Null becomes empty here and in the other string setters, so ToString's
                // comparisons with string.Empty hold.
                this.host = value ?? string.Empty;
                this.modified = true;
            }
        }

        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value ?? string.Empty;
                this.modified = true;
            }
        }

        public string Path
        {
            get
            {
                return this.path;
            }
            set
            {
                // Null or empty becomes the string from bJku(29808). Otherwise backslashes are
                // turned into forward slashes before the value is passed to C30.I3t.mTlm with the
                // flags false, true, true.
                if (value == null || value.Length == 0)
                {
                    this.path = wxDc.FxDB.bJku(29808);
                }
                else
                {
                    this.path = C30.I3t.mTlm(value.Replace('\\', '/'), false, true, true);
                }
                this.modified = true;
            }
        }

        public int GetPort()
        {
            return this.port;
        }

        public void SetPort(int value)
        {
            // -1 is accepted as "no port" and anything lower throws. Zero is accepted but, like
            // -1, is left out by ToString, which tests port > 0.
            if (value < -1)
            {
                throw new ArgumentOutOfRangeException(wxDc.FxDB.bJku(89752));
            }
            this.port = value;
            this.modified = true;
        }

        public string GetQuery()
        {
            return this.query;
        }

        public void SetQuery(string value)
        {
            // Null or empty clears the query so ToString appends nothing. Otherwise the prefix
            // from bJku(22952) is stored in front of the value.
            if (value == null || value.Length == 0)
            {
                this.query = string.Empty;
            }
            else
            {
                this.query = wxDc.FxDB.bJku(22952) + value;
            }
            this.modified = true;
        }

        public string GetScheme()
        {
            return this.scheme;
        }

        public void SetScheme(string value)
        {
            if (value == null)
            {
                value = string.Empty;
            }
            // Keeps only the text before the first colon, so "HTTP:" becomes "http". ToLower uses
            // the current culture.
            int pos = value.IndexOf(':');
            if (pos != -1)
            {
                value = value.Substring(0, pos);
            }

            this.scheme = value.ToLower();
            this.modified = true;
        }

        public C30.I3t GetUri()
        {
            // Builds a new C30.I3t from ToString only when something changed since the last call,
            // so repeated calls without a setter return the same object. If that constructor
            // throws, modified stays true and the next call tries again.
            if (this.modified)
            {
                this.uri = new C30.I3t(this.ToString(), true);
                this.modified = false;
            }
            return this.uri;
        }

        public string GetUserName()
        {
            return this.userName;
        }

        public void SetUserName(string value)
        {
            this.userName = value ?? string.Empty;
            this.modified = true;
        }

        public override bool Equals(object comparand)
        {
            if (comparand == null)
            {
                return false;
            }
            // Compares the built value with the comparand's ToString text, passed as an object.
            // Null returns false before GetUri is called.
            return this.GetUri().Equals((object)comparand.ToString());
        }

        public override int GetHashCode()
        {
            // Uses the built value's hash, so this may trigger a rebuild through GetUri.
            return this.GetUri().GetHashCode();
        }

        /// <summary>
        /// Appends the parts in this order: scheme, the separator from bJku(50876), user info,
        /// host, port, path, query, fragment. User info is written only when userName is non-empty.
        /// It consists of the name, then bJku(162) plus the password if the password is non-empty,
        /// then '@'.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(this.scheme);
            builder.Append(wxDc.FxDB.bJku(50876));
            if (this.userName != string.Empty)
            {
                builder.Append(this.userName);
                if (this.password != string.Empty)
                {
                    builder.Append(wxDc.FxDB.bJku(162) + this.password);
                }
                builder.Append('@');
            }
            builder.Append(this.host);
            if (this.port > 0)
            {
                builder.Append(wxDc.FxDB.bJku(162) + this.port.ToString());
            }
            // A '/' is inserted only when the path is non-empty, the text so far does not end in
            // '/', and the path does not start with '/'. For example, host "h" with path "a"
            // yields "h/a", while path "/a" yields "h/a" without a doubled slash.
            if (this.path != string.Empty)
            {
                if (builder[builder.Length - 1] != '/')
                {
                    if (this.path.Length > 0 && this.path[0] != '/')
                    {
                        builder.Append('/');
                    }
                }
            }
            builder.Append(this.path);
            builder.Append(this.query);
            builder.Append(this.fragment);
            return builder.ToString();
        }
    }
}

namespace UriParsing
{
    /// <summary>
    /// Provides an object representation of a uniform resource identifier (URI) and easy access to the parts of the URI.
    /// </summary>
    internal class ParsedUri : t3V.IUrl
    {
        /// <summary>
        /// The wrapped value and the reader are set once in the constructor. Each component string
        /// is then fetched through reader.XCFK and kept in its own field below.
        /// </summary>
        private readonly C30.I3t uri;
        private readonly NNx.ONs reader;

        #region Constructors

        public ParsedUri(C30.I3t uri, NNx.ONs reader)
        {
            this.uri = uri;
            this.reader = reader;
        }

        #endregion Constructors

        #region URI properties field

        private string cachedAbsolutePath;
        private string cachedAbsoluteUri;
        private string cachedDisplayUri;
        private string cachedAuthority;
        private string cachedFragment;
        private string cachedHost;
        private string cachedPathAndQuery;
        private string cachedPort;
        private string cachedQuery;
        private string cachedUserInfo;
        private string cachedTextWithoutFragment;
        #endregion

        #region Private properties/methods

        /// <summary>
        /// Chooses Unescaped when uri.ATZW() returns true and UriEscaped otherwise, then defers to
        /// GetComponent. Once a field holds a non-null string, later calls return it without
        /// consulting the reader or re-evaluating ATZW.
        /// </summary>
        private string GetCachedComponent(ref string field, Quaratia.Core.UriComponents component)
        {
            return field ?? (field = this.GetComponent(ref field, component, this.uri.ATZW() ? Quaratia.Core.UriFormat.Unescaped : Quaratia.Core.UriFormat.UriEscaped));
        }

        private string GetComponent(ref string field, Quaratia.Core.UriComponents component, Quaratia.Core.UriFormat format)
        {
            // Assigns through the ref parameter, so the caller's cache field is filled. If XCFK
            // returns null, nothing is cached and the next call asks the reader again.
            return field ?? (field = this.reader.XCFK(this.uri, component, format));
        }

        #endregion Private properties/methods

        #region Public properties

        /// <summary>
        /// Returns the absolute path of the URI.<p/>
        /// </summary>
        public string GetAbsolutePath() => this.GetCachedComponent(ref this.cachedAbsolutePath, Quaratia.Core.UriComponents.Path | Quaratia.Core.UriComponents.KeepDelimiter);

        /// <summary>
        /// Scheme and full text are read from the wrapped value on every call and are not cached.
        /// </summary>
        public string GetScheme() => this.uri.xTZ0();

        public string GetText() => this.uri.ToString();

        /// <summary>
        /// Clears the Fragment bit from the AbsoluteUri mask to get the full text minus the
        /// fragment.
        /// </summary>
        public string GetTextWithoutFragment() => this.GetCachedComponent(ref this.cachedTextWithoutFragment, Quaratia.Core.UriComponents.AbsoluteUri & ~Quaratia.Core.UriComponents.Fragment);

        /// <summary>
        /// Gets an absolute URI of the URI.<p/>
        /// </summary>
        public string AbsoluteUri => this.GetCachedComponent(ref this.cachedAbsoluteUri, Quaratia.Core.UriComponents.AbsoluteUri);

        /// <summary>
        /// Always asks for SafeUnescaped, whatever ATZW reports, but is cached through the same
        /// field mechanism.
        /// </summary>
        public string GetDisplayUri() => this.GetComponent(ref this.cachedDisplayUri, Quaratia.Core.UriComponents.AbsoluteUri, Quaratia.Core.UriFormat.SafeUnescaped);

        /// <summary>
        /// Gets the host and port components of the URI.<p/>
        /// </summary>
        public string GetAuthority() => this.GetCachedComponent(ref this.cachedAuthority, Quaratia.Core.UriComponents.Host | Quaratia.Core.UriComponents.Port);

        /// <summary>
        /// Returns the fragment identifier part of the URI.<p/>
        /// </summary>
        public string GetFragment() => this.GetCachedComponent(ref this.cachedFragment, Quaratia.Core.UriComponents.Fragment | Quaratia.Core.UriComponents.KeepDelimiter);

        /// <summary>
        /// Gets the host component part of the authority component.<p/>
        /// </summary>
        public string Host => this.GetCachedComponent(ref this.cachedHost, Quaratia.Core.UriComponents.Host);

        /// <summary>
        /// Returns the absolute and query path of the URI.<p/>
        /// </summary>
        public string GetPathAndQuery() => this.GetCachedComponent(ref this.cachedPathAndQuery, Quaratia.Core.UriComponents.PathAndQuery);

        /// <summary>
        /// Returns part of the URI that identifies the server port.<p/>
        /// </summary>
        public string GetPort() => this.GetCachedComponent(ref this.cachedPort, Quaratia.Core.UriComponents.StrongPort);

        /// <summary>
        /// Gets the query information that is passed in the URI.<p/>
        /// </summary>
        public string GetQuery() => this.GetCachedComponent(ref this.cachedQuery, Quaratia.Core.UriComponents.Query | Quaratia.Core.UriComponents.KeepDelimiter);

        /// <summary>
        /// Gets the user name, password, and other user-specific information associated with the URI.<p/>
        /// </summary>
        public string GetUserInfo() => this.GetCachedComponent(ref this.cachedUserInfo, Quaratia.Core.UriComponents.UserInfo);
        #endregion Public properties
    }
}
