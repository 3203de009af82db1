using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using PeldeRel.Custom.Vorgangsmappe;
using PeldeRel.Custom.Vorgangsmappe.TreeLib;
using Torderel.Framework.RemoteServiceModel;
using Torderel.Framework.WorkItemModel;
using Xunit;

namespace Enterprise.Tests.P006
{
    /// <summary>
    /// The binder program's world for 006 and 009: a configuration database whose data path holds
    /// the shipped settings files, a session in the archive stand-in, three archived documents (the
    /// example's letter, invoice and map) and a binder file that holds them: the letter in the root,
    /// the other two in the folder "Belege".
    /// </summary>
    public sealed class BinderFixture
    {
        public readonly string Work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "vgm-" + Guid.NewGuid().ToString("N").Substring(0, 8))).FullName;
        public readonly List<string> Urls = new List<string>();
        public readonly List<string> Subjects = new List<string>();
        public readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant();

        public BinderFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "006_PeldeRelCustomVorgangsmappe")))
                root = Path.GetDirectoryName(root);
            string data = Directory.CreateDirectory(Path.Combine(Work, "data")).FullName;
            foreach (string file in new[] { "Vorgangsmappe.xml", "SapLib.xml" })
                File.Copy(Path.Combine(root, "006_PeldeRelCustomVorgangsmappe", "config", file), Path.Combine(data, file));
            File.WriteAllText(StoreFile, "<ConfigDB><Component id=\"K0000204\" progPath=\"" + Work + "\" configPath=\"" + Work + "\" logPath=\"" + Work +
                "\"><DataCategory name=\"Data\" activePath=\"" + data + "\" /></Component><Component id=\"K0008042\" logPath=\"" + Work + "\" /></ConfigDB>");
            UseStore();
            new Saperion.Application().Login("ADMIN", string.Empty);

            string example = Path.Combine(root, "006_PeldeRelCustomVorgangsmappe", "example");
            foreach (string file in new[] { "Anschreiben.txt", "Rechnung.pdf", "Lageplan.png" })
                Urls.Add(Archive(Path.GetFileNameWithoutExtension(file) + " " + Tag, Path.Combine(example, file)));

            var tree = new Tree();
            tree._rootNode.Bezeichnung = "Vorgang " + Tag;
            tree.AddDocument(Subjects[0], Urls[0], Guid.NewGuid());
            Guid belege = Guid.NewGuid();
            tree.AddFolder("Belege", belege);
            tree.MoveDown("Belege", belege);
            tree.AddDocument(Subjects[1], Urls[1], Guid.NewGuid());
            tree.AddDocument(Subjects[2], Urls[2], Guid.NewGuid());
            Assert.True(new BndReader().SaveTree(BinderFile, tree));
        }

        public string StoreFile { get { return Path.Combine(Work, "ConfigDB.xml"); } }

        public string BinderFile { get { return Path.Combine(Work, "Vorgang.bnd"); } }

        /// <summary>
        /// Other test classes point PELDEREL_CONFIGDB elsewhere for their time; each binder test
        /// class points it back here.
        /// </summary>
        public void UseStore()
        {
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", StoreFile);
        }

        /// <summary>
        /// Archives a copy of the file in I_ARCHIV with a new UNIQUE_DOK_ID and returns its URL.
        /// </summary>
        public string Archive(string subject, string sourceFile)
        {
            string file = Path.Combine(Directory.CreateDirectory(Path.Combine(Work, Guid.NewGuid().ToString("N"))).FullName, Path.GetFileName(sourceFile));
            File.Copy(sourceFile, file);
            var document = new Saperion.Application().CreateDoc();
            document.Dbname = "I_ARCHIV";
            document.InsertFile(file);
            string id = Guid.NewGuid().ToString("D").ToUpperInvariant();
            document.SetProperty("UNIQUE_DOK_ID", id);
            document.SetProperty("BETREFF", subject);
            document.SetProperty("MANDANT", "10001");
            Assert.True(document.Store());
            Subjects.Add(subject);
            return "PELDEREL://I_ARCHIV/" + id;
        }

        /// <summary>
        /// The main form as Program.Start builds it, with the framework's host process service, and
        /// the binder file opened.
        /// </summary>
        public FrmMain OpenMainForm()
        {
            UseStore();
            var rootWorkItem = new WorkItem();
            rootWorkItem.Services.Add<IHostProcessService>(new HostProcessService());
            var form = new FrmMain(new BinderDocument { FileExt = "bnd" }, rootWorkItem);
            form.Open(BinderFile);
            return form;
        }

        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length);
            try
            {
                return info.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static T Field<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }
    }

    [CollectionDefinition("Binder")]
    public class BinderCollection : ICollectionFixture<BinderFixture>
    {
    }
}
