/*
 * Internal contract to connect and disconnect, get, set and validate a token, build URLs from ids,
 * and send async detach commands.
 */
using System;
using System.Threading.Tasks;

namespace pxZk
{
    interface ICloudApi
    {
        string GetUrl(Guid id, string suffix = null);
        void Connect();
        Task SendDetachCommand(string first, string second);
        string ResolveUri(Uri address);
        void SetToken(string value);
        void Disconnect();
        string GetToken();
        bool Validate(string value);
    }
}
