/*
 * Contract for store stock data. GetStockForProductAndStore looks up one product in one store.
 * Each admin list has a count partner on the same request type. Both detail variants, the admin
 * one and the one by store id, take RequestDetailStoreInventoryForAdmin and return
 * DetailStoreInventoryForAdmin.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface IStoreInventoryDAL
    {
        StockForProductAndStore GetStockForProductAndStore(int productId, int storeId);
        int CountStoreInventoryForAdmin(RequestStoreInventoryForAdmin request);
        List<StoreInventoryForAdmin> GetStoreInventoryForAdmin(RequestStoreInventoryForAdmin request);
        int CountDetailStoreInventoryForAdmin(RequestDetailStoreInventoryForAdmin request);
        List<DetailStoreInventoryForAdmin> GetDetailStoreInventoryForAdmin(RequestDetailStoreInventoryForAdmin request);
        int CountDetailStoreInventoryByStoreId(RequestDetailStoreInventoryForAdmin request);
        List<DetailStoreInventoryForAdmin> GetDetailStoreInventoryByStoreId(RequestDetailStoreInventoryForAdmin request);
        int UpdateStockForAdmin(RequestUpdateStockForAdmin request);
        List<DetailStoreInventoryReport> GetDetailStoreInventoryForReport(RequestDetailStoreInventoryForReport request);
    }
}
