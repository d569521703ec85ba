/*
 * Contract for user accounts. ValidateSaveUser takes a user id, document and mail and returns a
 * string, and RegisterUser returns an int. Admin listing pairs CountUserForAdmin with
 * GetUsersForAdmin on RequestUserForAdmin, and UpdateStatusUser and DeleteUser share
 * RequestDeleteUser.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface IUserDAL
    {
        string ValidateSaveUser(int userId, string document, string mail);
        int RegisterUser(User user);
        UserProfile GetUserProfile(int userId);
        void UpdateUser(UserProfile user);
        void UpdatePassword(int userId, string password);
        int CountUserForAdmin(RequestUserForAdmin request);
        List<UserForAdmin> GetUsersForAdmin(RequestUserForAdmin request);
        UserDetailForAdmin GetUserDetailForAdmin(RequestGetUserProfile request);
        void UpdateUserForAdmin(UserDetailForAdmin user);
        List<PatronDropDown> GetDropDownPatrons(RequestGetDropDownPatron request);
        void UpdateStatusUser(RequestDeleteUser request);
        void DeleteUser(RequestDeleteUser request);
        List<UserForAdmin> GetUserForReport();
        string GetAccountStatus(int userId);
    }
}
