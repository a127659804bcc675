/*
 * Declares an internal cache contract. Assets are looked up by Guid and an optional version, and
 * sources can be downloaded asynchronously to a destination. Further members map URIs to local
 * paths and delete, clear or check entries.
 */
using System;

namespace AppServices
{
    internal interface IAssetCache
    {
        string GetAssetPath(Guid assetId, string version = null);
        void Initialize();
        System.Threading.Tasks.Task DownloadAsync(string source, string destination);
        string GetLocalPath(Uri uri);
        void Delete(string path);
        void ClearCache();
        string GetCacheDirectory();
        bool Exists(string path);
    }
}
