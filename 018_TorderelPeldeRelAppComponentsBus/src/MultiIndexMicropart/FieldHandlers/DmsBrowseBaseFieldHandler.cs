/*
 * Counts and browses records of eight domain interfaces for index fields. The two count methods
 * get an extended data access for the type and ask GetConcreteFilterExpression for a predicate
 * array chosen by exact type. They then count the query result, and most types can be narrowed to
 * one client passed as a filter. The two browse methods map the type to a dialog search context
 * through a lazily built dictionary, run the data browse manager with single selection, and return
 * the result it writes back into the context. Unsupported types fail with exceptions rather than
 * returning defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Extensions;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart.FieldHandlers
{
	public class DmsBrowseBaseFieldHandler : DmsBaseFieldHandler
	{
		private IReadOnlyDictionary<Type, AllowedContexts> _dtoToContextMapping;
		private IReadOnlyDictionary<Type, AllowedContexts> DtoToContextMapping
		{
			get
			{
				// Built on the first access and then reused. Lookups match the exact Type, so only
				// these interface types resolve, not classes that implement them.
				return _dtoToContextMapping ?? (_dtoToContextMapping = new Dictionary<Type, AllowedContexts>
				{
					{ typeof(IClient), AllowedContexts.Clients },
					{ typeof(ICaseFile), AllowedContexts.CaseFiles },
					{ typeof(IOrder), AllowedContexts.Orders },
					{ typeof(IDebCred), AllowedContexts.DebCreds },
					{ typeof(ICompanyNominalAccount), AllowedContexts.CompanyNominalAccount },
					{ typeof(ICompanyCostUnit), AllowedContexts.CompanyCostUnits },
					{ typeof(ICompanyCostCentre), AllowedContexts.CompanyCostCentres },
					{ typeof(IEmployee), AllowedContexts.Employees }
				});
			}
		}

		/// <summary>
		/// Counts the records of TDto whose SysIndexState is below 65000, across all clients.
		/// </summary>
		public int GetCountForDto<TDto>() where TDto : class, IDmsBaseDto
		{
			var dataAccess = DataAccessService.AsDataModelAccess<TDto>();

			var extAccess = dataAccess?.AsExtendedAccess();

			// A null data access and one without an extended form both end up here, so there is no
			// other query path to fall back on.
			if (extAccess == null)
			{
				throw new NotImplementedException("No Extended DataAccess implemented for the DataObject.");
			}

			var qo = GetConcreteFilterExpression<TDto>(typeof(TDto));

			// Null means TDto is not one of the handled interfaces, and it is reported as an
			// ArgumentNullException wrapping a NotImplementedException.
			if (qo == null)
			{
				throw new ArgumentNullException("Expression for QueryOperator may not be <NULL>.", new NotImplementedException("Unsupported DTO"));
			}

			return extAccess.QueryOperator(qo).Count();
		}

		/// <summary>
		/// Works like GetCountForDto, but narrowed to one client when filterDto is an IClient. A
		/// null filterDto, or a dto of any other kind, becomes null through the as cast, so the
		/// count then covers all clients.
		/// </summary>
		public int GetCountForDtoWithFilter<TDto>(IDmsBaseDto filterDto) where TDto : class, IDmsBaseDto
		{
			var dataAccess = DataAccessService.AsDataModelAccess<TDto>();

			var extAccess = dataAccess?.AsExtendedAccess();

			if (extAccess == null)
			{
				throw new NotImplementedException("No Extended DataAccess implemented for the DataObject.");
			}

			var qo = GetConcreteFilterExpression<TDto>(typeof(TDto), filterDto);

			if (qo == null)
			{
				throw new ArgumentNullException("Expression for QueryOperator may not be <NULL>.", new NotImplementedException("Unsupported DTO"));
			}

			return extAccess.QueryOperator(qo).Count();
		}

		/// <summary>
		/// Picks a predicate array by exact type equality. Each branch builds the array for the
		/// matched interface and converts it with as. Expression&lt;T&gt; is not variant, so the
		/// conversion succeeds only when TDto is that same interface, which holds because callers
		/// pass typeof(TDto). Any other type returns null.
		/// </summary>
		private Expression<Func<TDto, bool>>[] GetConcreteFilterExpression<TDto>(Type type, IDmsBaseDto filter = null)
		{
			// The filter is ignored for clients, so every client below the threshold counts.
			if (type == typeof(IClient))
			{
				return new Expression<Func<IClient, bool>>[] {
						client => client.SysIndexState < 65000
					} as Expression<Func<TDto, bool>>[];

			}

			if (type == typeof(IOrder))
			{
				var client = filter as IClient;

				return GetConcreteFilterExpressionforOrder<TDto>(client);
			}

			if (type == typeof(ICaseFile))
			{
				var client = filter as IClient;

				return GetConcreteFilterExpressionForCasefile<TDto>(client);
			}

			if (type == typeof(IEmployee))
			{
				var client = filter as IClient;

				return GetConcreteFilterExpressionForEmployee<TDto>(client);
			}

			if (type == typeof(IDebCred))
			{
				var client = filter as IClient;

				return GetConcreteFilterExpressionForDebCred<TDto>(client);
			}

			if (type == typeof(ICompanyCostCentre))
			{
				var client = filter as IClient;

				return GetConcreteFilterExpressionForCompanyCostCentre<TDto>(client);
			}

			if (type == typeof(ICompanyCostUnit))
			{
				var client = filter as IClient;

				return GetConcreteFilterExpressionForCompanyCostUnit<TDto>(client);
			}

			if (type == typeof(ICompanyNominalAccount))
			{
				var client = filter as IClient;

				return GetConcreteFilterExpressionForCompanyNominalAccount<TDto>(client);
			}

			return null;
		}

		/// <summary>
		/// Opens the browse dialog to pick a single record of dtoType and returns whatever the
		/// manager leaves in ResultDto. countThreshold is passed to the dialog unchanged.
		/// </summary>
		public object GetDtoByBrowsing(Type dtoType, int countThreshold = 100)
		{
			// ResolveContextForType runs inside the initializer, so an unmapped type throws
			// NotSupportedException before the service lookup or any dialog.
			var context = new BrowseDialogContextInfo
			{
				AllowMultiSelect = false,
				SearchContext = ResolveContextForType(dtoType),
				CountThreshold = countThreshold
			};

			var dataBrowseManager = WorkItem.Services.Get<IDataBrowseManager>();

			// The context goes by ref so the manager can write the selection back into it, which
			// is why ResultDto is read only after this call.
			dataBrowseManager.StartBrowsing(ref context);

			return context.ResultDto;
		}

		/// <summary>
		/// Same as GetDtoByBrowsing, but filterClient is handed to the dialog as FilterDto. This
		/// method only passes it on.
		/// </summary>
		public object GetDtoByBrowsingWithFilter(Type dtoType, IDmsBaseDto filterClient, int countThreshold = 100)
		{
			var context = new BrowseDialogContextInfo
			{
				AllowMultiSelect = false,
				FilterDto = filterClient,
				SearchContext = ResolveContextForType(dtoType),
				CountThreshold = countThreshold
			};

			var dataBrowseManager = WorkItem.Services.Get<IDataBrowseManager>();

			dataBrowseManager.StartBrowsing(ref context);

			return context.ResultDto;
		}

		Torderel.PeldeRel.AppComponents.Interfaces.DataBrowseDialog.AllowedContexts ResolveContextForType(Type dtoType)
		{
			if (!DtoToContextMapping.TryGetValue(dtoType, out var result))
			{
				throw new NotSupportedException("The current DataObject is not supported by the Browsing Dialog");
			}

			return result;
		}

		/// <summary>
		/// With a client, keeps orders whose Client.Identifier equals the client's Identifier and
		/// whose SysIndexState is below 65000. For example, a client with Identifier 17 counts only
		/// orders whose Client.Identifier is 17. Without a client, only the state test applies.
		/// </summary>
		private Expression<Func<TDto, bool>>[] GetConcreteFilterExpressionforOrder<TDto>(IClient filter)
		{
			if (filter != null)
			{
				return new Expression<Func<IOrder, bool>>[] {
					order => order.Client.Identifier == filter.Identifier
									&& order.SysIndexState < 65000
				} as Expression<Func<TDto, bool>>[];

			}
			else
			{
				return new Expression<Func<IOrder, bool>>[] {
					order => order.SysIndexState < 65000
				} as Expression<Func<TDto, bool>>[];
			}
		}

		/// <summary>
		/// Same pattern as for orders, going through the case file's Client reference.
		/// </summary>
		private Expression<Func<TDto, bool>>[] GetConcreteFilterExpressionForCasefile<TDto>(IClient filter)
		{
			if (filter != null)
			{
				return new Expression<Func<ICaseFile, bool>>[] {
					casefile => casefile.Client.Identifier == filter.Identifier
										&& casefile.SysIndexState < 65000
				} as Expression<Func<TDto, bool>>[];

			}
			else
			{
				return new Expression<Func<ICaseFile, bool>>[] {
					casefile => casefile.SysIndexState < 65000
				} as Expression<Func<TDto, bool>>[];
			}

		}

		/// <summary>
		/// Same pattern as for orders, going through the employee's Client reference.
		/// </summary>
		private Expression<Func<TDto, bool>>[] GetConcreteFilterExpressionForEmployee<TDto>(IClient filter)
		{
			if (filter != null)
			{
				return new Expression<Func<IEmployee, bool>>[] {
					employee => employee.Client.Identifier == filter.Identifier
										&& employee.SysIndexState < 65000
				} as Expression<Func<TDto, bool>>[];

			}
			else
			{
				return new Expression<Func<IEmployee, bool>>[] {
					employee => employee.SysIndexState < 65000
				} as Expression<Func<TDto, bool>>[];
			}

		}

		/// <summary>
		/// Cost centres carry the client as ClientNumber rather than a Client reference, so the
		/// filter's Identifier is compared with that field.
		/// </summary>
		private Expression<Func<TDto, bool>>[] GetConcreteFilterExpressionForCompanyCostCentre<TDto>(IClient filter)
		{
			if (filter != null)
			{
				return new Expression<Func<ICompanyCostCentre, bool>>[] {
					ccc => ccc.ClientNumber == filter.Identifier
								 && ccc.SysIndexState < 65000
				} as Expression<Func<TDto, bool>>[];

			}
			else
			{
				return new Expression<Func<ICompanyCostCentre, bool>>[] {
					ccc => ccc.SysIndexState < 65000
				} as Expression<Func<TDto, bool>>[];
			}

		}

		/// <summary>
		/// Business partners are matched on ClientNumber, like cost centres.
		/// </summary>
		private Expression<Func<TDto, bool>>[] GetConcreteFilterExpressionForDebCred<TDto>(IClient filter)
		{
			if (filter != null)
			{
				return new Expression<Func<IDebCred, bool>>[] {
					debCred => debCred.ClientNumber == filter.Identifier
										 && debCred.SysIndexState < 65000
				} as Expression<Func<TDto, bool>>[];

			}
			else
			{
				return new Expression<Func<IDebCred, bool>>[] {
					debCred => debCred.SysIndexState < 65000
				} as Expression<Func<TDto, bool>>[];
			}

		}

		/// <summary>
		/// Cost units are matched on ClientNumber together with the same state test.
		/// </summary>
		private Expression<Func<TDto, bool>>[] GetConcreteFilterExpressionForCompanyCostUnit<TDto>(IClient filter)
		{
			if (filter != null)
			{
				return new Expression<Func<ICompanyCostUnit, bool>>[] {
					ccu => ccu.ClientNumber == filter.Identifier
										 && ccu.SysIndexState < 65000
				} as Expression<Func<TDto, bool>>[];

			}
			else
			{
				return new Expression<Func<ICompanyCostUnit, bool>>[] {
					ccu => ccu.SysIndexState < 65000
				} as Expression<Func<TDto, bool>>[];
			}
		}

		/// <summary>
		/// Nominal accounts are matched on ClientNumber, and without a client only the state test
		/// applies.
		/// </summary>
		private Expression<Func<TDto, bool>>[] GetConcreteFilterExpressionForCompanyNominalAccount<TDto>(IClient filter)
		{
			if (filter != null)
			{
				return new Expression<Func<ICompanyNominalAccount, bool>>[] {
					cna => cna.ClientNumber == filter.Identifier
								&& cna.SysIndexState < 65000
				} as Expression<Func<TDto, bool>>[];

			}
			else
			{
				return new Expression<Func<ICompanyNominalAccount, bool>>[] {
					cna => cna.SysIndexState < 65000
				} as Expression<Func<TDto, bool>>[];
			}
		}
	}
}
