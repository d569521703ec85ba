using Welmetro.Data.Interfaces;
using Welmetro.Entities;
using System.Collections.Generic;

namespace Welmetro.Domain
{
    /// <summary>
    /// Returns the purchase types available to a client, and those used when editing a purchase.
    /// </summary>
    public class TypePurchaseManager
    {
        private readonly ITypePurchaseDAL _typePurchaseDAL;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="typePurchaseDAL"></param>
        /// 
        public TypePurchaseManager(ITypePurchaseDAL typePurchaseDAL)
        {
            _typePurchaseDAL = typePurchaseDAL;
        }
        /// <summary>
        /// Get all types of purchases for a client
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>   
        /// 
        public List<TypePurchases> GetTypePurchases(int userId)
        {

            // StoreInventoryManager filters this per-user list by TypePurchaseId, so a type
            // missing here makes its stock check fail.
            return _typePurchaseDAL.GetTypePurchases(userId);
        }
        /// <summary>
        /// Get types of purchases for edit purchase
        /// </summary>
        /// <returns></returns>
        /// 
        public List<TypePurchases> GetTypePurchasesForEditPurchase()
        {
            return _typePurchaseDAL.GetTypePurchasesForEditPurchase();
        }
    }
}
