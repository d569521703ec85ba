/*
 * Reads store lists and one store's wholesale summary and profile from SQL Server through Dapper
 * stored-procedure calls, and writes profile changes back. Every method opens its own connection
 * from AppSettings.DefaultConnection, disposes it when done and shares no state with the others,
 * so the calls can run in any order.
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
    public class StoreDAL : IStoreDAL
    {
        /// <summary>
        /// Returns every row the procedure yields, mapped by column name onto StoresForShopping; an
        /// empty result gives an empty list, not null.
        /// </summary>
        public List<StoresForShopping> GetStoresForShopping()
        {
            List<StoresForShopping> result = new List<StoresForShopping>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    // A commandTimeout of 0 tells ADO.NET to wait without limit, so a slow
                    // procedure blocks the caller instead of raising a timeout.
                    result = sqlConection.Query<StoresForShopping>(
                        "[dbo].[usp_GetStoresForShopping]",
                        null,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                // Rethrows with the original stack trace, so the caller sees the SQL or connection
                // failure unchanged, and the return below runs only on success.
                throw;
            }
            return result;
        }

        /// <summary>
        /// Has the same shape as GetStoresForShopping and maps to the same StoresForShopping type;
        /// only the procedure it calls differs.
        /// </summary>
        public List<StoresForShopping> GetStoresForAdmin()
        {
            List<StoresForShopping> result = new List<StoresForShopping>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    result = sqlConection.Query<StoresForShopping>(
                        "[dbo].[usp_GetStoresForAdmin]",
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
        /// Takes the first row, mapped to InformationWholesale. If the procedure returns no rows,
        /// FirstOrDefault yields null and that null replaces the object built above, so callers
        /// must check for null.
        /// </summary>
        public InformationWholesale GetIndexInformationWholesale(int storeId)
        {
            InformationWholesale result = new InformationWholesale();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@StoreId", storeId);
                    result = sqlConection.Query<InformationWholesale>(
                        "[dbo].[usp_GetIndexInformationWholesale]",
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
        /// Uses the same one-row pattern, so an unknown storeId gives null rather than an empty
        /// profile.
        /// </summary>
        public InformationWholesaleProfile GetInformationWholesaleProfile(int storeId)
        {
            InformationWholesaleProfile result = new InformationWholesaleProfile();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@StoreId", storeId);
                    result = sqlConection.Query<InformationWholesaleProfile>(
                        "[dbo].[usp_GetInformationWholesaleProfile]",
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
        /// Sends the six request fields as named parameters. The affected-row count that Execute
        /// returns is not kept, so the method gives no sign of how many rows changed.
        /// </summary>
        public void UpdateInformationWholesaleProfile(RequestInformationWholesaleProfile request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@StoreId", request.StoreId);
                    p.Add("@StoreName", request.StoreName);
                    p.Add("@Address", request.Address);
                    p.Add("@Phone", request.Phone);
                    p.Add("@Mail", request.Mail);
                    p.Add("@Ruc", request.Ruc);
                    sqlConection.Execute("[dbo].[usp_UpdateInformationWholesaleProfile]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }
    }
}
