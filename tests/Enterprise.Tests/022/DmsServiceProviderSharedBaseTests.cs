using System;
using System.IO;
using System.Runtime.Remoting;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Xunit;

namespace Enterprise.Tests.P022
{
    /// <summary>
    /// The service provider finds the data objects and services of Shared.Base, which it
    /// loads by assembly name from the program folder of component K0005199 in the configuration
    /// database, and the data objects track their changes through the proxy.
    /// </summary>
    public class DmsServiceProviderSharedBaseTests
    {
        public DmsServiceProviderSharedBaseTests()
        {
            UseConfigDbWithSharedBase();
        }

        /// <summary>
        /// Without a configuration database, gives the program one whose component K0005199 has
        /// the test folder as its program folder.
        /// </summary>
        internal static void UseConfigDbWithSharedBase()
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PELDEREL_CONFIGDB")))
            {
                string store = Path.Combine(Path.GetTempPath(), "p022-configdb.xml");
                File.WriteAllText(store, "<ConfigDB><Component id=\"K0005199\" progPath=\"" + AppDomain.CurrentDomain.BaseDirectory + "\" /></ConfigDB>");
                Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", store);
            }
        }

        [Fact]
        public void GetDtoAndGetServiceFindSharedBaseClassesAndDtoTracksChanges()
        {
            var client = DmsServiceProvider.GetDto<IClient>();

            Assert.NotNull(client);
            Assert.True(RemotingServices.IsTransparentProxy(client));
            Assert.Equal("N_MANDANT", ((IMappingInfoProvider)client).TableName);
            Assert.False(client.Modified);
            Assert.True(client.HasState(AlterStates.Unchanged));

            client.PartnerNo = 0;
            Assert.False(client.Modified);

            client.Name = "Muster GmbH";
            Assert.True(client.Modified);
            Assert.False(client.HasState(AlterStates.Unchanged));
            Assert.Equal("Muster GmbH", client.Name);
            Assert.NotNull(client.Company);
            Assert.Same(client.Company, client.Company);

            var converter = DmsServiceProvider.GetService<IDmsTypeConverter>();
            Assert.NotNull(converter);
            Assert.Same(converter, DmsServiceProvider.GetService<IDmsTypeConverter>());
            Assert.Equal(42, converter.ConvertTo("42", typeof(int)));
        }
    }
}
