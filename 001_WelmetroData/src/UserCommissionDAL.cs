/*
 * Stores and reads per-user commission records and runs period-by-period bonus work through SQL
 * Server stored procedures via Dapper. The bonus methods form families for patron, retirement,
 * RTI, team and school bonuses. Each family has a Clean call keyed by commission period, Get calls
 * that return network, evaluation or rule rows, and Update or Insert calls that write amounts
 * back. Every method opens and disposes its own connection and rethrows failures unchanged. No two
 * calls share a transaction, so a Clean followed by several Updates is not atomic.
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
    public class UserCommissionDAL : IUserCommissionDAL
    {
        /// <summary>
        /// Inserts one commission row from the entity's nine fields. CreationTime and the other
        /// audit values are sent exactly as the caller set them, none is filled in here, and the
        /// affected-row count from Execute is dropped.
        /// </summary>
        public void RegisterUserCommission(UserCommission userCommission)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userCommission.UserId);
                    p.Add("@CommissionPeriodId", userCommission.CommissionPeriodId);
                    p.Add("@PatronBonus", userCommission.PatronBonus);
                    p.Add("@RetirementBonus", userCommission.RetirementBonus);
                    p.Add("@RtiBonus", userCommission.RtiBonus);
                    p.Add("@CreationTime", userCommission.CreationTime);
                    p.Add("@LastModifierTime", userCommission.LastModifierTime);
                    p.Add("@CreationUser", userCommission.CreationUser);
                    p.Add("@LastModifierUser", userCommission.LastModifierUser);
                    // A commandTimeout of 0 means the command waits without limit; every call in
                    // this class sets it the same way.
                    sqlConection.Execute("[dbo].[usp_RegisterUserCommission]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                // Rethrows unchanged, keeping the original stack trace so callers see the real SQL
                // error.
                throw;
            }
        }

        /// <summary>
        /// Returns the first column of the first row as a double. No rows gives 0, which callers
        /// cannot tell apart from a real zero amount.
        /// </summary>
        public double GetCommissionToBeCollected(int userId)
        {
            double result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    // Dapper opens the closed connection for the query and closes it afterwards,
                    // and the using block disposes it even when the query throws.
                    result = sqlConection.Query<double>(
                        "[dbo].[usp_GetCommissionToBeCollected]",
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
        /// Fetches one commission summary for a user and period. When no row matches, the result is
        /// null, which replaces the empty object created above, so callers must check before
        /// reading fields.
        /// </summary>
        public CommissionByUser GetCommissionByUser(int userId, int commissionPeriodId)
        {
            CommissionByUser result = new CommissionByUser();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    result = sqlConection.Query<CommissionByUser>(
                        "[dbo].[usp_GetCommissionByUser]",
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
        /// Lists all commission rows for a user in the order the procedure returns them. A user
        /// with none gets an empty list, never null.
        /// </summary>
        public List<HistoricalCommission> GetHistoricalCommissionByUser(int userId)
        {
            List<HistoricalCommission> result = new List<HistoricalCommission>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    result = sqlConection.Query<HistoricalCommission>(
                        "[dbo].[usp_GetHistoricalCommissionByUser]",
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
        /// Takes a commission id rather than a user id and returns that commission's patron-bonus
        /// detail rows, or an empty list if there are none.
        /// </summary>
        public List<DetailPatronBonus> GetDetailPatronBonus(int commissionId)
        {
            List<DetailPatronBonus> result = new List<DetailPatronBonus>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionId", commissionId);
                    result = sqlConection.Query<DetailPatronBonus>(
                        "[dbo].[usp_GetDetailPatronBonus]",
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
        /// Although its name ends in ByUser, it is keyed only by commissionId, like
        /// GetDetailPatronBonus.
        /// </summary>
        public List<DetailRetirementBonus> GetDetailRetirementBonusByUser(int commissionId)
        {
            List<DetailRetirementBonus> result = new List<DetailRetirementBonus>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionId", commissionId);
                    result = sqlConection.Query<DetailRetirementBonus>(
                        "[dbo].[usp_GetDetailRetirementBonusByUser]",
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
        /// Takes only the period id and carries no user id, so any narrowing beyond the period is
        /// up to the procedure. It returns nothing and drops the affected-row count.
        /// </summary>
        public void CleanPatronBonusByPeriod(int commissionPeriodId)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    sqlConection.Execute("[dbo].[usp_CleanPatronBonusByPeriod]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Only reads. Any patron-bonus arithmetic on these rows happens in the caller, and
        /// UpdatePatronBonusByPeriod is the write path that takes per-level amounts for the same
        /// UserId and CommissionPeriodId.
        /// </summary>
        public List<UserNetworkForPatronBonus> GetUserNetworkForPatronBonus(int userId, int commissionPeriodId)
        {
            List<UserNetworkForPatronBonus> result = new List<UserNetworkForPatronBonus>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    // ToList reads all rows into the list before the using block closes the
                    // connection.
                    result = sqlConection.Query<UserNetworkForPatronBonus>(
                        "[dbo].[usp_GetUserNetworkForPatronBonus]",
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
        /// Sends seven level values and a PatronBonus total for one UserId and CommissionPeriodId.
        /// No arithmetic happens here, so the total reaches the procedure exactly as the caller
        /// computed it.
        /// </summary>
        public void UpdatePatronBonusByPeriod(DataForUpdatePatronBonus data)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Level1", data.Level1);
                    p.Add("@Level2", data.Level2);
                    p.Add("@Level3", data.Level3);
                    p.Add("@Level4", data.Level4);
                    p.Add("@Level5", data.Level5);
                    p.Add("@Level6", data.Level6);
                    p.Add("@Level7", data.Level7);
                    p.Add("@CommissionPeriodId", data.CommissionPeriodId);
                    p.Add("@UserId", data.UserId);
                    p.Add("@PatronBonus", data.PatronBonus);
                    // Execute returns the affected-row count, which is discarded here, so the
                    // caller cannot confirm that a row existed for this user and period.
                    sqlConection.Execute("[dbo].[usp_UpdatePatronBonusByPeriod]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Period-wide clean for the retirement-bonus family, with the same shape as
        /// CleanPatronBonusByPeriod.
        /// </summary>
        public void CleanRetirementBonusByPeriod(int commissionPeriodId)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    sqlConection.Execute("[dbo].[usp_CleanRetirementBonusByPeriod]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Read side of the retirement-bonus family for one user and period; an empty list means
        /// the procedure returned no network rows.
        /// </summary>
        public List<UserNetworkForRetirementBonus> GetUserNetworkForRetirementBonus(int userId, int commissionPeriodId)
        {
            List<UserNetworkForRetirementBonus> result = new List<UserNetworkForRetirementBonus>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    result = sqlConection.Query<UserNetworkForRetirementBonus>(
                        "[dbo].[usp_GetUserNetworkForRetirementBonus]",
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
        /// Works like UpdatePatronBonusByPeriod but sends ten level values, Level1 through Level10,
        /// plus the period, the user and the RetirementBonus total. The parameter names must match
        /// the procedure's exactly, because stored-procedure parameters are bound by name.
        /// </summary>
        public void UpdateRetirementBonusByPeriod(DataForUpdateRetirementBonus data)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Level1", data.Level1);
                    p.Add("@Level2", data.Level2);
                    p.Add("@Level3", data.Level3);
                    p.Add("@Level4", data.Level4);
                    p.Add("@Level5", data.Level5);
                    p.Add("@Level6", data.Level6);
                    p.Add("@Level7", data.Level7);
                    p.Add("@Level8", data.Level8);
                    p.Add("@Level9", data.Level9);
                    p.Add("@Level10", data.Level10);
                    p.Add("@CommissionPeriodId", data.CommissionPeriodId);
                    p.Add("@UserId", data.UserId);
                    p.Add("@RetirementBonus", data.RetirementBonus);
                    sqlConection.Execute("[dbo].[usp_UpdateRetirementBonusByPeriod]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Period-wide clean for the RTI bonus, taking only the period id.
        /// </summary>
        public void CleanRTIBonusByPeriod(int commissionPeriodId)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    sqlConection.Execute("[dbo].[usp_CleanRTIBonusByPeriod]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike the patron and retirement families, the RTI update takes only the period id and
        /// no amounts, so no per-user values are computed or sent from C#.
        /// </summary>
        public void UpdateRTIBonusByPeriod(int commissionPeriodId)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    sqlConection.Execute("[dbo].[usp_UpdateRTIBonusByPeriod]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Counts admin commission rows filtered by userId, commissionPeriodId and names.
        /// GetCommissionForAdmin sends the same three filters, so one request object serves both
        /// calls for a page.
        /// </summary>
        public int CountCommissionForAdmin(RequestUserCommissionForAdmin request)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", request.userId);
                    p.Add("@CommissionPeriodId", request.commissionPeriodId);
                    p.Add("@Names", request.names);
                    // An empty result set gives 0 rather than an error.
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountCommissionForAdmin]",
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
        /// Returns one page. Number and Size go to the procedure unchanged, so the page arithmetic
        /// and its base are decided there.
        /// </summary>
        public List<UserCommissionForAdmin> GetCommissionForAdmin(RequestUserCommissionForAdmin request)
        {
            List<UserCommissionForAdmin> result = new List<UserCommissionForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@UserId", request.userId);
                    p.Add("@CommissionPeriodId", request.commissionPeriodId);
                    p.Add("@Names", request.names);
                    result = sqlConection.Query<UserCommissionForAdmin>(
                        "[dbo].[usp_GetCommissionForAdmin]",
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
        /// Returns the network-with-commission report for a whole period, unpaged, so the list
        /// grows with every row the procedure returns.
        /// </summary>
        public List<ReportNetworkWithCommission> GetReportNetworkWithCommission(int commissionPeriodId)
        {
            List<ReportNetworkWithCommission> result = new List<ReportNetworkWithCommission>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    result = sqlConection.Query<ReportNetworkWithCommission>(
                        "[dbo].[usp_GetReportNetworkWithCommission]",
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
        /// Period-wide general commission report, following the same unpaged pattern.
        /// </summary>
        public List<ReportGeneralCommission> GetReportGeneralCommission(int commissionPeriodId)
        {
            List<ReportGeneralCommission> result = new List<ReportGeneralCommission>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    result = sqlConection.Query<ReportGeneralCommission>(
                        "[dbo].[usp_GetReportGeneralCommission]",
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
        /// Takes the id wrapped in RequestCommissionId and returns one detail row. When the id
        /// matches nothing the result is null, because FirstOrDefault replaces the empty object
        /// built above.
        /// </summary>
        public DetailCommissionByCommissionId GetDetailCommissionByCommissionId(RequestCommissionId request)
        {
            DetailCommissionByCommissionId result = new DetailCommissionByCommissionId();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionId", request.CommissionId);
                    result = sqlConection.Query<DetailCommissionByCommissionId>(
                        "[dbo].[usp_GetDetailCommissionByCommissionId]",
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
        /// Sends six bonus amounts for one commission id in a single call, all six every time
        /// whatever their values. It is the only write in this class that carries ExtraBonus.
        /// </summary>
        public void UpdateCommissionUserByCommissionId(RequestUpdateCommissionByCommissionId request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionId", request.CommissionId);
                    p.Add("@PatronBonus", request.PatronBonus);
                    p.Add("@RetirementBonus", request.RetirementBonus);
                    p.Add("@RtiBonus", request.RtiBonus);
                    p.Add("@ExtraBonus", request.ExtraBonus);
                    p.Add("@TeamBonus", request.TeamBonus);
                    p.Add("@SchoolBonus", request.SchoolBonus);
                    sqlConection.Execute("[dbo].[usp_UpdateCommissionUserByCommissionId]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Period-wide clean for the team bonus. Its name lacks ByPeriod, but it takes the same
        /// single period id as the other Clean methods.
        /// </summary>
        public void CleanTeamBonus(int commissionPeriodId)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    sqlConection.Execute("[dbo].[usp_CleanTeamBonus]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the evaluation rows for team bonus in a period. These rows and the rule rows
        /// from GetRulesTeamBonus come from separate calls on separate connections.
        /// </summary>
        public List<UserEvaluationForTeamBonus> GetUserEvaluationForTeamBonus(int commissionPeriodId)
        {
            List<UserEvaluationForTeamBonus> result = new List<UserEvaluationForTeamBonus>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    result = sqlConection.Query<UserEvaluationForTeamBonus>(
                        "[dbo].[usp_GetUserEvaluationForTeamBonus]",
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
        /// Takes no parameters, so null is passed for the parameter object; it returns every rule
        /// row the procedure selects.
        /// </summary>
        public List<RulesTeamBonusForRecalculation> GetRulesTeamBonus()
        {
            List<RulesTeamBonusForRecalculation> result = new List<RulesTeamBonusForRecalculation>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    result = sqlConection.Query<RulesTeamBonusForRecalculation>(
                        "[dbo].[usp_GetRulesTeamBonus]",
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
        /// Reads one patron-bonus amount as a double for a user and period; no row gives 0.0.
        /// </summary>
        public double GetPatronBonusCommissionByPatronId(int userId, int commissionPeriodId)
        {
            double result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    result = sqlConection.Query<double>(
                        "[dbo].[usp_GetPatronBonusCommissionByPatronId]",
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
        /// Writes a single Amount for one user and period through the team-bonus procedure; the
        /// value is sent as given.
        /// </summary>
        public void UpdateTeamBonusCommission(UpdateTeamBonusCommission data)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", data.UserId);
                    p.Add("@CommissionPeriodId", data.CommissionPeriodId);
                    p.Add("@Amount", data.Amount);
                    sqlConection.Execute("[dbo].[usp_UpdateTeamBonusCommission]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Period-wide clean for the school-bonus history, the counterpart of
        /// InsertHistorySchoolBonus below.
        /// </summary>
        public void CleanHistorySchoolBonus(int commissionPeriodId)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    sqlConection.Execute("[dbo].[usp_CleanHistorySchoolBonus]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the evaluation rows for school bonus in a period as a list, which is empty when
        /// there are none.
        /// </summary>
        public List<UserEvaluationForSchoolBonus> GetUserEvaluationForSchoolBonus(int commissionPeriodId)
        {
            List<UserEvaluationForSchoolBonus> result = new List<UserEvaluationForSchoolBonus>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    result = sqlConection.Query<UserEvaluationForSchoolBonus>(
                        "[dbo].[usp_GetUserEvaluationForSchoolBonus]",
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
        /// Takes no parameters, like GetRulesTeamBonus, and returns all school-bonus rule rows.
        /// </summary>
        public List<RulesSchoolBonusForRecalculation> GetRulesSchoolBonus()
        {
            List<RulesSchoolBonusForRecalculation> result = new List<RulesSchoolBonusForRecalculation>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    result = sqlConection.Query<RulesSchoolBonusForRecalculation>(
                        "[dbo].[usp_GetRulesSchoolBonus]",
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
        /// Keeps only the first column of each row as an int, giving a list of rule ids for the
        /// user. The procedure must select the id first, because Dapper maps an int query from the
        /// leading column.
        /// </summary>
        public List<int> GetRulesSchoolBonusIdByUser(int userId)
        {
            List<int> result = new List<int>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_GetRulesSchoolBonusIdByUser]",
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
        /// Adds one history row that links a user, period, range and school-bonus rule id with an
        /// amount and CreationTime. Calling it twice with the same values sends two identical
        /// inserts, and whether both are kept depends on the database.
        /// </summary>
        public void InsertHistorySchoolBonus(InsertHistorySchoolBonus history)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", history.UserId);
                    p.Add("@CommissionPeriodId", history.CommissionPeriodId);
                    p.Add("@RangeId", history.RangeId);
                    p.Add("@RulesSchoolBonusId", history.RulesSchoolBonusId);
                    p.Add("@Amount", history.Amount);
                    p.Add("@CreationTime", history.CreationTime);
                    sqlConection.Execute("[dbo].[usp_InsertHistorySchoolBonus]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Writes the school-bonus Amount for one user and period. It takes the same three
        /// parameters as UpdateTeamBonusCommission but calls a different procedure.
        /// </summary>
        public void UpdateSchoolBonusCommission(UpdateSchoolBonusCommission data)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", data.UserId);
                    p.Add("@CommissionPeriodId", data.CommissionPeriodId);
                    p.Add("@Amount", data.Amount);
                    sqlConection.Execute("[dbo].[usp_UpdateSchoolBonusCommission]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                // Rethrows unchanged, as every method in this class does, so a failed write
                // reaches the caller.
                throw;
            }
        }
    }
}
