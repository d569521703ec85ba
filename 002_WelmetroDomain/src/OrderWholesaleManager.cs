/*
 * Saves wholesale order requests and serves paged order listings and status changes through three
 * data-access objects. SaveOrder first checks each requested product against warehouse stock. For
 * balance-paid purchases it then compares the order's net amount with the store's available
 * amount. A covered order is saved as one package order. An uncovered one is split by
 * GroupRequestOrderWholesale into a package part and a remainder part. Every save goes through
 * SaveOrderWholesale, which writes the header to get an id and then writes each detail line
 * against it.
 */
using Welmetro.Data.Interfaces;
using Welmetro.Entities;
using Welmetro.Entities.Request;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Welmetro.Domain
{
    public class OrderWholesaleManager
    {
        /// <summary>
        /// Handles order headers, details, listings, deposits and status changes.
        /// </summary>
        private readonly IOrderWholesaleDAL _orderWholesaleDAL;
        /// <summary>
        /// Gives per-product stock for the order's warehouse during validation.
        /// </summary>
        private readonly IStoreInventoryDAL _storeInventoryDAL;
        /// <summary>
        /// Gives the store's available amount for balance-paid orders.
        /// </summary>
        private readonly IStoreDAL _storeDAL;
        public OrderWholesaleManager(IOrderWholesaleDAL orderWholesaleDAL,
                                     IStoreInventoryDAL storeInventoryDAL,
                                     IStoreDAL storeDAL)
        {
            _orderWholesaleDAL = orderWholesaleDAL;
            _storeInventoryDAL = storeInventoryDAL;
            _storeDAL = storeDAL;
        }

        /// <summary>
        /// Returns Status true with a fixed success message once every needed save finishes. A
        /// stock shortfall returns Status false before anything is written. Any exception from
        /// validation or saving comes back as Status false with the exception text.
        /// </summary>
        public ResponseOrderWholesale SaveOrder(RequestOrderWholesale orderWholesale)
        {
            try
            {
                var listProductDetails = orderWholesale.orderWholesaleDetail;
                bool statusLimitStock = false;
                string validationMessage = "";

                // Validación Stock
                for (int i = 0; i < listProductDetails.Count; i++)
                {
                    // A product passes when its record is not flagged FreeStock, or when stock is
                    // at least the requested quantity, so only FreeStock products are limited. For
                    // example, FreeStock set, stock 4 and request 6 fails and reports 4 as the
                    // maximum.
                    StockForProductAndStore stockProductStore = _storeInventoryDAL.GetStockForProductAndStore(listProductDetails[i].ProductId, orderWholesale.WarehouseId);
                    if (!stockProductStore.FreeStock || (stockProductStore.Quantity >= listProductDetails[i].Quantity))
                        continue; // Se puede vender stock.
                    else
                    {
                        statusLimitStock = true;
                        validationMessage = "Actualmente no contamos con Stock suficiente del producto, la cantida máxima permitida es de: " + stockProductStore.Quantity.ToString() + " unidad(es)";
                        // Stops at the first short product, so the message gives only that
                        // product's available quantity.
                        break;
                    }
                }

                if (statusLimitStock)
                {
                    return new ResponseOrderWholesale() { Message = validationMessage, Status = false };
                }

                // Only balance-paid purchases look at the store's amount; every other purchase
                // type is saved unchanged as a single order.
                if (orderWholesale.TypePurchaseWholesaleId == (int)EnumTypePurchase.Saldo)
                {
                    InformationWholesale informationWholesale = _storeDAL.GetIndexInformationWholesale(orderWholesale.StoreId);
                    // saldo || paquete
                    if (orderWholesale.NetAmount > informationWholesale.Amount)
                    {
                        // The net amount exceeds the available amount, so the request is split and
                        // each resulting order is saved separately with its own header id.
                        List<RequestOrderWholesale> orderWholesales = GroupRequestOrderWholesale(orderWholesale, informationWholesale);
                        foreach (RequestOrderWholesale wholesale in orderWholesales)
                        {
                            this.SaveOrderWholesale(wholesale);
                        }
                    }
                    else
                    {
                        // The amount covers the whole order, so it is stored as one package-type
                        // order instead of a balance one.
                        orderWholesale.TypePurchaseWholesaleId = (int)EnumTypePurchase.Paquete;
                        this.SaveOrderWholesale(orderWholesale);
                    }
                }
                else
                {
                    SaveOrderWholesale(orderWholesale);
                }

                return new ResponseOrderWholesale() { Message = "Successful purchase", Status = true };
            }
            catch (Exception e)
            {
                return new ResponseOrderWholesale() { Message = e.Message, Status = false };
            }
        }

        /// <summary>
        /// Spends the store's available amount across the detail lines in request order, so earlier
        /// lines are funded first. Fully funded lines go to the package order as the same detail
        /// objects. Part-funded lines are split by unit price into two new lines. Unfunded lines go
        /// to the remainder order. An order is returned only if it has lines, package first.
        /// </summary>
        private List<RequestOrderWholesale> GroupRequestOrderWholesale(RequestOrderWholesale orderWholesale, InformationWholesale informationWholesale)
        {
            List<RequestOrderWholesale> list = new List<RequestOrderWholesale>();
            RequestOrderWholesale orderWholesalePackage = new RequestOrderWholesale();
            RequestOrderWholesale orderWholesaleBalance = new RequestOrderWholesale();

            orderWholesalePackage.orderWholesaleDetail = new List<RequestOrderWholesale.OrderWholesaleDetail>();
            orderWholesaleBalance.orderWholesaleDetail = new List<RequestOrderWholesale.OrderWholesaleDetail>();
            // Running amount still to spend; each line subtracts what it used.
            var balance = informationWholesale.Amount;

            foreach (RequestOrderWholesale.OrderWholesaleDetail item in orderWholesale.orderWholesaleDetail)
            {
                // contar cuantas unidades del producto paga el saldo que queda, sin pasar de las compradas.
                var amountTotal = (int)Math.Min(item.Quantity, Math.Floor(balance / (item.SubtotalNetAmount / item.Quantity)));
                balance -= (item.SubtotalNetAmount / item.Quantity) * amountTotal;
                if (amountTotal > 0)
                {
                    if (amountTotal == item.Quantity)
                    {
                        orderWholesalePackage.orderWholesaleDetail.Add(item);
                    }
                    else
                    {
                        // Part-funded line: in the example the package order gets 3 units with net
                        // 90, and gross is scaled the same way from its own unit price.
                        RequestOrderWholesale.OrderWholesaleDetail orderWholesaleDetail =
                            new RequestOrderWholesale.OrderWholesaleDetail()
                            {
                                ProductId = item.ProductId,
                                Quantity = amountTotal,
                                SubtotalGrossAmount = (item.SubtotalGrossAmount / item.Quantity) * amountTotal,
                                SubtotalNetAmount = (item.SubtotalNetAmount / item.Quantity) * amountTotal,
                            };
                        orderWholesalePackage.orderWholesaleDetail.Add(orderWholesaleDetail);

                        // The unfunded units, 2 with net 60 in the example, form the remainder
                        // line, so both parts add back to the original quantity.
                        var quantityBalance = item.Quantity - amountTotal;
                        RequestOrderWholesale.OrderWholesaleDetail orderWholesaleDetails =
                            new RequestOrderWholesale.OrderWholesaleDetail()
                            {
                                ProductId = item.ProductId,
                                Quantity = quantityBalance,
                                SubtotalGrossAmount = (item.SubtotalGrossAmount / item.Quantity) * quantityBalance,
                                SubtotalNetAmount = (item.SubtotalNetAmount / item.Quantity) * quantityBalance,
                            };
                        orderWholesaleBalance.orderWholesaleDetail.Add(orderWholesaleDetails);
                    }
                }
                else
                {
                    orderWholesaleBalance.orderWholesaleDetail.Add(item);
                }
            }

            #region OrderWholesalePackage
            // Header totals are recomputed from the lines placed in this order, not copied from
            // the request.
            orderWholesalePackage.GrossAmount =
                orderWholesalePackage.orderWholesaleDetail.Sum(s => s.SubtotalGrossAmount);

            orderWholesalePackage.NetAmount =
                orderWholesalePackage.orderWholesaleDetail.Sum(s => s.SubtotalNetAmount);

            orderWholesalePackage.Quantity =
                orderWholesalePackage.orderWholesaleDetail.Sum(s => s.Quantity);

            orderWholesalePackage.WarehouseId = orderWholesale.WarehouseId;
            orderWholesalePackage.StoreId = orderWholesale.StoreId;
            // The funded part is set to package type, status Evaluación and payment Saldo
            // Disponible, whatever the request held.
            orderWholesalePackage.StatusPurchase = "Evaluación";
            orderWholesalePackage.TypePurchaseWholesaleId = (int)EnumTypePurchase.Paquete;
            orderWholesalePackage.TypePayment = "Saldo Disponible";

            #endregion

            #region OrderWholesaleBalance
            orderWholesaleBalance.GrossAmount =
                orderWholesaleBalance.orderWholesaleDetail.Sum(s => s.SubtotalGrossAmount);

            orderWholesaleBalance.NetAmount =
                orderWholesaleBalance.orderWholesaleDetail.Sum(s => s.SubtotalNetAmount);

            orderWholesaleBalance.Quantity =
                orderWholesaleBalance.orderWholesaleDetail.Sum(s => s.Quantity);

            orderWholesaleBalance.WarehouseId = orderWholesale.WarehouseId;
            orderWholesaleBalance.StoreId = orderWholesale.StoreId;
            // The remainder keeps the request's own status and payment type; its purchase type is
            // the literal 2.
            orderWholesaleBalance.StatusPurchase = orderWholesale.StatusPurchase;
            orderWholesaleBalance.TypePurchaseWholesaleId = 2;
            orderWholesaleBalance.TypePayment = orderWholesale.TypePayment;

            #endregion

            // The package order is empty when the amount cannot pay a single unit of the first
            // line; empty orders are dropped instead of saved.
            if (orderWholesalePackage.orderWholesaleDetail.Count > 0)
                list.Add(orderWholesalePackage);
            if (orderWholesaleBalance.orderWholesaleDetail.Count > 0)
                list.Add(orderWholesaleBalance);

            return list;
        }

        /// <summary>
        /// The header must be saved first because the id it returns is stamped on every detail
        /// line. Each detail is saved with the header's warehouse id.
        /// </summary>
        private void SaveOrderWholesale(RequestOrderWholesale orderWholesale)
        {
            var orderWholesaleTranslate = TranslateOrder(orderWholesale);
            int orderWholesaleId = _orderWholesaleDAL.SaveWholesaleOrder(orderWholesaleTranslate);
            foreach (var orderWholesaleDetail in TranslateDetailOrder(orderWholesale, orderWholesaleId))
            {
                _orderWholesaleDAL.SaveWholesaleOrderDetail(orderWholesaleDetail, orderWholesaleTranslate.WarehouseId);
            }
        }

        /// <summary>
        /// Shipping status starts as Pendiente and there is no payment date. Both timestamps take
        /// the current local time, and the store id is used as both creating and modifying user.
        /// </summary>
        private OrderWholesale TranslateOrder(RequestOrderWholesale orderWholesale)
        {
            return new OrderWholesale()
            {
                WarehouseId = orderWholesale.WarehouseId,
                GrossAmount = orderWholesale.GrossAmount,
                NetAmount = orderWholesale.NetAmount,
                Quantity = orderWholesale.Quantity,
                StoreId = orderWholesale.StoreId,
                StatusPurchase = orderWholesale.StatusPurchase,
                ShippingStatus = "Pendiente",
                TypePurchaseWholesaleId = orderWholesale.TypePurchaseWholesaleId,
                TypePayment = orderWholesale.TypePayment,
                PaymentDate = null,
                CreationTime = DateTime.Now,
                LastModifierTime = DateTime.Now,
                CreationUser = orderWholesale.StoreId,
                LastModifierUser = orderWholesale.StoreId
            };
        }

        /// <summary>
        /// One detail entity per request line, each pointing at the header id the save just
        /// returned.
        /// </summary>
        private List<OrderWholesaleDetail> TranslateDetailOrder(RequestOrderWholesale orderWholesale, int orderWholesaleId)
        {
            return orderWholesale.orderWholesaleDetail.Select(x =>
                    new OrderWholesaleDetail()
                    {
                        WholesaleOrderId = orderWholesaleId,
                        Quantity = x.Quantity,
                        ProductId = x.ProductId,
                        SubtotalGrossAmount = x.SubtotalGrossAmount,
                        SubtotalNetAmount = x.SubtotalNetAmount,
                    }).ToList();
        }

        /// <summary>
        /// Total pages is the record count over the page size, rounded up: 23 orders at size 10
        /// give 2.3, so 3 pages. Page and size are echoed from the request.
        /// </summary>
        public GetWholesaleOrderHistoricalPagination GetWholesaleOrderHistorical(
            RequestOrderWholesaleByStore request)
        {
            GetWholesaleOrderHistoricalPagination getWholesaleOrderHistorical =
                new GetWholesaleOrderHistoricalPagination();

            // Both operands are cast to double so the fraction survives; integer division would
            // give 2 for 23/10 and drop the partial last page.
            double countPage = (double)_orderWholesaleDAL.CountWholesaleOrderHistorical(request) / (double)request.size;

            getWholesaleOrderHistorical.TotalPages = (int)Math.Ceiling(countPage);
            getWholesaleOrderHistorical.Page = request.number;
            getWholesaleOrderHistorical.Size = request.size;

            getWholesaleOrderHistorical.OrderWholesaleHistoricals =
                _orderWholesaleDAL.GetWholesaleOrderHistorical(request);

            return getWholesaleOrderHistorical;
        }

        /// <summary>
        /// Same paging as the store history, over the admin listing and its own count.
        /// </summary>
        public GetWholesaleOrderForAdminPagination GetWholesaleOrderForAdmin(RequestOrderWholesaleByAdmin request)
        {
            GetWholesaleOrderForAdminPagination getWholesaleOrderForAdmin =
                new GetWholesaleOrderForAdminPagination();

            double countPage = (double)_orderWholesaleDAL.GetCountWholesaleOrderForAdmin(request) / (double)request.size;

            getWholesaleOrderForAdmin.TotalPages = (int)Math.Ceiling(countPage);
            getWholesaleOrderForAdmin.Page = request.number;
            getWholesaleOrderForAdmin.Size = request.size;

            getWholesaleOrderForAdmin.OrderWholesaleForAdmins =
                _orderWholesaleDAL.GetWholesaleOrderForAdmin(request);

            return getWholesaleOrderForAdmin;
        }

        /// <summary>
        /// Same paging, over the detail lines of one order.
        /// </summary>
        public GetDetailOrderWholesalePagination GetDetailWholesaleOrder(
            RequestOrderWholesaleDetailByOrderWholesaleId request)
        {
            GetDetailOrderWholesalePagination getDetailOrder =
                new GetDetailOrderWholesalePagination();

            double countPage = (double)_orderWholesaleDAL.GetCountDetailWholesaleOrder(request) / (double)request.size;

            getDetailOrder.TotalPages =(int)Math.Ceiling(countPage);
            getDetailOrder.Page = request.number;
            getDetailOrder.Size = request.size;

            getDetailOrder.OrderWholesaleDetailByWholesaleOrderIds =
                _orderWholesaleDAL.GetDetailWholesaleOrder(request);

            return getDetailOrder;
        }

        /// <summary>
        /// Message stays unset on success; on failure Status is false and Message carries the
        /// exception text. The approve, deposit and shipping methods follow the same pattern.
        /// </summary>
        public ResponseOrderWholesale DeleteOrderWholesale(RequestOrderWholesaleId request)
        {
            ResponseOrderWholesale getDetailOrder =
                new ResponseOrderWholesale();

            try
            {
                _orderWholesaleDAL.DeleteOrderWholesale(request);
                getDetailOrder.Status = true;
            }
            catch (Exception e)
            {
                getDetailOrder.Message = e.Message;
                getDetailOrder.Status = false;
            }

            return getDetailOrder;
        }

        public ResponseOrderWholesale ApproveOrderWholesale(RequestOrderWholesaleId request)
        {
            ResponseOrderWholesale getDetailOrder =
                new ResponseOrderWholesale();

            try
            {
                _orderWholesaleDAL.ApproveOrderWholesale(request);
                getDetailOrder.Status = true;
            }
            catch (Exception e)
            {
                getDetailOrder.Message = e.Message;
                getDetailOrder.Status = false;
            }

            return getDetailOrder;
        }

        /// <summary>
        /// A payment date that fails to parse throws during translation and is caught here like any
        /// data-layer error.
        /// </summary>
        public ResponseOrderWholesale SavePaymentDepositWholesale(RequestSavePaymentDepositWholesale request)
        {
            ResponseOrderWholesale savePaymentDeposit =
                new ResponseOrderWholesale();

            try
            {
                _orderWholesaleDAL.SavePaymentDepositWholesale(TranslateSavePaymentDepositWholesale(request));
                savePaymentDeposit.Status = true;
            }
            catch (Exception e)
            {
                savePaymentDeposit.Message = e.Message;
                savePaymentDeposit.Status = false;
            }

            return savePaymentDeposit;
        }

        /// <summary>
        /// paymentDate must be exactly two-digit day, two-digit month and four-digit year separated
        /// by slashes, or ParseExact throws a FormatException. Both user fields are the fixed value
        /// 1, and both timestamps are the current local time.
        /// </summary>
        private PaymentDepositoWholesale TranslateSavePaymentDepositWholesale(RequestSavePaymentDepositWholesale request)
        {
            return new PaymentDepositoWholesale()
            {
                wholesaleOrderId = request.wholesaleOrderId,
                paymentDate = DateTime.ParseExact(request.paymentDate, "dd/MM/yyyy", CultureInfo.InvariantCulture),
                bank = request.bank,
                imageUrl = request.imageUrl,
                operatingNumber = request.operatingNumber,
                creationTime = DateTime.Now,
                lastModifierTime = DateTime.Now,
                creationUser = 1,
                lastModifierUser = 1,
            };
        }

        public ResponseOrderWholesale ApproveShippingStatus(RequestOrderWholesaleId request)
        {
            ResponseOrderWholesale getDetailOrder =
                new ResponseOrderWholesale();

            try
            {
                _orderWholesaleDAL.ApproveShippingStatus(request);
                getDetailOrder.Status = true;
            }
            catch (Exception e)
            {
                getDetailOrder.Message = e.Message;
                getDetailOrder.Status = false;
            }

            return getDetailOrder;
        }
    }
}
