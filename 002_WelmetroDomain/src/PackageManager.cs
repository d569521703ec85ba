/*
 * Returns the PackageForUserEdit list straight from the package data-access object, adding no
 * filtering, checks or error handling.
 */
using Welmetro.Data.Interfaces;
using Welmetro.Entities;
using Welmetro.Entities.Request;
using System.Collections.Generic;

namespace Welmetro.Domain
{
    public class PackageManager
    {
        private readonly IPackageDAL _packageDAL;
        public PackageManager(IPackageDAL packageDAL)
        {
            _packageDAL = packageDAL;
        }

        public List<PackageForUserEdit> GetAllPackagesForUserEdit()
        {
            return _packageDAL.GetAllPackagesForUserEdit();
        }
    }
}
