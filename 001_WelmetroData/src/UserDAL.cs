/*
 * Reads and writes user records in SQL Server. Every public method runs one stored procedure
 * through Dapper on a new connection built from AppSettings.DefaultConnection, and the connection
 * is disposed when the call ends. The class has no fields and keeps no state between calls, so its
 * methods do not depend on each other or on call order. Read methods map result columns onto
 * entity properties by name. Write methods use Execute and return nothing. Every catch block
 * rethrows with a bare throw, so the original exception reaches the caller.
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
    public class UserDAL : IUserDAL
    {
        /// <summary>
        /// Runs usp_ValidateSaveUser with the user id, document and mail together and returns the
        /// single string the procedure selects. What that string means is defined by the procedure.
        /// </summary>
        public string ValidateSaveUser(int userId, string document, string mail)
        {
            // The empty string never reaches the caller. A successful query overwrites it, and
            // when there are no rows FirstOrDefault yields null, so callers get null, not "".
            string result = "";
            try
            {
                // There is no explicit Open call: Dapper opens a closed connection for the command
                // and closes it again. The using block disposes the connection even when the query
                // throws.
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    // Dapper binds parameters by name, so each name must match the procedure's
                    // declared parameter exactly. DynamicParameters infers the SQL type from the
                    // CLR value.
                    p.Add("@UserId", userId);
                    p.Add("@Document", document);
                    p.Add("@Mail", mail);
                    // A commandTimeout of 0 means no ADO.NET command timeout, so a slow or blocked
                    // procedure waits indefinitely instead of failing after the default 30
                    // seconds.
                    result = sqlConection.Query<string>(
                        "[dbo].[usp_ValidateSaveUser]",
                        p,
                        commandTimeout: 0,
                        commandType: CommandType.StoredProcedure).FirstOrDefault();
                }
            }
            catch (Exception err)
            {
                // A bare throw keeps the original stack trace. The same catch-and-rethrow pattern
                // appears in every method of this class, so none of them swallows or wraps
                // database errors.
                throw;
            }
            return result;
        }

        /// <summary>
        /// Sends every field of the new User to usp_RegisterUser. It returns the int in the first
        /// column of the first row the procedure selects, or 0 when the procedure selects no rows.
        /// </summary>
        public int RegisterUser(User user)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Document", user.Document);
                    p.Add("@TypeDocument", user.TypeDocument);
                    p.Add("@Names", user.Names);
                    p.Add("@LastName", user.LastName);
                    p.Add("@Password", user.Password);
                    p.Add("@Mail", user.Mail);
                    p.Add("@Address", user.Address);
                    p.Add("@CountryId", user.CountryId);
                    p.Add("@DepartmentId", user.DepartmentId);
                    p.Add("@ProvinceId", user.ProvinceId);
                    p.Add("@DistrictId", user.DistrictId);
                    p.Add("@Phone", user.Phone);
                    p.Add("@Ubigeo", user.Ubigeo);
                    p.Add("@BirthDate", user.BirthDate);
                    p.Add("@ProfilePicture", user.ProfilePicture);
                    p.Add("@RecognitionName", user.RecognitionName);
                    p.Add("@StoreId", user.StoreId);
                    p.Add("@Patron", user.Patron);
                    p.Add("@AccountStatus", user.AccountStatus);
                    p.Add("@CreationTime", user.CreationTime);
                    p.Add("@LastModifierTime", user.LastModifierTime);
                    p.Add("@CreationUser", user.CreationUser);
                    p.Add("@LastModifierUser", user.LastModifierUser);
                    // Query<int> is used instead of Execute because the returned value comes from
                    // the procedure's result set. If the procedure changed rows without selecting
                    // anything, this method would return 0.
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_RegisterUser]",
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
        /// Loads one profile by id. The new UserProfile assigned first is replaced by the query
        /// result, so an id with no row returns null, not an empty object.
        /// </summary>
        public UserProfile GetUserProfile(int userId)
        {
            UserProfile result = new UserProfile();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    result = sqlConection.Query<UserProfile>(
                        "[dbo].[usp_GetUserProfile]",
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
        /// Saves the profile fields through usp_UpdateUser. Unlike RegisterUser, it sends no
        /// password, creation time or creation user, and it adds DrawOffCount, Bank, BankAccount,
        /// InterbankAccount, Ruc and HolderName.
        /// </summary>
        public void UpdateUser(UserProfile user)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", user.UserId);
                    p.Add("@Document", user.Document);
                    p.Add("@TypeDocument", user.TypeDocument);
                    p.Add("@Names", user.Names);
                    p.Add("@LastName", user.LastName);
                    p.Add("@Mail", user.Mail);
                    p.Add("@Address", user.Address);
                    p.Add("@CountryId", user.CountryId);
                    p.Add("@DepartmentId", user.DepartmentId);
                    p.Add("@ProvinceId", user.ProvinceId);
                    p.Add("@DistrictId", user.DistrictId);
                    p.Add("@Phone", user.Phone);
                    p.Add("@Ubigeo", user.Ubigeo);
                    p.Add("@BirthDate", user.BirthDate);
                    p.Add("@ProfilePicture", user.ProfilePicture);
                    p.Add("@RecognitionName", user.RecognitionName);
                    p.Add("@StoreId", user.StoreId);
                    p.Add("@DrawOffCount", user.DrawOffCount);
                    p.Add("@Bank", user.Bank);
                    p.Add("@BankAccount", user.BankAccount);
                    p.Add("@InterbankAccount", user.InterbankAccount);
                    p.Add("@Ruc", user.Ruc);
                    p.Add("@HolderName", user.HolderName);
                    p.Add("@LastModifierTime", user.LastModifierTime);
                    p.Add("@LastModifierUser", user.LastModifierUser);
                    // Execute's affected-row count is discarded, so this method does not report
                    // when no row matched the id.
                    sqlConection.Execute("[dbo].[usp_UpdateUser]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the password string to usp_UpdatePassword exactly as received. Any change to its
        /// form has to happen before this call or inside the procedure.
        /// </summary>
        public void UpdatePassword(int userId, string password)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    p.Add("@Password", password);
                    sqlConection.Execute("[dbo].[usp_UpdatePassword]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Counts the users matching the admin filters. It binds the same filter fields as
        /// GetUsersForAdmin but not number or size, so a filter added to one method must be added
        /// to the other or the count and the listed rows will disagree.
        /// </summary>
        public int CountUserForAdmin(RequestUserForAdmin request)
        {
            int result = 0;
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", request.userId);
                    p.Add("@Document", request.document);
                    p.Add("@Names", request.names);
                    // Both dates are sent as strings. Parsing them and checking their format is
                    // left to the procedure.
                    p.Add("@StartDateString", request.startDateString);
                    p.Add("@EndDateString", request.endDateString);
                    result = sqlConection.Query<int>(
                        "[dbo].[usp_CountUserForAdmin]",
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
        /// Returns the matching users, with the request's number and size passed alongside the
        /// filters. No rows gives an empty list, not null, because ToList on an empty sequence
        /// returns an empty list.
        /// </summary>
        public List<UserForAdmin> GetUsersForAdmin(RequestUserForAdmin request)
        {
            List<UserForAdmin> result = new List<UserForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@Number", request.number);
                    p.Add("@Size", request.size);
                    p.Add("@UserId", request.userId);
                    p.Add("@Document", request.document);
                    p.Add("@Names", request.names);
                    p.Add("@StartDateString", request.startDateString);
                    p.Add("@EndDateString", request.endDateString);
                    // Dapper buffers rows by default, so the list is fully read before the
                    // connection is disposed.
                    result = sqlConection.Query<UserForAdmin>(
                        "[dbo].[usp_GetUsersForAdmin]",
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
        /// Follows the same rule as GetUserProfile: FirstOrDefault overwrites the initial instance,
        /// so a missing user yields null.
        /// </summary>
        public UserDetailForAdmin GetUserDetailForAdmin(RequestGetUserProfile request)
        {
            UserDetailForAdmin result = new UserDetailForAdmin();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", request.UserId);
                    result = sqlConection.Query<UserDetailForAdmin>(
                        "[dbo].[usp_GetUserDetailForAdmin]",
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
        /// Performs the admin-side full update. Besides the profile fields, it sends UserName,
        /// Password, AccountStatus, PatronId, NamePatron and PackageId, so whatever Password holds
        /// on the object goes to the procedure on every admin save.
        /// </summary>
        public void UpdateUserForAdmin(UserDetailForAdmin user)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", user.UserId);
                    p.Add("@TypeDocument", user.TypeDocument);
                    p.Add("@Document", user.Document);
                    p.Add("@Names", user.Names);
                    p.Add("@LastName", user.LastName);
                    p.Add("@UserName", user.UserName);
                    p.Add("@Password", user.Password);
                    p.Add("@Mail", user.Mail);
                    p.Add("@Address", user.Address);
                    p.Add("@CountryId", user.CountryId);
                    p.Add("@DepartmentId", user.DepartmentId);
                    p.Add("@ProvinceId", user.ProvinceId);
                    p.Add("@DistrictId", user.DistrictId);
                    p.Add("@Phone", user.Phone);
                    p.Add("@Ubigeo", user.Ubigeo);
                    p.Add("@AccountStatus", user.AccountStatus);
                    p.Add("@BirthDate", user.BirthDate);
                    p.Add("@RecognitionName", user.RecognitionName);
                    p.Add("@StoreId", user.StoreId);
                    p.Add("@PatronId", user.PatronId);
                    p.Add("@NamePatron", user.NamePatron);
                    p.Add("@PackageId", user.PackageId);
                    p.Add("@Bank", user.Bank);
                    p.Add("@BankAccount", user.BankAccount);
                    p.Add("@InterbankAccount", user.InterbankAccount);
                    // BirthDate and BirthDateTime are separate properties, and both are bound on
                    // every call.
                    p.Add("@BirthDateTime", user.BirthDateTime);
                    p.Add("@LastModifierTime", user.LastModifierTime);
                    p.Add("@LastModifierUser", user.LastModifierUser);
                    sqlConection.Execute("[dbo].[usp_UpdateUserForAdmin]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns drop-down entries filtered by the request's NamePatron text. How that text is
        /// matched is defined by usp_GetDropDownPatrons.
        /// </summary>
        public List<PatronDropDown> GetDropDownPatrons(RequestGetDropDownPatron request)
        {
            List<PatronDropDown> result = new List<PatronDropDown>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@NamePatron", request.NamePatron);
                    result = sqlConection.Query<PatronDropDown>(
                        "[dbo].[usp_GetDropDownPatrons]",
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
        /// Takes the same RequestDeleteUser as DeleteUser and binds only its userId. The two
        /// methods differ only in the procedure they run.
        /// </summary>
        public void UpdateStatusUser(RequestDeleteUser request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", request.userId);
                    sqlConection.Execute("[dbo].[usp_UpdateStatusUser]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Binds only userId. The outcome depends entirely on usp_DeleteUser.
        /// </summary>
        public void DeleteUser(RequestDeleteUser request)
        {
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", request.userId);
                    sqlConection.Execute("[dbo].[usp_DeleteUser]", p, commandTimeout: 0, commandType: CommandType.StoredProcedure);
                }
            }
            catch (Exception err)
            {
                throw;
            }
        }

        /// <summary>
        /// Binds no parameters, so the result does not depend on caller input. Rows map onto
        /// UserForAdmin, the type GetUsersForAdmin also uses, so a change to that type affects both
        /// methods.
        /// </summary>
        public List<UserForAdmin> GetUserForReport()
        {
            List<UserForAdmin> result = new List<UserForAdmin>();
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    result = sqlConection.Query<UserForAdmin>(
                        "[dbo].[usp_GetUserForReport]",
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
        /// Returns the status string the procedure selects for the user, or null when it selects no
        /// row.
        /// </summary>
        public string GetAccountStatus(int userId)
        {
            string result = "";
            try
            {
                using (SqlConnection sqlConection = new SqlConnection(AppSettings.DefaultConnection))
                {
                    var p = new DynamicParameters();
                    p.Add("@UserId", userId);
                    result = sqlConection.Query<string>(
                        "[dbo].[usp_GetAccountStatus]",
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
