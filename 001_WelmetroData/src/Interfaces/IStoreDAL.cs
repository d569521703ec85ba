/*
 * Contract for store data. The wholesale profile reads take a storeId, and
 * UpdateInformationWholesaleProfile takes its own request type instead of the
 * InformationWholesaleProfile that the read returns.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface IStoreDAL
    {
        List<StoresForShopping> GetStoresForShopping();
        List<StoresForShopping> GetStoresForAdmin();
        InformationWholesale GetIndexInformationWholesale(int storeId);
        InformationWholesaleProfile GetInformationWholesaleProfile(int storeId);
        void UpdateInformationWholesaleProfile(RequestInformationWholesaleProfile request);
    }
}
