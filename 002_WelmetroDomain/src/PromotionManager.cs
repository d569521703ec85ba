/*
 * Lists, shows, inserts, updates and deletes Amount45 promotions through one data-access object.
 * The admin listing sets total pages to the promotion count over the page size, rounded up. The
 * three write methods report their outcome through a Status flag and put the exception text in
 * Message when the call throws.
 */
using Welmetro.Data.Interfaces;
using Welmetro.Entities;
using Welmetro.Entities.Request;
using System;

namespace Welmetro.Domain
{
    public class PromotionManager
    {
        private readonly IPromotionDAL _promotionDAL;
        public PromotionManager(IPromotionDAL promotionDAL)
        {
            _promotionDAL = promotionDAL;
        }

        /// <summary>
        /// The count call takes no arguments, so the page total covers every promotion regardless
        /// of the request. For example, 12 promotions at size 5 give 2.4, so 3 pages.
        /// </summary>
        public GetPromotionAmount45ForAdminPagination GetPromotionAmount45Admin(RequestPromotionAmount45ForAdmin request)
        {
            GetPromotionAmount45ForAdminPagination getPromotionAmount45ForAdmin = new GetPromotionAmount45ForAdminPagination();
            double countPage = (double)_promotionDAL.GetCountPromotionAmount45() / (double)request.size;
            getPromotionAmount45ForAdmin.TotalPages = (int)Math.Ceiling(countPage);
            getPromotionAmount45ForAdmin.Page = request.number;
            getPromotionAmount45ForAdmin.Size = request.size;
            getPromotionAmount45ForAdmin.PromotionAmount45ForAdmins =
                _promotionDAL.GetPromotionAmount45Administrator(request);
            return getPromotionAmount45ForAdmin;
        }

        /// <summary>
        /// Returns the data layer's result directly, without catching errors.
        /// </summary>
        public PromotionAmount45Detail GetDetailPromotionAmount45(RequestPromotionAmountId request)
        {
            return _promotionDAL.GetDetailPromotionAmount45(request);
        }

        /// <summary>
        /// On success only Status is set and Message stays unset; any exception becomes Status
        /// false with its message. Update and delete follow the same pattern.
        /// </summary>
        public ResponsePromotionAmount45 InsertPromotionAmount45(RequestInsertPromotionAmount45 request)
        {
            ResponsePromotionAmount45 response = new ResponsePromotionAmount45();

            try
            {
                _promotionDAL.InsertPromotionAmount45(request);
                response.Status = true;
            }
            catch (Exception e)
            {
                response.Message = e.Message;
                response.Status = false;
            }

            return response;
        }

        public ResponsePromotionAmount45 UpdatePromotionAmount45(RequestUpdatePromotionAmount45 request)
        {
            ResponsePromotionAmount45 response = new ResponsePromotionAmount45();

            try
            {
                _promotionDAL.UpdatePromotionAmount45(request);
                response.Status = true;
            }
            catch (Exception e)
            {
                response.Message = e.Message;
                response.Status = false;
            }

            return response;
        }

        public ResponsePromotionAmount45 DeletePromotionAmount45(RequestPromotionAmountId request)
        {
            ResponsePromotionAmount45 response = new ResponsePromotionAmount45();

            try
            {
                _promotionDAL.DeletePromotionAmount45(request);
                response.Status = true;
            }
            catch (Exception e)
            {
                response.Message = e.Message;
                response.Status = false;
            }

            return response;
        }
    }
}
