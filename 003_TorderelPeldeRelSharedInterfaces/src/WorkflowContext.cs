/*
 * The combined members are unions of the base bits: 0x05 is InitialFiling|ResponsibleEmployee and
 * 0x06 is Revisioning|ResponsibleEmployee.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    using System;

    [Flags]
    public enum WorkflowContext
    {
        None                                   = 0x00,
        InitialFiling                          = 0x01,
        Revisioning                            = 0x02,
        ResponsibleEmployee                    = 0x04,
        InitialFilingWithResponsibleEmployee   = 0x05,
        RevisioningWithResponsibleEmployee     = 0x06,
        Capture                                = 0x08,
        External                               = 0x10,
        IndexingWithAutoNaming                 = 0x20,
        IndexingWithAssignment                 = 0x40,
        IndexingWithAssignmentWithoutAutoNaming = 0x80
    }
}
