// Stand-in for the archive server (Saperion): the definition of one index field of an archive table,
// read from the table's column in the database.
using System;
using System.Collections.Generic;

namespace Saperion
{
    public class DdcField
    {
        internal DdcField(Dictionary<string, object> column)
        {
            Name = Archive.Text(column["column_name"]).ToUpperInvariant();
            string dataType = Archive.Text(column["data_type"]);
            Type = dataType.Contains("char") || dataType == "text" ? 1 : dataType.Contains("int") || dataType == "numeric" ? 2 : dataType.Contains("date") || dataType.Contains("time") ? 3 : 0;
            TypeText = Type == 1 ? "fcString" : Type == 2 ? "fcNumber" : Type == 3 ? "fcDate" : "fcByte";
            Length = column["character_maximum_length"] == null ? 0 : Convert.ToInt32(column["character_maximum_length"]);
            isMandatory = Archive.Text(column["is_nullable"]) == "NO";
        }

        public string Name { get; }

        public int Type { get; }

        public string TypeText { get; }

        public int Length { get; }

        public bool isIndex => true;

        public bool isMandatory { get; }

        public bool isUnique => false;

        public bool isMultiValue => false;

        public bool hasLookupTable => false;

        public string LookupTableDef => string.Empty;

        public string LookupTableField => string.Empty;

        public string LookupTableMask => string.Empty;

        public bool LookupTablesDirect => false;

        public string MultiValueSeparators => string.Empty;
    }
}
