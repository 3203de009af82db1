/*
 * Holds the add-in's archive settings in static fields and loads them lazily: every getter and
 * setter calls LoadSettings first when nothing has been loaded yet. LoadSettings reads from the
 * application's settings store when the ShowAlwaysIndexMask key there holds TRUE or FALSE.
 * Otherwise it parses the XML file under the data path and then writes every value to the store
 * with a forced save. Setters change only the in-memory values, and nothing is persisted until
 * SaveSettings is called. The table names I_ARCHIV, I_BELEG and I_KAMMER are the keys of every
 * per-table lookup.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Xml;
using TORDEREL.DMS.Saperion;


namespace PeldeRel.Custom.SapLib
{
    /// <summary>
    /// All state is static and shared by every caller in the process, so a setter call from one
    /// dialog is seen by all others until the next LoadSettings clears and refills it.
    /// </summary>
    public class SettingsSapLib
    {
        /// <summary>
        /// Path of the XML file that is read only when the settings store has no usable
        /// ShowAlwaysIndexMask entry; it is the file SapLib.xml in KonfigDB.DataPath.
        /// </summary>
        private static readonly string _strFilename = Path.Combine(KonfigDB.DataPath, "SapLib.xml");
        /// <summary>
        /// Holds the last parsed XML file; it is assigned and read only inside LoadSettings.
        /// </summary>
        private static XmlDocument _xmlDocument;

        /// <summary>
        /// Set to true only after one of the two load branches has filled every field. While it
        /// stays false, every getter and setter calls LoadSettings again.
        /// </summary>
        private static bool _bInitialized = false;
        /// <summary>
        /// Search mask name per table, keyed by table name. The hashtables stay null until the
        /// first LoadSettings call.
        /// </summary>
        private static Hashtable _searchMasks = null;
        /// <summary>
        /// Index (filing) mask name per table, keyed by table name; GetMask and SetMask use it for
        /// every mask type other than Suche.
        /// </summary>
        private static Hashtable _indexMasks = null;
        /// <summary>
        /// Name of the description field per table, keyed by table name.
        /// </summary>
        private static Hashtable _descriptionFields = null;

        private static bool _bShowAlwaysIndexMask = false;

        private static string _strDefaultTableEinfuegen;
        private static string _strDefaultTableArchivierung;

        private static bool _bEinfuegenVariableQuelle;
        private static bool _bArchivierungVariablesZiel;
        /// <summary>
        /// The constructor is protected and every member is static, so the class is used only
        /// through its static methods.
        /// </summary>
        protected SettingsSapLib()
        {
        }


        /// <summary>
        /// Refills all settings. Reusing and clearing the hashtables makes repeated calls safe,
        /// because Hashtable.Add throws on a duplicate key.
        /// </summary>
        private static void LoadSettings()
        {
            if (_searchMasks == null)
            {
                _searchMasks = new Hashtable();
            }
            else
            {
                _searchMasks.Clear();
            }
            if (_indexMasks == null)
            {
                _indexMasks = new Hashtable();
            }
            else
            {
                _indexMasks.Clear();
            }
            if (_descriptionFields == null)
            {
                _descriptionFields = new Hashtable();
            }
            else
            {
                _descriptionFields.Clear();
            }
            
            IApplication wfApp = DMS.Application;
            
               // A value of TRUE or FALSE in any letter case under this key marks the store as
               // already holding the settings. Any other value, including an empty one, sends
               // control to the XML file branch below.
               if (wfApp.ReadString("TORDEREL Vorgangsmappe", "ShowAlwaysIndexMask", "").ToUpper() == "TRUE" || wfApp.ReadString("TORDEREL Vorgangsmappe", "ShowAlwaysIndexMask", "").ToUpper() == "FALSE")
            {
                // Each table's values are read with the same fallback values that the non-forced
                // SaveSettings compares against, so an unchanged default is never written back
                // there.
                _searchMasks.Add("I_ARCHIV", wfApp.ReadString("TORDEREL Vorgangsmappe.I_ARCHIV", "SearchMask", "SUCHE_SB"));
                _searchMasks.Add("I_BELEG", wfApp.ReadString("TORDEREL Vorgangsmappe.I_BELEG", "SearchMask", "SUCHE_I_BELEG_STD"));
                _searchMasks.Add("I_KAMMER", wfApp.ReadString("TORDEREL Vorgangsmappe.I_KAMMER", "SearchMask", "SUCHE_KAMMER_SB"));

                _indexMasks.Add("I_ARCHIV", wfApp.ReadString("TORDEREL Vorgangsmappe.I_ARCHIV", "IndexMask", "ABLAGE_SB"));
                _indexMasks.Add("I_BELEG", wfApp.ReadString("TORDEREL Vorgangsmappe.I_BELEG", "IndexMask", "ABLAGE_I_BELEG_STD"));
                _indexMasks.Add("I_KAMMER", wfApp.ReadString("TORDEREL Vorgangsmappe.I_KAMMER", "IndexMask", "ABLAGE_KAMMER_SB"));

                _descriptionFields.Add("I_ARCHIV", wfApp.ReadString("TORDEREL Vorgangsmappe.I_ARCHIV", "DescriptionField", "BETREFF"));
                _descriptionFields.Add("I_BELEG", wfApp.ReadString("TORDEREL Vorgangsmappe.I_BELEG", "DescriptionField", "BUCHUNGSTEXT"));
                _descriptionFields.Add("I_KAMMER", wfApp.ReadString("TORDEREL Vorgangsmappe.I_KAMMER", "DescriptionField", "BETREFF"));

                _bShowAlwaysIndexMask = false;
                // Only a stored value that equals TRUE when upper-cased turns the flag on. For
                // example, "false" or "yes" both leave it false.
                if (wfApp.ReadString("TORDEREL Vorgangsmappe", "ShowAlwaysIndexMask", "TRUE").ToUpper() == "TRUE")
                {
                    _bShowAlwaysIndexMask = true;
                }
                // The default tables are taken as stored, with no case change or check against the
                // three known table names.
                _strDefaultTableEinfuegen = wfApp.ReadString("TORDEREL Vorgangsmappe", "DefaultTableEinfuegen", "I_ARCHIV");
                _strDefaultTableArchivierung = wfApp.ReadString("TORDEREL Vorgangsmappe", "DefaultTableArchivierung", "I_ARCHIV");
                _bEinfuegenVariableQuelle = false;
                // A missing key falls back to TRUE, so the variable-source flag is on unless the
                // store says otherwise.
                if (wfApp.ReadString("TORDEREL Vorgangsmappe", "EinfuegenVariableQuelle", "TRUE").ToUpper() == "TRUE")
                {
                    _bEinfuegenVariableQuelle = true;
                }
                _bArchivierungVariablesZiel = false;
                if (wfApp.ReadString("TORDEREL Vorgangsmappe", "ArchivierungVariablesZiel", "TRUE").ToUpper() == "TRUE")
                {
                    _bArchivierungVariablesZiel = true;
                }
                // The flag is set before returning, so the getters called later by SaveSettings do
                // not re-enter LoadSettings.
                _bInitialized = true;
                return;
            }

            // When the store holds no usable entry, this file is the only other source. If it is
            // absent, an error message is shown and nothing is marked loaded.
            if (File.Exists(_strFilename))
            {
                _xmlDocument = new XmlDocument();
                // Each SelectSingleNode below expects its node and attribute to exist. A missing
                // node or attribute makes the following .Value or .InnerText access throw a
                // NullReferenceException, which leaves _bInitialized false.
                _xmlDocument.Load(_strFilename);

                XmlNode xmlElemTemp = null;

                // Einfuegen
                xmlElemTemp = _xmlDocument.DocumentElement.SelectSingleNode("table[@name='I_ARCHIV']/masks/search");
                // The search mask is the mask attribute of each table's masks/search element. The
                // "// Einfuegen" heading refers to the insert dialog, which uses these masks.
                _searchMasks.Add("I_ARCHIV", xmlElemTemp.Attributes["mask"].Value);

                xmlElemTemp = _xmlDocument.DocumentElement.SelectSingleNode("table[@name='I_BELEG']/masks/search");
                _searchMasks.Add("I_BELEG", xmlElemTemp.Attributes["mask"].Value);

                xmlElemTemp = _xmlDocument.DocumentElement.SelectSingleNode("table[@name='I_KAMMER']/masks/search");
                _searchMasks.Add("I_KAMMER", xmlElemTemp.Attributes["mask"].Value);

        
                // Archivieren
                xmlElemTemp = _xmlDocument.DocumentElement.SelectSingleNode("table[@name='I_ARCHIV']/masks/index");
                _indexMasks.Add("I_ARCHIV", xmlElemTemp.Attributes["mask"].Value);

                xmlElemTemp = _xmlDocument.DocumentElement.SelectSingleNode("table[@name='I_BELEG']/masks/index");
                _indexMasks.Add("I_BELEG", xmlElemTemp.Attributes["mask"].Value);

                xmlElemTemp = _xmlDocument.DocumentElement.SelectSingleNode("table[@name='I_KAMMER']/masks/index");
                _indexMasks.Add("I_KAMMER", xmlElemTemp.Attributes["mask"].Value);

            
                // Description
                xmlElemTemp = _xmlDocument.DocumentElement.SelectSingleNode("table[@name='I_ARCHIV']/description_field");
                // The description field is the element's whole inner text, not an attribute.
                _descriptionFields.Add("I_ARCHIV", xmlElemTemp.InnerText);
                xmlElemTemp = _xmlDocument.DocumentElement.SelectSingleNode("table[@name='I_BELEG']/description_field");
                _descriptionFields.Add("I_BELEG", xmlElemTemp.InnerText);
                xmlElemTemp = _xmlDocument.DocumentElement.SelectSingleNode("table[@name='I_KAMMER']/description_field");
                _descriptionFields.Add("I_KAMMER", xmlElemTemp.InnerText);

                // Defaults
                xmlElemTemp = _xmlDocument.DocumentElement.SelectSingleNode("defaults/index");
                // Only the exact string "0" turns the flag off; any other value, including
                // "false", turns it on.
                if (xmlElemTemp.Attributes["show_always_mask"].Value == "0")
                {
                    _bShowAlwaysIndexMask = false;
                }
                else
                {
                    _bShowAlwaysIndexMask = true;
                }
                xmlElemTemp = _xmlDocument.DocumentElement.SelectSingleNode("defaults/search");
                // The insert dialog's default table comes from the table attribute of
                // defaults/search.
                _strDefaultTableEinfuegen = xmlElemTemp.Attributes["table"].Value;
                if (_strDefaultTableEinfuegen.ToUpper() == "I_ARCHIV" || _strDefaultTableEinfuegen.ToUpper() == "I_BELEG" || _strDefaultTableEinfuegen.ToUpper() == "I_KAMMER")
                {
                    // When the attribute holds one of the three table keys (compared in upper
                    // case), it is replaced by the Name entry of the store section with that key,
                    // falling back to "Dokumente". For example, table="i_beleg" is replaced by the
                    // Name value under section i_beleg, while any other value is kept unchanged.
                    _strDefaultTableEinfuegen = wfApp.ReadString(_strDefaultTableEinfuegen, "Name", "Dokumente");
                }
                xmlElemTemp = _xmlDocument.DocumentElement.SelectSingleNode("defaults/index");
                // The filing dialog's default table goes through the same table-key lookup,
                // starting from the table attribute of defaults/index.
                _strDefaultTableArchivierung = xmlElemTemp.Attributes["table"].Value;
                if (_strDefaultTableArchivierung.ToUpper() == "I_ARCHIV" || _strDefaultTableArchivierung.ToUpper() == "I_BELEG" || _strDefaultTableArchivierung.ToUpper() == "I_KAMMER")
                {
                    _strDefaultTableArchivierung = wfApp.ReadString(_strDefaultTableArchivierung, "Name", "Dokumente");
                }
                xmlElemTemp = _xmlDocument.DocumentElement.SelectSingleNode("defaults/search");
                if (xmlElemTemp.Attributes["variable"].Value == "0")
                {
                    _bEinfuegenVariableQuelle = false;
                }
                else
                {
                    _bEinfuegenVariableQuelle = true;
                }
                xmlElemTemp = _xmlDocument.DocumentElement.SelectSingleNode("defaults/index");
                // The variable flag for filing is off only when the variable attribute of
                // defaults/index is exactly "0".
                if (xmlElemTemp.Attributes["variable"].Value == "0")
                {
                    _bArchivierungVariablesZiel = false;
                }
                else
                {
                    _bArchivierungVariablesZiel = true;
                }
                // The flag must be true before SaveSettings runs, because SaveSettings reads every
                // value through getters that would otherwise call LoadSettings again.
                _bInitialized = true;
                // Migrates the values just read into the store with a forced write of every key.
                // The IniType is Normal when the data path is local and User otherwise.
                if (KonfigDB.IsLocalDataPath())
                {
                    SaveSettings(IniType.Normal, true);
                }
                else
                {
                    SaveSettings(IniType.User, true);
                }

            }
            else
            {
                Messages.ShowErrorMessage(eMessageCode.SettingsXMLNotFound);
            }
        }

        /// <summary>
        /// Writes the in-memory settings to the store at the given IniType level. If nothing is
        /// loaded yet, the first getter call loads it, so with bForce false right after a load from
        /// the store nothing differs and nothing is written.
        /// </summary>
        public static void SaveSettings(IniType iniType, bool bForce)
        {
            IApplication wfApp = DMS.Application;
            // A forced save writes all fifteen keys unconditionally, as LoadSettings does when it
            // migrates the XML file.
            if (bForce)
            {
                wfApp.WriteString("TORDEREL Vorgangsmappe.I_ARCHIV", "SearchMask", GetMask("I_ARCHIV", MaskType.Suche), iniType);
                wfApp.WriteString("TORDEREL Vorgangsmappe.I_BELEG", "SearchMask", GetMask("I_BELEG", MaskType.Suche), iniType);
                wfApp.WriteString("TORDEREL Vorgangsmappe.I_KAMMER", "SearchMask", GetMask("I_KAMMER", MaskType.Suche), iniType);
                wfApp.WriteString("TORDEREL Vorgangsmappe.I_ARCHIV", "IndexMask", GetMask("I_ARCHIV", MaskType.Archivierung), iniType);
                wfApp.WriteString("TORDEREL Vorgangsmappe.I_BELEG", "IndexMask", GetMask("I_BELEG", MaskType.Archivierung), iniType);
                wfApp.WriteString("TORDEREL Vorgangsmappe.I_KAMMER", "IndexMask", GetMask("I_KAMMER", MaskType.Archivierung), iniType);
                wfApp.WriteString("TORDEREL Vorgangsmappe.I_ARCHIV", "DescriptionField", GetDescriptionField("I_ARCHIV"), iniType);
                wfApp.WriteString("TORDEREL Vorgangsmappe.I_BELEG", "DescriptionField", GetDescriptionField("I_BELEG"), iniType);
                wfApp.WriteString("TORDEREL Vorgangsmappe.I_KAMMER", "DescriptionField", GetDescriptionField("I_KAMMER"), iniType);

                // Booleans are stored as bool.ToString() upper-cased, so true becomes "TRUE". That
                // is the exact form the check at the top of LoadSettings accepts.
                wfApp.WriteString("TORDEREL Vorgangsmappe", "ShowAlwaysIndexMask", ShowAlwaysIndexMask().ToString().ToUpper(), iniType);
                wfApp.WriteString("TORDEREL Vorgangsmappe", "DefaultTableEinfuegen", GetDefaultTable(DialogType.Einfuegen), iniType);
                wfApp.WriteString("TORDEREL Vorgangsmappe", "DefaultTableArchivierung", GetDefaultTable(DialogType.Archivierung), iniType);
                wfApp.WriteString("TORDEREL Vorgangsmappe", "EinfuegenVariableQuelle", IsVariable(DialogType.Einfuegen).ToString().ToUpper(), iniType);
                wfApp.WriteString("TORDEREL Vorgangsmappe", "ArchivierungVariablesZiel", IsVariable(DialogType.Archivierung).ToString().ToUpper(), iniType);
            }
            else
            {
                // Without force, a key is written only when its stored value, read with the same
                // fallback LoadSettings uses, differs from the current one. For example, with no
                // stored SearchMask for I_ARCHIV and a current mask of "SUCHE_SB", both sides are
                // equal and nothing is written, so the key stays absent.
                if (wfApp.ReadString("TORDEREL Vorgangsmappe.I_ARCHIV", "SearchMask", "SUCHE_SB") != GetMask("I_ARCHIV", MaskType.Suche))
                {
                    wfApp.WriteString("TORDEREL Vorgangsmappe.I_ARCHIV", "SearchMask", GetMask("I_ARCHIV", MaskType.Suche), iniType);
                }
                if (wfApp.ReadString("TORDEREL Vorgangsmappe.I_BELEG", "SearchMask", "SUCHE_I_BELEG_STD") != GetMask("I_BELEG", MaskType.Suche))
                {
                    wfApp.WriteString("TORDEREL Vorgangsmappe.I_BELEG", "SearchMask", GetMask("I_BELEG", MaskType.Suche), iniType);
                }
                if (wfApp.ReadString("TORDEREL Vorgangsmappe.I_KAMMER", "SearchMask", "SUCHE_KAMMER_SB") != GetMask("I_KAMMER", MaskType.Suche))
                {
                    wfApp.WriteString("TORDEREL Vorgangsmappe.I_KAMMER", "SearchMask", GetMask("I_KAMMER", MaskType.Suche), iniType);
                }
                if (wfApp.ReadString("TORDEREL Vorgangsmappe.I_ARCHIV", "IndexMask", "ABLAGE_SB") != GetMask("I_ARCHIV", MaskType.Archivierung))
                {
                    wfApp.WriteString("TORDEREL Vorgangsmappe.I_ARCHIV", "IndexMask", GetMask("I_ARCHIV", MaskType.Archivierung), iniType);
                }
                if (wfApp.ReadString("TORDEREL Vorgangsmappe.I_BELEG", "IndexMask", "ABLAGE_I_BELEG_STD") != GetMask("I_BELEG", MaskType.Archivierung))
                {
                    wfApp.WriteString("TORDEREL Vorgangsmappe.I_BELEG", "IndexMask", GetMask("I_BELEG", MaskType.Archivierung), iniType);
                }
                if (wfApp.ReadString("TORDEREL Vorgangsmappe.I_KAMMER", "IndexMask", "ABLAGE_KAMMER_SB") != GetMask("I_KAMMER", MaskType.Archivierung))
                {
                    wfApp.WriteString("TORDEREL Vorgangsmappe.I_KAMMER", "IndexMask", GetMask("I_KAMMER", MaskType.Archivierung), iniType);
                }
                if (wfApp.ReadString("TORDEREL Vorgangsmappe.I_ARCHIV", "DescriptionField", "BETREFF") != GetDescriptionField("I_ARCHIV"))
                {
                    wfApp.WriteString("TORDEREL Vorgangsmappe.I_ARCHIV", "DescriptionField", GetDescriptionField("I_ARCHIV"), iniType);
                }
                if (wfApp.ReadString("TORDEREL Vorgangsmappe.I_BELEG", "DescriptionField", "BUCHUNGSTEXT") != GetDescriptionField("I_BELEG"))
                {
                    wfApp.WriteString("TORDEREL Vorgangsmappe.I_BELEG", "DescriptionField", GetDescriptionField("I_BELEG"), iniType);
                }
                if (wfApp.ReadString("TORDEREL Vorgangsmappe.I_KAMMER", "DescriptionField", "BETREFF") != GetDescriptionField("I_KAMMER"))
                {
                    wfApp.WriteString("TORDEREL Vorgangsmappe.I_KAMMER", "DescriptionField", GetDescriptionField("I_KAMMER"), iniType);
                }
                // Both sides are upper-cased before the comparison, so a stored "true" and a
                // current true count as equal and cause no write.
                if (wfApp.ReadString("TORDEREL Vorgangsmappe", "ShowAlwaysIndexMask", "TRUE").ToUpper() != ShowAlwaysIndexMask().ToString().ToUpper())
                {
                    wfApp.WriteString("TORDEREL Vorgangsmappe", "ShowAlwaysIndexMask", ShowAlwaysIndexMask().ToString().ToUpper(), iniType);
                }
                // Default tables are compared exactly as strings, with no case change, so a
                // difference only in letter case still causes a write.
                if (wfApp.ReadString("TORDEREL Vorgangsmappe", "DefaultTableEinfuegen", "I_ARCHIV") != GetDefaultTable(DialogType.Einfuegen))
                {
                    wfApp.WriteString("TORDEREL Vorgangsmappe", "DefaultTableEinfuegen", GetDefaultTable(DialogType.Einfuegen), iniType);
                }
                if (wfApp.ReadString("TORDEREL Vorgangsmappe", "DefaultTableArchivierung", "I_ARCHIV") != GetDefaultTable(DialogType.Archivierung))
                {
                    wfApp.WriteString("TORDEREL Vorgangsmappe", "DefaultTableArchivierung", GetDefaultTable(DialogType.Archivierung), iniType);
                }
                if (wfApp.ReadString("TORDEREL Vorgangsmappe", "EinfuegenVariableQuelle", "TRUE").ToUpper() != IsVariable(DialogType.Einfuegen).ToString().ToUpper())
                {
                    wfApp.WriteString("TORDEREL Vorgangsmappe", "EinfuegenVariableQuelle", IsVariable(DialogType.Einfuegen).ToString().ToUpper(), iniType);
                }
                if (wfApp.ReadString("TORDEREL Vorgangsmappe", "ArchivierungVariablesZiel", "TRUE").ToUpper() != IsVariable(DialogType.Archivierung).ToString().ToUpper())
                {
                    wfApp.WriteString("TORDEREL Vorgangsmappe", "ArchivierungVariablesZiel", IsVariable(DialogType.Archivierung).ToString().ToUpper(), iniType);
                }
            }
        }

        /// <summary>
        /// Returns the mask name stored for the table. A table key that is not in the hashtable
        /// yields null, and the ToString call then throws a NullReferenceException, as it does when
        /// the XML file was missing.
        /// </summary>
        public static string GetMask(string strTable, MaskType maskType)
        {
            if (!_bInitialized)
            {
                LoadSettings();
            }
            // Only MaskType.Suche selects search masks; every other mask type reads the index
            // (filing) masks.
            if (maskType == MaskType.Suche)
            {
                return _searchMasks[strTable].ToString();
            }
            else
            {
                return _indexMasks[strTable].ToString();
            }
        }

        /// <summary>
        /// Writing through the Hashtable indexer replaces an existing entry or adds a new table
        /// key. The change stays in memory until SaveSettings is called.
        /// </summary>
        public static void SetMask(string strTable, MaskType maskType, string strMaskName)
        {
            if (!_bInitialized)
            {
                LoadSettings();
            }
            if (maskType == MaskType.Suche)
            {
                _searchMasks[strTable] = strMaskName;
            }
            else
            {
                _indexMasks[strTable] = strMaskName;
            }
        }

        /// <summary>
        /// The flag is either read from the store as TRUE/FALSE or taken from the XML
        /// show_always_mask attribute.
        /// </summary>
        public static bool ShowAlwaysIndexMask()
        {
            if (!_bInitialized)
            {
                LoadSettings();
            }
            return _bShowAlwaysIndexMask;
        }

        /// <summary>
        /// Like all setters, this loads the settings first, so the value set here is not
        /// overwritten by a later lazy load.
        /// </summary>
        public static void SetShowAlwaysIndexMask(bool bShowAlways)
        {
            if (!_bInitialized)
            {
                LoadSettings();
            }
            _bShowAlwaysIndexMask = bShowAlways;
        }

        /// <summary>
        /// Unknown table keys throw here for the same reason as in GetMask. The value names a field
        /// of the archive table, for example BETREFF for I_ARCHIV by default.
        /// </summary>
        public static string GetDescriptionField(string strTable)
        {
            if (!_bInitialized)
            {
                LoadSettings();
            }
            return _descriptionFields[strTable].ToString();
        }

        /// <summary>
        /// DialogType.Einfuegen selects the insert default, and every other dialog type selects the
        /// filing default.
        /// </summary>
        public static string GetDefaultTable(DialogType dlgType)
        {
            if (!_bInitialized)
            {
                LoadSettings();
            }
            if (dlgType == DialogType.Einfuegen)
            {
                return _strDefaultTableEinfuegen;
            }
            else
            {
                return _strDefaultTableArchivierung;
            }
        }

        /// <summary>
        /// The name is stored as given, without the table-key lookup that LoadSettings applies to
        /// XML values.
        /// </summary>
        public static void SetDefaultTable(DialogType dlgType, string strTableName)
        {
            if (!_bInitialized)
            {
                LoadSettings();
            }
            if (dlgType == DialogType.Einfuegen)
            {
                _strDefaultTableEinfuegen = strTableName;
            }
            else
            {
                _strDefaultTableArchivierung = strTableName;
            }
        }

        /// <summary>
        /// Returns the variable-source flag for the insert dialog, or the variable-target flag for
        /// any other dialog type.
        /// </summary>
        public static bool IsVariable(DialogType dlgType)
        {
            if (!_bInitialized)
            {
                LoadSettings();
            }
            if (dlgType == DialogType.Einfuegen)
            {
                return _bEinfuegenVariableQuelle;
            }
            else
            {
                return _bArchivierungVariablesZiel;
            }
        }

        /// <summary>
        /// The flag is kept in memory only; SaveSettings stores it as "TRUE" or "FALSE".
        /// </summary>
        public static void SetVariable(DialogType dlgType, bool bVariable)
        {
            if (!_bInitialized)
            {
                LoadSettings();
            }
            if (dlgType == DialogType.Einfuegen)
            {
                _bEinfuegenVariableQuelle = bVariable;
            }
            else
            {
                _bArchivierungVariablesZiel = bVariable;
            }
        }
    }
}
