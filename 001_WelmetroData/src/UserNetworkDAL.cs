/*
 * Reads and updates user network rows and points through four stored procedures. Each method runs
 * Dapper on its own connection from AppSettings.DefaultConnection and disposes it afterwards. The
 * class keeps no state, and each catch block rethrows the original exception. Listing ids and
 * updating points are separate calls with no shared transaction, so any ordering between them is
 * up to the caller.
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
    public class UserNetworkDAL : IUserNetworkDAL
    {
        /// <summary>
        /// Writes the user, patron and network period ids with their audit values through
        /// usp_RegisterUserNetwork. Nothing is returned, and no inserted key is read back.
        /// </summary>
        public void RegisterUserNetwork(UserNetwork userNetwork)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userNetwork.UserId);
                    p.Add("@PatronId", userNetwork.PatronId);
                    p.Add("@NetworkPeriodId", userNetwork.NetworkPeriodId);
                    p.Add("@CreationTime", userNetwork.CreationTime);
                    p.Add("@LastModifierTime", userNetwork.LastModifierTime);
                    p.Add("@CreationUser", userNetwork.CreationUser);
                    p.Add("@LastModifierUser", userNetwork.LastModifierUser);
                    sqlConection.Execute("[dbo].[usp_RegisterUserNetwork]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Collects the first column of each row as an int. A user with no rows gives an empty
        /// list, never null.
        /// </summary>
        public List<int> GetUserNetworkForRecalculationPoints(int userId)
        {
            List<int> result = new List<int>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_GetUserNetworkForRecalculationPoints]",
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
        /// Sends both real and promotion points for one user. The points are doubles, so fractional
        /// values reach the procedure without rounding here.
        /// </summary>
        public void UpdateUserNetworkPointsByUser(int userId, double realPoints, double promotionPoints)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    p.Add("@RealPoints", realPoints);
                    p.Add("@PromotionPoints", promotionPoints);
                    sqlConection.Execute("[dbo].[usp_UpdateUserNetworkPointsByUser]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Like the by-user update, but it binds only promotion points and leaves out real points.
        /// </summary>
        public void UpdateUserNetworkPointsByNetwork(int userId, double promotionPoints)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    p.Add("@PromotionPoints", promotionPoints);
                    sqlConection.Execute("[dbo].[usp_UpdateUserNetworkPointsByNetwork]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }
    }
}
