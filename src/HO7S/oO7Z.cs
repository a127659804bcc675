using System;
using System.Collections.Generic;
using System.Linq;
using RO0i;
using jO6I;
using LVaf;

namespace HO7S
{
    /// <summary>
    /// Defines a layout with a name, a sub package id and a set of nested layouts.
    /// </summary>
    public sealed class oO7Z : wORE.RORG, OOXz.nOXp
    {
        private RO0i.wO0b layoutPackage;

        /// <summary>
        /// Gets the package of this layout.
        /// </summary>
        /// <returns>The package of this layout.</returns>
        public RO0i.wO0b EO7k() => layoutPackage;

        /// <summary>
        /// Sets the package of this layout.
        /// </summary>
        /// <param name="layoutViewPackage">The package to set.</param>
        public void xO77(RO0i.wO0b layoutViewPackage) => layoutPackage = layoutViewPackage;

        private Guid subPackageId;

        /// <summary>
        /// Gets or sets the sub package id.
        /// </summary>
        public Guid SubPackageId { get => subPackageId; set => subPackageId = value; }

        private bool isSubPackage;

        /// <summary>
        /// Flag indicating whether this is a sub package.
        /// </summary>
        public bool IsSubPackage { get => isSubPackage; set => isSubPackage = value; }


        private List<Guid> loadedScreenshotPackages;
        /// <summary>
        /// Gets or sets packages with loaded screenshots.
        /// </summary>
        public IEnumerable<Guid> LoadedScreenshotPackages { get => loadedScreenshotPackages; set => loadedScreenshotPackages = eVaz.mVap.lVD1<Guid>(value); }

        private List<Guid> loadedRdoPackages;
        /// <summary>
        /// Gets or sets packages with loaded repeaters.
        /// </summary>
        public IEnumerable<Guid> LoadedRdoPackages { get => loadedRdoPackages; set => loadedRdoPackages = eVaz.mVap.lVD1<Guid>(value); }

        public oO7Z(cOam.GOad markupPackage) : base(markupPackage)
        {
            dLvA.DLvO.MTTr();
            loadedScreenshotPackages = new();
            loadedRdoPackages = new();
            // Both constructors start with empty lists, so the getters below return a value
            // instead of null before any setter runs.
            nestedLayouts = new List<RO0i.wO0b>(0);
        }

        
        public oO7Z(cOam.GOad markupPackage, Guid packageGuid) : base(markupPackage, packageGuid)
        {
            dLvA.DLvO.MTTr();
            loadedScreenshotPackages = new List<Guid>();
            loadedRdoPackages = new List<Guid>();
            nestedLayouts = new List<RO0i.wO0b>(0);
        }

        /// <summary>
        /// Register a callback that is fired each time the name of this layout is changed.
        /// </summary>
        /// <param name="value">The method to call on when the name is changed.</param>
        public void TL6o(EventHandler value)
        {
            // The handler list is created on first registration only. Raising or removing before
            // that does nothing.
            if (this.nameChanged == null)
            {
                this.nameChanged = new pIyO.SimpleWeakEvent();
            }
            this.nameChanged.Add(value, true);
        }

        /// <summary>
        /// Removes an registered callback that is fired each time the name of this layout is changed.
        /// </summary>
        /// <param name="value">The method to removed from the list of registered callbacks.</param>
        public void FL6Q(EventHandler value)
        {
            pIyO.SimpleWeakEvent eventHandler = this.nameChanged;
            if (eventHandler == null)
            {
                return;
            }
            // Removing a handler that was never added reaches here only when some other handler
            // has already been registered.
            eventHandler.Remove(value);
        }

        /// <summary>
        /// Fire all callbacks registered for the On name changed event handler.
        /// </summary>
        /// <param name="e">The event arguments to pass with the event.</param>
        private void OnNameChanged(EventArgs e)
        {
            pIyO.SimpleWeakEvent eventHandler = this.nameChanged;
            if (eventHandler == null)
            {
                return;
            }
            eventHandler.Raise(this, e);
        }


        /// <summary>
        /// Event handler for the On name changed event.
        /// </summary>
        private pIyO.SimpleWeakEvent nameChanged;
        private string name;

        /// <summary>
        /// The name of the layout.
        /// </summary>
        public string Name { get => name; set
            {
                // The event fires on every assignment, even when the value does not change.
                name = value;
                this.OnNameChanged(EventArgs.Empty);
            } }
        private List<RO0i.wO0b> nestedLayouts;

        /// <summary>
        /// Gets the nested layouts.
        /// </summary>
        public IEnumerable<RO0i.wO0b> TO7p() => nestedLayouts;

        /// <summary>
        /// Sets the set of nested layouts.
        /// </summary>
        /// <param name="nestedLayouts">A set of layouts to be nested in this layout.</param>
        public void bO7z(IEnumerable<RO0i.wO0b> nestedLayouts) => this.nestedLayouts = new List<RO0i.wO0b>(nestedLayouts);

        /// <summary>
        /// Gets the type name constant.
        /// </summary>
        public string dODr() => lLQ0.ELQe.ULf1(17432);

        /// <summary>
        /// Compares two views to check if they are the same.
        /// </summary>
        /// <param name="comparer">The view to compare to.</param>
        /// <returns>`True` if name, sub package id and nested layouts match; otherwise, `false`.</returns>
        public bool DO7K(oO7Z comparer)
        {
            // Name and SubPackageId are compared first, and the nested layouts only if both match.
            // A null comparer throws.
            if (Name != comparer.Name || SubPackageId != comparer.SubPackageId)
            {
                return false;
            }
            return RO0i.wO0b.AO0E(this.TO7p(), comparer.TO7p());
        }

        /// <summary>
        /// Inverse of <see cref="DO7K"/>.
        /// </summary>
        /// <param name="comparer">The view to compare to.</param>
        public bool TO7l(oO7Z comparer) => !this.DO7K(comparer);


        /// <summary>
        /// Both sequences are first passed through vV7r with SubPackageId as the key. Then the
        /// items at the same position are compared, and a different count fails at once.
        /// </summary>
        public static bool bO7a(IEnumerable<oO7Z> str1, IEnumerable<oO7Z> str2)
        {
            var list = eVaz.mVap.lVD1<oO7Z>(eVaz.mVap.vV7r<oO7Z, Guid>(str1, (oO7Z pdi) => pdi.SubPackageId));
            var list2 = eVaz.mVap.lVD1<oO7Z>(eVaz.mVap.vV7r<oO7Z, Guid>(str2, (oO7Z pdi) => pdi.SubPackageId));
            if (list.Count != list2.Count)
            {
                return false;
            }
            for (int i = 0; i < list.Count; i++)
            {
                // The first pair that differs ends the check, so later pairs are not compared.
                if (list[i].TO7l(list2[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public override string TypeName => lLQ0.ELQe.ULf1(308252);
    }
}
