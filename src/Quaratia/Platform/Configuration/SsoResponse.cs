namespace Quaratia.Platform.Configuration
{
    using System;

    /// <summary>
    /// Represents an sso response.
    /// </summary>
    public class SsoResponse : ResponseObject
    {
        /// <summary>
        /// Defaults to Guid.Empty when the reply carries no id. An empty id is not distinguished
        /// from a missing one.
        /// </summary>
        private Guid userIdValue;

        private string userEmailValue;

        /// <summary>
        /// The verified and pending flags are stored separately. Nothing here stops both from being
        /// true, or both false, at once.
        /// </summary>
        private bool isVerified;

        private bool isPending;

        /// <summary>
        /// Kept as a string, so no version parsing or comparison happens in this type.
        /// </summary>
        private string serverVersionValue;

        /// <summary>
        /// The token is held as an ordinary string for the whole lifetime of this object. Anything
        /// that logs or serializes the object will include it.
        /// </summary>
        private string authTokenValue;

        /// <summary>
        /// The URL is stored as text and never parsed or validated here.
        /// </summary>
        private string verifyAccountUrlValue;

        private string nicknameValue;

        private string bioValue;

        private string profileImageUrlValue;

        /// <summary>
        /// Not nullable. If no value is supplied, it reads as DateTime.MinValue, and the
        /// DateTimeKind is whatever the source gives.
        /// </summary>
        private DateTime modifiedOnValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoResponse"/> class.
        /// </summary>
        public SsoResponse()
        {
        }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        public Guid userId
        {
            get
            {
                return this.userIdValue;
            }

            set
            {
                this.userIdValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the user email.
        /// </summary>
        public string userEmail
        {
            get
            {
                return this.userEmailValue;
            }

            set
            {
                this.userEmailValue = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the account is verified or not.
        /// </summary>
        public bool verified
        {
            get
            {
                return this.isVerified;
            }

            set
            {
                this.isVerified = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the account is pending or not.
        /// </summary>
        public bool pending
        {
            get
            {
                return this.isPending;
            }

            set
            {
                this.isPending = value;
            }
        }

        /// <summary>
        /// Gets or sets the server version.
        /// </summary>
        public string serverVersion
        {
            get
            {
                return this.serverVersionValue;
            }

            set
            {
                this.serverVersionValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the auth token.
        /// </summary>
        public string authToken
        {
            get
            {
                return this.authTokenValue;
            }

            set
            {
                this.authTokenValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the verify account url.
        /// </summary>
        public string verifyAccountUrl
        {
            get
            {
                return this.verifyAccountUrlValue;
            }

            set
            {
                this.verifyAccountUrlValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the nickname.
        /// </summary>
        public string nickname
        {
            get
            {
                return this.nicknameValue;
            }

            set
            {
                this.nicknameValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the bio.
        /// </summary>
        public string bio
        {
            get
            {
                return this.bioValue;
            }

            set
            {
                this.bioValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the profile image url.
        /// </summary>
        public string profileImageUrl
        {
            get
            {
                return this.profileImageUrlValue;
            }

            set
            {
                this.profileImageUrlValue = value;
            }
        }

        /// <summary>
        /// Gets or sets the modified on.
        /// </summary>
        public DateTime modifiedOn
        {
            get
            {
                return this.modifiedOnValue;
            }

            set
            {
                this.modifiedOnValue = value;
            }
        }
    }
}
