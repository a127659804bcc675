/*
 * Static helpers for server calls: one posts a token and project options as a form and unpacks the
 * reply into a string and ShortcutFileType, and another reads version JSON from the configured
 * host. GetJson runs a GET through WebOperations.BasicOperation and deserializes the whole body;
 * DownloadVersionInfo builds on it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using Quaratia.Platform.Security;
using Newtonsoft.Json;
using RPConfiguration;
using Quaratia.Utils;

namespace ShareClient.Legacy
{
    public static class Client
    {
        /// <summary>
        /// config must be an IConfiguration and projectOptions a string, or the casts throw
        /// InvalidCastException before any request is sent.
        /// </summary>
        public static (string, ShortcutFileType) UploadWithOptions(object config, object projectOptions, out string error)
        {

            error = string.Empty;

            var form = new Dictionary<string, string>
            {
                [RpRequestSerializer.TokenKey] = ((IConfiguration)config).Token,
                [RpRequestSerializer.OptionsKey] = (string)projectOptions,
            };

            var payload = RpServerCall.RPPost<Pair<string, ShortcutFileType>?>(Api.Upload, form, config, RpResponseFormat.Object);
            // A failed call or a null payload returns null with ShortcutFileType.Unknown, and
            // error takes the response's LocalMessage.
            if (!payload.success || payload.Payload == null)
            {
                error = payload.LocalMessage;
                return (null, ShortcutFileType.Unknown);
            }

            return (payload.Payload.Value.First, payload.Payload.Value.Second);
        }

        public static (string, RpVersion) DownloadVersionInfo(object config)
        {
            try
            {
                // Any exception, including a null deserialization result being dereferenced, is
                // logged below and becomes an empty build string with an unknown version.
                var versionInfo = GetJson<VersionInfoResponse>($"{((IConfiguration)config).Host}/api/versioning/versioninfo.json", true);
                return (versionInfo.BuildVersion, new RpVersion(versionInfo.EnterpriseVersion));
            }
            catch (Exception exc)
            {
                ErrorFormatter.FormatAndLogError(exc);
                // Log it and fall back to an unknown version.
                return ("", RpVersion.GetUnknownVersion());
            }
        }

        class VersionInfoResponse
        {
            public string BuildVersion { get; set; }
            public string EnterpriseVersion { get; set; }
        }

        public static T GetJson<T>(object uri, bool errorOnFailure)
        {
            // Returned unchanged if the callback never assigns it, so callers can receive
            // default(T).
            T jsonString = default;
            WebOperations.BasicOperation(uri, (System.Net.HttpWebRequest request) =>
            {
                request.Method = System.Net.WebRequestMethods.Http.Get;

                using (var response = request.GetResponse())
                    using (var stream = response.GetResponseStream())
                        using (var reader = new System.IO.StreamReader(stream))
                            jsonString = JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
            }, errorOnFailure);
            return jsonString;
        }
    }
}
