/*
 * Wraps each travel-points stored procedure in a method of its own. Every call opens a fresh
 * SqlConnection from AppSettings.DefaultConnection, binds its arguments as named Dapper
 * parameters, runs the procedure with no time limit and closes the connection when the using block
 * ends. Writes go through Execute and return nothing, while reads map result rows onto entity
 * types by column name. The admin count and page methods send the same three filters, so callers
 * pair them with one request object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welmetro.Entities;
using Dapper;
using System.Data.SqlClient;
using System.Data;
using Welmetro.Data.Interfaces;
using Welmetro.Entities.Request;
using Welmetro.CrossCutting;

namespace Welmetro.Data
{
    /// <summary>
    /// The class has no fields, so each call stands alone and one instance can serve any number of
    /// callers; all persistence rules live in the procedures it names.
    /// </summary>
    public class TravelPointsDAL : ITravelPointsDAL
    {
        /// <summary>
        /// Runs usp_SaveUserTravelPoints for one user in one period. Any exception is passed on to
        /// the caller.
        /// </summary>
        public void SaveUserTravelPoints(int travelPointsPeriodId, int userId)
        {
            // The catch only rethrows, and a bare throw keeps the original stack trace, so a
            // SqlException reaches the caller unchanged; the same pattern repeats in every method
            // below.
            try
            {
                // The using block disposes the connection even when Execute throws, which hands it
                // back to the ADO.NET pool; Dapper opens the closed connection itself for the
                // call.
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    // Parameter names must match the procedure's declared parameters exactly, and
                    // DynamicParameters infers the SQL type from the CLR value, int for both here.
                    var p = new DynamicParameters();
                    p.Add("@TravelPointsPeriodId", travelPointsPeriodId);
                    p.Add("@UserId", userId);
                    // A commandTimeout of 0 makes ADO.NET wait without limit, so a slow save
                    // blocks this thread until the server finishes; the affected-row count that
                    // Execute returns is dropped.
                    sqlConection.Execute("[dbo].[usp_SaveUserTravelPoints]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike UpdateTravelPointsByPeriod, no period id is sent, so the procedure alone decides
        /// which period counts as active.
        /// </summary>
        public void UpdateTravelPointsByPeriodActive(int userId, Double realPoints)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    // realPoints is a double, so Dapper sends it as a float parameter, and any
                    // rounding to the column's type happens on the server.
                    p.Add("@RealPoints", realPoints);
                    sqlConection.Execute("[dbo].[usp_UpdateTravelPointsByPeriodActive]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Clears the points stored under one period. Errors are passed on, so a recalculation stops
        /// when the clear did not run.
        /// </summary>
        public void CleanTravelPointsByTravelPointsPeriodId(int travelPointsPeriodId)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // No user id is sent, so the procedure alone decides which rows of the period
                    // are cleared.
                    p.Add("@TravelPointsPeriodId", travelPointsPeriodId);
                    sqlConection.Execute("[dbo].[usp_CleanTravelPointsByTravelPointsPeriodId]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        public void UpdateTravelPointsByPeriod(int userId, Double realPoints, int travelPointsPeriodId)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    p.Add("@RealPoints", realPoints);
                    p.Add("@TravelPointsPeriodId", travelPointsPeriodId);
                    sqlConection.Execute("[dbo].[usp_UpdateTravelPointsByPeriod]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// When the procedure returns no row, FirstOrDefault gives null; a failed query throws.
        /// </summary>
        public TravelPointsByUser GetTravelPointsByUser(int userId)
        {
            // The query result replaces this instance, so a caller must check for null rather than
            // expect an empty object.
            TravelPointsByUser travelPointsByUser = new TravelPointsByUser();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    // Only the first row is mapped; Query buffers by default, so any further rows
                    // are read and then dropped.
                    travelPointsByUser = sqlConection.Query<TravelPointsByUser>(
                        "[dbo].[usp_GetTravelPointsByUser]",
                    p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return travelPointsByUser;
        }

        /// <summary>
        /// The filters must stay identical to those in GetTravelPointsForAdmin so that the total
        /// matches the paged rows. The method returns 0 for no matches and throws on failure.
        /// </summary>
        public int GetCountTravelPointsForAdmin(RequestTravelPointsForAdmin request)
        {
            int count = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // request.names is passed as given, even when null, and the procedure decides
                    // how an empty filter behaves.
                    p.Add("@UserId", request.userId);
                    p.Add("@Names", request.names);
                    p.Add("@TravelPointsPeriodId", request.travelPointsPeriodId);
                    // The count procedure gets no @Number or @Size, so the total covers every
                    // filtered row and not one page; for example 45 matches with a size of 10
                    // still return 45.
                    count = sqlConection.Query<int>(
                        "[dbo].[usp_GetCountTravelPointsForAdmin]",
                    p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return count;
        }


        /// <summary>
        /// Pages are driven by request.number and request.size. How they map to an offset is
        /// decided inside usp_GetTravelPointsForAdmin. A failure is passed on to the caller.
        /// </summary>
        public List<TravelPointsForAdmin> GetTravelPointsForAdmin(RequestTravelPointsForAdmin request)
        {
            List<TravelPointsForAdmin> travelPointsForAdmins = new List<TravelPointsForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // Dapper binds by name, so the order of these Add calls does not matter; only
                    // the names must match.
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@UserId", request.userId);
                    p.Add("@Names", request.names);
                    p.Add("@TravelPointsPeriodId", request.travelPointsPeriodId);
                    // Rows map onto TravelPointsForAdmin by column name, so columns without a
                    // matching property are ignored and properties without a column keep their
                    // defaults.
                    travelPointsForAdmins = sqlConection.Query<TravelPointsForAdmin>(
                        "[dbo].[usp_GetTravelPointsForAdmin]",
                    p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return travelPointsForAdmins;
        }

        /// <summary>
        /// Takes only a period id with no paging, so the whole result for the period is loaded into
        /// one list, in the same TravelPointsForAdmin shape as the admin grid.
        /// </summary>
        public List<TravelPointsForAdmin> GetReportTravelPoints(int travelPointsPeriodId)
        {
            List<TravelPointsForAdmin> travelPointsForAdmins = new List<TravelPointsForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@TravelPointsPeriodId", travelPointsPeriodId);
                    // A period with no rows gives an empty list, not null, because ToList over no
                    // rows returns a list with zero items.
                    travelPointsForAdmins = sqlConection.Query<TravelPointsForAdmin>(
                        "[dbo].[usp_GetReportTravelPoints]",
                    p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return travelPointsForAdmins;
        }
    }
}
