/*
 * Contract for package data: one list for user editing, plus a double lookup and an int lookup
 * keyed by userId.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface IPackageDAL
    {
        List<PackageForUserEdit> GetAllPackagesForUserEdit();
        double GetDiscountClient(int userId);
        int GetPackageIdClient(int userId);
    }
}
