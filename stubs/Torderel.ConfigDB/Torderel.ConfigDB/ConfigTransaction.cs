// Stand-in for Torderel.ConfigDB: Commit writes the store file; Abort, or Dispose without a
// Commit, puts back the content the store had when the transaction began.
using System.Xml.Linq;
using Torderel.ConfigDB.Application;

namespace Torderel.ConfigDB
{
    internal sealed class ConfigTransaction : IConfigTransaction
    {
        private readonly ConfigDBStore _store;
        private readonly XElement _snapshot;
        private bool _finished;

        public ConfigTransaction(ConfigDBStore store)
        {
            _store = store;
            _snapshot = new XElement(store.Document.Root);
        }

        public void Commit()
        {
            _store.Save();
            _finished = true;
        }

        public void Abort()
        {
            _store.Document.Root.ReplaceWith(new XElement(_snapshot));
            _finished = true;
        }

        public void Dispose()
        {
            if (!_finished)
                Abort();
        }
    }
}
