/*
 * Contract for retail purchase persistence. SavePurchase returns an int, and PurchaseDetail rows
 * are saved separately through SavePurchaseDetail. Admin listing pairs CountPurchaseForAdmin with
 * GetPurchaseForAdmin on one request type. GetEditPurchaseForAdmin, CountPurchaseDetailForAdmin
 * and GetPurchaseDetailForAdmin all take RequestEditPurchaseAndDetail.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface IPurchaseDAL
    {
        int SavePurchase(Purchases purchase);
        void SavePurchaseDetail(PurchaseDetail purchaseDetail);
        int CountPurchasesPendingForUser(int userId);
        int CountPurchasesMadeForUser(int userId);
        int CountPurchaseByUser(RequestPurchasesByUser request);
        List<PurchasesByUser> GetPurchasesByUserId(RequestPurchasesByUser request);
        int CountDetailPurchaseByPurchase(int purchaseId);
        /// <summary>
        /// Unlike the admin detail methods, this takes the paging values and the purchase id as
        /// separate ints, which matches CountDetailPurchaseByPurchase(purchaseId).
        /// </summary>
        List<DetailPurchaseByPurchase> GetDetailPurchasesByPurchaseId(int number, int size, int purchaseId);
        void DeletePurchase(RequestDeletePurchase request);
        int CountExistPaymentDeposit(int purchaseId);
        void SavePaymentDeposit(PaymentDepositByPurchaseId paymentDeposit);
        DataForRecalculationPoints GetDataForRecalculationPoints(int purchaseId);
        int CountPurchaseForAdmin(RequestPurchaseForAdmin request);
        List<PurchasesForAdmin> GetPurchaseForAdmin(RequestPurchaseForAdmin request);
        EditPurchaseAdmin GetEditPurchaseForAdmin(RequestEditPurchaseAndDetail request);
        int CountPurchaseDetailForAdmin(RequestEditPurchaseAndDetail request);
        List<PurchaseDetailForAdmin> GetPurchaseDetailForAdmin(RequestEditPurchaseAndDetail request);
        void UpdatePurchase(RequestUpdatePurchaseAdmin request);
        /// <summary>
        /// Both report methods take the same RequestPurchaseForReport, so header rows and detail
        /// rows can be fetched for one filter.
        /// </summary>
        List<PurchasesForAdmin> GetPurchaseForReport(RequestPurchaseForReport request);
        List<DetailPurchasesForReport> GetDetailPurchaseForReport(RequestPurchaseForReport request);
        InformationPurchaseForDepositMail GetInformationForDepositMail(int purchaseId);
        int CountPurchasesByWholesale(RequestPurchaseByWholesale request);
        List<PurchasesByWholesale> GetPurchasesByWholesale(RequestPurchaseByWholesale request);
        void ApprobeShippingStatusPurchase(RequestPurchaseId request);
        /// <summary>
        /// These three feeds are keyed by a single period id, either a travel-points period or a
        /// commission period, and each returns a list.
        /// </summary>
        List<DataForRecalculationTravelPoints> GetPurchasesForTravelPoints(int travelPointsPeriodId);
        List<PurchasesForPatronBonus> GetPurchasesForPatronBonus(int commissionPeriodId);
        List<PurchasesForRetirementBonus> GetPurchasesForRetirementBonus(int commissionPeriodId);
        List<PurchaseCommissionWholesale> GetRecalculationCommissionWholesale(int commissionPeriodId);
    }
}
