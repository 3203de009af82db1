/*
 * Builds the list of assessment months through the injected data-element manager. Each call starts
 * with a default entry. It then adds either the single values of one enumeration data element from
 * the project inventory or a fixed twelve-month list when that inventory is absent.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Pfb
{
    using System.Collections.Generic;
    using Torderel.Framework.ServiceModel;
    using Torderel.Framework.PlugInModel;
    using Torderel.Framework.Diagnostics;
    using Torderel.Framework.Diagnostics.RealTimeTracing;
    using Torderel.Framework.Dataelements;

    [Service(typeof(IPfbDataAccess))]
    public class PfbDataAccess : IPfbDataAccess
    {
        /// <summary>
        /// Set once through the constructor and read on every call; no other state is kept, so
        /// calls don't affect each other.
        /// </summary>
        private readonly IDataelementManager dataelementManager;

        public PfbDataAccess( [ServiceDependency] IDataelementManager dataelementManager )
        {
            using ( Tracer.TraceMethod( Namespace.TraceCategory, this ) )
            {
                this.dataelementManager = dataelementManager;
            }
        }

        public IList<IMonthOfAssessment> ReadMonthOfAssessment()
        {
            using ( var mtm = Tracer.TraceMethod( Namespace.TraceCategory, this ) )
            using ( var ts = new TraceScope( PeldeRel.DocTrayPlugIn.Interface.CommonComponent.DataModule.ReadPfb,
                "ReadMonthOfAssessment" ) )
            {
                var res = new List<IMonthOfAssessment>();
                // A default-valued entry always comes first, so the result is never empty and the
                // first real month sits at index 1 in either branch.
                res.Add(new MonthOfAssessment());

                // The inventory's presence alone chooses the source, so only one of the two
                // branches below adds months.
                if ( dataelementManager.ContainsProjectInventory( "Torderel.PFT.DataElementsProjectInventory" ) )
                {
                    ISingleValueEnumerationDataelement deMonthOfAssessment =
                        dataelementManager.GetProjectInventory( "Torderel.PFT.DataElementsProjectInventory" )
                        .GetDataelement<ISingleValueEnumerationDataelement>( 8 );
                    foreach ( var sv in deMonthOfAssessment.SingleValues )
                    {
                        MonthOfAssessment newAss = new MonthOfAssessment();
                        // InternalValue must parse as a short: "3" gives Number 3, while null,
                        // non-numeric or out-of-range text throws and ends the call with no
                        // result.
                        newAss.Number = short.Parse( sv.InternalValue );
                        newAss.Name = sv.MeaningValue;
                        res.Add( newAss );
                    }
                }
                else
                {
                    // Number matches the calendar month from 1 to 12, giving thirteen entries
                    // including the leading default one.
                    res.Add( new MonthOfAssessment() { Name = "Januar", Number = 1 } );
                    res.Add( new MonthOfAssessment() { Name = "Februar", Number = 2 } );
                    res.Add( new MonthOfAssessment() { Name = "März", Number = 3 } );
                    res.Add( new MonthOfAssessment() { Name = "April", Number = 4 } );
                    res.Add( new MonthOfAssessment() { Name = "Mai", Number = 5 } );
                    res.Add( new MonthOfAssessment() { Name = "Juni", Number = 6 } );
                    res.Add( new MonthOfAssessment() { Name = "Juli", Number = 7 } );
                    res.Add( new MonthOfAssessment() { Name = "August", Number = 8 } );
                    res.Add( new MonthOfAssessment() { Name = "September", Number = 9 } );
                    res.Add( new MonthOfAssessment() { Name = "Oktober", Number = 10 } );
                    res.Add( new MonthOfAssessment() { Name = "November", Number = 11 } );
                    res.Add( new MonthOfAssessment() { Name = "Dezember", Number = 12 } );
                }

                // Reached only when nothing above threw, so a failed read never marks the scope
                // done.
                ts.Done();
                mtm.SetReturnValue(res);
                return res;
            }
        }
    }
}
