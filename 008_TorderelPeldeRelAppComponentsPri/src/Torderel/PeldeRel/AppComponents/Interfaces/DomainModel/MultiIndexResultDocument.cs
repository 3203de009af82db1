/*
 * The outcome of re-indexing one document: its number and description, and for a failure the
 * error text, hint and exception.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    using System;

    public class MultiIndexResultDocument
    {
        public string DocumentNumber { get; set; }

        public string DocumentDescription { get; set; }

        public DmsActionResult ActionResult { get; set; }

        public string ErrorDescription { get; set; }

        public string ErrorHint { get; set; }

        public Exception LastException { get; set; }
    }
}
