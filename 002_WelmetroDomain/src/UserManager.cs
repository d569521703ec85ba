/*
 * Handles user accounts on top of injected data-access objects: registration, profile and password
 * updates, paged admin listing, admin edits, deletion and an Excel export of users. Registration
 * first validates document and mail, then inserts the user. It then seeds one network, commission
 * and travel-points row for each period id the period DALs return. Most write methods catch
 * exceptions and report failure through a Status flag or a false result instead of throwing, while
 * UpdatePassword and the read methods let exceptions reach the caller. The report builds an NPOI
 * workbook whose columns pair UserForAdmin properties by position with the header and width tables
 * at the end of the class.
 */
using Welmetro.Entities;
using Welmetro.Data.Interfaces;
using Welmetro.Entities.Request;
using System;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Welmetro.Domain
{
    public class UserManager
    {
        /// <summary>
        /// Each collaborator is a data-access interface supplied by the constructor; the manager
        /// keeps no other state, so calls share nothing but these objects.
        /// </summary>
        private readonly IUserDAL _userDAL;
        private readonly INetworkPeriodDAL _networkPeriodDAL;
        private readonly IComissionPeriodDAL _comissionPeriodDAL;
        private readonly IUserNetworkDAL _userNetworkDAL;
        private readonly IUserCommissionDAL _userCommissionDAL;
        private readonly IPurchaseDAL _purchaseDAL;
        private readonly ITravelPointsPeriodDAL _travelPointsPeriodDAL;
        private readonly ITravelPointsDAL _travelPointsDAL;

        /// <summary>
        /// Parameter order differs from field order: the commission-period DAL comes after the
        /// purchase DAL, so callers passing arguments by position must follow this signature.
        /// </summary>
        public UserManager(
            IUserDAL userDAL,
            INetworkPeriodDAL networkPeriodDAL,
            IUserNetworkDAL userNetworkDAL,
            IUserCommissionDAL userCommissionDAL,
            IPurchaseDAL purchaseDAL,
            IComissionPeriodDAL comissionPeriodDAL,
            ITravelPointsPeriodDAL travelPointsPeriodDAL,
            ITravelPointsDAL travelPointsDAL
            )
        {
            _userDAL = userDAL;
            _networkPeriodDAL = networkPeriodDAL;
            _userNetworkDAL = userNetworkDAL;
            _userCommissionDAL = userCommissionDAL;
            _purchaseDAL = purchaseDAL;
            _comissionPeriodDAL = comissionPeriodDAL;
            _travelPointsPeriodDAL = travelPointsPeriodDAL;
            _travelPointsDAL = travelPointsDAL;
        }

        /// <summary>
        /// Returns Status true with the new UserId on success. On a validation message, a zero id
        /// from the insert, or any exception, it returns Status false with a message instead of
        /// throwing.
        /// </summary>
        public ResponseSaveUser RegisterUser(RequestUser requestUser)
        {
            int userId = 0;
            ResponseSaveUser responseSaveUser = new ResponseSaveUser();
            try
            {
                // Zero stands for a user not yet stored. Any result other than the empty string,
                // null included, is passed back to the caller as the failure message.
                string errorMessage =  _userDAL.ValidateSaveUser(0, requestUser.Document, requestUser.Mail);
                if(errorMessage != "")
                {
                    responseSaveUser.Status = false;
                    responseSaveUser.Message = errorMessage;
                    return responseSaveUser;
                }
                var user = TranslateRegisterUser(requestUser);
                // A returned id of zero is read as a failed insert and skips all period seeding.
                userId = _userDAL.RegisterUser(user);
                if(userId != 0)
                {
                    // The three period lists are fetched before any period row is written; an
                    // empty list simply means no rows of that kind are created for the new user.
                    List<int> networkPeriods = _networkPeriodDAL.GetNetworkPeriodForUser();
                    List<int> commissionPeriods = _comissionPeriodDAL.GetCommissionPeriodForUser();
                    List<int> travelPointsPeriods = _travelPointsPeriodDAL.GetTravelPointsPeriodForUser();
                    // Each period gets its own row. For example, network periods 3 and 4 give two
                    // UserNetwork rows for the same user, both carrying the patron from the
                    // request.
                    foreach (var networkPeriodId in networkPeriods)
                    {
                        var userNetwork = TranslateUserNetwork(requestUser, userId, networkPeriodId);
                        _userNetworkDAL.RegisterUserNetwork(userNetwork);
                    }
                    foreach (var commissionPeriodId in commissionPeriods)
                    {
                        var userCommission = TranslateUserCommission(userId, commissionPeriodId);
                        _userCommissionDAL.RegisterUserCommission(userCommission);
                    }
                    // Travel points are written from the two ids alone, with no entity built in
                    // this class.
                    foreach (var travelPointsPeriodId in travelPointsPeriods)
                    {
                        _travelPointsDAL.SaveUserTravelPoints(travelPointsPeriodId, userId);
                    }
                    responseSaveUser.UserId = userId;
                    responseSaveUser.Status = true;
                    return responseSaveUser;
                }
                // Reached only when the insert returned zero; no period rows have been written at
                // this point.
                responseSaveUser.Message = "Error en el registro del Usuario";
                responseSaveUser.Status = false;
                return responseSaveUser;
            }
            catch (Exception exc)
            {
                // Nothing here removes the user or period rows already written before the
                // exception; the caller only sees the exception text.
                responseSaveUser.Message = exc.Message;
                responseSaveUser.Status = false;
                return responseSaveUser;
            }
        }

        /// <summary>
        /// Copies request fields onto a new User. The account starts as Pending, creator and last
        /// modifier are both user id 1, and both times come from the local clock. The password is
        /// copied as received.
        /// </summary>
        private User TranslateRegisterUser(RequestUser requestUser)
        {
            return new User
            {
                Document = requestUser.Document,
                TypeDocument = requestUser.TypeDocument,
                Names = requestUser.Names,
                LastName = requestUser.LastName,
                Password = requestUser.Password,
                Mail = requestUser.Mail,
                Address = requestUser.Address,
                CountryId = requestUser.CountryId,
                DepartmentId = requestUser.DepartmentId,
                ProvinceId = requestUser.ProvinceId,
                DistrictId = requestUser.DistrictId,
                Phone = requestUser.Phone,
                Ubigeo = requestUser.Ubigeo,
                BirthDate = requestUser.BirthDate,
                ProfilePicture = requestUser.ProfilePicture,
                RecognitionName = requestUser.RecognitionName,
                StoreId = requestUser.StoreId,
                AccountStatus = "Pending",
                CreationTime = DateTime.Now,
                CreationUser = 1,
                LastModifierTime = DateTime.Now,
                LastModifierUser = 1,
            };
        }

        public UserProfile GetUserProfile(int userId)
        {
            return _userDAL.GetUserProfile(userId);
        }

        /// <summary>
        /// Same validation flow as registration, but the real user id is passed to
        /// ValidateSaveUser. On success only Status is set, so Message keeps its default.
        /// </summary>
        public ResponseSaveUser UpdateUserProfile(RequestUpdateUserProfile updateUserProfile)
        {
            var responseSaveUser = new ResponseSaveUser();
            try
            {
                string errorMessage = _userDAL.ValidateSaveUser(updateUserProfile.UserId, updateUserProfile.Document, updateUserProfile.Mail);
                if (errorMessage != "")
                {
                    responseSaveUser.Status = false;
                    responseSaveUser.Message = errorMessage;
                    return responseSaveUser;
                }
                var user = TranslateUpdateUser(updateUserProfile);
                _userDAL.UpdateUser(user);
                responseSaveUser.Status = true;
                return responseSaveUser;
            }
            catch (Exception exc)
            {
                responseSaveUser.Message = exc.Message;
                responseSaveUser.Status = false;
                return responseSaveUser;
            }
        }

        /// <summary>
        /// Builds the entity handed to UpdateUser. The user is recorded as their own last modifier,
        /// and the bank, account, Ruc and holder fields travel with the profile.
        /// </summary>
        private UserProfile TranslateUpdateUser(RequestUpdateUserProfile updateUserProfile)
        {
            return new UserProfile
            {
                UserId = updateUserProfile.UserId,
                Address = updateUserProfile.Address,
                Document = updateUserProfile.Document,
                TypeDocument = updateUserProfile.TypeDocument,
                Mail = updateUserProfile.Mail,
                Phone = updateUserProfile.Phone,
                Names = updateUserProfile.Names,
                LastName = updateUserProfile.LastName,
                ProfilePicture = updateUserProfile.ProfilePicture,
                Ubigeo = updateUserProfile.Ubigeo,
                CountryId = updateUserProfile.CountryId,
                DepartmentId = updateUserProfile.DepartmentId,
                ProvinceId = updateUserProfile.ProvinceId,
                DistrictId = updateUserProfile.DistrictId,
                BirthDate = updateUserProfile.BirthDate,
                RecognitionName = updateUserProfile.RecognitionName,
                StoreId = updateUserProfile.StoreId,
                LastModifierTime = DateTime.Now,
                LastModifierUser = updateUserProfile.UserId,
                DrawOffCount = updateUserProfile.DrawOffCount,
                Bank = updateUserProfile.Bank,
                BankAccount = updateUserProfile.BankAccount,
                InterbankAccount = updateUserProfile.InterbankAccount,
                Ruc = updateUserProfile.Ruc,
                HolderName = updateUserProfile.HolderName
            };
        }

        /// <summary>
        /// PatronId comes from the request's Patron value, so every network row of a new user
        /// records the same patron across all periods.
        /// </summary>
        private UserNetwork TranslateUserNetwork(
            RequestUser requestUser,
            int userId,
            int networkPeriodId)
        {
            return new UserNetwork
            {
                UserId = userId,
                PatronId = requestUser.Patron,
                NetworkPeriodId = networkPeriodId,
                CreationTime = DateTime.Now,
                LastModifierTime = DateTime.Now,
                CreationUser = 1,
                LastModifierUser = 1
            };
        }

        /// <summary>
        /// New commission rows start with all three bonus amounts at zero.
        /// </summary>
        private UserCommission TranslateUserCommission(
            int userId,
            int commissionPeriodId)
        {
            return new UserCommission
            {
                UserId = userId,
                CommissionPeriodId = commissionPeriodId,
                PatronBonus = 0,
                RetirementBonus = 0,
                RtiBonus = 0,
                CreationTime = DateTime.Now,
                LastModifierTime = DateTime.Now,
                CreationUser = 1,
                LastModifierUser = 1
            };
        }

        /// <summary>
        /// No validation or exception handling: whatever the DAL throws reaches the caller.
        /// </summary>
        public void UpdatePassword(RequestUpdatePassword requestUpdatePassword)
        {
            _userDAL.UpdatePassword(requestUpdatePassword.UserId, requestUpdatePassword.Password);
        }

        /// <summary>
        /// Normalizes the optional date filters, counts matching users and fetches the page with
        /// the same request object, so the total and the list use identical filters.
        /// </summary>
        public GetUserForAdminPagination GetUserForAdminPagination(RequestUserForAdmin requestUserForAdmin){
            // A non-empty dd/MM/yyyy string is parsed, then written back into the caller's request
            // in DateTime's default text form for the current culture. Empty or null becomes null,
            // and any other format throws FormatException out of this method.
            requestUserForAdmin.startDateString = string.IsNullOrEmpty(requestUserForAdmin.startDateString) ? null : 
            Convert.ToString(DateTime.ParseExact(
                requestUserForAdmin.startDateString,
                "dd/MM/yyyy",
                System.Globalization.CultureInfo.InvariantCulture));
            requestUserForAdmin.endDateString = string.IsNullOrEmpty(requestUserForAdmin.endDateString) ? null :
            Convert.ToString(DateTime.ParseExact(
                requestUserForAdmin.endDateString,
                "dd/MM/yyyy",
                System.Globalization.CultureInfo.InvariantCulture));
            var count = _userDAL.CountUserForAdmin(requestUserForAdmin);
            // The page count is the ceiling of count over size: 45 users with size 10 gives 4.5,
            // rounded up to 5 pages. Size is expected to be positive.
            double division= (double)count/ (double)requestUserForAdmin.size;
            int totalPages= (int)Math.Ceiling(division);
            // Page and Size are echoed back from the request unchanged; the page number is not
            // checked against TotalPages.
            int page= requestUserForAdmin.number;
            int size= requestUserForAdmin.size;
            return new GetUserForAdminPagination
            {
                TotalPages = totalPages,
                Page = page,
                Size = size,
                UsersForAdmin = _userDAL.GetUsersForAdmin(requestUserForAdmin)
            };
        }

        public UserDetailForAdmin GetUserDetailForAdmin(RequestGetUserProfile requestUser){
            return _userDAL.GetUserDetailForAdmin(requestUser);
        }

        /// <summary>
        /// Returns false on any exception, including a BirthDate that is null or not in dd/MM/yyyy
        /// form, because the translation runs inside the try.
        /// </summary>
        public bool UpdateUserForAdmin(RequestUserDetailForAdmin userProfile){
            try
            {
                var user = TranslateUserUpdate(userProfile);
                _userDAL.UpdateUserForAdmin(user);
                return true;
            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// Unlike the profile update, the modifier is fixed at user id 1. The birth date arrives as
        /// text and is parsed with the invariant culture. Password, account status, package and
        /// patron are also editable here.
        /// </summary>
        private UserDetailForAdmin TranslateUserUpdate(RequestUserDetailForAdmin userProfile)
        {
            return new UserDetailForAdmin
            {
                UserId = userProfile.UserId,
                Names = userProfile.Names,
                LastName = userProfile.LastName,
                Document = userProfile.Document,
                TypeDocument = userProfile.TypeDocument,
                UserName = userProfile.UserName,
                Password = userProfile.Password,
                Phone = userProfile.Phone,
                Ubigeo = userProfile.Ubigeo,
                Mail = userProfile.Mail,
                StoreId = userProfile.StoreId,
                CountryId = userProfile.CountryId,
                DepartmentId = userProfile.DepartmentId,
                ProvinceId = userProfile.ProvinceId,
                DistrictId = userProfile.DistrictId,
                Address = userProfile.Address,
                RecognitionName = userProfile.RecognitionName,
                AccountStatus = userProfile.AccountStatus,
                PackageId = userProfile.PackageId,
                PatronId = userProfile.PatronId,
                LastModifierTime = DateTime.Now,
                LastModifierUser = 1,
                BirthDateTime = DateTime.ParseExact(
                    userProfile.BirthDate,
                    "dd/MM/yyyy",
                    System.Globalization.CultureInfo.InvariantCulture),
                Bank = userProfile.Bank,
                BankAccount = userProfile.BankAccount,
                InterbankAccount = userProfile.InterbankAccount
            };
        }

        public List<PatronDropDown> GetDropDownPatrons(RequestGetDropDownPatron requestPatron){
            return _userDAL.GetDropDownPatrons(requestPatron);
        }

        /// <summary>
        /// Users with at least one purchase only get a status update and keep their row; users with
        /// none are deleted. Any exception yields false.
        /// </summary>
        public bool DeleteUser(RequestDeleteUser requestDelete){
          try
            {
                if (_purchaseDAL.CountPurchasesMadeForUser(requestDelete.userId) > 0)
                {
                    _userDAL.UpdateStatusUser(requestDelete);
                }
                else
                {
                    _userDAL.DeleteUser(requestDelete);
                }
                return true;
            }
            catch (Exception)
            {
           
            }
            return false;  
        }

        /// <summary>
        /// Writes every user from GetUserForReport to a new .xlsx file and returns only its file
        /// name, not the full path.
        /// </summary>
        public string GetUserForReport(){
            var users = _userDAL.GetUserForReport();

            // The name is the local time down to the second, so two reports made in the same
            // second share a name, and FileMode.Create lets the later one replace the earlier.
            string pathTemplate = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
            // The folder sits under the process's current working directory and is not created
            // here; FileStream throws if it does not exist.
            string excelTemplatePath = Path.Combine(Directory.GetCurrentDirectory(), "StaticFiles/ReportUser") + "/" + pathTemplate;

            IWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Usuarios");
            IRow headerRow = sheet.CreateRow(0);
            // Cells are filled by position in the array reflection returns, so property i feeds
            // column i and must match header i and width i.
            var properties = typeof( UserForAdmin).GetProperties();
            // The last three properties of that array are left out of the sheet. The header and
            // width tables cover columns 0 to 21, so a size above 22 throws KeyNotFoundException.
            int size = properties.Length-3;
            //Estilo de la cabecera
            var cellStyle = workbook.CreateCellStyle();
            // One style object is shared by all header cells: bold white text on a solid 40% grey
            // fill.
            var font = workbook.CreateFont();
            font.IsBold = true;
            font.Color = IndexedColors.White.Index;
            cellStyle.SetFont(font);
            cellStyle.FillForegroundColor = IndexedColors.Grey40Percent.Index;
            cellStyle.FillPattern=(FillPattern)FillPattern.SolidForeground;
            for (int column = 0; column < size; column++)
            {
                ICell headerCell = headerRow.CreateCell(column);
                headerCell.SetCellValue(GetDisplayName(column));
                headerCell.CellStyle = cellStyle;
                // NPOI column widths are in 1/256 of a character, so a table value of 35 becomes
                // 8960 units.
                sheet.SetColumnWidth(column, SetWidthColumnPurchases(column)*256);
            }
            // Datos de las UserForAdmins
            for (int row = 0; row < users.Count; row++)
            {
                // Row 0 holds the headers, so user n goes to sheet row n + 1.
                IRow dataRow = sheet.CreateRow(row + 1);
                for (int column = 0; column < size; column++)
                {
                    ICell dataCell = dataRow.CreateCell(column);
                    var value = properties[column].GetValue(users[row]);

                    // Only int and double values become numeric cells. Everything else, dates and
                    // decimals included, is written as its ToString text, and null as an empty
                    // string.
                    if (value is int intValue)
                    {
                        dataCell.SetCellValue(intValue);
                    }
                    else if (value is double doubleValue)
                    {
                        dataCell.SetCellValue(doubleValue);
                    }
                    else
                    {
                        dataCell.SetCellValue(value?.ToString() ?? string.Empty);
                    }
                }
            }
            // The using block closes the file once the workbook has been written, before the name
            // is returned.
            using (var fileStream = new FileStream(excelTemplatePath, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fileStream);
            }
            return pathTemplate;
        }
         /// <summary>
         /// Maps a column index to a width in characters; an index outside 0 to 21 throws
         /// KeyNotFoundException. The dictionary is rebuilt on every call.
         /// </summary>
         private int SetWidthColumnPurchases(int column)
    {
        var dic = new Dictionary<int, int>
        {
                { 0, 10 },
            { 1, 35 },
            { 2, 40 },
            { 3, 25},
            { 4, 20 },
            { 5, 20 },
            { 6, 20 },
            { 7, 20}, 
            { 8, 20 }, 
            { 9, 40 }, 
            { 10, 40}, 
            { 11, 15}, 
            { 12, 18}, 
            { 13, 15}, 
            { 14, 18}, 
            { 15, 18}, 
            { 16, 25}, 
            { 17, 25}, 
            { 18, 18}, 
            { 19, 18}, 
            { 20, 18},
            { 21, 18},
        };
        return dic[column];
    }

    /// <summary>
    /// Spanish header text for each column index, in the same order that the width table and the
    /// UserForAdmin properties must follow.
    /// </summary>
    private string GetDisplayName(int column)
    {
        var dic = new Dictionary<int, string>
        {
            { 0, "Id" },
            { 1, "Nombres" },
            { 2, "Apellidos" },
            { 3, "Nombre de Reconocimiento" },
            { 4, "Tipo Doc." },
            { 5, "N° Documento" },
            { 6, "Celular" },
            { 7, "Rango Máximo" },
            { 8, "Patrocinador" },
            { 9, "Celular Patrocinador" },
            { 10, "Pack" },
            { 11, "Monto Pack" },
            { 12, "Fecha Registro" },
            { 13, "Hora Registro" },
            { 14, "Fecha Pago" },
            { 15, "Hora Pago" },
            { 16, "Mayorista Preferente" },
            { 17, "Correo" },
            { 18, "Fecha de Nacimiento" },
            { 19, "Departamento" },
            { 20, "Provincia" },
            { 21, "Distrito" },
        };
        return dic[column];
    }

    }
}
