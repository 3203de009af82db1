/*
 * Declares a bindable list that can be loaded in full or one value at a time. The non-generic
 * interface lets callers drive loading without knowing the element type. LazyLoadCollection<T>
 * puts that contract on BindingList<T>.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Torderel.PeldeRel.DocTrayPlugIn.Common
{
    #region ILazyloadCollection

    public interface ILazyLoadCollection : ICollection
    {
        void LoadFullList();

        bool LoadSingleValue(object valueMember);

        bool LoadSingleValue(object valueMember, bool withConditions);

        bool IsLoaded { get; }

        void ReloadFullList();
    }

    #endregion

    #region LazyLoadCollection

    public abstract class LazyLoadCollection<T> : BindingList<T>, ILazyLoadCollection
    {
        public abstract void LoadFullList();

        /// <summary>
        /// The asynchronous load exists only on the generic class; callers holding
        /// ILazyLoadCollection can load only synchronously.
        /// </summary>
        public abstract void LoadFullListAsync();

        /// <summary>
        /// Loads the full list again.
        /// </summary>
        public abstract void ReloadFullList();

        public abstract bool LoadSingleValue(object valueMember);

        public abstract bool LoadSingleValue(object valueMember, bool withConditions);

        public abstract bool IsLoaded { get; }
    }
    #endregion
}
