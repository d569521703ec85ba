/*
 * Contract for travel-points periods. GetTravelPointsPeriodForUser returns ints, like the
 * commission and network period contracts. It adds admin count and list, detail, insert and
 * update, plus a single active-period lookup.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface ITravelPointsPeriodDAL
    {
        List<int> GetTravelPointsPeriodForUser();
        List<TravelPointsPeriodDropDown> GetTravelPointsPeriodDropDown();
        int CountTravelPointsPeriodForAdmin(RequestTravelPointsPeriodForAdmin request);
        List<TravelPointsPeriodForAdmin> GetTravelPointsPeriodForAdmin(RequestTravelPointsPeriodForAdmin request);
        DetailTravelPointsPeriodForAdmin GetDetailTravelPointsPeriodForAdmin(RequestTravelPointsPeriodId request);
        void InsertTravelPointsPeriod(RequestInsertTravelPointsPeriod request);
        void UpdateTravelPointsPeriod(RequestUpdateTravelPointsPeriod request);
        TravelPointsPeriod GetTravelPointsPeriodActive();
    }
}
