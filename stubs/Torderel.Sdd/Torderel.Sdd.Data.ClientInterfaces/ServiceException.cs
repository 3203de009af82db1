// Stand-in for Torderel.Sdd (data service): a request the data service could not answer.
using System;

namespace Torderel.Sdd.Data.ClientInterfaces
{
    [Serializable]
    public class ServiceException : Exception
    {
        public ServiceException(string message) : base(message)
        {
        }

        public ServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
