/*
 * Reads package and client data from SQL Server through Dapper. Each method opens its own
 * connection from AppSettings.DefaultConnection, runs one stored procedure with commandTimeout 0
 * so the client never times it out, and disposes the connection before it returns. The class keeps
 * no fields, so the methods share no state and can be called in any order.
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
    public class PackageDAL : IPackageDAL
    {
        public List<PackageForUserEdit> GetAllPackagesForUserEdit()
        {
            List<PackageForUserEdit> result = new List<PackageForUserEdit>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    // Dapper buffers rows by default, so the list is fully read before the using
                    // block closes the connection. An empty result gives an empty list, never
                    // null.
                    result = sqlConection.Query<PackageForUserEdit>(
                        "[dbo].[usp_GetAllPackagesForUserEdit]",
                        null,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                // A bare throw rethrows the caught exception with its original stack trace, so
                // callers see the database error unchanged.
                throw;
            }
            return result;
        }

        public double GetDiscountClient(int userId)
        {
            double result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    // FirstOrDefault yields 0 when the procedure returns no row, so an unknown
                    // user reads the same as a zero discount.
                    result = sqlConection.Query<double>(
                        "[dbo].[usp_GetDiscountClient]",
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

        public int GetPackageIdClient(int userId)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    // Returns 0 when no row comes back, and callers cannot tell that apart from a
                    // stored value of 0.
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_GetPackageIdClient]",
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
    }
}
