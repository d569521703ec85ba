using Welmetro.Data.Interfaces;
using Welmetro.Entities;
using System.Collections.Generic;

namespace Welmetro.Domain
{
    /// <summary>
    /// Returns payment types, with a separate list for editing a purchase.
    /// </summary>
    public class TypePaymentManager
    {
        private readonly ITypePaymentDAL _typePaymentDAL;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="typePaymentDAL"></param>
        public TypePaymentManager(ITypePaymentDAL typePaymentDAL)
        {
            _typePaymentDAL = typePaymentDAL;
        }
        /// <summary>
        /// Get all types of payments
        /// </summary>
        /// <returns></returns>
        public List<TypePayment> GetTypePayments()
        {
            return _typePaymentDAL.GetTypePayments();
        }

        /// <summary>
        /// Get all types of payments for edit purchase
        /// </summary>
        /// <returns></returns>
        public List<TypePayment> GetTypePaymentsForEditPurchase()
        {
            // Editing a purchase uses its own list, which may differ from the one for new
            // purchases.
            return _typePaymentDAL.GetTypePaymentsForEditPurchase();
        }
    }
}
