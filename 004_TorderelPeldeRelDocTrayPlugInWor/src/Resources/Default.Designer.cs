/*
 * The plug-in's resource texts (Default.resx, resource name Torderel.PeldeRel.DocTrayPlugIn.Resources.Default).
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Resources
{
	using System.Globalization;
	using System.Resources;

	internal class Default
	{
		private static ResourceManager resourceManager;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceManager == null)
				{
					resourceManager = new ResourceManager("Torderel.PeldeRel.DocTrayPlugIn.Resources.Default", typeof(Default).Assembly);
				}
				return resourceManager;
			}
		}

		internal static CultureInfo Culture { get; set; }
	}
}
