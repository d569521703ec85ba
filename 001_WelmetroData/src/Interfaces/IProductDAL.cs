/*
 * Contract for product reads and writes. Each listing method takes number and size and has a count
 * method that takes the remaining filters. For example, GetProductByName pairs with
 * CountProductsByName(name), GetProductWholesale pairs with CountProductsWholesale(productName),
 * and GetProductStore pairs with the filterless CountProductsActive.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface IProductDAL
    {
        int CountProductsActive();
        List<ProductStore> GetProductStore(int number, int size);
        int CountProductsByName(string name);
        List<ProductStore> GetProductByName(int number, int size, string name);
        int CountProductForAdmin(RequestProductForAdmin request);
        List<ProductForAdmin> GetProductForAdmin(RequestProductForAdmin request);
        ProductEdit GetProductForEdit(RequestGetProductForEdit request);
        List<ProductPackageBySaveProduct> GetOriginalProductsByProductId(int productId);
        /// <summary>
        /// SaveProduct returns an int. UpdateProduct takes a ProductEdit, the same type
        /// GetProductForEdit returns, so an edit can round-trip through one shape.
        /// </summary>
        int SaveProduct(SaveProduct saveProduct);
        void SaveProductPackage(ProductPackage productPackage);
        void UpdateProduct(ProductEdit productEdit);
        void RemoveProductPackage(int productId);
        int CountProductsWholesale(string productName);
        List<ProductStore> GetProductWholesale(int number, int size, string productName);
        List<ProductAutocomplete> GetDropDownProduct(RequestProductAutocomplete request);
        List<ProductAutocomplete> GetEvaluationCompulsoryProductsByTypePurchase(int typePurchaseId);
        bool GetIsOriginalProduct(int productId);
        string GetLineProduct(int productId);
        ProductStore GetProductStoreById(int productId);
        List<OriginalProducts> GetOriginalProductsForStock(int productId);
        List<int> GetProductsPromotionPuntaSal();
        double GetPointsPurchaseByCommissionPeriod(int userId);
        /// <summary>
        /// Unlike the single-id lookups, this takes a whole list of product ids in one call.
        /// </summary>
        List<ProductPointsWholesale> GetPointsWholesaleByProducts(List<int> productIds);
    }
}
