/*
 * Makes a row id of 44 characters: a fresh GUID as 32 uppercase hex digits with its hyphens
 * removed, followed by twelve '0' characters.
 */
using System.Text;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Base.Services
{
	[DmsService( typeof ( Interfaces.IIdServicesProvider ) )]
	public sealed class IdServicesProvider : Interfaces.IIdServicesProvider
	{
    public string GetNewSysRowId()
		{
      var builder = new StringBuilder( 44 );
      builder.Append( System.Guid.NewGuid().ToString().ToUpperInvariant() );
			builder.Replace( "-", "" );
			builder.Append( '0', 12 );

			return builder.ToString();
		}
	}
}
