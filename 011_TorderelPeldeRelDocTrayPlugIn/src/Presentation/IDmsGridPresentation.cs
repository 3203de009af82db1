/*
 * Formats the columns of a grid or of the drop-down grid of a combo box from the attributes of the listed type.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    using Torderel.Framework.Windows.Controls;
    using System;

    public interface IDmsGridPresentation
    {
        void FormatGrid(ExtendedGrid extendedGrid);

        void FormatGridCombo(Object extendedGridCombo);
    }
}
