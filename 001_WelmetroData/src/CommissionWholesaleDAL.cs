/*
 * Stores one wholesale commission amount for a store in a commission period by sending the three
 * arguments to usp_SaveCommissionWholesale on a per-call SqlConnection.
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
    public class CommissionWholesaleDAL : ICommissionWholesaleDAL
    {
        public void SaveCommissionWholesale(int commissionPeriodId, int storeId, double commissionWholesale)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@CommissionPeriodId", commissionPeriodId);
                    p.Add("@StoreId", storeId);
                    // Dapper sends the double as DbType.Double, so any conversion to the
                    // procedure's declared column type happens on the server.
                    p.Add("@CommissionWholesale", commissionWholesale);
                    sqlConection.Execute("[dbo].[usp_SaveCommissionWholesale]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                // Failures reach the caller unchanged.
                throw;
            }
        }
    }
}
