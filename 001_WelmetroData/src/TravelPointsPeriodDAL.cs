/*
 * Reads and writes travel-point periods through stored procedures. It covers a user-side lookup of
 * period ids, a dropdown list, a filtered and paged admin list with a matching count, a detail
 * fetch by id, insert, update and a fetch of the active period. Each method builds its own
 * connection and Dapper parameters, so nothing carries over between calls. Single-row reads return
 * null when nothing matches, and list reads return an empty list.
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
    /// Same pattern as the other DAL classes: one connection per call, no command timeout, and
    /// exceptions passed on to the caller.
    /// </summary>
    public class TravelPointsPeriodDAL : ITravelPointsPeriodDAL
    {
        /// <summary>
        /// Returns bare integers from the procedure's first column. An empty list means that no rows
        /// matched.
        /// </summary>
        public List<int> GetTravelPointsPeriodForUser()
        {
            List<int> travelPointsPeriods = new List<int>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    // Passing null as the parameter object sends no parameters, so the procedure
                    // picks the periods without any input from this call.
                    travelPointsPeriods = sqlConection.Query<int>(
                        "[dbo].[usp_GetTravelPointsPeriodForUser]",
                    null,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return travelPointsPeriods;
        }

        /// <summary>
        /// Rows for a period dropdown are mapped by column name onto TravelPointsPeriodDropDown,
        /// and a procedure that returns no rows gives an empty list.
        /// </summary>
        public List<TravelPointsPeriodDropDown> GetTravelPointsPeriodDropDown()
        {
            List<TravelPointsPeriodDropDown> travelPointsPeriods = new List<TravelPointsPeriodDropDown>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    travelPointsPeriods = sqlConection.Query<TravelPointsPeriodDropDown>(
                        "[dbo].[usp_GetTravelPointsPeriodDropDown]",
                    null,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return travelPointsPeriods;
        }

        /// <summary>
        /// The filter must match the one used in GetTravelPointsPeriodForAdmin so paging totals
        /// agree. The method returns 0 when there are no rows.
        /// </summary>
        public int CountTravelPointsPeriodForAdmin(RequestTravelPointsPeriodForAdmin request)
        {
            int count = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // Only @PeriodName is sent, the same filter the page query uses; because
                    // @Number and @Size are left out, the result is the full total.
                    p.Add("@PeriodName", request.periodName);
                    count = sqlConection.Query<int>(
                        "[dbo].[usp_CountTravelPointsPeriodForAdmin]",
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
        /// This is the page query paired with CountTravelPointsPeriodForAdmin: a caller with a
        /// count of 23 and a size of 10 gets 3 pages, but how number maps to an offset is left to
        /// the procedure.
        /// </summary>
        public List<TravelPointsPeriodForAdmin> GetTravelPointsPeriodForAdmin(RequestTravelPointsPeriodForAdmin request)
        {
            List<TravelPointsPeriodForAdmin> travelPointsPeriods = new List<TravelPointsPeriodForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // Dapper binds these by name, so the order of the Add calls does not matter.
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@PeriodName", request.periodName);
                    travelPointsPeriods = sqlConection.Query<TravelPointsPeriodForAdmin>(
                        "[dbo].[usp_GetTravelPointsPeriodForAdmin]",
                    p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return travelPointsPeriods;
        }

        /// <summary>
        /// With no matching period, FirstOrDefault gives null.
        /// </summary>
        public DetailTravelPointsPeriodForAdmin GetDetailTravelPointsPeriodForAdmin(RequestTravelPointsPeriodId request)
        {
            // The query result overwrites this instance, so callers must handle null rather than
            // an empty object.
            DetailTravelPointsPeriodForAdmin detailTravelPointsPeriod = new DetailTravelPointsPeriodForAdmin();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // Only the id is read from the request; no other field of it reaches the
                    // procedure.
                    p.Add("@TravelPointsPeriodId", request.TravelPointsPeriodId);
                    detailTravelPointsPeriod = sqlConection.Query<DetailTravelPointsPeriodForAdmin>(
                        "[dbo].[usp_GetDetailTravelPointsPeriodForAdmin]",
                    p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return detailTravelPointsPeriod;
        }

        /// <summary>
        /// Every field of the request is passed through, including creationTime and creationUser,
        /// so the audit values come from the caller and are not set here.
        /// </summary>
        public void InsertTravelPointsPeriod(RequestInsertTravelPointsPeriod request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PeriodName", request.periodName);
                    p.Add("@MinimumPoints", request.minimumPoints);
                    // Dates go to the server as given, and this method does not check that
                    // startDate comes before endDate.
                    p.Add("@StartDate", request.startDate);
                    p.Add("@EndDate", request.endDate);
                    p.Add("@Status", request.status);
                    p.Add("@CreationTime", request.creationTime);
                    p.Add("@CreationUser", request.creationUser);
                    // Execute returns only a row count, which is dropped, so the caller gets
                    // neither the new period's id nor confirmation of the insert from this method.
                    sqlConection.Execute("[dbo].[usp_InsertTravelPointsPeriod]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// The period to change is picked by request.travelPointsPeriodId, and the caller supplies
        /// the modification time and user along with the new values.
        /// </summary>
        public void UpdateTravelPointsPeriod(RequestUpdateTravelPointsPeriod request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@TravelPointsPeriodId", request.travelPointsPeriodId);
                    p.Add("@PeriodName", request.periodName);
                    p.Add("@MinimumPoints", request.minimumPoints);
                    p.Add("@StartDate", request.startDate);
                    p.Add("@EndDate", request.endDate);
                    p.Add("@Status", request.status);
                    p.Add("@LastModifierTime", request.lastModifierTime);
                    p.Add("@LastModifierUset", request.lastModifierUset);
                    sqlConection.Execute("[dbo].[usp_UpdateTravelPointsPeriod]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// The result is null when usp_GetTravelPointsPeriodActive returns no row.
        /// </summary>
        public TravelPointsPeriod GetTravelPointsPeriodActive()
        {
            // FirstOrDefault replaces this instance; if the procedure returns several rows, only
            // the first is used.
            TravelPointsPeriod travelPointsPeriod = new TravelPointsPeriod();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    travelPointsPeriod = sqlConection.Query<TravelPointsPeriod>(
                        "[dbo].[usp_GetTravelPointsPeriodActive]",
                    null,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                throw;
            }
            return travelPointsPeriod;
        }
    }
}
