/*
 * Contract for per-user travel points. Updates come in two forms: one for the active period that
 * takes only a user and points, and one that names a travelPointsPeriodId explicitly. The clean
 * operation also works per period.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface ITravelPointsDAL
    {
        void SaveUserTravelPoints(int travelPointsPeriodId, int userId);
        void UpdateTravelPointsByPeriodActive(int userId, double realPoints);
        void CleanTravelPointsByTravelPointsPeriodId(int travelPointsPeriodId);
        void UpdateTravelPointsByPeriod(int userId, double realPoints, int travelPointsPeriodId);
        int GetCountTravelPointsForAdmin(RequestTravelPointsForAdmin request);
        List<TravelPointsForAdmin> GetTravelPointsForAdmin(RequestTravelPointsForAdmin request);
        List<TravelPointsForAdmin> GetReportTravelPoints(int travelPointsPeriodId);
    }
}
