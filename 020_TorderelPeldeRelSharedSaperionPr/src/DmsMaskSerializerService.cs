/*
 * Produces the model of a mask, backed by an XML cache file on disk. For a mask named X it looks
 * for X.QBE and a prefixed X .xml cache file in PELDEREL\SysFileCache under the roaming
 * application-data folder. When the cache exists and is newer than the mask file it is
 * deserialized; otherwise the mask file is made into XML if needed, parsed into a new model and
 * written back as the cache. Errors are recorded, and an empty or partly built model is returned
 * instead of an exception.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Class <see cref="DmsMaskSerializerService"/>
    /// </summary>
    [DmsService(typeof(IDmsMaskSerializerService))]
    public class DmsMaskSerializerService : IDmsMaskSerializerService
    {
        /// <summary>
        /// name of the pelderel folder in the local-app-data folder
        /// </summary>
        private const string PeldeRelFolder = "PELDEREL";

        /// <summary>
        /// name of the saperion cache folder in the local-app-data\pelderel folder
        /// </summary>
        private const string SaperionCacheFolder = "SysFileCache";

        /// <summary>
        /// The mask file is name plus .QBE; the cache file is prefix plus name plus .xml in the
        /// same folder.
        /// </summary>
        private const string SaperionMaskfileEnding = ".QBE";
        private const string TorderelCacheFilePrefix = "Torderel_Cached_";
        private const string TorderelCacheFileEnding = ".xml";

        private IFileServicesProvider _fileServicesProvider;

        /// <summary>
        /// Method <see cref="SerializeMaskInformation"/>
        /// </summary>
        /// <param name="nativeMask"></param>
        public PeldeRelMaskModel SerializeMaskInformation(IMask nativeMask)
        {
            // Returned as is for a null mask, a missing mask file or an early failure, so these
            // paths never return null.
            var maskModel = new PeldeRelMaskModel();

            if (null == nativeMask)
            {
                return maskModel;
            }

            // Both paths are empty when the mask name is null or empty, which fails the check
            // below.
            var saperionFileName = BuildSaperionFullFileName(nativeMask.Name);
            var torderelFileName = BuildTorderelFullFileName(nativeMask.Name);

            using (var scope = DmsRecorder.RecordScope(
                    Reasons.FunctionTrace,
                    OpCodes.SaperionMaskSerialization.SerializeMaskInformation,
                    "Mask to serialize: {0}",
                    nativeMask.Name))
            {
                try
                {
                    scope.RecordInformation("Expected saperion filepath: '{0}'", saperionFileName);
                    scope.RecordInformation("Expected cachefile path: '{0}'", torderelFileName);

                    // Without the mask file nothing is read or cached and the empty model is
                    // returned.
                    if (false == string.IsNullOrEmpty(saperionFileName) &&
                        FileServicesProvider.Exists(saperionFileName))
                    {
                        scope.RecordInformation("File containing mask-information found");
                        var serializer = new XmlSerializer(typeof(PeldeRelMaskModel));

                        // if mask und/or saperion cache does not exist we serialize the mask via the dotnet serializer and save it in our cache folder
                        if (FileServicesProvider.Exists(torderelFileName) &&
                            FileServicesProvider.IsFirstFileNewer(torderelFileName, saperionFileName))
                        {
                            scope.RecordInformation(
                                "Cache-File found and it's newer - proceed using cached information");

                            // Reached only when the cache exists and IsFirstFileNewer reports it
                            // newer than the mask file; a mask file changed after the cache was
                            // written forces the rebuild branch instead.
                            using (Stream stream = new FileStream(torderelFileName, FileMode.Open))
                            {
                                maskModel = serializer.Deserialize(stream) as PeldeRelMaskModel;
                            }
                        }
                        else
                        {
                            scope.RecordInformation(
                                "Cache file either does not exist or is outdated - proceed serializing mask and updating cache");

                            // Test if we already have an saperion quickbuilder mask */
                            if (false == IsSaperionMaskFileXml(saperionFileName))
                            {
                                scope.RecordInformation("Trying to write the mask as xml");
                                // Runs when the mask file's first line is not an XML declaration;
                                // the file at saperionFileName is parsed next either way.
                                nativeMask.SaveAsXml();
                                scope.RecordInformation("Mask saved as xml");
                            }

                            // The parsed document goes to the definition handler, which builds the
                            // model; if parsing throws, maskModel is still the empty model.
                            var reader = new SaperionMaskDefinitionHandler(ReadXml(saperionFileName));
                            maskModel = reader.ReadMaskInformation();

                            // FileMode.Create replaces an outdated cache, and FileShare.Read lets
                            // others read it during the write. If writing fails, the newly read
                            // model is still returned because it was assigned before.
                            using (
                                Stream stream = new FileStream(torderelFileName, FileMode.Create, FileAccess.Write,
                                                               FileShare.Read))
                            {
                                scope.RecordInformation("Writing cache file to: '{0}'", torderelFileName);
                                serializer.Serialize(stream, maskModel);
                            }
                        }
                    }
                    else
                    {
                        scope.RecordInformation("Saperion filename for mask is empty or file does not exist - EXITING!");
                    }
                }
                catch (Exception ex)
                {
                    // Recorded and not rethrown; maskModel holds whatever was assigned before the
                    // failure.
                    DmsRecorder.RecordError(OpCodes.SaperionMaskSerialization.SerializeMaskInformation, ex);
                }

                scope.SetScopeReturnValue(maskModel);
            }

            return maskModel;
        }

        /// <summary>
        /// Method <see cref="ReadXml"/>
        /// </summary>
        /// <param name="saperionFileName"></param>
        private XmlDocument ReadXml(string saperionFileName)
        {
            var xmlDocument = new XmlDocument();
            // Characters outside the XML range are not rejected, comments, whitespace and
            // processing instructions are dropped, a DTD makes loading throw, and no external
            // resource is resolved.
            var settings = new XmlReaderSettings
                               {
                                   CheckCharacters = false,
                                   IgnoreComments = true,
                                   IgnoreWhitespace = true,
                                   IgnoreProcessingInstructions = true,
                                   ValidationType = ValidationType.None,
                                   XmlResolver = null,
                                   DtdProcessing = DtdProcessing.Prohibit
                               };

            // The file is always decoded as UTF-8; with a TextReader the encoding named in the XML
            // declaration is not used.
            using (var fileReader = new StreamReader(saperionFileName, Encoding.UTF8))
            {
                using (var xmlReader = XmlReader.Create(fileReader, settings))
                {
                    xmlDocument.Load(xmlReader);
                }
            }

            return xmlDocument;
        }

        /// <summary>
        /// Method <see cref="IsSaperionMaskFileXml"/>
        /// </summary>
        /// <param name="saperionFileName"></param>
        private bool IsSaperionMaskFileXml(string saperionFileName)
        {
            // Only the first line is checked, and it must start with "<?xml" in any case. A file
            // that begins with a blank line, a comment or a bare root element counts as not XML,
            // and so does any read error.
            var isXmlFile = false;
            try
            {
                if (false == string.IsNullOrEmpty(saperionFileName) && File.Exists(saperionFileName))
                {
                    // This StreamReader detects a byte-order mark and strips it, so a BOM in front
                    // of the declaration does not hide it.
                    using (var fileReader = new StreamReader(saperionFileName))
                    {
                        // read first line
                        var line = fileReader.ReadLine();
                        if (false == string.IsNullOrEmpty(line) &&
                            line.StartsWith("<?xml", StringComparison.OrdinalIgnoreCase))
                        {
                            isXmlFile = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DmsRecorder.RecordError(OpCodes.SaperionMaskSerialization.IsSaperionMaskFileXml, ex);
                isXmlFile = false;
            }

            return isXmlFile;
        }

        private IFileServicesProvider FileServicesProvider
        {
            get
            {
                return _fileServicesProvider ??
                       (_fileServicesProvider = DmsServiceProvider.GetService<IFileServicesProvider>());
            }
        }

        /// <summary>
        /// Example: mask "X" gives the application-data folder plus PELDEREL\SysFileCache\X.QBE,
        /// joined by the nested Path.Combine calls.
        /// </summary>
        private string BuildSaperionFullFileName(string maskName)
        {
            if (string.IsNullOrEmpty(maskName))
            {
                return string.Empty;
            }

            var fileName = maskName + SaperionMaskfileEnding;

            return Path.Combine(
                Path.Combine(
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                         PeldeRelFolder),
                    SaperionCacheFolder),
                fileName);
        }

        /// <summary>
        /// Same folder as the mask file; mask "X" gives the cache prefix followed by "X.xml".
        /// </summary>
        private string BuildTorderelFullFileName(string maskName)
        {
            if (string.IsNullOrEmpty(maskName))
            {
                return string.Empty;
            }

            var fileName = TorderelCacheFilePrefix + maskName + TorderelCacheFileEnding;

            return Path.Combine(
                Path.Combine(
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                         PeldeRelFolder),
                    SaperionCacheFolder),
                fileName);
        }
    }
}
