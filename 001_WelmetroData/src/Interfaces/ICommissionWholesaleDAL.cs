/*
 * Contract for saving one store's wholesale commission for a period, implemented by
 * CommissionWholesaleDAL with one stored-procedure call.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface ICommissionWholesaleDAL
    {
        void SaveCommissionWholesale(int commissionPeriodId, int storeId, double commissionWholesale);
    }
}
