/*
 * Response containers built in layers. ResponseObject carries a success flag, a message, an error
 * message and a redirect URL, and ResponseObject<T> adds a typed data value. RpResponseObject
 * builds on ResponseObject<object> and adds an error type, auth token, exception id, project id
 * and deletion time. RpResponseObject<T> then adds a typed Payload and ErrorDetail, and turns the
 * error type and both texts into a localized message through ExportMessages.
 */
using System;

namespace Quaratia.Platform.Configuration
{
	public class RpResponseObject : ResponseObject<object>
	{
        public Quaratia.International.ValderoErrorType ErrorType { get; set; }
        public string AuthToken { get; set; }
        /// <summary>
        /// Null means no value here, since a plain Guid or DateTime would always hold one.
        /// </summary>
        public Guid? ExceptionId { get; set; }
        public string ProjectId { get; set; }
        public DateTime? DeletedOn { get; set; }
	}

    /// <summary>
    /// Payload is stored apart from the inherited data property, which stays typed as object, so
    /// setting one leaves the other as it was.
    /// </summary>
    public class RpResponseObject<T> : RpResponseObject
    {
        private T _payload;
        /// <summary>
        /// This is a public field rather than a property, and LocalMessage passes it on as the
        /// detail text alongside message.
        /// </summary>
        public string ErrorDetail;
        public T Payload
        {
            get
            {
                return _payload;
            }
            set { this._payload = value; }
        }
        /// <summary>
        /// Null message or ErrorDetail become empty strings before lookup, so the message lookup never
        /// receives null text.
        /// </summary>
        public string LocalMessage
        {
            get
            {
                var type = ErrorType;
                var msg = message ?? "";
                var emsg = this.ErrorDetail ?? "";

                return Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(type, msg, emsg);
            }
        }
    }

	public class ResponseObject
	{
		private bool _success;
		private string _message;
		private string _errorMessage;
        private string _redirectUrl;

        #region getter/setters
        public bool success
        {
            get
            {
                return this._success;
            }

            set
            {
                _success = value;
            }
        }

        public string message
        {
            get
            {
                return this._message;
            }

            set
            {
                this._message = value;
            }
        }

        public string errorMessage
        {
            get
            {
                return this._errorMessage;
            }

            set
            {
                this._errorMessage = value;
            }
        }

        public string redirecturl
        {
            get
            {
                return this._redirectUrl;
            }

            set
            {
                this._redirectUrl = value;
            }
        }
        #endregion getter/setters        
	}

    /// <summary>
    /// Here data has the caller's type T, whereas RpResponseObject fixes it to object.
    /// </summary>
    public class ResponseObject<T> : ResponseObject
	{
        private T _data;

        public T data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }
    }
}
