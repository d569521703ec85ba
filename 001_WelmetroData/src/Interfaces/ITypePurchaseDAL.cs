/*
 * Contract for purchase types: a list keyed by userId and an edit-purchase list that takes no
 * parameters.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface ITypePurchaseDAL
    {
        List<TypePurchases> GetTypePurchases(int userId);
        List<TypePurchases> GetTypePurchasesForEditPurchase();
    }
}
