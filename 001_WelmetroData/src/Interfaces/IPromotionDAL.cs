/*
 * Contract for promotion data. The PromotionAmount45 members cover plain and admin listing, count,
 * detail, insert, update and delete, and detail and delete share RequestPromotionAmountId. The
 * per-user point and quantity lookups take both a promotion id and a user id.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface IPromotionDAL
    {
        List<PromotionAmount45> GetPromotionAmount45();
        int GetCountPromotionAmount45();
        List<PromotionAmount45ForAdmin> GetPromotionAmount45Administrator(RequestPromotionAmount45ForAdmin request);
        PromotionAmount45Detail GetDetailPromotionAmount45(RequestPromotionAmountId request);
        void InsertPromotionAmount45(RequestInsertPromotionAmount45 request);
        void UpdatePromotionAmount45(RequestUpdatePromotionAmount45 request);
        void DeletePromotionAmount45(RequestPromotionAmountId request);
        double GetPointsForPromotionAmount45(int promotionAmountId, int userId);
        int GetQuantityProductsPromotionAmountByUser(int promotionAmountId, int userId);
        List<int> GetProductsIncludePromotion45();
        AdditionalScorePromotion GetAdditionalScorePromotion();
        double GetPointsUserByCurrentPeriod(int userId);
    }
}
