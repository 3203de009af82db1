/*
 * Checks two pieces of model code without an archive connection. The mask model must survive an
 * XmlSerializer round trip with its field names and presets. The collection enumerator must walk a
 * collection whose Item and Remove take one-based indexes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Presentation;
using Xunit;

namespace Enterprise.Tests.P005
{
    /// <summary>
    /// The logic that 005 itself holds: the mask model that the mask cache writes and reads back,
    /// and the one-based walk over archive collections.
    /// </summary>
    public class SaperionModelTests
    {
        /// <summary>
        /// List-backed collection with one-based access: Item(1) returns list element 0, and
        /// Remove(2) removes list element 1.
        /// </summary>
        private sealed class ListCollection : ISaperionCollection
        {
            private readonly List<object> _items;

            public ListCollection(params object[] items)
            {
                _items = new List<object>(items);
            }

            public int Count => _items.Count;

            public void Remove(int index) => _items.RemoveAt(index - 1);

            public object Item(int index) => _items[index - 1];

            /// <summary>
            /// Enumeration goes through the enumerator under test, so the foreach below exercises
            /// it.
            /// </summary>
            public IEnumerator GetEnumerator() => new SaperionCollectionEnumerator(this);

            public void Dispose()
            {
            }
        }

        [Fact]
        public void MaskModel_WrittenToTheCacheFile_ReadsBackWithItsPresets()
        {
            var model = new PeldeRelMaskModel();
            // Only the first field has a preset; the second must read back with DefaultPreset
            // null.
            model.FieldCollection.AddField(new Field { FieldName = "ERLEDIGUNG_BEZ", DefaultPreset = "Abholung" });
            model.FieldCollection.AddField(new Field { FieldName = "MA_NR" });
            var serializer = new XmlSerializer(typeof(PeldeRelMaskModel));

            var writer = new StringWriter();
            serializer.Serialize(writer, model);
            var xml = writer.ToString();
            var read = (PeldeRelMaskModel)serializer.Deserialize(new StringReader(xml));

            // The root element and Name attribute checked here are the names the model's
            // serialization writes, which a cache file read back must use.
            Assert.Contains("<TorderelMaskDefinition", xml);
            Assert.Contains("<Field Name=\"ERLEDIGUNG_BEZ\">", xml);
            Assert.Equal(2, read.FieldCollection.Fields.Count);
            Assert.Equal("ERLEDIGUNG_BEZ", read.FieldCollection.Fields[0].FieldName);
            Assert.Equal("Abholung", read.FieldCollection.Fields[0].DefaultPreset);
            Assert.Null(read.FieldCollection.Fields[1].DefaultPreset);
        }

        [Fact]
        public void CollectionEnumerator_WalksItemsOneBased_AndRefusesCurrentOutsideThem()
        {
            var collection = new ListCollection("a", "b");
            var walked = new List<object>();
            foreach (var item in collection)
            {
                walked.Add(item);
            }
            // A new enumerator, separate from the one foreach used, so the checks start before the
            // first item.
            var enumerator = new SaperionCollectionEnumerator(collection);

            Assert.Equal(new object[] { "a", "b" }, walked);
            // Current throws before the first MoveNext and again once MoveNext has returned false
            // past the two items.
            Assert.Throws<InvalidOperationException>(() => enumerator.Current);
            Assert.True(enumerator.MoveNext());
            Assert.True(enumerator.MoveNext());
            Assert.False(enumerator.MoveNext());
            Assert.Throws<InvalidOperationException>(() => enumerator.Current);
        }
    }
}
