/*
 * Holds show mode and startup location, a string-keyed value store shared by the accessors and the
 * indexer, and per-view-type settings kept in ClientSettings.
 */
namespace TNOc
{
    using Quaratia.Client;
    using Quaratia.Client.Dialogs;
    using Quaratia.Platform;

    public partial class DialogControl
    {
        public DialogMode ShowMode
        {
            get => showMode;
            set => showMode = value;
        }

        public StartupLocationMode StartupLocation
        {
            get => startupLocation;
            set => startupLocation = value;
        }

        public object GetValue(string key) => values[key];

        /// <summary>
        /// The store returns object; a stored value that is not a T throws at this cast.
        /// </summary>
        public T GetValue<T>(string key) => (T)values[key];

        public void SetValue(string key, object value) => values[key] = value;

        public bool HasValue(string key) => values.ContainsKey(key);

        /// <summary>
        /// Keyed by View.TypeName, so dialogs showing the same view type read and write one entry;
        /// View must be set before either call.
        /// </summary>
        public override global::Geometry.Rect GetKind() => ClientSettings.FAY(View.TypeName);

        public override void SetKind(global::Geometry.Rect settings) => ClientSettings.nA3(View.TypeName, settings);

        public object this[string key]
        {
            get => values[key];
            set => values[key] = value;
        }
    }
}
