/*
 * Holds a user name together with a password kept as a SecureString.
 */
using System.Security;

namespace Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation
{ 
    public sealed class DmsCredentials { 
        public string UserName {get; set;}
        public SecureString Password {get; set;}
    
    }
}
