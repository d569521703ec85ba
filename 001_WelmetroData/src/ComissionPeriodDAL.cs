/*
 * Reads the integers returned by the parameterless usp_GetCommissionPeriodForUser stored
 * procedure, on a new connection from AppSettings.DefaultConnection.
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
    public class ComissionPeriodDAL : IComissionPeriodDAL
    {
        public List<int> GetCommissionPeriodForUser()
        {
            List<int> result = new List<int>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    // Dapper maps the first column of each row to an int. ToList buffers every row
                    // before the connection is disposed, and a result with no rows gives an empty
                    // list.
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_GetCommissionPeriodForUser]",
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
    }
}
