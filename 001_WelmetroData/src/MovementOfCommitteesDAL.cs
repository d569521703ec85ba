/*
 * Inserts one movement record by copying thirteen fields of a SaveMovementOfCommitteesForUser into
 * parameters of usp_SaveMovementOfCommittees, run on a new connection from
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
    public class MovementOfCommitteesDAL : IMovementOfCommitteesDAL
    {
        public void SaveMovementOfCommittees(SaveMovementOfCommitteesForUser movement)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    // The names added here must match the procedure's parameter names. Renaming a
                    // property only changes this mapping, but SQL Server rejects a parameter name
                    // the procedure does not declare.
                    var p = new DynamicParameters();
                    p.Add("@UserId", movement.UserId);
                    p.Add("@TypeOfMovement", movement.TypeOfMovement);
                    p.Add("@Concept", movement.Concept);
                    p.Add("@Receipt", movement.Receipt);
                    p.Add("@FileName", movement.FileName);
                    p.Add("@Amount", movement.Amount);
                    p.Add("@Status", movement.Status);
                    p.Add("@Observation", movement.Observation);
                    p.Add("@CreationTime", movement.CreationTime);
                    p.Add("@LastModifierTime", movement.LastModifierTime);
                    p.Add("@CreationUser", movement.CreationUser);
                    p.Add("@LastModifierUser", movement.LastModifierUser);
                    // If PurchaseId holds null, Dapper sends it as SQL NULL.
                    p.Add("@PurchaseId", movement.PurchaseId);
                    sqlConection.Execute("[dbo].[usp_SaveMovementOfCommittees]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                // Errors from opening the connection or running the procedure reach the caller
                // unchanged.
                throw;
            }
        }
    }
}
