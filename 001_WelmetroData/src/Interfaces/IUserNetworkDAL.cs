/*
 * Contract for user network records. Point updates come either per user, with real and promotion
 * points, or per network, with promotion points only.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface IUserNetworkDAL
    {
        void RegisterUserNetwork(UserNetwork userNetwork);
        List<int> GetUserNetworkForRecalculationPoints(int userId);
        void UpdateUserNetworkPointsByUser(int userId, double realPoints, double promotionPoints);
        void UpdateUserNetworkPointsByNetwork(int userId, double promotionPoints);
    }
}
