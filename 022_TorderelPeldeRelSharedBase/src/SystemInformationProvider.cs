/*
 * Reports the Windows and system folder paths. Each is read through Environment.GetFolderPath on
 * first use and kept in a private property for later reads.
 */
using System;
using System.Threading;

namespace Torderel.PeldeRel.Shared.Base
{
	[Torderel.PeldeRel.Shared.Interfaces.DmsService(typeof (Torderel.PeldeRel.Shared.Interfaces.ISystemInformationProvider))]
	public sealed class SystemInformationProvider : Torderel.PeldeRel.Shared.Interfaces.ISystemInformationProvider
	{
		#region IDmsSystemInformation Implementation

		public string WindowsDirectory
		{
			get
			{
				// An empty value counts as not yet read, so an empty lookup result is fetched
				// again on the next read.
				if ( string.IsNullOrEmpty( this.WindowsDirectoryValue ) )
				{
					// this object has NO chance of being locked since it is used locally
					string windowsDirectory = null;
					// The local starts as null on every call, so EnsureInitialized simply runs the
					// lookup; the cache that persists is WindowsDirectoryValue.
					this.WindowsDirectoryValue = LazyInitializer.EnsureInitialized( ref windowsDirectory, () => Environment.GetFolderPath( Environment.SpecialFolder.Windows ) );
				}

				return this.WindowsDirectoryValue;
			}
		}

		public string SystemDirectory
		{
			get
			{
				if ( string.IsNullOrEmpty( this.SystemDirectoryValue ) )
				{
					// this object has NO chance of being locked since it is used locally
					string systemDirectory = null;
					this.SystemDirectoryValue = LazyInitializer.EnsureInitialized( ref systemDirectory, () => Environment.GetFolderPath( Environment.SpecialFolder.System ) );
				}

				return this.SystemDirectoryValue;
			}
		}

		#endregion


		#region Properties

		private string WindowsDirectoryValue
		{
		  get; set;
		}

		private string SystemDirectoryValue
		{
		  get; set;
		}
		#endregion
	}
}
