/*
 * Marks a service implementation with a registration key, taken either from an interface type or
 * from a given string, plus an optional argument. It may sit on any target, more than once (one service under
 * several keys), and it is inherited.
 */
using System;

namespace Torderel.PeldeRel.Shared.Interfaces {
	/// <summary>
	/// Describes services (implementations) for registration.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class DmsServiceAttribute : Attribute {
		/// <summary>
		/// Initializes a new instance of the <see cref="DmsServiceAttribute"/> class.
		/// </summary>
		/// <param name="interfaceType">Type of the interface.</param>
		/// <exception cref="System.ArgumentNullException">interfaceType</exception>
		public DmsServiceAttribute(Type interfaceType) {
			if (interfaceType == null) {
				throw new ArgumentNullException("interfaceType", "interfaceType is <null>");
			}
			// The key is the namespace-qualified name, so an interface IFoo in namespace A.B gives
			// "A.B.IFoo", the same as passing that string to the other constructor; for a type
			// whose FullName is null, the key is null.
			Key = interfaceType.FullName;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DmsServiceAttribute"/> class.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <exception cref="System.ArgumentNullException">key</exception>
		public DmsServiceAttribute(string key) {
			if (string.IsNullOrEmpty(key)) {
				throw new ArgumentNullException("key", "the key is <null> or empty");
			}
			Key = key;
		}

		/// <summary>
		/// Gets or sets the argument.
		/// </summary>
		/// <value>
		/// The argument.
		/// </value>
		public string Argument { get; set; }

        /// <summary>
        /// Gets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        public string Key { get; private set; }
	}
}
