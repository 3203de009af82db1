/*
 * Loads an assembly either from a folder or, when no location is given, by simple name through the
 * runtime binder. LoadAssembly is the only entry point. It turns the location into a physical
 * path, expanding tokens through DmsTokenResolver when it finds any. A non-empty path leads to a
 * file load, a missing location leads to the by-name load, and anything else throws. Each step is
 * traced through DmsRecorder scopes.
 */
using System;
using System.IO;
using System.Reflection;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using RP = Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace Torderel.PeldeRel.Shared.Interfaces {
	/// <summary>
	/// Loads assemblies and provides reference incl. metadata. Resolves physical
	/// paths of assemblies.
	/// </summary>
	public static class DmsAssemblyLoader {
		/// <summary>
		/// Loads assembly (and resolves physical path) by given name and
		/// path (location).
		/// </summary>
		/// <param name="assemblyName">Name of the assembly.</param>
		/// <param name="location">Path to location of the assembly.</param>
		/// <returns>Assembly</returns>
		/// <exception cref="System.ArgumentNullException">assemblyName</exception>
		/// <exception cref="System.InvalidOperationException">
		/// </exception>
		/// <exception cref="System.IO.FileNotFoundException"></exception>
		public static Assembly LoadAssembly(string assemblyName, string location) {
			// The location may be null or empty, but the assembly name may not; an empty name is
			// also reported as ArgumentNullException.
			if (string.IsNullOrEmpty(assemblyName)) {
				throw new ArgumentNullException("assemblyName", "assemblyName is <null> or empty");
			}

			Assembly tmpReturnValue = null;

			// The using block disposes the scope even when a load throws, so the performance trace
			// is always closed.
			using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Performance, RP.AssemblyLoaderModule.LoadAssembly,
				"{0} | {1}", assemblyName, location)) {

				// A null or empty location gives null here; any other location gives itself or its
				// token-resolved form.
				string tmpPhysicalPath = TryResolvePhysicalPath(location);
				if (string.IsNullOrEmpty(tmpPhysicalPath)) {
					recorderScope.RecordInformation("NO physical-path!");

					// For a non-empty location this always returns false, so the by-name load is
					// used only when no location was given; a location whose tokens resolve to
					// nothing ends in the exception below.
					if (TryResolveGacLocation(location)) {
						tmpReturnValue = LoadAssemblyFromGac(assemblyName);
					} else {
						throw new InvalidOperationException("NO assembly-location could be resolved!");
					}
					
				} else {
					recorderScope.RecordInformation("phys.-path= {0}", tmpPhysicalPath);
					tmpReturnValue = LoadAssemblyFromPath(assemblyName, tmpPhysicalPath);
				}
			}

			return tmpReturnValue;
		}

		/// <summary>
		/// Tries to resolve the physical path. If location contains tokens
		/// then the path is retrieved by resolving these tokens.
		/// </summary>
		/// <param name="location">The location.</param>
		/// <returns>The physical path or <null></returns>
		private static string TryResolvePhysicalPath(string location) {
			string tmpReturnValue = null;

			// A null or empty location returns null without recording anything.
			if (!string.IsNullOrEmpty(location)) {
				if (LocationContainsTokens(location)) {
					tmpReturnValue = DmsTokenResolver.ResolveTokens(location);
                } else {
					tmpReturnValue = location;
				}
				DmsRecorder.Record(Reasons.LiveRecording, RP.AssemblyLoaderModule.TryResolvePhysicalPath,
					"phys.-path: {0}", tmpReturnValue ?? "<null>");
            }

			return tmpReturnValue;
 		}
		
		/// <summary>
		/// Tries to resolve the location. If have no location given and the assembly should be loaded from GAC.
		/// </summary>
		/// <param name="location">The location.</param>
		/// <returns>true if location represents GAC else false</returns>
		private static bool TryResolveGacLocation(string location) {
			bool tmpReturnValue = false;

			// Only a null or empty location counts as the GAC case.
			if (!string.IsNullOrEmpty(location)) {
				if (LocationContainsTokens(location)) {
				}
			} else {
				tmpReturnValue = true;
			}

			return tmpReturnValue;
		}

		/// <summary>
		/// Loads the assembly from path.
		/// </summary>
		/// <param name="assemblyName">Name of the assembly.</param>
		/// <param name="physicalPath">The physical path.</param>
		/// <returns>Assembly</returns>
		/// <exception cref="System.ArgumentNullException">
		/// assemblyName
		/// or
		/// physicalPath
		/// </exception>
		private static Assembly LoadAssemblyFromPath(string assemblyName, string physicalPath) {
			if (string.IsNullOrEmpty(assemblyName)) {
				throw new ArgumentNullException("assemblyName", "assemblyName is <null> or empty!");
			}
			if (string.IsNullOrEmpty(physicalPath)) {
				throw new ArgumentNullException("physicalPath", "physicalPath is <null> or empty!");
			}

			Assembly tmpReturnValue = null;

			using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.LiveRecording, RP.AssemblyLoaderModule.LoadAssembly,
				"{0} | {1}", assemblyName, physicalPath)) {

				try {
					// The extension is appended unless already present in any case, so "Foo.Core"
					// becomes "Foo.Core.dll" while "Foo.DLL" stays unchanged.
					if (!assemblyName.EndsWith(".dll", StringComparison.OrdinalIgnoreCase)) {
						assemblyName += ".dll";
					}

					// Assembly.LoadFrom loads by file path, so the file in the physical folder
					// must carry exactly this name.
					tmpReturnValue = Assembly.LoadFrom(Path.Combine(physicalPath, assemblyName));
				} catch (Exception ex) {
					// The error is recorded and then rethrown with its original stack, so callers
					// still see, for example, FileNotFoundException or BadImageFormatException.
					DmsRecorder.RecordError (RP.AssemblyLoaderModule.LoadAssemblyFromPath, ex);
					throw;
				}
				// This is reached only on success; after a failed load the scope has no return
				// value set.
				recorderScope.SetScopeReturnValue(tmpReturnValue);
			}
			return tmpReturnValue;
		}

		/// <summary>
		/// Loads the assembly from GAC.
		/// </summary>
		/// <param name="assemblyName">Name of the assembly.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">assemblyName</exception>
		private static Assembly LoadAssemblyFromGac(string assemblyName) {
			if (string.IsNullOrEmpty(assemblyName)) {
				throw new ArgumentNullException("assemblyName", "assemblyName is <null> or empty!");
			}
			// The AssemblyName holds only the simple name, with no version, culture or public key
			// token, so binding goes by that name alone.
			return Assembly.Load(new AssemblyName {
				Name = assemblyName
			});
		}
        
		/// <summary>
		/// Locations the contains tokens.
		/// </summary>
		/// <param name="location">The location.</param>
		/// <returns>Boolean</returns>
		private static bool LocationContainsTokens(string location) {
			bool tmpReturnValue = false;

			if (!string.IsNullOrEmpty(location)) {
				// Recognising tokens is left entirely to DmsTokenResolver.
				tmpReturnValue = DmsTokenResolver.ContainsTokens(location);
			}

			return tmpReturnValue;
		}
	}
}
