// Stand-in for Torderel.Irw (accounting master data): the details of a business partner.
using System;

namespace Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface.Admin
{
    public class Geschaeftspartner
    {
        public Guid Id { get; set; }

        public long KontonummerFachlich { get; set; }
    }
}
