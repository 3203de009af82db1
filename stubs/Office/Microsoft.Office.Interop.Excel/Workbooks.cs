// Stand-in for Microsoft Excel (interop): the open workbooks; Open reads a real file, Add starts a workbook from a template file.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbooks : IEnumerable
    {
        private readonly Application _application;
        private readonly List<Workbook> _workbooks = new List<Workbook>();

        internal Workbooks(Application application) { _application = application; }

        public int Count { get { return _workbooks.Count; } }
        internal Workbook Active { get; set; }

        /// <summary>
        /// Every argument but Filename is ignored, while Excel honours them, such as ReadOnly.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks = null, object ReadOnly = null, object Format = null, object Password = null,
            object WriteResPassword = null, object IgnoreReadOnlyRecommended = null, object Origin = null, object Delimiter = null, object Editable = null,
            object Notify = null, object Converter = null, object AddToMru = null, object Local = null, object CorruptLoad = null)
        {
            string fullName = Microsoft.Office.Core.DocumentStore.FullName(Filename);
            Workbook workbook = _workbooks.FirstOrDefault(w => string.Equals(w.FullName, fullName, System.StringComparison.OrdinalIgnoreCase));
            if (workbook == null)
            {
                if (!File.Exists(fullName)) { throw new System.Runtime.InteropServices.COMException("Excel cannot find " + fullName); }
                workbook = new Workbook(_application, fullName);
                _workbooks.Add(workbook);
                Active = workbook;
                _application.RaiseWorkbookOpen(workbook);
            }
            Active = workbook;
            return workbook;
        }

        public Workbook Add(object Template = null)
        {
            var workbook = new Workbook(_application, null);
            if (Template is string template && File.Exists(template)) { workbook.Store.Content = File.ReadAllBytes(template); }
            // The number follows the count of open workbooks, so a name can repeat after a close;
            // Excel keeps counting up instead.
            workbook.SetName("Book" + (_workbooks.Count + 1));
            _workbooks.Add(workbook);
            Active = workbook;
            return workbook;
        }

        public IEnumerator GetEnumerator() { return _workbooks.ToList().GetEnumerator(); }

        internal void Remove(Workbook workbook)
        {
            _workbooks.Remove(workbook);
            if (Active == workbook) { Active = _workbooks.LastOrDefault(); }
        }
    }
}
