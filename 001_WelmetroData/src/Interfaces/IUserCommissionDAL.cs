/*
 * Contract for user commissions and bonus recalculation. Each bonus kind has a Clean member that
 * takes a commissionPeriodId. Patron and retirement bonuses add network lookups by user and period
 * plus Update members that take data objects. RTI adds an Update by period. Team and school
 * bonuses add evaluation and rules reads, and school bonus also writes history rows.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface IUserCommissionDAL
    {
        void RegisterUserCommission(UserCommission userCommission);
        double GetCommissionToBeCollected(int userId);
        CommissionByUser GetCommissionByUser(int userId, int commissionPeriodId);
        List<HistoricalCommission> GetHistoricalCommissionByUser(int userId);
        List<DetailPatronBonus> GetDetailPatronBonus(int commissionId);
        List<DetailRetirementBonus> GetDetailRetirementBonusByUser(int commissionId);
        void CleanPatronBonusByPeriod(int commissionPeriodId);
        List<UserNetworkForPatronBonus> GetUserNetworkForPatronBonus(int userId, int commissionPeriodId);
        void UpdatePatronBonusByPeriod(DataForUpdatePatronBonus data);
        void CleanRetirementBonusByPeriod(int commissionPeriodId);
        List<UserNetworkForRetirementBonus> GetUserNetworkForRetirementBonus(int userId, int commissionPeriodId);
        void UpdateRetirementBonusByPeriod(DataForUpdateRetirementBonus data);
        void CleanRTIBonusByPeriod(int commissionPeriodId);
        void UpdateRTIBonusByPeriod(int commissionPeriodId);
        /// <summary>
        /// Admin listing pairs CountCommissionForAdmin with GetCommissionForAdmin on one request
        /// type, while the two report methods take only a commissionPeriodId.
        /// </summary>
        int CountCommissionForAdmin(RequestUserCommissionForAdmin request);
        List<UserCommissionForAdmin> GetCommissionForAdmin(RequestUserCommissionForAdmin request);
        List<ReportNetworkWithCommission> GetReportNetworkWithCommission(int commissionPeriodId);
        List<ReportGeneralCommission> GetReportGeneralCommission(int commissionPeriodId);
        DetailCommissionByCommissionId GetDetailCommissionByCommissionId(RequestCommissionId request);
        void UpdateCommissionUserByCommissionId(RequestUpdateCommissionByCommissionId request);
        void CleanTeamBonus(int commissionPeriodId);
        List<UserEvaluationForTeamBonus> GetUserEvaluationForTeamBonus(int commissionPeriodId);
        List<RulesTeamBonusForRecalculation> GetRulesTeamBonus();
        /// <summary>
        /// Takes the same userId and commissionPeriodId pair as the network lookups but returns a
        /// single double.
        /// </summary>
        double GetPatronBonusCommissionByPatronId(int userId, int commissionPeriodId);
        void UpdateTeamBonusCommission(UpdateTeamBonusCommission data);
        void CleanHistorySchoolBonus(int commissionPeriodId);
        List<UserEvaluationForSchoolBonus> GetUserEvaluationForSchoolBonus(int commissionPeriodId);
        List<RulesSchoolBonusForRecalculation> GetRulesSchoolBonus();
        /// <summary>
        /// Returns rule ids for one user, whereas GetRulesSchoolBonus returns the full rule list
        /// with no filter.
        /// </summary>
        List<int> GetRulesSchoolBonusIdByUser(int userId);
        void InsertHistorySchoolBonus(InsertHistorySchoolBonus history);
        void UpdateSchoolBonusCommission(UpdateSchoolBonusCommission data);
    }
}
