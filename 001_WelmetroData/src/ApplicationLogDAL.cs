/*
 * Writes one application log entry by passing a RequestLog's message, log type and creation time
 * to usp_InsertApplicationLog through Dapper, on a new SqlConnection built from
 * AppSettings.DefaultConnection.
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
    public class ApplicationLogDAL : IApplicationLogDAL
    {
        public void InsertApplicationLog(RequestLog request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Message", request.Message);
                    p.Add("@TypeLog", request.TypeLog);
                    p.Add("@CreationTime", request.CreationTime);
                    // A commandTimeout of 0 removes the client-side time limit. Dapper opens the
                    // closed connection for this call, and the using block disposes it afterwards.
                    sqlConection.Execute("[dbo].[usp_InsertApplicationLog]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                // The bare throw passes any connection or SQL failure to the caller with its
                // original stack trace.
                throw;
            }
        }
    }
}
