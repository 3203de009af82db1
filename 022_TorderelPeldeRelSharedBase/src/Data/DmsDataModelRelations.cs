/*
 * Keeps the values that a table carries for its related company and company structures (branch,
 * subject group, cost centre), its client and its order equal to the rows of those tables.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    public static class DmsDataModelRelations
    {
        public static void RefreshCompanyAndStructures<TDto>(DmsDataModelAccess<TDto> access, ICompany company) where TDto : class
        {
            if (company == null)
            {
                return;
            }

            Refresh(access, typeof(ICompany), new object[] { company });
            Refresh(access, typeof(IBranch), company.Branches);
            Refresh(access, typeof(ISubjectGroup), company.SubjectGroups);
            Refresh(access, typeof(ICostCentre), company.CostCentres);
        }

        public static void RefreshCompaniesAndStructures<TDto>(DmsDataModelAccess<TDto> access) where TDto : class
        {
            var companies = DmsServiceProvider.GetService<ICompanyPersistenceService>();
            foreach (ICompany company in new DmsDataModelAccess<ICompany>().Read())
            {
                RefreshCompanyAndStructures(access, companies.FillStructures(company));
            }
        }

        public static void RefreshClients<TDto>(DmsDataModelAccess<TDto> access) where TDto : class
        {
            Refresh(access, typeof(IClient), new DmsDataModelAccess<IClient>().Read());
        }

        public static void RefreshOrders<TDto>(DmsDataModelAccess<TDto> access) where TDto : class
        {
            Refresh(access, typeof(IOrder), new DmsDataModelAccess<IOrder>().Read());
        }

        /// <summary>
        /// Refreshes, for every related DTO property of the given interface type, the columns that
        /// refer to each of the related DTOs.
        /// </summary>
        public static void Refresh<TDto>(DmsDataModelAccess<TDto> access, Type relatedType, IEnumerable<object> relatedDtos) where TDto : class
        {
            var properties = DmsDataModelMapping.GetDtoClass(typeof(TDto)).GetProperties()
                .Where(property => property.PropertyType == relatedType && DmsDataModelMapping.IsRelated(property)).ToList();
            foreach (object related in relatedDtos ?? Enumerable.Empty<object>())
            {
                foreach (var property in properties)
                {
                    access.RefreshRelation(property.Name, related);
                }
            }
        }
    }
}
