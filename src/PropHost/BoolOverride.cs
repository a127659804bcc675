#region Using Directives

using Quaratia;
using Quaratia.Constants;
using Quaratia.IO;
using PropOverrides;

#endregion

namespace PropHost
{
    /// <summary>
    /// <see cref="GenericOverride{T}"/> that holds a boolean value.
    /// </summary>
    public partial class BoolOverride : GenericOverride<Quaratia.Constants.BoolOverride>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BoolOverride"/> class.
        /// </summary>
        private BoolOverride()
        {
        }

        internal BoolOverride(Quaratia.Constants.BoolOverride t, PName name, bool overridden = true) : base(t, name, overridden)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets whether this <see cref="BoolOverride"/> holds a true value.
        /// </summary>
        public bool Placed { get { return Value.True(); } }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the <see cref="BoolOverride"/> value.
        /// </summary>
        public new bool GetValue()
        {
            // Hides the base GetValue, so the result depends on the static type. Through Override
            // the call still returns the boxed Value, not a bool.
            return Value.True();
        }

        /// <summary>
        /// Sets the <see cref="BoolOverride"/> value.
        /// </summary>
        public void SetValue(bool value)
        {
            Value = value.ToBoolOverride();
        }

        public static BoolOverride Load(PName name, object dict, object version)
        {
            // Data saved before the BoolOverride upgrade version goes through LoadLegacy. The name
            // argument is not used on that path.
            if ((LoadVersion)version < KnownVersions.BoolOverrideUpgrade)
            {
                return LoadLegacy(dict, version);
            }

            var result = new BoolOverride();
            // A version at or past the upgrade expects dict to be a ContextState. Any other type
            // makes this cast throw.
            result.LoadFrom(name, (ContextState)dict, (LoadVersion)version);

            return result;
        }

        #endregion
    }
}
