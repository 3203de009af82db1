/*
 * Tests the index-mask services against the ABLAGE_SB mask of archive I_ARCHIV. The constructor
 * configures the service provider, logs into the archive client, opens the mask and wraps it as an
 * IMask for setting and reading fields. Each test writes its master data under a random
 * eight-digit _tag. It then runs a preset service, a mask semantic looked up by key, the mask
 * handler's Init or the mask control, and asserts on the fields that changed. Topic format rules
 * are inserted into n_betreff_ext directly over Npgsql. The context container travels as a
 * serialized document property, which Init removes. xUnit builds a new instance per test, so each
 * test gets its own tag and freshly opened mask.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ApplicationContext = Torderel.PeldeRel.Shared.Interfaces.ApplicationContext;
using System.Xml;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Saperion.Presentation;
using Npgsql;
using Xunit;
using ApiMask = Torderel.PeldeRel.Shared.Saperion.LowLevel.Api.Mask;

namespace Enterprise.Tests.P020
{
    /// <summary>
    /// The mask services (020) on the index mask ABLAGE_SB of the archive stand-in (db/25_masks.sql), with
    /// master data written through the DMS data layer, called the way the archive client's scripts call them.
    /// </summary>
    public class MaskServiceTests
    {
        /// <summary>
        /// Eight digits in 10000000..99999999. It serves as the company identifier and the client
        /// number, and as the suffix of every name and topic, so each test's rows can be told apart
        /// by it.
        /// </summary>
        private readonly string _tag = new Random().Next(10000000, 99999999).ToString();
        private readonly Saperion.Mask _nativeMask;
        private readonly IMask _mask;

        public MaskServiceTests()
        {
            Enterprise.Tests.P022.DmsServiceProviderSharedBaseTests.UseConfigDbWithSharedBase();
            // the mask services run in the archive client's session, which the mask semantics read settings from
            new Saperion.Application().Login("ADMIN", string.Empty);
            // The services take _nativeMask; _mask wraps the same mask for reading and setting
            // fields.
            _nativeMask = new Saperion.Application().OpenQuery("I_ARCHIV", "ABLAGE_SB");
            _mask = new ApiMask(_nativeMask);
        }

        private IClient InsertClient()
        {
            var company = DmsServiceProvider.GetDto<ICompany>();
            // The company identifier is the tag parsed as a number, e.g. 12345678. The client
            // identifier is "M" plus the tag, and the client number is the bare tag.
            company.Identifier = int.Parse(_tag);
            company.Number = "U" + _tag;
            company.Name = "Kanzlei " + _tag;
            DmsServiceProvider.GetService<ICompanyPersistenceService>().InsertCompany(company);
            var client = DmsServiceProvider.GetDto<IClient>();
            client.Identifier = "M" + _tag;
            client.Number = _tag;
            client.Name = "Hansen " + _tag;
            client.CompetenceMandateResponsibility = "Petra Berg";
            client.Company = company;
            DmsServiceProvider.GetService<IClientPersistenceService>().InsertClient(client);
            return client;
        }

        private IOrder InsertOrder(IClient client)
        {
            var order = DmsServiceProvider.GetDto<IOrder>();
            // Built from the tag's last four digits padded to six: "12345678" gives "2024 -
            // 005678".
            order.YearNumber = "2024 - " + _tag.Substring(4).PadLeft(6, '0');
            order.Name = "Abschluss " + _tag;
            order.ResponsibleEmployee = "Jonas Wolf";
            order.Client = client;
            order.Company = client.Company;
            DmsServiceProvider.GetService<IOrderPersistenceService>().InsertOrder(order);
            return order;
        }

        private void StoreContext(ApplicationContext application, WorkflowContext workflow)
        {
            // The serializer's text is stored in the document property "DvApplicationContext",
            // where the context service reads it back.
            var context = new ContextContainer { Application = application, Workflow = workflow, ResponsibleEmployee = "Anna" };
            _mask.Document.SetProperty("DvApplicationContext", DmsServiceProvider.GetService<IContextContainerSerializer>().Serialize(context));
        }

        [Fact]
        public void ClientPresetFillsTheMaskFromMasterDataAndRunsTheDependentSemantics()
        {
            IClient client = InsertClient();
            IMaskDataPresetService preset = DmsServiceProvider.GetService<IMaskDataPresetService>();

            preset.SetCurrentMask(_nativeMask);
            // Setting the client fills the client fields, the temporary client id and the company
            // name. GetClientData then returns the same client.
            preset.SetClientData(DmsServiceProvider.GetService<IClientPersistenceService>().GetClientById(client.Identifier));

            Assert.Equal(client.Identifier, _mask.Field("MANDANT_ID"));
            Assert.Equal(client.Identifier, _mask.Field("TMP_MANDANT_ID"));
            Assert.Equal("Hansen " + _tag, _mask.Field("MANDANT_BEZ"));
            Assert.Equal("Petra Berg", _mask.Field("MANDANT_VERANTW"));
            Assert.Equal("Kanzlei " + _tag, _mask.Field("KZL_UNTERNEHMEN_BEZ"));
            Assert.Equal(client.Identifier, preset.GetClientData().Identifier);
        }

        [Fact]
        public void InitInACaptureContextResolvesTheEnteredClientNumberAndTheOrderPresetFillsTheOrder()
        {
            IClient client = InsertClient();
            IOrder order = InsertOrder(client);
            // Only the client number is typed. Init, in a capture context with control handle 0
            // and no caption, must resolve it to the client's id and name.
            _mask.SetField("MANDANT_NR", client.Number);
            StoreContext(ApplicationContext.OfficeIntegration, WorkflowContext.Capture);

            DmsServiceProvider.GetService<IDmsMaskHandler>().Init(_nativeMask, 0, null);

            Assert.Equal(client.Identifier, _mask.Field("MANDANT_ID"));
            Assert.Equal("Hansen " + _tag, _mask.Field("MANDANT_BEZ"));
            IMaskDataPresetService preset = DmsServiceProvider.GetService<IMaskDataPresetService>();
            preset.SetCurrentMask(_nativeMask);
            preset.SetOrderData(order);
            Assert.Equal("Abschluss " + _tag, _mask.Field("AUFTRAG_BEZ"));
            Assert.Equal("Jonas Wolf", _mask.Field("AUFTRAG_VERANTW"));
            Assert.Equal(order.YearNumber, _mask.Field("TMP_AUFTRAG_AJ_NR"));
        }

        [Fact]
        public void TheContextOnTheDocumentIsReadAndInitDeletesIt()
        {
            StoreContext(ApplicationContext.Vorgangsmappe, WorkflowContext.External);
            IDmsContextContainerService contexts = DmsServiceProvider.GetService<IDmsContextContainerService>();

            // Read before Init, because Init deletes the property; the second read must return
            // null.
            IContextContainer read = contexts.GetContextContainerBasedOnMask(_nativeMask);
            DmsServiceProvider.GetService<IDmsMaskHandler>().Init(_nativeMask, 0, null);

            Assert.Equal(ApplicationContext.Vorgangsmappe, read.Application);
            Assert.Equal(WorkflowContext.External, read.Workflow);
            Assert.Equal("Anna", read.ResponsibleEmployee);
            Assert.Null(contexts.GetContextContainerBasedOnMask(_nativeMask));
        }

        [Fact]
        public void TheMaskDefinitionIsCachedAndTheFixedPresetIsReadFromTheNewerCache()
        {
            // The mask's cache file in the user's application data folder. Deleting it first means
            // the test does not start from an older copy.
            string cacheFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PELDEREL", "SysFileCache", "Torderel_Cached_ABLAGE_SB.xml");
            File.Delete(cacheFile);
            _nativeMask.SaveAsXml();
            IMaskMetaInformationService metaInformation = DmsServiceProvider.GetService<IMaskMetaInformationService>();

            string preset = metaInformation.GetFixedPresetFromField(_mask, "ERLEDIGUNG_BEZ");
            // The cached definition is edited and its write time set a minute ahead. Being newer,
            // it must be read again, so the next lookup returns the changed text.
            File.WriteAllText(cacheFile, File.ReadAllText(cacheFile).Replace("@MANDANT_VERANTW", "@KZL_NL_BEZ"));
            File.SetLastWriteTime(cacheFile, DateTime.Now.AddMinutes(1));

            // preset was fetched before the edit and so holds the original formula.
            Assert.Equal("IF @AUFTRAG_VERANTW <> \"\" ? @AUFTRAG_VERANTW : @MANDANT_VERANTW", preset);
            Assert.True(metaInformation.FieldHasFixedPreset(_mask, "ERLEDIGUNG_BEZ"));
            Assert.Equal("IF @AUFTRAG_VERANTW <> \"\" ? @AUFTRAG_VERANTW : @KZL_NL_BEZ", metaInformation.GetFixedPresetFromField(_mask, "ERLEDIGUNG_BEZ"));
            // A field with no fixed preset in the definition reports false.
            Assert.False(metaInformation.FieldHasFixedPreset(_mask, "MANDANT_ID"));
            File.Delete(cacheFile);
        }

        [Fact]
        public void TheLoginDialogHandsOnTheEnteredCredentialsAndACancelDropsThem()
        {
            var service = new DmsLoginDialogService();
            var timer = new Timer { Interval = 200 };
            bool cancel = false;
            // Every 200 ms, takes whichever form opened last, fills both text boxes and presses
            // OK, or Cancel once cancel is set. With no form open the tick does nothing.
            timer.Tick += (sender, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (form == null)
                {
                    return;
                }

                form.Controls["userNameTextBox"].Text = "anna";
                form.Controls["passwordTextBox"].Text = "geheim";
                ((Button)form.Controls[cancel ? "cancelButton" : "okButton"]).PerformClick();
            };
            timer.Start();

            Assert.True(service.ShowLoginDialog());
            DmsCredentials credentials = service.GetCredentials();
            cancel = true;
            bool secondLogin = service.ShowLoginDialog();
            timer.Stop();

            Assert.Equal("anna", credentials.UserName);
            // Only the password's length is checked: six, for the six characters typed.
            Assert.Equal(6, credentials.Password.Length);
            Assert.False(secondLogin);
            // After the cancelled second dialog GetCredentials throws, so a cancel also discards
            // the credentials from the first dialog.
            Assert.Throws<DmsPresentationException>(() => service.GetCredentials());
        }

        [Fact]
        public void InitBuildsTheTemporaryTopicFromTheTopicsFormatRule()
        {
            string topic = "Thema " + _tag;
            // PELDEREL_DMS_DB, when set, overrides the default local connection string.
            string connectionString = Environment.GetEnvironmentVariable("PELDEREL_DMS_DB") ?? "Host=127.0.0.1;Username=dms;Password=dms;Database=dms";
            // The rule joins field values and quoted literals with +. With WI_BEZ "Bescheid" it
            // yields "Bescheid", a space, then the topic.
            using (var connection = new NpgsqlConnection(connectionString))
            using (var command = new NpgsqlCommand("insert into n_betreff_ext (betreff_ext, formatregel, sysindexstate) values (@topic, 'WI_BEZ+\" \"+BETREFF_EXT', 0)", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("topic", topic);
                command.ExecuteNonQuery();
            }

            _mask.SetField("BETREFF_EXT", topic);
            _mask.SetField("WI_BEZ", "Bescheid");
            // Init applies the topic's rule and stores the built text in TMP_BETREFF_SAVED.
            DmsServiceProvider.GetService<IDmsMaskHandler>().Init(_nativeMask, 0, null);

            Assert.Equal("Bescheid " + topic, _mask.Field("TMP_BETREFF_SAVED"));
        }

        [Fact]
        public void TheFormatRuleSemanticBuildsTheSubjectFromTheTopicsRuleAndAgainForAChangedTopic()
        {
            string connectionString = Environment.GetEnvironmentVariable("PELDEREL_DMS_DB") ?? "Host=127.0.0.1;Username=dms;Password=dms;Database=dms";
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                // Two topics with different rules, so executing again after the topic changes must
                // switch to the second rule.
                using (var command = new NpgsqlCommand("insert into n_betreff_ext (betreff_ext, formatregel, sysindexstate) values (@first, 'BETREFF_EXT+\" \"+WI_BEZ', 0), (@second, 'WI_BEZ+\" - \"+BETREFF_EXT+\" \"+VJ', 0)", connection))
                {
                    command.Parameters.AddWithValue("first", "Einkommensteuer " + _tag);
                    command.Parameters.AddWithValue("second", "Lohnsteuer " + _tag);
                    command.ExecuteNonQuery();
                }

                try
                {
                    // Looked up by its key, as MaskControl and MaskInitializationControl do.
                    IMaskSemanticBase formatRule = DmsServiceProvider.GetService<IMaskSemanticBase>("FormatRule_MaskSemantic");
                    _mask.SetField("WI_BEZ", "Bescheid");
                    _mask.SetField("VJ", "2025");
                    _mask.SetField("BETREFF_EXT", "Einkommensteuer " + _tag);
                    // Each run names BETREFF_EXT as the field that changed.
                    formatRule.Execute("BETREFF_EXT", _mask);
                    string firstSubject = _mask.Field("BETREFF");
                    _mask.SetField("BETREFF_EXT", "Lohnsteuer " + _tag);
                    formatRule.Execute("BETREFF_EXT", _mask);

                    // First rule, BETREFF_EXT + " " + WI_BEZ, gives "Einkommensteuer <tag>
                    // Bescheid". Second rule, WI_BEZ + " - " + BETREFF_EXT + " " + VJ, gives
                    // "Bescheid - Lohnsteuer <tag> 2025".
                    Assert.Equal("Einkommensteuer " + _tag + " Bescheid", firstSubject);
                    Assert.Equal("Bescheid - Lohnsteuer " + _tag + " 2025", _mask.Field("BETREFF"));
                    // The temporary field has to follow the rebuilt subject.
                    Assert.Equal(_mask.Field("BETREFF"), _mask.Field("TMP_BETREFF_SAVED"));
                }
                finally
                {
                    using (var command = new NpgsqlCommand("delete from n_betreff_ext where betreff_ext like @topic", connection))
                    {
                        // The pattern "%steuer " plus the tag matches both topics inserted above
                        // and no one else's.
                        command.Parameters.AddWithValue("topic", "%steuer " + _tag);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        [Fact]
        public void AFormatRuleWithSpacesAroundThePlusSignsKeepsItsSeparators()
        {
            string topic = "Umsatzsteuer " + _tag;
            string connectionString = Environment.GetEnvironmentVariable("PELDEREL_DMS_DB") ?? "Host=127.0.0.1;Username=dms;Password=dms;Database=dms";
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                // Spaces around each + only separate tokens. The quoted " / ", with its own
                // spaces, is the only separator that reaches the subject.
                using (var command = new NpgsqlCommand("insert into n_betreff_ext (betreff_ext, formatregel, sysindexstate) values (@topic, 'WI_BEZ + \" / \" + BETREFF_EXT', 0)", connection))
                {
                    command.Parameters.AddWithValue("topic", topic);
                    command.ExecuteNonQuery();
                }

                try
                {
                    _mask.SetField("WI_BEZ", "Bescheid");
                    _mask.SetField("BETREFF_EXT", topic);
                    DmsServiceProvider.GetService<IMaskSemanticBase>("FormatRule_MaskSemantic").Execute("BETREFF_EXT", _mask);

                    Assert.Equal("Bescheid / " + topic, _mask.Field("BETREFF"));
                }
                finally
                {
                    using (var command = new NpgsqlCommand("delete from n_betreff_ext where betreff_ext = @topic", connection))
                    {
                        command.Parameters.AddWithValue("topic", topic);
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        [Fact]
        public void AnUnknownBranchOfTheCompanyStillLetsTheCostCentreBeFilled()
        {
            IClient client = InsertClient();
            var costCentre = DmsServiceProvider.GetDto<ICostCentre>();
            costCentre.Identifier = "K" + _tag;
            costCentre.Number = "KST" + _tag;
            costCentre.Name = "Vertrieb " + _tag;
            costCentre.Company = client.Company;
            DmsServiceProvider.GetService<ICostCentrePersistenceService>().InsertCostCentre(costCentre);

            // KZL_UNT_ID gets the company identifier, which is the tag itself. KZL_NL_ID names a
            // branch no test inserts. KZL_KST_ID names the cost centre inserted above.
            _mask.SetField("KZL_UNT_ID", _tag);
            _mask.SetField("KZL_NL_ID", "N" + _tag);
            _mask.SetField("KZL_KST_ID", "K" + _tag);
            // Run for the company field. The unknown branch must not stop the company and
            // cost-centre names from being filled.
            DmsServiceProvider.GetService<IMaskSemanticBase>("CompanyStructure_MaskSemantic").Execute("KZL_UNT_ID", _mask);

            Assert.Equal("Kanzlei " + _tag, _mask.Field("KZL_UNTERNEHMEN_BEZ"));
            Assert.Equal("Vertrieb " + _tag, _mask.Field("KZL_KST_BEZ"));
        }

        [Fact]
        public void AStandardPresetOfTheDefinitionReadsAsNoPreset()
        {
            var definition = new XmlDocument();
            // A minimal definition in its own namespace, with one field and an UFeldDefault whose
            // text must not come out as that field's default preset.
            definition.LoadXml("<Maske xmlns=\"urn:m\"><NewFeld><fName>ERLEDIGUNG_BEZ</fName></NewFeld>" +
                               "<UFeldDefault>IFEXISTAUFTRAG_BEZ ? @AUFTRAG_BEZ@AUFTRAG_VERANTW : @MANDANT_NR@MANDANT_VERANTW</UFeldDefault></Maske>");

            // Single requires the reader to find exactly one field in the definition.
            var field = new SaperionMaskDefinitionHandler(definition).ReadMaskInformation().FieldCollection.Fields.Single();

            Assert.Equal("ERLEDIGUNG_BEZ", field.FieldName);
            Assert.Equal(string.Empty, field.DefaultPreset);
        }

        [Fact]
        public void PresetsNeedACurrentMaskAndData()
        {
            // Created directly, with no current mask and no client set.
            var preset = new MaskDataPresetService();

            Assert.Throws<DmsPresentationException>(() => preset.GetClientData());
            Assert.Throws<ArgumentNullException>(() => preset.SetCurrentMask(null));
            Assert.Throws<ArgumentNullException>(() => preset.SetClientData(null));
        }

        [Fact]
        public void AnEnteredOrderNumberIsFormattedAndResolvedAndAClientNumberThatDoesNotMatchClearsTheClient()
        {
            IClient client = InsertClient();
            IOrder order = InsertOrder(client);
            IMaskSemanticBase orderSemantic = DmsServiceProvider.GetService<IMaskSemanticBase>("Order_MaskSemantic");
            IMaskSemanticBase clientSemantic = DmsServiceProvider.GetService<IMaskSemanticBase>("Client_MaskSemantic");

            // Short form: "24-" plus the tag's last four digits as a number, e.g. "24-5678", or
            // "24-42" for "0042". The order semantic must expand it to the stored "2024 - 005678"
            // and fill the order name.
            _mask.SetField("AUFTRAG_AJ_NR", "24-" + int.Parse(_tag.Substring(4)));
            orderSemantic.Execute("AUFTRAG_AJ_NR", _mask);
            _mask.SetField("MANDANT_ID", client.Identifier);
            // "X" plus the number matches no client. The client semantic keeps the typed text but
            // empties MANDANT_ID and MANDANT_BEZ, even though MANDANT_ID named an existing client.
            _mask.SetField("MANDANT_NR", "X" + client.Number);
            clientSemantic.Execute("MANDANT_NR", _mask);

            Assert.Equal(order.YearNumber, _mask.Field("AUFTRAG_AJ_NR"));
            Assert.Equal("Abschluss " + _tag, _mask.Field("AUFTRAG_BEZ"));
            Assert.Equal("X" + client.Number, _mask.Field("MANDANT_NR"));
            Assert.Equal(string.Empty, _mask.Field("MANDANT_ID"));
            Assert.Equal(string.Empty, _mask.Field("MANDANT_BEZ"));
        }

        [Fact]
        public void AnUnknownRegisterClearsItsFieldsAndAChangedClientNumberIsCopiedToTheTemporaryField()
        {
            // No register with this id is inserted, so the register semantic must clear both the
            // id and the stale name.
            _mask.SetField("ARP_REGISTER_ID", "9" + _tag);
            _mask.SetField("ARP_REGISTER_BEZ", "stale");
            DmsServiceProvider.GetService<IMaskSemanticBase>("Register_MaskSemantic").Execute("ARP_REGISTER_ID", _mask);
            _mask.SetField("MANDANT_ID", "M" + _tag);
            // The mask control is run with the field id of MANDANT_NR and must copy MANDANT_ID
            // into TMP_MANDANT_ID.
            DmsServiceProvider.GetService<IMaskControl>().Execute(_nativeMask, _mask.FieldId("MANDANT_NR"));

            Assert.Equal(string.Empty, _mask.Field("ARP_REGISTER_ID"));
            Assert.Equal(string.Empty, _mask.Field("ARP_REGISTER_BEZ"));
            Assert.Equal("M" + _tag, _mask.Field("TMP_MANDANT_ID"));
        }
    }
}
