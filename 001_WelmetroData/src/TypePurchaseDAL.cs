/*
 * Lists purchase types through stored procedures: one is filtered by a user id and the other, used
 * when editing a purchase, takes no parameters. Each call opens its own connection and maps the
 * rows onto TypePurchases by column name, so nothing is shared between calls.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Welmetro.Entities;
using Welmetro.Data.Interfaces;
using Welmetro.CrossCutting;

namespace Welmetro.Data
{
    /// <summary>
    /// Lookups for purchase types. Any exception is passed on to the caller.
    /// </summary>
    public class TypePurchaseDAL : ITypePurchaseDAL
    {
        /// <summary>
        /// Only userId is sent, and usp_GetTypePurchase decides how it narrows the list; when the
        /// procedure returns no rows, the result is an empty list, not null.
        /// </summary>
        public List<TypePurchases> GetTypePurchases(int userId)
        {
            List<TypePurchases> typePurchases = new List<TypePurchases>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    // ToList materialises every row before the using block closes the connection,
                    // so the returned list stays usable after the method exits.
                    typePurchases = sqlConection.Query<TypePurchases>(
                        "[dbo].[usp_GetTypePurchase]",
                    p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return typePurchases;
        }

        /// <summary>
        /// Unlike GetTypePurchases, this method takes no user, so the result does not depend on any
        /// input from the caller.
        /// </summary>
        public List<TypePurchases> GetTypePurchasesForEditPurchase()
        {
            List<TypePurchases> typePurchases = new List<TypePurchases>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    typePurchases = sqlConection.Query<TypePurchases>(
                        "[dbo].[usp_GetTypePurchaseForEditPurchase]",
                    null,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return typePurchases;
        }

    }
}
