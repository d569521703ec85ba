/*
 * Lists payment types through two stored procedures that take no parameters, one for the general
 * list and one used when editing a purchase. Each call opens its own connection, maps rows onto
 * TypePayment by column name and returns an empty list rather than null when no rows come back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using System.Data.SqlClient;
using System.Data;
using Welmetro.Entities;
using Welmetro.Data.Interfaces;
using Welmetro.CrossCutting;

namespace Welmetro.Data
{
    /// <summary>
    /// Lookups for payment types. A failure is passed on to the caller.
    /// </summary>
    public class TypePaymentDAL : ITypePaymentDAL
    {
        /// <summary>
        /// Calls uspGetTypeOfPayment, whose name has no underscore after usp, unlike the other
        /// procedures; the string must match the database object exactly.
        /// </summary>
        public List<TypePayment> GetTypePayments()
        {
            List<TypePayment> typePayments = new List<TypePayment>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    // A null parameter object calls the procedure with no arguments, and
                    // commandTimeout 0 lets it run without limit.
                    typePayments = sqlConection.Query<TypePayment>(
                        "[dbo].[uspGetTypeOfPayment]",
                    null,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch(Exception err)
            {
                throw;
            }
            return typePayments;
        }

        /// <summary>
        /// A separate procedure supplies the list used when editing a purchase, so its rows can
        /// differ from those of GetTypePayments.
        /// </summary>
        public List<TypePayment> GetTypePaymentsForEditPurchase()
        {
            List<TypePayment> typePayments = new List<TypePayment>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    typePayments = sqlConection.Query<TypePayment>(
                        "[dbo].[usp_GetTypeOfPaymentForEditPurchase]",
                    null,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return typePayments;
        }
    }
}
