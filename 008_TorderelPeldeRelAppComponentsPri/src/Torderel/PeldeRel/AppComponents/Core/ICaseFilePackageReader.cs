/*
 * Reads the case files that one filter selects in packages of a fixed size.
 */
namespace Torderel.PeldeRel.AppComponents.Core
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface ICaseFilePackageReader : IDisposable
    {
        int GetTotalCaseFileCount();

        int GetTotalCaseFileCountNo();

        IEnumerable<ICaseFile> GetFirstPackage();

        IEnumerable<ICaseFile> GetNextPackage();
    }
}
