using Welmetro.Data.Interfaces;
using Welmetro.Entities;
using Welmetro.Entities.Request;
using System;
using System.Collections.Generic;
namespace Welmetro.Domain
{
    /// <summary>
    /// Serves stores for shopping and admin, and wholesale profile data looked up by store id.
    /// </summary>
    public class StoreManager
    {
        private readonly IStoreDAL _storeDAL;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="storeDAL"></param>
        public StoreManager(IStoreDAL storeDAL)
        {
            _storeDAL = storeDAL;
        }
        
        /// <summary>
        /// Get all stores for shopping
        /// </summary>
        /// <returns></returns>
        /// 
        public List<StoresForShopping> GetStoresForShopping()
        {
            return _storeDAL.GetStoresForShopping();
        }
        /// <summary>
        /// Get all stores for admin
        /// </summary>
        /// <returns></returns>
        /// 
        public List<StoresForShopping> GetStoresForAdmin()
        {
            return _storeDAL.GetStoresForAdmin();
        }
        /// <summary>
        /// Gets the information of the wholesale which will be used in the index
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public InformationWholesale GetIndexInformationWholesale(RequestStoreId request)
        {
            return _storeDAL.GetIndexInformationWholesale(request.storeId);
        }
        /// <summary>
        /// Get Information Wholesale Profile
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public InformationWholesaleProfile GetInformationWholesaleProfile(RequestStoreId request)
        {
            return _storeDAL.GetInformationWholesaleProfile(request.storeId);
        }
        /// <summary>
        /// Update information wholesale profile
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public bool UpdateInformationWholesaleProfile(RequestInformationWholesaleProfile request)
        {
            // Any exception from the update is swallowed and reported as false, so the cause is
            // lost to the caller.
            bool flag = true;

            try
            {
                _storeDAL.UpdateInformationWholesaleProfile(request);
            }
            catch (Exception)
            {
                flag = false;
            }

            return flag;
        }
    }
}
