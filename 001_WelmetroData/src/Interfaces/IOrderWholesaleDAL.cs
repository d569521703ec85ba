/*
 * Contract for wholesale-order persistence, implemented by OrderWholesaleDAL. An order is written
 * in two steps: SaveWholesaleOrder returns an int, and each OrderWholesaleDetail carries a
 * WholesaleOrderId. Every list method has a count partner that takes the same request type.
 */
using System.Collections.Generic;
using Welmetro.Entities;
using Welmetro.Entities.Request;

namespace Welmetro.Data.Interfaces
{
    public interface IOrderWholesaleDAL
    {
        int SaveWholesaleOrder(OrderWholesale orderWholesale);
        /// <summary>
        /// warehouseId is a separate argument because none of the detail fields this call sends
        /// holds a warehouse.
        /// </summary>
        void SaveWholesaleOrderDetail(OrderWholesaleDetail orderWholesaleDetail, int warehouseId);
        int CountWholesaleOrderHistorical(RequestOrderWholesaleByStore request);
        List<OrderWholesaleHistorical> GetWholesaleOrderHistorical(RequestOrderWholesaleByStore request);
        int GetCountWholesaleOrderForAdmin(RequestOrderWholesaleByAdmin request);
        List<OrderWholesaleForAdmin> GetWholesaleOrderForAdmin(RequestOrderWholesaleByAdmin request);
        int GetCountDetailWholesaleOrder(RequestOrderWholesaleDetailByOrderWholesaleId request);
        List<OrderWholesaleDetailByWholesaleOrderId> GetDetailWholesaleOrder(RequestOrderWholesaleDetailByOrderWholesaleId request);
        void DeleteOrderWholesale(RequestOrderWholesaleId request);
        void ApproveOrderWholesale(RequestOrderWholesaleId request);
        void SavePaymentDepositWholesale(PaymentDepositoWholesale paymentDeposit);
        void ApproveShippingStatus(RequestOrderWholesaleId request);
    }
}
