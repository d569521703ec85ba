/*
 * Thin service over the travel-points period DAL for drop-down lists, paginated admin listing,
 * detail lookup, insert, update and reading the active period. Insert and update stamp the request
 * with the current time before passing it to the DAL. They also swallow any exception, so a caller
 * sees only true or false.
 */
using Welmetro.Data.Interfaces;
using Welmetro.Entities;
using Welmetro.Entities.Request;
using System;
using System.Collections.Generic;

namespace Welmetro.Domain
{
    public class TravelPointsPeriodManager
    {
        private readonly ITravelPointsPeriodDAL _travelPointsPeriodDAL;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="travelPointsPeriodDAL"></param>
        public TravelPointsPeriodManager(ITravelPointsPeriodDAL travelPointsPeriodDAL)
        {
            // The single dependency; the class holds no other state.
            _travelPointsPeriodDAL = travelPointsPeriodDAL;
        }

        /// <summary>
        /// Gets all Travel performance periods with status=1
        /// </summary>
        /// <returns></returns>
        public List<TravelPointsPeriodDropDown> GetTravelPointsPeriodDropDown()
        {
            return _travelPointsPeriodDAL.GetTravelPointsPeriodDropDown();
        }

        /// <summary>
        /// GetTravelPointsPeriodForAdmin
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public GetTravelPointsPeriodPagination GetTravelPointsPeriodForAdmin(RequestTravelPointsPeriodForAdmin request)
        {
            // Total pages is the count divided by size, rounded up: 7 periods at size 5 gives 2
            // pages. A size of 0 gives infinity or NaN instead of an error.
            double countTravelPointsPeriod = (double)_travelPointsPeriodDAL.CountTravelPointsPeriodForAdmin(request) / (double)request.size;
            return new GetTravelPointsPeriodPagination
            {
                TotalPages = (int)Math.Ceiling(countTravelPointsPeriod),
                Page = request.number,
                Size = request.size,
                TravelPointsPeriodForAdmin = _travelPointsPeriodDAL.GetTravelPointsPeriodForAdmin(request)
            };
        }

        /// <summary>
        /// Get TravelPointsPeriodForAdmin by id
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DetailTravelPointsPeriodForAdmin GetDetailTravelPointsPeriodForAdmin(RequestTravelPointsPeriodId request)
        {
            return _travelPointsPeriodDAL.GetDetailTravelPointsPeriodForAdmin(request);
        }

        /// <summary>
        /// Insert TravelPointsPeriod
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public bool InsertTravelPointsPeriod(RequestInsertTravelPointsPeriod request)
        {
            try
            {
                // The creation time is set on the caller's request object, so the caller sees it
                // changed even when the insert fails.
                request.creationTime = DateTime.Now;
                _travelPointsPeriodDAL.InsertTravelPointsPeriod(request);
                return true;
            }
            catch (Exception)
            {

            }
            // Reached only after an exception, which is discarded without logging.
            return false;
        }

        /// <summary>
        /// Update TravelPointsPeriod
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public bool UpdateTravelPointsPeriod(RequestUpdateTravelPointsPeriod request)
        {
            try
            {
                // The modification time is written into the request before the DAL call, whatever
                // the outcome.
                request.lastModifierTime = DateTime.Now;
                _travelPointsPeriodDAL.UpdateTravelPointsPeriod(request);
                return true;
            }
            catch (Exception)
            {

            }
            // Any update failure ends here as false, with no detail kept.
            return false;
        }

        /// <summary>
        /// Get active travelpointsperiod
        /// </summary>
        /// <returns></returns>
        public TravelPointsPeriod GetTravelPointsPeriodActive()
        {
            return _travelPointsPeriodDAL.GetTravelPointsPeriodActive();
        }
    }
}
