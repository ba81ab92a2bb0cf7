/*
 * Declares the data operations on combos: listing them, plus deleting, adding or modifying one,
 * where each try-method returns a bool and reports failure through an error message.
 */
using Cubic.CombinQuotationWindow.Models;
using System.Collections.Generic;

namespace Cubic.CombinQuotationWindow
{
    interface IDataService
    {

        IEnumerable<Combo> GetCombos();

        bool TryDeleteCombo(Combo combo, out string errorMessage);

        bool TryAddCombo(ComboForAddOrModify comboToAdd, out Combo combo, out string errorMessage);

        bool TryModifyCombo(
                   Combo oldCombo,
                   ComboForAddOrModify newCombo,
                   out string errorMessage);

    }
}
