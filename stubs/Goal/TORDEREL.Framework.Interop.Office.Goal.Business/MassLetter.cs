// Stand-in for the Goal framework: a mass letter read from a text file (what the merge leaves):
// "[MassLetter]" then "key=value" lines of its metadata (RootDirectory and Template are its
// folder and template), each "[Letter]" then File=<merged file> and the letter's metadata. The
// merged files are open in the application.
using System.Collections.Generic;
using System.IO;
using TORDEREL.Framework.Interop.Office.Goal.Base;
using TORDEREL.Framework.Interop.Office.Goal.Common;

namespace TORDEREL.Framework.Interop.Office.Goal.Business
{
    public class MassLetter : IMassLetter5
    {
        private readonly List<DocumentInfo> letters = new List<DocumentInfo>();

        public MassLetter(Application application)
        {
            Application = application;
            MetaData = new MetaData();
        }

        public IMetaData MetaData { get; private set; }

        public int DocumentCount
        {
            get { return letters.Count; }
        }

        public IDocumentInfo this[int index]
        {
            get { return letters[index]; }
        }

        public string RootDirectory { get; set; }

        public IApplication6 Application { get; private set; }

        public static MassLetter Load(string fileName, Application application)
        {
            var massLetter = new MassLetter(application);
            string template = null;
            MetaData current = null;
            string file = null;
            foreach (var line in File.ReadAllLines(fileName))
            {
                var text = line.Trim();
                if (text.Length == 0 || text.StartsWith("#"))
                    continue;
                if (text == "[MassLetter]" || text == "[Letter]")
                {
                    massLetter.AddLetter(file, template, current);
                    current = text == "[Letter]" ? new MetaData() : (MetaData)massLetter.MetaData;
                    file = null;
                    continue;
                }
                int p = text.IndexOf('=');
                if (p < 0 || current == null)
                    throw new GoalException("Bad mass-letter line: " + line);
                string key = text.Substring(0, p).Trim(), value = text.Substring(p + 1).Trim();
                if (current == massLetter.MetaData && key == "RootDirectory")
                    massLetter.RootDirectory = value;
                else if (current == massLetter.MetaData && key == "Template")
                    template = value;
                else if (current != massLetter.MetaData && key == "File")
                    file = value;
                else
                    current[key] = value;
            }
            massLetter.AddLetter(file, template, current);
            return massLetter;
        }

        private void AddLetter(string file, string template, MetaData metaData)
        {
            if (file == null)
                return;
            letters.Add(new DocumentInfo(file, template, metaData));
            ((Application)Application).OpenFiles.Add(file);
        }
    }
}
