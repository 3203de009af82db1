/*
 * Creates an object of a given type through its public parameterless constructor and traces each
 * creation under the type's name.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using RP = Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

namespace Torderel.PeldeRel.Shared.Interfaces {
	/// <summary>
	/// Builds instances for passed types using default constructor.
    /// <para>##Important##: The default constructor(s) ##MUST## be public for use
	/// by this class.<para/>
	/// </summary>
	public static class DmsBuilder {
		/// <summary>
		/// Creates new instance for the given type.
		/// </summary>
		/// <param name="serviceType">Type of the service.</param>
		/// <returns>Service instance</returns>
		/// <exception cref="System.ArgumentNullException">serviceType</exception>
		public static object CreateInstance(Type serviceType) {
			if (serviceType == null) {
				throw new ArgumentNullException("serviceType", "serviceType is <null> or empty!");
			}
			object tmpReturnValue;

			using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Performance, RP.BuilderModule.CreateInstance, serviceType.Name)) {
				// Activator.CreateInstance throws MissingMethodException when there is no public
				// parameterless constructor, and wraps an exception thrown inside the constructor
				// in TargetInvocationException.
				tmpReturnValue = Activator.CreateInstance(serviceType);
				recorderScope.SetScopeReturnValue(tmpReturnValue);
			}

			return tmpReturnValue;
		}
	}
}
