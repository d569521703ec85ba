/*
 * Writes and reads purchase data in SQL Server by calling stored procedures through Dapper, one
 * procedure per method. Every method opens its own SqlConnection from
 * AppSettings.DefaultConnection in a using block, fills a DynamicParameters set from its argument,
 * runs the procedure with no command timeout, and disposes the connection before returning, so
 * calls share no connection, transaction or other state. Writes with nothing to return use Execute
 * and discard its affected-row count, while reads use Query and keep either the first row or the
 * whole result list. Each read that sends @Number and @Size has a Count counterpart that sends the
 * same filter values without those two. Any exception from the connection, the procedure or the
 * row mapping reaches the caller unchanged.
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
    /// <summary>
    /// Stateless data-access class: it holds no fields, so one instance can serve any number of
    /// callers, and every method builds and disposes its own connection. Parameter names in each
    /// method must match the stored procedure's declared parameter names exactly, because Dapper
    /// binds DynamicParameters by name when the command type is StoredProcedure.
    /// </summary>
    public class PurchaseDAL : IPurchaseDAL
    {
        /// <summary>
        /// Inserts a purchase header through usp_SavePurchase and returns the first column of the
        /// first row the procedure selects. The purchase's detail lines are not written here;
        /// SavePurchaseDetail does that one line per call, each on a fresh connection, so the
        /// header and its lines are not grouped in a transaction opened by this class.
        /// </summary>
        public int SavePurchase(Purchases purchase)
        {
            // Stays 0 when the procedure completes but selects no row, because FirstOrDefault on
            // an empty int sequence yields 0 rather than throwing.
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    // Nineteen values are sent, one per purchase field, including the audit pair
                    // of creation and last-modifier time and user; they are copied from the entity
                    // as given, so any timestamp defaulting must already have happened before the
                    // call.
                    var p = new DynamicParameters();
                    p.Add("@UserId", purchase.UserId);
                    p.Add("@GrossAmount", purchase.GrossAmount);
                    p.Add("@NetAmount", purchase.NetAmount);
                    p.Add("@RealPoints", purchase.RealPoints);
                    p.Add("@PromotionPoints", purchase.PromotionPoints);
                    p.Add("@PointsWholesale", purchase.PointsWholesale);
                    p.Add("@Quantity", purchase.Quantity);
                    p.Add("@StoreId", purchase.StoreId);
                    p.Add("@StatusPurchase", purchase.StatusPurchase);
                    p.Add("@ShippingStatus", purchase.ShippingStatus);
                    p.Add("@TypePurchaseId", purchase.TypePurchaseId);
                    p.Add("@Receipt", purchase.Receipt);
                    p.Add("@DocumentReceipt", purchase.DocumentReceipt);
                    p.Add("@TypeDocumentReceipt", purchase.TypeDocumentReceipt);
                    p.Add("@TypePayment", purchase.TypePayment);
                    p.Add("@CreationTime", purchase.CreationTime);
                    p.Add("@LastModifierTime", purchase.LastModifierTime);
                    p.Add("@CreationUser", purchase.CreationUser);
                    p.Add("@LastModifierUser", purchase.LastModifierUser);
                    // Query<int> maps the first column of each returned row to an int;
                    // commandTimeout 0 tells ADO.NET to wait without limit, so a blocked or slow
                    // procedure keeps this thread waiting instead of raising a timeout. Dapper
                    // opens the closed connection itself and closes it again after reading.
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_SavePurchase]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                // The bare throw keeps the original stack trace, so callers see the driver's
                // SqlException or Dapper's mapping error exactly as raised.
                throw;
            }
            // Only reached when the query succeeded; a failure leaves the method through the
            // rethrow above, so the caller never receives a silent 0 for an error.
            return result;
        }

        /// <summary>
        /// Writes one purchase detail line through usp_SavePurchaseDetail, linked to its header
        /// only by the PurchaseId the caller placed on the entity. For a purchase with three
        /// products a caller makes three calls and opens three connections; a failure on the third
        /// leaves the first two already written by this code.
        /// </summary>
        public void SavePurchaseDetail(PurchaseDetail purchaseDetail)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PurchaseId", purchaseDetail.PurchaseId);
                    p.Add("@ProductId", purchaseDetail.ProductId);
                    p.Add("@Quantity", purchaseDetail.Quantity);
                    p.Add("@SubtotalPoints", purchaseDetail.SubtotalPoints);
                    p.Add("@SubtotalGrossAmount", purchaseDetail.SubtotalGrossAmount);
                    p.Add("@SubtotalPointsNetwork", purchaseDetail.SubtotalPointsNetwork);
                    p.Add("@SubtotalNetAmount", purchaseDetail.SubtotalNetAmount);
                    p.Add("@SubtotalPointsWholesale", purchaseDetail.SubtotalPointsWholesale);
                    // Execute returns the affected-row count, which is dropped here, so the caller
                    // gets no signal when the procedure inserts nothing.
                    sqlConection.Execute("[dbo].[usp_SavePurchaseDetail]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the scalar selected by usp_CountPurchasesPendingForUser for one user id, or 0
        /// when the procedure selects no row.
        /// </summary>
        public int CountPurchasesPendingForUser(int userId)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    // FirstOrDefault also covers a result where the procedure selects a NULL,
                    // which Dapper cannot map to a non-nullable int and would raise instead; an
                    // empty result, by contrast, simply gives 0.
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountPurchasesPendingForUser]",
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
        /// Same shape as the pending count but calls usp_CountPurchasesMadeForUser; the only input
        /// is the user id, so the meaning of "made" lives entirely in that procedure.
        /// </summary>
        public int CountPurchasesMadeForUser(int userId)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountPurchasesMadeForUser]",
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
        /// Count counterpart of GetPurchasesByUserId: it sends only request.userId and ignores
        /// request.number and request.size, so the value covers the user's whole filtered set
        /// rather than one page. With 45 matching rows and a size of 10, for example, a caller can
        /// derive five pages from this figure.
        /// </summary>
        public int CountPurchaseByUser(RequestPurchasesByUser request)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", request.userId);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountPurchaseByUser]",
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

        public List<PurchasesByUser> GetPurchasesByUserId(RequestPurchasesByUser request)
        {
            List<PurchasesByUser> result = new List<PurchasesByUser>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@UserId", request.userId);
                    // Query is buffered by default, so every row is read into memory before ToList
                    // and before the using block closes the connection. The empty list created
                    // above is replaced here, and a procedure that selects no rows gives a new
                    // empty list rather than null.
                    result = sqlConection.Query<PurchasesByUser>(
                        "[dbo].[usp_GetPurchasesByUserId]",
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
        /// Count counterpart of GetDetailPurchasesByPurchaseId, sending only the purchase id;
        /// returns 0 when no row comes back.
        /// </summary>
        public int CountDetailPurchaseByPurchase(int purchaseId)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PurchaseId", purchaseId);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountDetailPurchaseByPurchase]",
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

        public List<DetailPurchaseByPurchase> GetDetailPurchasesByPurchaseId(int number, int size, int purchaseId)
        {
            List<DetailPurchaseByPurchase> result = new List<DetailPurchaseByPurchase>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", number);
                    p.Add("@Size", size);
                    p.Add("@PurchaseId", purchaseId);
                    result = sqlConection.Query<DetailPurchaseByPurchase>(
                        "[dbo].[usp_GetDetailPurchasesByPurchaseId]",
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
        /// Removes a purchase through usp_DeletePurchase using only request.purchaseId; whatever
        /// else the procedure removes or checks is decided inside it, and this method reports
        /// nothing back.
        /// </summary>
        public void DeletePurchase(RequestDeletePurchase request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PurchaseId", request.purchaseId);
                    // No affected-row count is inspected, so deleting an id that does not exist
                    // completes without an exception unless the procedure raises one.
                    sqlConection.Execute("[dbo].[usp_DeletePurchase]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the scalar from usp_CountExistPaymentDeposit for one purchase, letting a caller
        /// test for an existing deposit before calling SavePaymentDeposit; the check and the save
        /// run on separate connections, so nothing here stops two callers from both seeing 0 and
        /// both saving.
        /// </summary>
        public int CountExistPaymentDeposit(int purchaseId)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PurchaseId", purchaseId);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountExistPaymentDeposit]",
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
        /// Stores deposit details for a purchase through usp_SavePaymentDeposit: bank, operating
        /// number, image URL, payment date and the four audit fields. The image URL is passed
        /// through as a plain string; any file upload behind it happens outside this method.
        /// </summary>
        public void SavePaymentDeposit(PaymentDepositByPurchaseId paymentDeposit)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PurchaseId", paymentDeposit.PurchaseId);
                    p.Add("@Bank", paymentDeposit.Bank);
                    p.Add("@OperatingNumber", paymentDeposit.OperatingNumber);
                    p.Add("@ImageUrl", paymentDeposit.ImageUrl);
                    p.Add("@PaymentDate", paymentDeposit.PaymentDate);
                    p.Add("@CreationTime", paymentDeposit.CreationTime);
                    p.Add("@LastModifierTime", paymentDeposit.LastModifierTime);
                    p.Add("@CreationUser", paymentDeposit.CreationUser);
                    p.Add("@LastModifierUser", paymentDeposit.LastModifierUser);
                    // The result of Execute is discarded, so a successful return only means the
                    // procedure raised no error.
                    sqlConection.Execute("[dbo].[usp_SavePaymentDeposit]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the single row usp_GetDataForRecalculationPoints returns for a purchase and maps
        /// it to DataForRecalculationPoints.
        /// </summary>
        public DataForRecalculationPoints GetDataForRecalculationPoints(int purchaseId)
        {
            DataForRecalculationPoints result = new DataForRecalculationPoints();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PurchaseId", purchaseId);
                    // When the procedure selects no row, FirstOrDefault returns null and
                    // overwrites the empty instance created above, so callers must check for null
                    // instead of relying on that default object. With several rows only the first
                    // is kept.
                    result = sqlConection.Query<DataForRecalculationPoints>(
                        "[dbo].[usp_GetDataForRecalculationPoints]",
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
        /// Count counterpart of GetPurchaseForAdmin: it sends the same five filters (user id,
        /// purchase id, names and the start and end date strings) without the page values. The
        /// dates travel as strings, so their format and parsing are left to the procedure.
        /// </summary>
        public int CountPurchaseForAdmin(RequestPurchaseForAdmin request)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", request.userId);
                    p.Add("@PurchaseId", request.purchaseId);
                    p.Add("@Names", request.names);
                    p.Add("@StartDateString", request.startDateString);
                    p.Add("@EndDateString", request.endDateString);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountPurchaseForAdmin]",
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

        public List<PurchasesForAdmin> GetPurchaseForAdmin(RequestPurchaseForAdmin request)
        {
            List<PurchasesForAdmin> result = new List<PurchasesForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@UserId", request.userId);
                    p.Add("@PurchaseId", request.purchaseId);
                    p.Add("@Names", request.names);
                    p.Add("@StartDateString", request.startDateString);
                    p.Add("@EndDateString", request.endDateString);
                    result = sqlConection.Query<PurchasesForAdmin>(
                        "[dbo].[usp_GetPurchaseForAdmin]",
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
        /// Loads the single purchase row used for editing, keyed by request.purchaseId only; the
        /// request's page values are not sent here.
        /// </summary>
        public EditPurchaseAdmin GetEditPurchaseForAdmin(RequestEditPurchaseAndDetail request)
        {
            EditPurchaseAdmin result = new EditPurchaseAdmin();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PurchaseId", request.purchaseId);
                    // An unknown purchase id gives null rather than the empty EditPurchaseAdmin
                    // built above, because FirstOrDefault returns the type's default when no row
                    // is selected.
                    result = sqlConection.Query<EditPurchaseAdmin>(
                        "[dbo].[usp_GetEditPurchaseForAdmin]",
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
        /// Count counterpart of GetPurchaseDetailForAdmin; both take the same request type, and
        /// this one sends only its purchase id.
        /// </summary>
        public int CountPurchaseDetailForAdmin(RequestEditPurchaseAndDetail request)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PurchaseId", request.purchaseId);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountPurchaseDetailForAdmin]",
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

        public List<PurchaseDetailForAdmin> GetPurchaseDetailForAdmin(RequestEditPurchaseAndDetail request)
        {
            List<PurchaseDetailForAdmin> result = new List<PurchaseDetailForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@PurchaseId", request.purchaseId);
                    result = sqlConection.Query<PurchaseDetailForAdmin>(
                        "[dbo].[usp_GetPurchaseDetailForAdmin]",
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
        /// Updates a purchase's editable fields through usp_UpdatePurchase: creation time, the
        /// three points values, purchase type, store, payment type and both status fields. Line
        /// items and amounts are not part of this call, so a change in points here is not tied to
        /// any detail rows by this code.
        /// </summary>
        public void UpdatePurchase(RequestUpdatePurchaseAdmin request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // PurchaseId selects the row to change; every other value is sent as given, so
                    // a field the caller leaves at its default is still passed to the procedure.
                    p.Add("@PurchaseId", request.PurchaseId);
                    p.Add("@CreationTime", request.CreationTime);
                    p.Add("@RealPoints", request.RealPoints);
                    p.Add("@PromotionPoints", request.PromotionPoints);
                    p.Add("@PointsWholesale", request.PointsWholesale);
                    p.Add("@TypePurchaseId", request.TypePurchaseId);
                    p.Add("@StoreId", request.StoreId);
                    p.Add("@TypePayment", request.TypePayment);
                    p.Add("@StatusPurchase", request.StatusPurchase);
                    p.Add("@ShippingStatus", request.ShippingStatus);
                    sqlConection.Execute("[dbo].[usp_UpdatePurchase]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads purchases for a report with the admin filters but no page values, so the whole
        /// filtered set is returned in one list. It reuses the PurchasesForAdmin row type, so a
        /// column change in usp_GetPurchaseForReport also has to fit the admin listing's entity.
        /// </summary>
        public List<PurchasesForAdmin> GetPurchaseForReport(RequestPurchaseForReport request)
        {
            List<PurchasesForAdmin> result = new List<PurchasesForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", request.userId);
                    p.Add("@PurchaseId", request.purchaseId);
                    p.Add("@Names", request.names);
                    p.Add("@StartDateString", request.startDateString);
                    p.Add("@EndDateString", request.endDateString);
                    result = sqlConection.Query<PurchasesForAdmin>(
                        "[dbo].[usp_GetPurchaseForReport]",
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
        /// Returns the detail lines for the same report filters in one unpaged list; pairing each
        /// line with its purchase from GetPurchaseForReport is left to the caller, since the two
        /// queries run on separate connections.
        /// </summary>
        public List<DetailPurchasesForReport> GetDetailPurchaseForReport(RequestPurchaseForReport request)
        {
            List<DetailPurchasesForReport> result = new List<DetailPurchasesForReport>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", request.userId);
                    p.Add("@PurchaseId", request.purchaseId);
                    p.Add("@Names", request.names);
                    p.Add("@StartDateString", request.startDateString);
                    p.Add("@EndDateString", request.endDateString);
                    result = sqlConection.Query<DetailPurchasesForReport>(
                        "[dbo].[usp_GetDetailPurchaseForReport]",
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
        /// Reads the single row of purchase information used to build a deposit mail for one
        /// purchase id.
        /// </summary>
        public InformationPurchaseForDepositMail GetInformationForDepositMail(int purchaseId)
        {
            InformationPurchaseForDepositMail result = new InformationPurchaseForDepositMail();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PurchaseId", purchaseId);
                    // As with the other single-row reads, no matching row yields null in place of
                    // the pre-built empty instance, and extra rows beyond the first are dropped.
                    result = sqlConection.Query<InformationPurchaseForDepositMail>(
                        "[dbo].[usp_GetInformationForDepositMail]",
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
        /// Count counterpart of GetPurchasesByWholesale, filtered only by request.storeId.
        /// </summary>
        public int CountPurchasesByWholesale(RequestPurchaseByWholesale request)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@StoreId", request.storeId);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountPurchasesByWholesale]",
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

        public List<PurchasesByWholesale> GetPurchasesByWholesale(RequestPurchaseByWholesale request)
        {
            List<PurchasesByWholesale> result = new List<PurchasesByWholesale>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@StoreId", request.storeId);
                    result = sqlConection.Query<PurchasesByWholesale>(
                        "[dbo].[usp_GetPurchasesByWholesale]",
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
        /// Sends only the purchase id to usp_ApprobeShippingStatusPurchase; the new shipping status
        /// is chosen inside the procedure, unlike UpdatePurchase, which passes ShippingStatus
        /// explicitly.
        /// </summary>
        public void ApprobeShippingStatusPurchase(RequestPurchaseId request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PurchaseId", request.purchaseId);
                    sqlConection.Execute("[dbo].[usp_ApprobeShippingStatusPurchase]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns every row usp_GetPurchasesForTravelPoints selects for one travel-points period
        /// id, mapped to DataForRecalculationTravelPoints; the list is unpaged and may be empty but
        /// never null.
        /// </summary>
        public List<DataForRecalculationTravelPoints> GetPurchasesForTravelPoints(int travelPointsPeriodId)
        {
            List<DataForRecalculationTravelPoints> result = new List<DataForRecalculationTravelPoints>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@TravelPointsPeriodId", travelPointsPeriodId);
                    result = sqlConection.Query<DataForRecalculationTravelPoints>(
                        "[dbo].[usp_GetPurchasesForTravelPoints]",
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
        /// Returns all purchases the procedure selects for one commission period id as
        /// PurchasesForPatronBonus rows, unpaged and fully buffered in memory before the connection
        /// closes.
        /// </summary>
        public List<PurchasesForPatronBonus> GetPurchasesForPatronBonus(int commissionPeriodId)
        {
            List<PurchasesForPatronBonus> result = new List<PurchasesForPatronBonus>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    result = sqlConection.Query<PurchasesForPatronBonus>(
                        "[dbo].[usp_GetPurchasesForPatronBonus]",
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
        /// Same pattern as the patron-bonus read with usp_GetPurchasesForRetirementBonus and its
        /// own row type; only the commission period id is sent.
        /// </summary>
        public List<PurchasesForRetirementBonus> GetPurchasesForRetirementBonus(int commissionPeriodId)
        {
            List<PurchasesForRetirementBonus> result = new List<PurchasesForRetirementBonus>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    result = sqlConection.Query<PurchasesForRetirementBonus>(
                        "[dbo].[usp_GetPurchasesForRetirementBonus]",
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
        /// Returns the rows of usp_GetRecalculationCommissionWholesale for one commission period id
        /// as PurchaseCommissionWholesale items; an empty result gives an empty list.
        /// </summary>
        public List<PurchaseCommissionWholesale> GetRecalculationCommissionWholesale(int commissionPeriodId)
        {
            List<PurchaseCommissionWholesale> result = new List<PurchaseCommissionWholesale>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    result = sqlConection.Query<PurchaseCommissionWholesale>(
                        "[dbo].[usp_GetRecalculationCommissionWholesale]",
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
