/*
 * Holds the state of one input screen: its window handle, two flags, and a string-to-string map
 * reached through the indexer, which is created on first use.
 */
using System;
using System.Collections.Generic;

using Torderel.PeldeRel.Shared.Interfaces.Presentation;

namespace Torderel.PeldeRel.Shared.Presentation {

    public sealed class DmsMaskStateObject : IDmsMaskStateObject, IDisposable {

        private IDictionary<string, string> _maskStateValues = default (IDictionary<string, string>);

        private IDictionary<string, string> MaskStateValues { get {
                if (_maskStateValues == null) {
                    _maskStateValues = new Dictionary<string, string> ();
                }
                return _maskStateValues;
            } }

        public IntPtr Handle { get; set; }

        public string this[string key] {
            get {
                string retValue = default (string);
                // Null, empty and unknown keys all read as null, so a value set under an empty key
                // is stored but the getter never returns it.
                if (!String.IsNullOrEmpty (key) && MaskStateValues.ContainsKey (key)) {
                    retValue = MaskStateValues[key];
                }
                return retValue;

            }
            set {
                // Overwrites any existing value for the key, and a null key throws from the
                // dictionary.
                MaskStateValues[key] = value;
            }
        }

        public bool HasErledigerVorbelegung { get; set; }

        public bool IsTopicSaved { get; set; }

        public void Dispose () { 
         }

    }

}
