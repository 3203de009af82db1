/*
 * Wraps a late-bound COM collection and turns each raw element into a typed wrapper through a
 * factory delegate supplied at construction. Item, Add and the typed Add methods all pass the COM
 * result through that same delegate, so the factory alone decides what kind of object callers
 * receive. Add, Remove and GetEnumerator open a recorder scope so that each call shows up in
 * diagnostics, and Add also records success or failure. Four internal subclasses for users,
 * groups, profiles and ACLs hide Add and GetEnumerator with versions typed to their element
 * interface and enumerator, and prefix their log text with the collection name.
 */
using System;
using System.Collections;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api 
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Design",
        "CA1063:ImplementIDisposableCorrectly",
        Justification = "we require both: IDisposable in typed-interface and on base-class")]
    public class SaperionCollection : LateBoundComObject, ISaperionCollection
    {
        /// <summary>
        /// Factory that maps a raw COM element to its wrapper, for example Control.CreateObject or
        /// DdcField.CreateObject. It is readonly and internal so the typed subclasses reuse the
        /// same factory for their Add results.
        /// </summary>
        internal readonly CreateItemDelegate CreateItem;

        /// <summary>
        /// Constructor arranging the creation of a Saperion Collection
        /// </summary>
        /// <param name="o">LateBoundComObject as instance of this one</param>
        /// <param name="createItemDelegate">Helper function creation for the Collection element</param>
        public SaperionCollection(object o, CreateItemDelegate createItemDelegate)
            : base(o)
        {
            // There is no null check here, so a null delegate only shows up when Item or Add first
            // calls it and throws NullReferenceException.
            CreateItem = createItemDelegate;
        }

        // --- nested types ---
        public delegate object CreateItemDelegate(object o);

        // --- properties ---

        public int Count => (int)this["Count"];


        /// <summary>
        /// Returns the listed object from the array.<br/>
        /// <br/>
        /// The object is typically returned by SEC as <see cref="object"/>; however,
        /// as a special case, the rules can change for the <see cref="WorkflowSteps.IList"/> collection.
        /// Then the object returned is of type <see cref="Torderel.PeldeRel.Shared.Saperion.WorkflowSteps.IStep"/> object, depending on what it is contains. 
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public object Item(int index)
        {
            // The raw COM result goes straight to the factory, so a null element becomes whatever
            // the factory returns for null; the factories shown return null.
            return CreateItem(Invoke("Item", index));
        }

        /// <summary>
        /// Adds the submitted object to the collection.
        /// </summary>
        /// <seealso cref="Torderel.PeldeRel.Shared.Saperion.Acl.IList.Add"/>
        /// <seealso cref="Torderel.PeldeRel.Shared.Saperion.Groups.IList.Add"/>
        /// <seealso cref="Torderel.PeldeRel.Shared.Saperion.Profiles.IList.Add"/>
        /// <seealso cref="Torderel.PeldeRel.Shared.Saperion.Users.IList.Add"/>
        /// <param name="parm"></param>
        /// <returns></returns>
        public object Add(string parm)
        {
            // The scope is disposed when the block ends, even if Invoke throws. string.Format
            // renders a null parm as empty, which gives the text Add().
            using (var scope = DmsRecorder.RecordScope(Reasons.Informational, SaperionCollectionsModule.Add, string.Format("Add({0})", parm)))
            {
                var result = CreateItem(Invoke("Add", parm));
                // Success is judged only by whether the factory produced a non-null object. An
                // exception from Invoke skips this line and propagates.
                scope.SetScopeReturnValue(result != null ? "success" : "fail");
                return result;
            }
        }

        /// <summary>
		///     Deletes the object specified at the submitted index from the database.
		///     <para><b>Note:</b> Changes made with the procedure will become effective immediately, without confirmation!</para>
		/// </summary>
		/// <seealso cref="Torderel.PeldeRel.Shared.Saperion.Acl.IList.Remove" />
		/// <seealso cref="Torderel.PeldeRel.Shared.Saperion.Groups.IList.Remove" />
		/// <seealso cref="Torderel.PeldeRel.Shared.Saperion.Profiles.IList.Remove" />
		/// <seealso cref="Torderel.PeldeRel.Shared.Saperion.Users.IList.Remove" />
		/// <param name="index"></param>
		public void Remove(int index)
        {
            using (DmsRecorder.RecordScope(Reasons.Informational, SaperionCollectionsModule.Remove, string.Format("Remove({0})", index)))
            {
                // No result is recorded; an exception from Invoke propagates after the scope is
                // disposed.
                Invoke("Remove", index);
            }
        }

        /// <summary>
        /// Enables to navigate one way through a collection 
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
            {
                // The scope covers only building the enumerator. The MoveNext calls that foreach
                // makes later run after the scope has ended and are not inside it.
                using (DmsRecorder.RecordScope(Reasons.Informational, SaperionCollectionsModule.GetEnumerator, string.Empty))
                {
                    return new SaperionCollectionEnumerator(this);
                }
            }

    }

    /// <summary>
    /// All four typed collections follow the same pattern and differ only in element interface,
    /// enumerator type and the prefix in their log text.
    /// </summary>
    internal class SaperionUserCollection : SaperionCollection, ISaperionUserCollection
    {
        internal SaperionUserCollection(object o, CreateItemDelegate createItemDelegate)
            : base(o, createItemDelegate)
        {
        }

        /// <summary>
        /// This method hides the base Add rather than overriding it, so a call through a
        /// SaperionCollection reference still runs the base version and returns object.
        /// </summary>
        public IUser Add(string parm)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Informational, SaperionCollectionsModule.Add, string.Format("Users.Add({0})", parm)))
            {
                // If the factory returns something that is not an IUser, the as cast yields null
                // and the call is recorded as fail, even though the COM Add ran.
                var result = CreateItem(Invoke("Add", parm)) as IUser;
                scope.SetScopeReturnValue(result != null ? "success" : "fail");
                return result;
            }
        }

        /// <summary>
        /// This hides the base GetEnumerator, so code holding this class type gets a
        /// SaperionUserEnumerator while code holding the base type gets the plain IEnumerator.
        /// </summary>
        public SaperionUserEnumerator GetEnumerator()
        {
            using (DmsRecorder.RecordScope(Reasons.Informational, SaperionCollectionsModule.GetEnumerator, string.Empty))
            {
                return new SaperionUserEnumerator(this);
            }
        }
    }

    internal class SaperionGroupCollection : SaperionCollection, ISaperionGroupCollection
    {
        internal SaperionGroupCollection(object o, CreateItemDelegate createItemDelegate)
            : base(o, createItemDelegate)
        {
        }

        public IGroup Add(string parm)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Informational, SaperionCollectionsModule.Add, string.Format("Groups.Add({0})", parm)))
            {
                // The log text starts with Groups., which tells group additions apart from the
                // other collections that share the same Add recorder code.
                var result = CreateItem(Invoke("Add", parm)) as IGroup;
                scope.SetScopeReturnValue(result != null ? "success" : "fail");
                return result;
            }
        }

        public SaperionGroupEnumerator GetEnumerator()
        {
            using (DmsRecorder.RecordScope(Reasons.Informational, SaperionCollectionsModule.GetEnumerator, string.Empty))
            {
                return new SaperionGroupEnumerator(this);
            }
        }
    }

    internal class SaperionProfileCollection : SaperionCollection, ISaperionProfileCollection
    {
        internal SaperionProfileCollection(object o, CreateItemDelegate createItemDelegate)
            : base(o, createItemDelegate)
        {
        }

        public IProfile Add(string parm)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Informational, SaperionCollectionsModule.Add, string.Format("Profiles.Add({0})", parm)))
            {
                var result = CreateItem(Invoke("Add", parm)) as IProfile;
                scope.SetScopeReturnValue(result != null ? "success" : "fail");
                return result;
            }
        }

        public SaperionProfilesEnumerator GetEnumerator()
        {
            using (DmsRecorder.RecordScope(Reasons.Informational, SaperionCollectionsModule.GetEnumerator, string.Empty))
            {
                return new SaperionProfilesEnumerator(this);
            }
            }
    }

    internal class SaperionAclCollection : SaperionCollection, ISaperionAclCollection
    {
        internal SaperionAclCollection(object o, CreateItemDelegate createItemDelegate)
            : base(o, createItemDelegate)
        {
        }

        public IAcl Add(string parm)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.Informational, SaperionCollectionsModule.Add, string.Format("Acls.Add({0})", parm)))
            {
                var result = CreateItem(Invoke("Add", parm)) as IAcl;
                scope.SetScopeReturnValue(result != null ? "success" : "fail");
                return result;
            }
        }

        public SaperionAclEnumerator GetEnumerator()
        {
            using (DmsRecorder.RecordScope(Reasons.Informational, SaperionCollectionsModule.GetEnumerator, string.Empty))
            {
                return new SaperionAclEnumerator(this);
            }
        }
    }

}
