/*
 * Validates and records product purchases and serves purchase listings, edit views, Excel reports
 * and post-payment updates. SavePurchase runs a fixed chain of checks: compulsory products,
 * non-zero amounts, purchase type and minimums, pending affiliation, commission-paid limits, store
 * stock and the Promotion45 quantity cap. Only then does it write the header and its detail rows,
 * and for commission-paid orders it writes a commission movement. Network points are credited
 * through UpdatePoints, either right after a "Canje" purchase or when the first payment deposit
 * for a purchase is saved. The listing methods share one paging pattern, and the two report
 * methods each write a timestamped .xlsx file under StaticFiles.
 */
using Welmetro.Data.Interfaces;
using Welmetro.Entities;
using Welmetro.Entities.Request;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Text;

namespace Welmetro.Domain
{
    /// <summary>
    /// Holds no state of its own beyond the injected data-access objects, so each call works only
    /// on its arguments and what those objects return.
    /// </summary>
    public class PurchasesManager
    {
        /// <summary>
        /// Data-access dependencies set once in the constructor and never reassigned; every read
        /// and write in this class goes through them.
        /// </summary>
        private readonly IPurchaseDAL _purchaseDAL;
        private readonly IStoreInventoryDAL _storeInventoryDAL;
        private readonly IUserNetworkDAL _userNetworkDAL;
        private readonly IProductDAL _productDAL;
        private readonly IUserCommissionDAL _userCommissionDAL;
        private readonly IMovementOfCommitteesDAL _movementOfCommitteesDAL;
        private readonly IApplicationLogDAL _applicationLogDAL;
        private readonly IPromotionDAL _promotionDAL;
        private readonly ITypePurchaseDAL _typePurchaseDAL;
        private readonly IUserDAL _userDAL;
        private readonly ITravelPointsDAL _travelPointsDAL;

        /// <summary>
        /// Stores each data-access dependency as given; no argument is checked here, so a null
        /// shows up only when a method first uses that field.
        /// </summary>
        public PurchasesManager(IPurchaseDAL purchaseDAL, IStoreInventoryDAL storeInventoryDAL, IUserNetworkDAL userNetworkDAL, IProductDAL productDAL,
            IUserCommissionDAL userCommissionDAL, IMovementOfCommitteesDAL movementOfCommitteesDAL, IApplicationLogDAL applicationLogDAL,
            IPromotionDAL promotionDAL, ITypePurchaseDAL typePurchaseDAL, IUserDAL userDAL, ITravelPointsDAL travelPointsDAL)
        {
            _purchaseDAL = purchaseDAL;
            _storeInventoryDAL = storeInventoryDAL;
            _userNetworkDAL = userNetworkDAL;
            _productDAL = productDAL;
            _userCommissionDAL = userCommissionDAL;
            _movementOfCommitteesDAL = movementOfCommitteesDAL;
            _applicationLogDAL = applicationLogDAL;
            _promotionDAL = promotionDAL;
            _typePurchaseDAL = typePurchaseDAL;
            _userDAL = userDAL;
            _travelPointsDAL = travelPointsDAL;
        }

        /// <summary>
        /// Returns Status false with a user-facing message at the first failed check, in the order
        /// written; nothing is persisted until every check passes. The request may be changed in
        /// place: TypePayment can be rewritten and wholesale points are filled in before saving.
        /// </summary>
        public ResponseSavePurchase SavePurchase(RequestPurchases purchases)
        {
            try
            {
                DateTime currentDate = DateTime.Now;
                // Same list object as purchases.purchaseDetail, so the stock loop below sees
                // exactly the lines that are later saved.
                var purchaseDetailPoorDetail = purchases.purchaseDetail;
                bool errorStock = false;
                string messageStock = "";
                // Products that this purchase type requires in every order; a null or empty result
                // skips the requirement check entirely.
                var getEvaluationCompulsoryProductsByTypePurchase = _productDAL.GetEvaluationCompulsoryProductsByTypePurchase(purchases.TypePurchaseId);
                string productCompulsory = string.Empty;
                if (getEvaluationCompulsoryProductsByTypePurchase != null && getEvaluationCompulsoryProductsByTypePurchase.Any())
                {
                    for (int i = 0; i < getEvaluationCompulsoryProductsByTypePurchase.Count; i++)
                    {
                        // Stops at the first required product not found among the order's
                        // ProductIds, so only that one name is reported even when several are
                        // missing.
                        if (!purchases.purchaseDetail.Select(x => x.ProductId).Contains(getEvaluationCompulsoryProductsByTypePurchase[i].ProductId))
                        {
                            productCompulsory = getEvaluationCompulsoryProductsByTypePurchase[i].ProductName;
                            break;
                        }
                    }
                    if (!string.IsNullOrEmpty(productCompulsory))
                        return new ResponseSavePurchase() { Message = $"Para poder continuar por favor agregue el producto '{productCompulsory}'", Status = false };
                }

                // A zero net total, or any line with a zero net subtotal, is rejected before any
                // other lookup.
                if (purchases.NetAmount == 0 || purchases.purchaseDetail.Any(x => x.SubtotalNetAmount == 0))
                {
                    return new ResponseSavePurchase() { Message = "Ocurrio un problema al generar la compra, porfavor actualice la página e intentelo nuevamente", Status = false };
                }

                // The type must appear in the list returned for this user, so a valid
                // TypePurchaseId the user cannot access is refused the same way as an unknown one.
                var typePurchase = _typePurchaseDAL.GetTypePurchases(purchases.UserId).Where(x => x.TypePurchaseId == purchases.TypePurchaseId).FirstOrDefault();
                if (typePurchase == null)
                {
                    return new ResponseSavePurchase() { Message = "El tipo de compra no está disponible para este usuario", Status = false };
                }
                // Points are checked before price, so an order short on both reports only the
                // points minimum.
                if (purchases.RealPoints < typePurchase.PointsToPurchase)
                {
                    return new ResponseSavePurchase() { Message = $"Esta compra necesita un minimo de {typePurchase.PointsToPurchase} puntos", Status = false };
                }
                else if (purchases.NetAmount < typePurchase.PriceToPurchase)
                {
                    return new ResponseSavePurchase() { Message = $"Esta compra necesita un monto minimo de S/.{typePurchase.PriceToPurchase}", Status = false };
                }

                var accountStatus = _userDAL.GetAccountStatus(purchases.UserId);
                int countPurchasePending = _purchaseDAL.CountPurchasesPendingForUser(purchases.UserId);

                // Blocks only when the account status is exactly "Pending" and the user already
                // has at least one pending purchase; any other status allows more than one pending
                // purchase.
                if (!string.IsNullOrEmpty(accountStatus) && accountStatus == "Pending" && countPurchasePending > 0)
                {
                    return new ResponseSavePurchase() { Message = "Actualmente tiene una compra pendiente de Afiliación, porfavor elimine o realice el pago de su compra para poder continuar", Status = false };
                }

                // Stays 0 unless the payment is commission based; it is read again later as the
                // deduction amount for "Canje Adicional".
                var commissionToBeCollected = 0.0;
                // Example: commission 80 and net 100 under "Canje" is rejected; under "Canje
                // Adicional" it stays as is. Commission 120 and net 100 under "Canje Adicional" is
                // rewritten to plain "Canje", because the commission covers the whole order.
                if (purchases.TypePayment == "Canje" || purchases.TypePayment == "Canje Adicional")
                {
                    commissionToBeCollected = _userCommissionDAL.GetCommissionToBeCollected(purchases.UserId);
                    if (purchases.TypePayment == "Canje")
                    {
                        if (commissionToBeCollected < purchases.NetAmount)
                        {
                            return new ResponseSavePurchase() { Message = "El monto de la compra excede su comisión por cobrar, porfavor seleccione Canje Adicional como tipo de pago si desea continuar", Status = false };
                        }
                    }
                    else if (purchases.TypePayment == "Canje Adicional")
                    {
                        if (commissionToBeCollected >= purchases.NetAmount)
                        {
                            purchases.TypePayment = "Canje";
                        }
                    }
                }


                // Stock check per line. The first shortfall stops the loop, and its message is
                // returned after the loop.
                for (int i = 0; i < purchaseDetailPoorDetail.Count; i++)
                {
                    // A base product is checked against its own store stock. Stock is enforced
                    // only when FreeStock is true and the quantity on hand is below the ordered
                    // quantity.
                    if (_productDAL.GetIsOriginalProduct(purchaseDetailPoorDetail[i].ProductId))
                    {
                        var stockForProductAndStore = _storeInventoryDAL.GetStockForProductAndStore(purchaseDetailPoorDetail[i].ProductId, purchases.StoreId);
                        // Example: on-hand 5, ordered 7 with FreeStock true gives an error naming
                        // 5 as the maximum; with FreeStock false the line passes whatever the
                        // quantity.
                        if (stockForProductAndStore.FreeStock && stockForProductAndStore.Quantity < purchaseDetailPoorDetail[i].Quantity)
                        {
                            errorStock = true;
                            messageStock = $"Actualmente no contamos con Stock suficiente del producto {purchaseDetailPoorDetail[i].ProductName}, la cantida máxima permitida es de: {stockForProductAndStore.Quantity} unidad(es)";
                            break;
                        }
                    }
                    else
                    {
                        //RECORRIDO PRODUCTOS ORGINALES PARA VALIDAR STOCK
                        var getOriginalProductsForStock = _productDAL.GetOriginalProductsForStock(purchaseDetailPoorDetail[i].ProductId);
                        // Starts false, so a composite product whose component list comes back
                        // empty fails the stock check.
                        var validateStock = false;
                        for (int j = 0; j < getOriginalProductsForStock.Count; j++)
                        {
                            var stockForProductAndStore = _storeInventoryDAL.GetStockForProductAndStore(getOriginalProductsForStock[j].OriginalProductId, purchases.StoreId);
                            // Each component must cover the ordered quantity times its per-unit
                            // quantity. Example: 3 packs of a product holding 2 units of a
                            // component need 6 on hand, unless that component's FreeStock is
                            // false.
                            validateStock = !stockForProductAndStore.FreeStock || stockForProductAndStore.Quantity >= purchaseDetailPoorDetail[i].Quantity * getOriginalProductsForStock[j].Quantity;
                            if (!validateStock)
                            {
                                break;
                            }
                        }
                        if (!validateStock)
                        {
                            errorStock = true;
                            messageStock = "Lo sentimos, actualmente no contamos con Stock suficiente en uno de los productos.";
                            break;
                        }
                    }
                }

                if (errorStock)
                {
                    return new ResponseSavePurchase() { Message = messageStock, Status = false };
                }

                // The Promotion45 cap is evaluated only when at least one ordered product is in
                // the promotion's product list.
                var listProductsIncludePromotion45 = _promotionDAL.GetProductsIncludePromotion45();
                if (listProductsIncludePromotion45.Any(x => purchases.purchaseDetail.Select(s => s.ProductId).Contains(x)))
                {
                    if (!PromotionEvaluation(purchases, listProductsIncludePromotion45))
                        return new ResponseSavePurchase() { Message = "Ha excedido la cantidad máxima de productos Yapa", Status = false };
                }

                // Must run before TranslatePurchase and TranslateDetailPurchase, which copy the
                // wholesale points it fills in.
                SetPointsWholesalePurchase(ref purchases);

                Purchases purchase = TranslatePurchase(purchases, currentDate);
                // The header is saved first because its returned id is the foreign key written
                // into every detail row and into the commission movement.
                int purchaseId = _purchaseDAL.SavePurchase(purchase);

                List<PurchaseDetail> purchaseDetail = TranslateDetailPurchase(purchases, purchaseId, currentDate);

                foreach (var detail in purchaseDetail)
                {
                    _purchaseDAL.SavePurchaseDetail(detail);
                }


                // Uses the saved header's TypePayment, so a "Canje Adicional" downgraded to
                // "Canje" above is treated as "Canje" here.
                if (purchase.TypePayment == "Canje" || purchase.TypePayment == "Canje Adicional")
                {
                    // "Canje Adicional" deducts the whole available commission and leaves the rest
                    // of the net amount to another payment; "Canje" deducts the full net amount.
                    var amountToBeDeducted = purchase.TypePayment == "Canje Adicional" ? commissionToBeCollected : purchases.NetAmount;

                    var saveMovement = TranslateMovementOfCommitteesUser(purchases.UserId, purchaseId, amountToBeDeducted, purchase.TypePayment);
                    _movementOfCommitteesDAL.SaveMovementOfCommittees(saveMovement);

                    // Only a fully commission-paid order is credited immediately, which matches
                    // TranslatePurchase saving it as "Validada"; other orders get their points
                    // when a deposit is saved.
                    if (purchase.TypePayment == "Canje")
                    {
                        UpdatePoints(purchaseId);
                    }
                }

                return new ResponseSavePurchase() { Message = "Successful purchase", Status = true };
            }
            catch (Exception ex)
            {
                // Any exception, including database and lookup failures from the helpers, is
                // returned as its message with Status false instead of being rethrown.
                return new ResponseSavePurchase() { Message = ex.Message, Status = false };
            }
        }

        /// <summary>
        /// Returns true when no Promotion45 rule is active right now, or when at least one active
        /// rule allows the requested promotional quantity; it returns false only if every active
        /// rule is exceeded.
        /// </summary>
        public bool PromotionEvaluation(RequestPurchases request, List<int> permittedProducts)
        {

            var calulatedStock = new CalulatedStock();

            DateTime currentDate = DateTime.Now;

            // Keeps only active rules whose run window holds the current time: start inclusive,
            // end exclusive.
            List<PromotionAmount45> promotionAmounts = _promotionDAL.GetPromotionAmount45().Where(x =>
            x.Active == true && currentDate >= x.StartDatePromotionRun && currentDate < x.EndDatePromotionRun).ToList();

            if (promotionAmounts.Any())
            {
                // Total units across order lines whose product is in the promotion list;
                // quantities of other products do not count.
                var purchasedQuantity = request.purchaseDetail.Where(x => permittedProducts.Contains(x.ProductId)).Sum(x => x.Quantity);

                var isRule = false;

                for (var i = 0; i < promotionAmounts.Count; i++)
                {
                    var pointsCalculated = _promotionDAL.GetPointsForPromotionAmount45(promotionAmounts[i].PromotionAmountId, request.UserId);
                    var promotionAmountAssigned = _promotionDAL.GetQuantityProductsPromotionAmountByUser(promotionAmounts[i].PromotionAmountId, request.UserId);

                    // Allowed units = floor((points already earned + this order's RealPoints) /
                    // PointsEvaluated) × Quantity. Example: 150 earned + 60 now, PointsEvaluated
                    // 100, Quantity 2 gives floor(2.1) × 2 = 4. Buying 3 with 1 already assigned
                    // totals 4, so the rule passes.
                    var promotionAmountClaimed = (int)Math.Floor(((decimal)pointsCalculated + (decimal)request.RealPoints) / (decimal)promotionAmounts[i].PointsEvaluated) * promotionAmounts[i].Quantity;

                    // Units already assigned to the user under this rule count against the same
                    // allowance as the current order.
                    if (purchasedQuantity + promotionAmountAssigned <= promotionAmountClaimed)
                    {
                        isRule = true;
                        break;
                    }

                }
                return isRule;
            }

            return true;
        }

        /// <summary>
        /// Sets each line's SubtotalPointsWholesale to its quantity times the product's
        /// PointsWholesale, then sets the order total to the sum. Example: 4 units at 5 points
        /// gives 20. A product missing from the lookup makes FirstOrDefault return null and the
        /// access throws, which SavePurchase turns into a failed response.
        /// </summary>
        private void SetPointsWholesalePurchase(ref RequestPurchases purchases)
        {
            List<ProductPointsWholesale> productPointsWholesales = _productDAL.GetPointsWholesaleByProducts(purchases.purchaseDetail.Select(s => s.ProductId).ToList());

            foreach (RequestPurchases.PurchaseDetail detail in purchases.purchaseDetail)
            {
                detail.SubtotalPointsWholesale = detail.Quantity * productPointsWholesales.Where(x => x.ProductId == detail.ProductId).FirstOrDefault().PointsWholesale;
            }

            purchases.PointsWholesale = purchases.purchaseDetail.Sum(x => x.SubtotalPointsWholesale);
        }

        /// <summary>
        /// Maps the request onto the entity to save. Commission-paid "Canje" orders are saved as
        /// "Validada", other payment types keep the status sent by the caller, and every new order
        /// starts with shipping "Pendiente".
        /// </summary>
        private Purchases TranslatePurchase(RequestPurchases purchases, DateTime currentDate)
        {
            return new Purchases()
            {
                UserId = purchases.UserId,
                GrossAmount = purchases.GrossAmount,
                NetAmount = purchases.NetAmount,
                RealPoints = purchases.RealPoints,
                PromotionPoints = purchases.PromotionPoints,
                PointsWholesale = purchases.PointsWholesale,
                Quantity = purchases.Quantity,
                StoreId = purchases.StoreId,
                StatusPurchase = purchases.TypePayment == "Canje" ? "Validada" : purchases.StatusPurchase,
                ShippingStatus = "Pendiente",
                TypePurchaseId = purchases.TypePurchaseId,
                Receipt = purchases.Receipt,
                DocumentReceipt = purchases.DocumentReceipt,
                TypeDocumentReceipt = purchases.TypeDocumentReceipt,
                TypePayment = purchases.TypePayment,
                CreationTime = currentDate,
                LastModifierTime = currentDate,
                CreationUser = purchases.UserId,
                LastModifierUser = purchases.UserId
            };
        }

        /// <summary>
        /// Builds an outgoing ("Salida") commission movement linked to the purchase; the concept
        /// text adds the current local time to "Canje - ".
        /// </summary>
        private SaveMovementOfCommitteesForUser TranslateMovementOfCommitteesUser(int userId, int purchaseId, double amountToBeDeducted, string typePurchase)
        {
            return new SaveMovementOfCommitteesForUser()
            {
                UserId = userId,
                TypeOfMovement = "Salida",
                Concept = "Canje - " + DateTime.Now,
                Receipt = "",
                FileName = "",
                Amount = amountToBeDeducted,
                Status = "Realizado",
                Observation = "",
                CreationTime = DateTime.Now,
                LastModifierTime = DateTime.Now,
                CreationUser = 1,
                LastModifierUser = 1,
                PurchaseId = purchaseId
            };
        }

        /// <summary>
        /// One detail entity per request line, in request order, with every row given the newly
        /// saved purchase id.
        /// </summary>
        private List<PurchaseDetail> TranslateDetailPurchase(RequestPurchases purchases, int purchaseId, DateTime currentDate)
        {
            return purchases.purchaseDetail.Select(x => new PurchaseDetail()
            {
                PurchaseId = purchaseId,
                Quantity = x.Quantity,
                ProductId = x.ProductId,
                SubtotalPoints = x.SubtotalPoints,
                SubtotalGrossAmount = x.SubtotalGrossAmount,
                SubtotalPointsNetwork = x.SubtotalPointsNetwork,
                SubtotalNetAmount = x.SubtotalNetAmount,
                SubtotalPointsWholesale = x.SubtotalPointsWholesale
            }).ToList();
        }

        /// <summary>
        /// Counts matching purchases and fetches the requested page. The count is converted to
        /// double so the division is not truncated: 23 items with size 10 gives ceil(2.3) = 3
        /// pages.
        /// </summary>
        public GetPurchasesByUserPagination PurchasesByUserPagination(RequestPurchasesByUser requestPurchasesByUser)
        {
            double itemQuantity = (double)_purchaseDAL.CountPurchaseByUser(requestPurchasesByUser);

            double totalPages = itemQuantity / requestPurchasesByUser.size;

            return new GetPurchasesByUserPagination()
            {
                TotalPages = (int)Math.Ceiling(totalPages),
                Page = requestPurchasesByUser.number,
                Size = requestPurchasesByUser.size,
                PurchasesByUsers = _purchaseDAL.GetPurchasesByUserId(requestPurchasesByUser)
            };
        }

        /// <summary>
        /// Same paging scheme as above, with the count limited to the lines of one purchase and the
        /// page read by number, size and purchase id.
        /// </summary>
        public GetDetailPurchaseByPurchasePagination DetailPurchasesByPurchasePagination(RequestDetailPurchasesByPurchase request)
        {
            double itemQuantity = (double)_purchaseDAL.CountDetailPurchaseByPurchase(request.purchaseId);

            double totalPages = itemQuantity / request.size;

            return new GetDetailPurchaseByPurchasePagination()
            {
                TotalPages = (int)Math.Ceiling(totalPages),
                Page = request.number,
                Size = request.size,
                DetailPurchaseByPurchases = _purchaseDAL.GetDetailPurchasesByPurchaseId(request.number, request.size, request.purchaseId)
            };
        }

        /// <summary>
        /// Passes the request straight to the data layer; no checks or point adjustments happen
        /// here.
        /// </summary>
        public void DeletePurchase(RequestDeletePurchase requestDeletePurchase)
        {
            _purchaseDAL.DeletePurchase(requestDeletePurchase);
        }

        /// <summary>
        /// Only the first deposit for a purchase is stored and triggers UpdatePoints; a later
        /// deposit for the same purchase is silently ignored, so points are not credited twice
        /// through this path.
        /// </summary>
        public void SavePaymentDeposit(RequestPaymentDeposit requestPaymentDeposit)
        {
            PaymentDepositByPurchaseId paymentDeposit = TranslatePaymentDeposit(requestPaymentDeposit);

            if (_purchaseDAL.CountExistPaymentDeposit(requestPaymentDeposit.PurchaseId) == 0)
            {
                _purchaseDAL.SavePaymentDeposit(paymentDeposit);

                UpdatePoints(requestPaymentDeposit.PurchaseId);
            }
        }

        /// <summary>
        /// Copies the deposit fields and stamps both creation and modification with the current
        /// local time.
        /// </summary>
        public PaymentDepositByPurchaseId TranslatePaymentDeposit(RequestPaymentDeposit requestPaymentDeposit)
        {
            return new PaymentDepositByPurchaseId()
            {
                PurchaseId = requestPaymentDeposit.PurchaseId,
                Bank = requestPaymentDeposit.Bank,
                OperatingNumber = requestPaymentDeposit.OperatingNumber,
                ImageUrl = requestPaymentDeposit.ImageUrl,
                PaymentDate = requestPaymentDeposit.PaymentDate,
                CreationTime = DateTime.Now,
                LastModifierTime = DateTime.Now,
                CreationUser = 1,
                LastModifierUser = 1
            };
        }

        /// <summary>
        /// Admin listing with the same ceil(count / size) page total used by the other paging
        /// methods.
        /// </summary>
        public GetPurchaseForAdminPagination GetPurchaseForAdminPagination(RequestPurchaseForAdmin requestPurchaseForAdmin)
        {
            double itemQuantity = (double)_purchaseDAL.CountPurchaseForAdmin(requestPurchaseForAdmin);

            double totalPages = itemQuantity / requestPurchaseForAdmin.size;

            return new GetPurchaseForAdminPagination()
            {
                TotalPages = (int)Math.Ceiling(totalPages),
                Page = requestPurchaseForAdmin.number,
                Size = requestPurchaseForAdmin.size,
                PurchaseForAdmin = _purchaseDAL.GetPurchaseForAdmin(requestPurchaseForAdmin)
            };
        }

        /// <summary>
        /// Loads the purchase header, then attaches the first requested page of its detail lines
        /// built the same way as in GetPurchaseDetailForAdmin.
        /// </summary>
        public EditPurchaseAdmin GetEditPurchaseAdmin(RequestEditPurchaseAndDetail requestEditPurchase)
        {
            EditPurchaseAdmin getEditPurchase = _purchaseDAL.GetEditPurchaseForAdmin(requestEditPurchase);

            double itemQuantity = (double)_purchaseDAL.CountPurchaseDetailForAdmin(requestEditPurchase);

            double totalPages = itemQuantity / requestEditPurchase.size;


            getEditPurchase.PurchaseDetailPagination = new GetPurchaseDetailForAdminPagination()
            {
                TotalPages = (int)Math.Ceiling(totalPages),
                Page = requestEditPurchase.number,
                Size = requestEditPurchase.size,
                PurchaseDetailForAdmin = _purchaseDAL.GetPurchaseDetailForAdmin(requestEditPurchase)
            };

            return getEditPurchase;
        }

        /// <summary>
        /// Detail-only paging for the admin edit view, so a page change does not reload the header.
        /// </summary>
        public GetPurchaseDetailForAdminPagination GetPurchaseDetailForAdmin(RequestEditPurchaseAndDetail requestEditPurchase)
        {
            double itemQuantity = (double)_purchaseDAL.CountPurchaseDetailForAdmin(requestEditPurchase);

            double totalPages = itemQuantity / requestEditPurchase.size;

            return new GetPurchaseDetailForAdminPagination()
            {
                TotalPages = (int)Math.Ceiling(totalPages),
                Page = requestEditPurchase.number,
                Size = requestEditPurchase.size,
                PurchaseDetailForAdmin = _purchaseDAL.GetPurchaseDetailForAdmin(requestEditPurchase)
            };
        }

        /// <summary>
        /// Reports success as a boolean; any exception from the update becomes false and its
        /// details are dropped.
        /// </summary>
        public bool UpdatePurchase(RequestUpdatePurchaseAdmin requestUpdatePurchaseAdmin)
        {
            try
            {
                _purchaseDAL.UpdatePurchase(requestUpdatePurchaseAdmin);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Credits the buyer with the purchase's real and promotion points, plus travel points when
        /// the sub-type is Travel. Every id returned for the buyer's network then receives only the
        /// promotion points. It is called after a "Canje" purchase and after the first deposit for
        /// a purchase.
        /// </summary>
        public void UpdatePoints(int purchaseId)
        {
            DataForRecalculationPoints purchase = _purchaseDAL.GetDataForRecalculationPoints(purchaseId);

            // The network id list is read before the buyer's own points are updated.
            List<int> userNetwork = _userNetworkDAL.GetUserNetworkForRecalculationPoints(purchase.UserId);

            //update availableUserNetwork for UserId

            _userNetworkDAL.UpdateUserNetworkPointsByUser(purchase.UserId, purchase.RealPoints, purchase.PromotionPoints);

            // Travel points go only to the buyer, using RealPoints, and only for the Travel
            // sub-type.
            if (purchase.SubTypePurchaseId == (int)SubTypePurchase.Travel)
            {
                _travelPointsDAL.UpdateTravelPointsByPeriodActive(purchase.UserId, purchase.RealPoints);
            }



            //update availableUserNetwork for Networks of purchase.UserId

            foreach (int id in userNetwork)
            {
                _userNetworkDAL.UpdateUserNetworkPointsByNetwork(id, purchase.PromotionPoints);
            }
        }

        /// <summary>
        /// Writes the admin purchase list to an .xlsx file named by the current local time and
        /// returns only the file name, not the full path.
        /// </summary>
        public string GetPurchaseForReport(RequestPurchaseForReport requestPurchaseForReport)
        {
            List<PurchasesForAdmin> purchasesForReports = _purchaseDAL.GetPurchaseForReport(requestPurchaseForReport);

            string nameFile = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
            // The file goes under StaticFiles/ReportPurchases in the process's current directory;
            // FileMode.Create below replaces a file of the same name made within the same second.
            string pathFileCreate = Path.Combine(Directory.GetCurrentDirectory(), "StaticFiles/ReportPurchases") + "/" + nameFile;

            IWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Compras");

            IRow headerRow = sheet.CreateRow(0);

            PropertyInfo[] properties = typeof(PurchasesForAdmin).GetProperties();
            // The sheet shows all properties but the last three in GetProperties order. Headers
            // and widths are looked up by that same index, so the property order must match the
            // 17-key lookups, and an index above 16 throws.
            int columnCount = properties.Length - 3;
            ICellStyle columnTitleStyle = workbook.CreateCellStyle();
            IFont boldFont = workbook.CreateFont();
            boldFont.IsBold = true;
            boldFont.Color = NPOI.SS.UserModel.IndexedColors.White.Index;
            columnTitleStyle.SetFont(boldFont);
            columnTitleStyle.FillForegroundColor = NPOI.SS.UserModel.IndexedColors.Grey40Percent.Index;
            columnTitleStyle.FillPattern = FillPattern.SolidForeground;
            for (int i = 0; i < columnCount; i++)
            {
                var cell = headerRow.CreateCell(i);
                cell.SetCellValue(GetDisplayNamePurchases(i));
                cell.CellStyle = columnTitleStyle; // Aplicar formato al título de cada columna
                // NPOI column widths are in 1/256ths of a character width, so the factor of 256
                // turns the lookup value into characters.
                sheet.SetColumnWidth(i, SetWidthColumnPurchases(i) * 256);
            }

            for (int rowIndex = 0; rowIndex < purchasesForReports.Count; rowIndex++)
            {
                // Data starts on row 1 because row 0 holds the headers.
                IRow row = sheet.CreateRow(rowIndex + 1);
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    var cell = row.CreateCell(columnIndex);
                    object value = properties[columnIndex].GetValue(purchasesForReports[rowIndex]);
                    // Ints and doubles become numeric cells. Anything else, dates included, is
                    // written as its ToString text, and null becomes an empty cell.
                    if (value is int intValue)
                        cell.SetCellValue(intValue);
                    else if (value is double doubleValue)
                        cell.SetCellValue(doubleValue);
                    else
                        cell.SetCellValue(value?.ToString() ?? string.Empty); // Manejo de otros tipos de datos o valores nulos
                }
            }

            using (var stream = new FileStream(pathFileCreate, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }

            return nameFile;
        }

        /// <summary>
        /// Column widths in characters, keyed by column index; an index with no entry throws
        /// KeyNotFoundException.
        /// </summary>
        private int SetWidthColumnPurchases(int i)
        {
            var Columns = new Dictionary<int, int>
            {
                {0 , 10},
                {1 , 15},
                {2 , 15},
                {3 , 15},
                {4 , 15},
                {5 , 10},
                {6 , 35},
                {7 , 40},
                {8 , 40},
                {9 , 13},
                {10 , 13},
                {11 , 13},
                {12 , 18},
                {13 , 18},
                {14 , 15},
                {15 , 18},
                {16 , 18},
            };
            return Columns[i];
        }

        /// <summary>
        /// Spanish header titles keyed by column index; they must line up with the property order
        /// of PurchasesForAdmin.
        /// </summary>
        private string GetDisplayNamePurchases(int i)
        {
            var Columns = new Dictionary<int, string>
            {
                {0 , "Id Compra"},
                {1 , "Fecha Registro"},
                {2 , "Hora Registro"},
                {3 , "Fecha Pago"},
                {4 , "Hora Pago"},
                {5 , "Usuario"},
                {6 , "Nombres"},
                {7 , "Apellidos"},
                {8 , "Patrocinador"},
                {9 , "Monto Total"},
                {10 , "Puntos Reales"},
                {11 , "Puntos Rango"},
                {12 , "Tipo de Compra"},
                {13 , "Mayorista"},
                {14 , "Tipo de Pago"},
                {15 , "Estado de Compra"},
                {16 , "Estado de Envio"}
            };
            return Columns[i];
        }

        /// <summary>
        /// Same workbook scheme as GetPurchaseForReport, but using every property of
        /// DetailPurchasesForReport and the StaticFiles/ReportDetailPurchases folder.
        /// </summary>
        public string GetDetailPurchaseForReport(RequestPurchaseForReport requestPurchaseForReport)
        {
            List<DetailPurchasesForReport> purchasesForReports = _purchaseDAL.GetDetailPurchaseForReport(requestPurchaseForReport);

            string nameFile = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";
            string pathFileCreate = Path.Combine(Directory.GetCurrentDirectory(), "StaticFiles/ReportDetailPurchases") + "/" + nameFile;

            IWorkbook workbook = new XSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("Detalle de Compras");

            IRow headerRow = sheet.CreateRow(0);

            PropertyInfo[] properties = typeof(DetailPurchasesForReport).GetProperties();
            // All properties become columns, so the property count must stay within the 13 keys of
            // the width and title lookups.
            int columnCount = properties.Length;
            ICellStyle columnTitleStyle = workbook.CreateCellStyle();
            IFont boldFont = workbook.CreateFont();
            boldFont.IsBold = true;
            boldFont.Color = NPOI.SS.UserModel.IndexedColors.White.Index;
            columnTitleStyle.SetFont(boldFont);
            columnTitleStyle.FillForegroundColor = NPOI.SS.UserModel.IndexedColors.Grey40Percent.Index;
            columnTitleStyle.FillPattern = FillPattern.SolidForeground;
            for (int i = 0; i < columnCount; i++)
            {
                var cell = headerRow.CreateCell(i);
                cell.SetCellValue(GetDisplayNameDetailPurchases(i));
                cell.CellStyle = columnTitleStyle; // Aplicar formato al título de cada columna
                sheet.SetColumnWidth(i, SetWidthColumnDetailPurchases(i) * 256);
            }

            for (int rowIndex = 0; rowIndex < purchasesForReports.Count; rowIndex++)
            {
                IRow row = sheet.CreateRow(rowIndex + 1);
                for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
                {
                    var cell = row.CreateCell(columnIndex);
                    object value = properties[columnIndex].GetValue(purchasesForReports[rowIndex]);

                    switch (value)
                    {
                        case int intValue:
                            cell.SetCellValue(intValue);
                            break;
                        case double doubleValue:
                            cell.SetCellValue(doubleValue);
                            break;
                        // Dates are written as fixed-format text (day/month/year, 24-hour time)
                        // rather than as Excel date values.
                        case DateTime dateValue:
                            cell.SetCellValue(dateValue.ToString("dd/MM/yyyy HH:mm:ss"));
                            break;
                        default:
                            cell.SetCellValue(value?.ToString() ?? string.Empty);
                            break;
                    }

                }
            }

            using (var stream = new FileStream(pathFileCreate, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }

            return nameFile;
        }

        /// <summary>
        /// Widths in characters for the 13 detail-report columns, by index.
        /// </summary>
        private int SetWidthColumnDetailPurchases(int i)
        {
            var Columns = new Dictionary<int, int>
            {
                {0 , 10},
                {1 , 13},
                {2 , 52},
                {3 , 18},
                {4 , 13},
                {5 , 18},
                {6 , 22},
                {7 , 18},
                {8 , 32},
                {9 , 10},
                {10 , 14},
                {11 , 14},
                {12 , 14}
            };

            return Columns[i];
        }

        /// <summary>
        /// Spanish titles for the detail report, by index; they must line up with the property
        /// order of DetailPurchasesForReport.
        /// </summary>
        private string GetDisplayNameDetailPurchases(int i)
        {
            var Columns = new Dictionary<int, string>
            {
                {0 , "Id Compra"},
                {1 , "Usuario"},
                {2 , "Nombres"},
                {3 , "Mayorista"},
                {4 , "Monto Total"},
                {5 , "Estado de Compra"},
                {6 , "Fecha Compra"},
                {7 , "Estado de Envio"},
                {8 , "Producto"},
                {9 , "Cantidad"},
                {10 , "SubTotal Monto"},
                {11 , "SubTotal Puntos"},
                {12 , "Id Producto"},
            };
            return Columns[i];

        }

        /// <summary>
        /// Emails a plain-text deposit notice with the voucher image attached from
        /// StaticFiles/PaymentImg. The body combines the request's deposit fields with purchase
        /// data read by PurchaseId.
        /// </summary>
        private void SendMailPaymentDeposit(RequestPaymentDeposit requestPaymentDeposit)
        {
            var InformationPurchaseForDepositMail = _purchaseDAL.GetInformationForDepositMail(requestPaymentDeposit.PurchaseId);
            string rootPath = Directory.GetCurrentDirectory();
            string fileImgPath = "StaticFiles/PaymentImg/" + requestPaymentDeposit.ImageUrl;

            using Attachment attachment = new Attachment(Path.Combine(rootPath, fileImgPath), "application/octet-stream");

            using MailMessage mailMessage = new MailMessage();
            mailMessage.CC.Add(new MailAddress("purchases@shopmail.example"));
            mailMessage.From = new MailAddress("admin@shopmail.example", "Pedido Tienda", Encoding.UTF8);
            // The subject joins the buyer's names with the store name returned for the purchase.
            mailMessage.Subject = "Nuevo Deposito de " + InformationPurchaseForDepositMail.Names + " Mayorista: " + InformationPurchaseForDepositMail.StoreName;
            mailMessage.SubjectEncoding = Encoding.UTF8;
            // Newline-separated label/value pairs; the deposit fields come from the request and
            // the rest from the stored purchase.
            mailMessage.Body = $"Numero de Operacion: {requestPaymentDeposit.OperatingNumber}{System.Environment.NewLine}Banco:{requestPaymentDeposit.Bank}{System.Environment.NewLine}FechaVoucher: {requestPaymentDeposit.PaymentDate}{System.Environment.NewLine}Monto: {InformationPurchaseForDepositMail.NetAmount}{System.Environment.NewLine}TipoPago: {InformationPurchaseForDepositMail.TypePayment}{System.Environment.NewLine}DNI Cliente: {InformationPurchaseForDepositMail.Document}{System.Environment.NewLine}TipoCompra: {InformationPurchaseForDepositMail.NameTypePurchase}{System.Environment.NewLine}Tipo de Comprobante: {InformationPurchaseForDepositMail.TypeDocumentReceipt}{System.Environment.NewLine}Documento: {InformationPurchaseForDepositMail.Receipt}{System.Environment.NewLine}Fecha Compra: {InformationPurchaseForDepositMail.CreationTime}{System.Environment.NewLine}Id Compra: {requestPaymentDeposit.PurchaseId}{System.Environment.NewLine}";
            mailMessage.BodyEncoding = Encoding.UTF8;
            mailMessage.IsBodyHtml = false;
            mailMessage.Attachments.Add(attachment);

            using SmtpClient smtpClient = new SmtpClient("shopmail.example", 25);

            smtpClient.Credentials = new NetworkCredential("admin@shopmail.example", "<SMTP_PASSWORD>");
            smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;

            // An SmtpException is swallowed, so a failed send leaves the caller unaware; any other
            // exception still propagates.
            try
            {
                smtpClient.Send(mailMessage);
            }
            catch (SmtpException)
            {
            }
        }

        /// <summary>
        /// Wholesale listing paged with the same ceil(count / size) total as the other paging
        /// methods.
        /// </summary>
        public GetPurchaseByWholesalePagination GetPurchasesByWholesale(RequestPurchaseByWholesale request)
        {
            double itemQuantity = (double)_purchaseDAL.CountPurchasesByWholesale(request);

            double totalPages = itemQuantity / request.size;

            return new GetPurchaseByWholesalePagination()
            {
                TotalPages = (int)Math.Ceiling(totalPages),
                Page = request.number,
                Size = request.size,
                PurchasesByWholesale = _purchaseDAL.GetPurchasesByWholesale(request)
            };
        }

        /// <summary>
        /// Forwards the shipping approval to the data layer without checking the purchase or
        /// payment status here.
        /// </summary>
        public void ApprobeShippingStatusPurchase(RequestPurchaseId request)
        {
            _purchaseDAL.ApprobeShippingStatusPurchase(request);
        }
    }
}
