/*
 * Reads and maintains PromotionAmount45 records and related per-user point figures in SQL Server
 * through Dapper. Each method opens its own SqlConnection from AppSettings.DefaultConnection, runs
 * one stored procedure with commandTimeout 0 so the client never times it out, and rethrows any
 * exception unchanged. Reads map rows onto entity types or single scalars. The insert, update and
 * delete calls go through Execute and return nothing. The class keeps no state, so calls need no
 * particular order.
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
    public class PromotionDAL : IPromotionDAL
    {
        /// <summary>
        /// Sends no filter or paging, so every row the procedure returns comes back. Rows are
        /// buffered before the connection closes, and an empty result gives an empty list.
        /// </summary>
        public List<PromotionAmount45> GetPromotionAmount45()
        {
            List<PromotionAmount45> result = new List<PromotionAmount45>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    result = sqlConection.Query<PromotionAmount45>(
                        "[dbo].[usp_GetPromotionAmount45]",
                        null,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).ToList();
                }
            }
            catch (Exception err)
            {
                // The bare throw rethrows the same exception with its stack trace, so the
                // surrounding try adds nothing for callers. Every method in this class follows
                // that pattern.
                throw;
            }
            return result;
        }

        /// <summary>
        /// Returns the first column of the first row, or 0 when the procedure returns nothing.
        /// </summary>
        public int GetCountPromotionAmount45()
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_GetCountPromotionAmount45]",
                        null,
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
        /// Only request.number and request.size are sent, so this admin list takes no filter. Page
        /// values pass through to the procedure unchecked.
        /// </summary>
        public List<PromotionAmount45ForAdmin> GetPromotionAmount45Administrator(RequestPromotionAmount45ForAdmin request)
        {
            List<PromotionAmount45ForAdmin> result = new List<PromotionAmount45ForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    result = sqlConection.Query<PromotionAmount45ForAdmin>(
                        "[dbo].[usp_GetPromotionAmount45Administrator]",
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
        /// Returns null when no promotion matches the id, because FirstOrDefault replaces the
        /// pre-built PromotionAmount45Detail.
        /// </summary>
        public PromotionAmount45Detail GetDetailPromotionAmount45(RequestPromotionAmountId request)
        {
            PromotionAmount45Detail result = new PromotionAmount45Detail();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PromotionAmountId", request.promotionAmountId);
                    result = sqlConection.Query<PromotionAmount45Detail>(
                        "[dbo].[usp_GetDetailPromotionAmount45]",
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
        /// Sends the evaluation and run date ranges as given. This code does not check that a start
        /// date comes before its end date, so any ordering rule is left to the procedure.
        /// </summary>
        public void InsertPromotionAmount45(RequestInsertPromotionAmount45 request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PointsEvaluated", request.PointsEvaluated);
                    p.Add("@Quantity", request.Quantity);
                    p.Add("@StartDatePromotionEvaluation", request.StartDatePromotionEvaluation);
                    p.Add("@EndDatePromotionEvaluation", request.EndDatePromotionEvaluation);
                    p.Add("@StartDatePromotionRun", request.StartDatePromotionRun);
                    p.Add("@EndDatePromotionRun", request.EndDatePromotionRun);
                    p.Add("@Active", request.Active);
                    p.Add("@CreationTime", request.CreationTime);
                    p.Add("@CreationUser", request.CreationUser);
                    // Execute's affected-row count is not returned, so the caller gets no sign of
                    // whether a row was inserted.
                    sqlConection.Execute("[dbo].[usp_InsertPromotionAmount45]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        public void UpdatePromotionAmount45(RequestUpdatePromotionAmount45 request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PromotionAmountId", request.PromotionAmountId);
                    p.Add("@PointsEvaluated", request.PointsEvaluated);
                    p.Add("@Quantity", request.Quantity);
                    p.Add("@StartDatePromotionEvaluation", request.StartDatePromotionEvaluation);
                    p.Add("@EndDatePromotionEvaluation", request.EndDatePromotionEvaluation);
                    p.Add("@StartDatePromotionRun", request.StartDatePromotionRun);
                    p.Add("@EndDatePromotionRun", request.EndDatePromotionRun);
                    p.Add("@Active", request.Active);
                    p.Add("@LastModifierTime", request.LastModifierTime);
                    p.Add("@LastModifierUser", request.LastModifierUser);
                    sqlConection.Execute("[dbo].[usp_UpdatePromotionAmount45]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes the id inside a RequestPromotionAmountId, the same request type
        /// GetDetailPromotionAmount45 uses. A null request throws before the procedure runs, and
        /// nothing is returned to show whether a row was deleted.
        /// </summary>
        public void DeletePromotionAmount45(RequestPromotionAmountId request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PromotionAmountId", request.promotionAmountId);
                    sqlConection.Execute("[dbo].[usp_DeletePromotionAmount45]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Reads one double for a promotion and user pair. No row gives 0.0, which cannot be told
        /// apart from zero points.
        /// </summary>
        public double GetPointsForPromotionAmount45(int promotionAmountId, int userId)
        {
            double result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PromotionAmountId", promotionAmountId);
                    p.Add("@UserId", userId);
                    result = sqlConection.Query<double>(
                        "[dbo].[usp_GetPointsForPromotionAmount45]",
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
        /// Takes the same promotion and user parameters as GetPointsForPromotionAmount45 but reads
        /// an int. No row gives 0.
        /// </summary>
        public int GetQuantityProductsPromotionAmountByUser(int promotionAmountId, int userId)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@PromotionAmountId", promotionAmountId);
                    p.Add("@UserId", userId);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_GetQuantityProductsPromotionAmountByUser]",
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
        /// Collects the first column of each returned row as an int list. An empty result gives an
        /// empty list, not null.
        /// </summary>
        public List<int> GetProductsIncludePromotion45()
        {
            List<int> result = new List<int>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_GetProductsIncludePromotion45]",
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
        /// Takes the first row only. With no row, FirstOrDefault returns null, replacing the
        /// pre-built AdditionalScorePromotion, so callers must check for null.
        /// </summary>
        public AdditionalScorePromotion GetAdditionalScorePromotion()
        {
            AdditionalScorePromotion result = new AdditionalScorePromotion();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    result = sqlConection.Query<AdditionalScorePromotion>(
                        "[dbo].[usp_GetAdditionalScorePromotion]",
                        null,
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
        /// Reads one double for the user from usp_GetPointsUserByCurrentPeriod. No row gives 0.0.
        /// </summary>
        public double GetPointsUserByCurrentPeriod(int userId)
        {
            double result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    result = sqlConection.Query<double>(
                        "[dbo].[usp_GetPointsUserByCurrentPeriod]",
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
