/*
 * Reads and writes product data in SQL Server through Dapper stored-procedure calls. These cover
 * counts and paged lists, name and wholesale searches, admin views, single-product lookups, and
 * the save, update and package writes. Every method builds a fresh SqlConnection from
 * AppSettings.DefaultConnection inside a using block and passes named parameters through
 * DynamicParameters. It sets commandTimeout to 0 so the client never times the call out, and
 * rethrows any exception unchanged. The class keeps no fields, so nothing is shared between calls
 * and it imposes no call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using System.Data.SqlClient;
using System.Data;
using Welmetro.Entities;
using Welmetro.Entities.Request;
using Welmetro.Data.Interfaces;
using Welmetro.CrossCutting;

namespace Welmetro.Data
{
    public class ProductDAL : IProductDAL
    {
        /// <summary>
        /// Runs a count procedure with no parameters and takes the first column of the first row.
        /// An empty result gives 0 rather than an error.
        /// </summary>
        public int CountProductsActive()
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    // Dapper opens the closed connection itself for the query and closes it
                    // afterwards, so no explicit Open call is needed.
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountProductsActive]",
                        null,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                // The bare throw rethrows the caught exception with its original stack trace, so
                // the catch changes nothing for the caller. The same pattern closes every method
                // below.
                throw;
            }
            return result;
        }

        /// <summary>
        /// Passes the page inputs straight to the procedure. Nothing is validated here, so zero or
        /// negative values reach SQL as given and the procedure decides which rows come back.
        /// </summary>
        public List<ProductStore> GetProductStore(int number, int size)
        {
            List<ProductStore> result = new List<ProductStore>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", number);
                    p.Add("@Size", size);
                    // Query buffers results by default, so ToList copies rows already read and the
                    // list exists in full before the connection is disposed. An empty result gives
                    // an empty list, never null.
                    result = sqlConection.Query<ProductStore>(
                        "[dbo].[usp_GetProductStore]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Sends the name filter unchanged. Dapper sends a null name as a database NULL, and how
        /// that matches is left to the procedure.
        /// </summary>
        public int CountProductsByName(string name)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Name", name);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountProductsByName]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        public List<ProductStore> GetProductByName(int number, int size, string name)
        {
            List<ProductStore> result = new List<ProductStore>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", number);
                    p.Add("@Size", size);
                    p.Add("@Name", name);
                    result = sqlConection.Query<ProductStore>(
                        "[dbo].[usp_GetProductByName]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Counts with only the product id and name filters. The page inputs in the request are not
        /// sent, so request.number and request.size have no effect on this count.
        /// </summary>
        public int CountProductForAdmin(RequestProductForAdmin request)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // request must be non-null. Its fields are read directly, so a null request
                    // throws NullReferenceException before the query runs, and the catch rethrows
                    // it.
                    p.Add("@ProductId", request.productId);
                    p.Add("@ProductName", request.productName);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountProductForAdmin]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Sends the page inputs and both filters from the same request type CountProductForAdmin
        /// takes, so one request object can drive both calls.
        /// </summary>
        public List<ProductForAdmin> GetProductForAdmin(RequestProductForAdmin request)
        {
            List<ProductForAdmin> result = new List<ProductForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@ProductId", request.productId);
                    p.Add("@ProductName", request.productName);
                    result = sqlConection.Query<ProductForAdmin>(
                        "[dbo].[usp_GetProductForAdmin]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// FirstOrDefault replaces the pre-built ProductEdit. When no product matches the id, the
        /// method returns null rather than an empty object, so callers must check for null.
        /// </summary>
        public ProductEdit GetProductForEdit(RequestGetProductForEdit request)
        {
            ProductEdit result = new ProductEdit();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@ProductId", request.productId);
                    result = sqlConection.Query<ProductEdit>(
                        "[dbo].[usp_GetProductForEdit]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Lists ProductPackageBySaveProduct rows for one product id. An id with no rows gives an
        /// empty list, not null.
        /// </summary>
        public List<ProductPackageBySaveProduct> GetOriginalProductsByProductId(int productId)
        {
            List<ProductPackageBySaveProduct> result = new List<ProductPackageBySaveProduct>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@ProductId", productId);
                    result = sqlConection.Query<ProductPackageBySaveProduct>(
                        "[dbo].[usp_GetOriginalProductsByProductId]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Inserts through usp_SaveProduct and returns the first int column of the first row the
        /// procedure selects. If it selects nothing, the result is 0.
        /// </summary>
        public int SaveProduct(SaveProduct saveProduct)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // DynamicParameters binds by name, so each @ name here must match the
                    // procedure's parameter name exactly. Renaming a C# property is harmless as
                    // long as the @ name stays the same.
                    p.Add("@Active", saveProduct.active);
                    p.Add("@WholesaleVisualisable", saveProduct.wholesaleVisualisable);
                    p.Add("@ProductName", saveProduct.productName);
                    p.Add("@Description", saveProduct.description);
                    p.Add("@ImageName", saveProduct.imageName);
                    p.Add("@Price", saveProduct.price);
                    p.Add("@Category", saveProduct.category);
                    p.Add("@ActivationPoints", saveProduct.activationPoints);
                    p.Add("@NetworkPoints", saveProduct.networkPoints);
                    p.Add("@PointsWholesale", saveProduct.pointsWholesale);
                    p.Add("@Discount", saveProduct.discount);
                    p.Add("@IsOriginalProduct", saveProduct.isOriginalProduct);
                    p.Add("@IdOriginalProduct", saveProduct.idOriginalProduct);
                    p.Add("@Multipack", saveProduct.multipack);
                    p.Add("@CodeGalletix", saveProduct.codeGalletix);
                    p.Add("@PromotionPrice", saveProduct.promotionPrice);
                    p.Add("@PromotionPoints", saveProduct.promotionPoints);
                    // productPackageJson is sent as a single string. This code neither builds nor
                    // checks it, so its shape is agreed between the caller and the procedure.
                    p.Add("@ProductPackageJson", saveProduct.productPackageJson);
                    // Both the creation and the last-modified time and user come from the caller.
                    // Nothing here fills in the current time or user.
                    p.Add("@CreationTime", saveProduct.CreationTime);
                    p.Add("@LastModifierTime", saveProduct.LastModifierTime);
                    p.Add("@CreationUser", saveProduct.CreationUser);
                    p.Add("@LastModifierUser", saveProduct.LastModifierUser);
                    // Query<int> with FirstOrDefault returns 0 if the procedure selects nothing,
                    // and a caller cannot tell that from a real 0.
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_SaveProduct]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Writes one ProductPackage through Execute and returns nothing. The caller gets no row
        /// count and cannot tell whether a row was written.
        /// </summary>
        public void SaveProductPackage(ProductPackage productPackage)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@ProductId", productPackage.ProductId);
                    p.Add("@OriginalProductId", productPackage.OriginalProductId);
                    p.Add("@Quantity", productPackage.Quantity);
                    sqlConection.Execute("[dbo].[usp_SaveProductPackage]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        public void UpdateProduct(ProductEdit productEdit)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@ProductId", productEdit.ProductId);
                    p.Add("@Active", productEdit.Active);
                    p.Add("@WholesaleVisualisable", productEdit.WholesaleVisualisable);
                    p.Add("@ProductName", productEdit.ProductName);
                    p.Add("@Description", productEdit.Description);
                    p.Add("@ImageName", productEdit.ImageName);
                    p.Add("@Price", productEdit.Price);
                    p.Add("@Category", productEdit.Category);
                    p.Add("@ActivationPoints", productEdit.ActivationPoints);
                    p.Add("@NetworkPoints", productEdit.NetworkPoints);
                    p.Add("@PointsWholesale", productEdit.PointsWholesale);
                    p.Add("@Discount", productEdit.Discount);
                    p.Add("@IsOriginalProduct", productEdit.IsOriginalProduct);
                    p.Add("@IdOriginalProduct", productEdit.IdOriginalProduct);
                    p.Add("@Multipack", productEdit.Multipack);
                    p.Add("@CodeGalletix", productEdit.CodeGalletix);
                    p.Add("@PromotionPrice", productEdit.PromotionPrice);
                    p.Add("@PromotionPoints", productEdit.PromotionPoints);
                    // On ProductEdit this property is read with a lowercase name, unlike the
                    // fields around it. It binds to the same @ProductPackageJson name that
                    // SaveProduct uses.
                    p.Add("@ProductPackageJson", productEdit.productPackageJson);
                    p.Add("@LastModifierTime", productEdit.LastModifierTime);
                    p.Add("@LastModifierUser", productEdit.LastModifierUser);
                    sqlConection.Execute("[dbo].[usp_UpdateProduct]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Calls usp_RemoveProductPackage for one product id and returns nothing. A call for an id
        /// with no package rows finishes exactly like one that removes rows.
        /// </summary>
        public void RemoveProductPackage(int productId)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@ProductId", productId);
                    sqlConection.Execute("[dbo].[usp_RemoveProductPackage]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Counts through usp_CountProductsWholesale with the single name filter that
        /// GetProductWholesale also takes, so a total and a page can come from matching inputs.
        /// </summary>
        public int CountProductsWholesale(string productName)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@ProductName", productName);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountProductsWholesale]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        public List<ProductStore> GetProductWholesale(int number, int size, string productName)
        {
            List<ProductStore> result = new List<ProductStore>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", number);
                    p.Add("@Size", size);
                    p.Add("@ProductName", productName);
                    result = sqlConection.Query<ProductStore>(
                        "[dbo].[usp_GetProductWholesale]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Only request.productName is read from the request and sent to the procedure. An empty
        /// result gives an empty list.
        /// </summary>
        public List<ProductAutocomplete> GetDropDownProduct(RequestProductAutocomplete request)
        {
            List<ProductAutocomplete> result = new List<ProductAutocomplete>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@ProductName", request.productName);
                    result = sqlConection.Query<ProductAutocomplete>(
                        "[dbo].[usp_GetDropDownProduct]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Returns ProductAutocomplete rows for one typePurchaseId, the same row type as
        /// GetDropDownProduct, so both calls produce lists of the same shape.
        /// </summary>
        public List<ProductAutocomplete> GetEvaluationCompulsoryProductsByTypePurchase(int typePurchaseId)
        {
            List<ProductAutocomplete> result = new List<ProductAutocomplete>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@TypePurchaseId", typePurchaseId);
                    result = sqlConection.Query<ProductAutocomplete>(
                        "[dbo].[usp_GetEvaluationCompulsoryProductsByTypePurchase]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Reads one bool. With no row, FirstOrDefault gives false, so an unknown product id reads
        /// the same as a product that is not original.
        /// </summary>
        public bool GetIsOriginalProduct(int productId)
        {
            bool result = false;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@ProductId", productId);
                    result = sqlConection.Query<bool>(
                        "[dbo].[usp_GetIsOriginalProduct]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Starts from an empty string, but FirstOrDefault overwrites it. No matching row gives
        /// null, and so does a NULL column value.
        /// </summary>
        public string GetLineProduct(int productId)
        {
            string result = "";
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@ProductId", productId);
                    result = sqlConection.Query<string>(
                        "[dbo].[usp_GetLineProduct]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Returns null when no row matches, because FirstOrDefault replaces the pre-built
        /// ProductStore. When several rows come back, only the first is kept.
        /// </summary>
        public ProductStore GetProductStoreById(int productId)
        {
            ProductStore result = new ProductStore();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@ProductId", productId);
                    result = sqlConection.Query<ProductStore>(
                        "[dbo].[usp_GetProductStoreById]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Lists OriginalProducts rows for one productId. An empty list means the procedure
        /// returned none.
        /// </summary>
        public List<OriginalProducts> GetOriginalProductsForStock(int productId)
        {
            List<OriginalProducts> result = new List<OriginalProducts>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@ProductId", productId);
                    result = sqlConection.Query<OriginalProducts>(
                        "[dbo].[usp_GetOriginalProductsForStock]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Takes no parameters and returns the first column of each row as an int list. An empty
        /// result gives an empty list.
        /// </summary>
        public List<int> GetProductsPromotionPuntaSal()
        {
            List<int> result = new List<int>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_GetProductsPromotionPuntaSal]",
                        null,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Reads one double for the user. No row gives 0.0, which reads the same as zero points.
        /// </summary>
        public double GetPointsPurchaseByCommissionPeriod(int userId)
        {
            double result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    result = sqlConection.Query<double>(
                        "[dbo].[usp_GetPointsPurchaseByCommissionPeriod]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// productIds must be non-null: string.Join throws ArgumentNullException on a null list,
        /// and the catch rethrows it like a database error.
        /// </summary>
        public List<ProductPointsWholesale> GetPointsWholesaleByProducts(List<int> productIds)
        {
            List<ProductPointsWholesale> result = new List<ProductPointsWholesale>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // Joins the ids into one comma-separated string, and splitting it is left to
                    // the procedure. For example, [3, 17, 42] becomes "3,17,42", a single id 5
                    // becomes "5", and an empty list becomes an empty string.
                    p.Add("@ProductIds", string.Join(",", productIds));
                    result = sqlConection.Query<ProductPointsWholesale>(
                        "[dbo].[usp_GetPointsWholesaleByProducts]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return result;
        }
    }
}
