/*
 * Reads and updates per-store stock through SQL Server stored procedures via Dapper. Admin screens
 * page through inventory with pairs of methods: each Count call takes the same filters as its Get
 * partner but not the Number and Size paging values, so a caller can work out the page count and
 * then fetch one page. Each method opens and disposes its own connection, holds no shared state
 * and rethrows any failure unchanged. Nothing ties a count and its page fetch into one
 * transaction.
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
    public class StoreInventoryDAL : IStoreInventoryDAL
    {
        /// <summary>
        /// Looks up stock for one product in one store. The first row is mapped to
        /// StockForProductAndStore, and when there is no row the result is null rather than the
        /// empty object created first.
        /// </summary>
        public StockForProductAndStore GetStockForProductAndStore(int productId, int storeId)
        {
            StockForProductAndStore result = new StockForProductAndStore();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@ProductId", productId);
                    p.Add("@StoreId", storeId);
                    // A commandTimeout of 0 removes the command time limit, so a slow procedure
                    // waits instead of timing out.
                    result = sqlConection.Query<StockForProductAndStore>(
                        "[dbo].[usp_GetStockForProductAndStore]",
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
        /// Returns the first column of the first row as an int; no rows at all gives 0, the default
        /// for int.
        /// </summary>
        public int CountStoreInventoryForAdmin(RequestStoreInventoryForAdmin request)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // Passing the same RequestStoreInventoryForAdmin here and to
                    // GetStoreInventoryForAdmin sends the same storeName to both procedures; only
                    // the Get call adds the paging values.
                    p.Add("@StoreName", request.storeName);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountStoreInventoryForAdmin]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                // A failure propagates here instead of returning 0, so a 0 result means the
                // procedure ran and returned 0 or no rows.
                throw;
            }
            return result;
        }

        public List<StoreInventoryForAdmin> GetStoreInventoryForAdmin(RequestStoreInventoryForAdmin request)
        {
            List<StoreInventoryForAdmin> result = new List<StoreInventoryForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // Number and Size are passed through as given. How they select a page, for
                    // example whether Number starts at 0 or 1, is decided inside the procedure.
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@StoreName", request.storeName);
                    result = sqlConection.Query<StoreInventoryForAdmin>(
                        "[dbo].[usp_GetStoreInventoryForAdmin]",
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
        /// Counts one store's rows filtered by productName. It pairs with
        /// GetDetailStoreInventoryForAdmin, which adds number and size from the same request type.
        /// </summary>
        public int CountDetailStoreInventoryForAdmin(RequestDetailStoreInventoryForAdmin request)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@StoreId", request.storeId);
                    p.Add("@ProductName", request.productName);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountDetailStoreInventoryForAdmin]",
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
        /// Returns one page of product lines for a store as a list; when no rows match, the list is
        /// empty.
        /// </summary>
        public List<DetailStoreInventoryForAdmin> GetDetailStoreInventoryForAdmin(RequestDetailStoreInventoryForAdmin request)
        {
            List<DetailStoreInventoryForAdmin> result = new List<DetailStoreInventoryForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@StoreId", request.storeId);
                    p.Add("@ProductName", request.productName);
                    result = sqlConection.Query<DetailStoreInventoryForAdmin>(
                        "[dbo].[usp_GetDetailStoreInventoryForAdmin]",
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
        /// Sends the same two filters as CountDetailStoreInventoryForAdmin but calls
        /// usp_CountDetailStoreInventoryByStoreId. It is the count partner of
        /// GetDetailStoreInventoryByStoreId.
        /// </summary>
        public int CountDetailStoreInventoryByStoreId(RequestDetailStoreInventoryForAdmin request)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@StoreId", request.storeId);
                    p.Add("@ProductName", request.productName);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountDetailStoreInventoryByStoreId]",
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
        /// Uses the same parameters and the same DetailStoreInventoryForAdmin row type as
        /// GetDetailStoreInventoryForAdmin, sent to a different procedure.
        /// </summary>
        public List<DetailStoreInventoryForAdmin> GetDetailStoreInventoryByStoreId(RequestDetailStoreInventoryForAdmin request)
        {
            List<DetailStoreInventoryForAdmin> result = new List<DetailStoreInventoryForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@StoreId", request.storeId);
                    p.Add("@ProductName", request.productName);
                    result = sqlConection.Query<DetailStoreInventoryForAdmin>(
                        "[dbo].[usp_GetDetailStoreInventoryByStoreId]",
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
        /// Sends freeStock, increase and decrease for one storeInventoryId and returns the int that
        /// the procedure selects in its first row, or 0 if it selects nothing. Because it reads a
        /// result set instead of using Execute, the value is whatever the procedure chooses to
        /// return, not an affected-row count.
        /// </summary>
        public int UpdateStockForAdmin(RequestUpdateStockForAdmin request)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@FreeStock", request.freeStock);
                    p.Add("@Increase", request.increase);
                    p.Add("@Decrease", request.decrease);
                    p.Add("@StoreInventoryId", request.storeInventoryId);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_UpdateStockForAdmin]",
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
        /// Returns every inventory line for one store, unpaged, as DetailStoreInventoryReport rows;
        /// an unknown storeId gives an empty list.
        /// </summary>
        public List<DetailStoreInventoryReport> GetDetailStoreInventoryForReport(RequestDetailStoreInventoryForReport request)
        {
            List<DetailStoreInventoryReport> result = new List<DetailStoreInventoryReport>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@StoreId", request.storeId);
                    result = sqlConection.Query<DetailStoreInventoryReport>(
                        "[dbo].[usp_GetDetailStoreInventoryForReport]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                // Rethrows with the stack trace kept, as every method in this class does, so no
                // failure is turned into an empty list or a zero.
                throw;
            }
            return result;
        }
    }
}
