/*
 * Persists and reads wholesale orders through stored procedures, using a fresh SqlConnection from
 * AppSettings.DefaultConnection for each call. Writes build DynamicParameters and call Execute.
 * SaveWholesaleOrder and the count methods read one int with Query<int>().FirstOrDefault(), and
 * the list methods map rows onto entity types with Query<T>().ToList(). An order takes two kinds
 * of calls, one header save and then one detail save per line. No transaction is opened here, so
 * each call commits on its own.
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
    public class OrderWholesaleDAL : IOrderWholesaleDAL
    {
        /// <summary>
        /// Sends the order header and returns the first column of the first row the procedure
        /// selects. If the procedure selects no rows, FirstOrDefault leaves the result at 0.
        /// </summary>
        public int SaveWholesaleOrder(OrderWholesale orderWholesale)
        {
            int result = 0;
            try
            {
                // Every call in this class uses commandTimeout 0, so a blocked procedure waits
                // without a client-side limit.
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // These names must match the procedure's parameter names, because Dapper does
                    // not check them before SQL Server runs the call.
                    p.Add("@WarehouseId", orderWholesale.WarehouseId);
                    p.Add("@GrossAmount", orderWholesale.GrossAmount);
                    p.Add("@NetAmount", orderWholesale.NetAmount);
                    p.Add("@Quantity", orderWholesale.Quantity);
                    p.Add("@StoreId", orderWholesale.StoreId);
                    p.Add("@StatusPurchase", orderWholesale.StatusPurchase);
                    p.Add("@ShippingStatus", orderWholesale.ShippingStatus);
                    p.Add("@TypePurchaseWholesaleId", orderWholesale.TypePurchaseWholesaleId);
                    p.Add("@TypePayment", orderWholesale.TypePayment);
                    p.Add("@PaymentDate", orderWholesale.PaymentDate);
                    p.Add("@CreationTime", orderWholesale.CreationTime);
                    p.Add("@LastModifierTime", orderWholesale.LastModifierTime);
                    p.Add("@CreationUser", orderWholesale.CreationUser);
                    p.Add("@LastModifierUser", orderWholesale.LastModifierUser);
                    // Query is used instead of Execute because the selected value is needed;
                    // Execute would only return an affected-row count.
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_SaveWholesaleOrder]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                // The bare throw keeps the original stack trace.
                throw;
            }
            return result;
        }

        /// <summary>
        /// Writes one detail line. The warehouse comes from the warehouseId argument, not the
        /// detail object, and nothing here compares it with the header's WarehouseId.
        /// </summary>
        public void SaveWholesaleOrderDetail(OrderWholesaleDetail orderWholesaleDetail, int warehouseId)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@WholesaleOrderId", orderWholesaleDetail.WholesaleOrderId);
                    p.Add("@ProductId", orderWholesaleDetail.ProductId);
                    p.Add("@Quantity", orderWholesaleDetail.Quantity);
                    p.Add("@SubtotalGrossAmount", orderWholesaleDetail.SubtotalGrossAmount);
                    p.Add("@SubtotalNetAmount", orderWholesaleDetail.SubtotalNetAmount);
                    p.Add("@WarehouseId", warehouseId);
                    sqlConection.Execute("[dbo].[usp_SaveWholesaleOrderDetail]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Only storeId is sent. GetWholesaleOrderHistorical takes the same request type and also
        /// forwards number and size.
        /// </summary>
        public int CountWholesaleOrderHistorical(RequestOrderWholesaleByStore request)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@StoreId", request.storeId);
                    // FirstOrDefault gives 0 when the procedure returns no row.
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountWholesaleOrderHistorical]",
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

        public List<OrderWholesaleHistorical> GetWholesaleOrderHistorical(RequestOrderWholesaleByStore request)
        {
            List<OrderWholesaleHistorical> result = new List<OrderWholesaleHistorical>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@StoreId", request.storeId);
                    // Dapper matches columns to OrderWholesaleHistorical properties by name;
                    // unmatched columns are skipped and unmatched properties keep their defaults.
                    result = sqlConection.Query<OrderWholesaleHistorical>(
                        "[dbo].[usp_GetWholesaleOrderHistorical]",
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
        /// Applies the same three filters as GetWholesaleOrderForAdmin without its paging values.
        /// The date bounds travel as the request's strings and are not parsed here.
        /// </summary>
        public int GetCountWholesaleOrderForAdmin(RequestOrderWholesaleByAdmin request)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // If storeName or a date string is null, Dapper sends it as SQL NULL.
                    p.Add("@StoreName", request.storeName);
                    p.Add("@StartDateString", request.startDateString);
                    p.Add("@EndDateString", request.endDateString);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_GetCountWholesaleOrderForAdmin]",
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

        public List<OrderWholesaleForAdmin> GetWholesaleOrderForAdmin(RequestOrderWholesaleByAdmin request)
        {
            List<OrderWholesaleForAdmin> result = new List<OrderWholesaleForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@StoreName", request.storeName);
                    p.Add("@StartDateString", request.startDateString);
                    p.Add("@EndDateString", request.endDateString);
                    // ToList buffers every row before the using block closes the connection, so no
                    // matches gives an empty list.
                    result = sqlConection.Query<OrderWholesaleForAdmin>(
                        "[dbo].[usp_GetWholesaleOrderForAdmin]",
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
        /// Counts the lines of one order and sends only wholesaleOrderId, not number or size.
        /// </summary>
        public int GetCountDetailWholesaleOrder(RequestOrderWholesaleDetailByOrderWholesaleId request)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@WholesaleOrderId", request.wholesaleOrderId);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_GetCountDetailWholesaleOrder]",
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

        public List<OrderWholesaleDetailByWholesaleOrderId> GetDetailWholesaleOrder(RequestOrderWholesaleDetailByOrderWholesaleId request)
        {
            List<OrderWholesaleDetailByWholesaleOrderId> result = new List<OrderWholesaleDetailByWholesaleOrderId>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@WholesaleOrderId", request.wholesaleOrderId);
                    result = sqlConection.Query<OrderWholesaleDetailByWholesaleOrderId>(
                        "[dbo].[usp_GetDetailWholesaleOrder]",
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
        /// Issues a single call with the order id, so any effect on the order's detail or payment
        /// rows happens in the database.
        /// </summary>
        public void DeleteOrderWholesale(RequestOrderWholesaleId request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@WholesaleOrderId", request.wholesaleOrderId);
                    // The affected-row count from Execute is discarded, so this method cannot tell
                    // whether any row changed.
                    sqlConection.Execute("[dbo].[usp_DeleteOrderWholesale]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends only the order id, with no user or timestamp, so no audit values are supplied from
        /// here.
        /// </summary>
        public void ApproveOrderWholesale(RequestOrderWholesaleId request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@WholesaleOrderId", request.wholesaleOrderId);
                    sqlConection.Execute("[dbo].[usp_ApproveOrderWholesale]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Records a deposit for one order by passing nine values straight from
        /// PaymentDepositoWholesale, including the creation and modification stamps, which nothing
        /// here fills in.
        /// </summary>
        public void SavePaymentDepositWholesale(PaymentDepositoWholesale paymentDeposit)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@WholesaleOrderId", paymentDeposit.wholesaleOrderId);
                    p.Add("@PaymentDate", paymentDeposit.paymentDate);
                    p.Add("@Bank", paymentDeposit.bank);
                    // The URL is stored as given; no file is read or uploaded here.
                    p.Add("@ImageUrl", paymentDeposit.imageUrl);
                    p.Add("@OperatingNumber", paymentDeposit.operatingNumber);
                    p.Add("@CreationTime", paymentDeposit.creationTime);
                    p.Add("@LastModifierTime", paymentDeposit.lastModifierTime);
                    p.Add("@CreationUser", paymentDeposit.creationUser);
                    p.Add("@LastModifierUser", paymentDeposit.lastModifierUser);
                    sqlConection.Execute("[dbo].[usp_SavePaymentDepositWholesale]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Calls usp_ApproveShippingStatus with only the order id, so its whole effect lies in that
        /// procedure.
        /// </summary>
        public void ApproveShippingStatus(RequestOrderWholesaleId request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@WholesaleOrderId", request.wholesaleOrderId);
                    sqlConection.Execute("[dbo].[usp_ApproveShippingStatus]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                // As in the other methods, the bare throw hands the failure to the caller with its
                // stack intact.
                throw;
            }
        }
    }
}
