/*
 * Checks whether a requested product quantity can be sold from a store and prices the item for the
 * customer. It also serves paginated inventory views to administrators, adjusts stock and writes
 * an inventory spreadsheet. GetStockForProductAndStore is the main entry point. It checks stock
 * for the product itself or for each component product, refuses purchase types the user lacks, and
 * then calls either GetCalulatedStock for discount and bonus points or PromotionEvaluation for
 * promotion-limited products. Failure outcomes come back as a CalulatedStock whose Message
 * explains the refusal, with discountClient 0. Both stock entry points also log any exception and
 * turn it into a retry message.
 */
using System;
using System.Collections.Generic;
using Welmetro.Data.Interfaces;
using Welmetro.Entities;
using Welmetro.Entities.Request;
using System.Linq;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System.IO;
using System.Reflection;
using Welmetro.CrossCutting.Enumerators;

namespace Welmetro.Domain
{
    public class StoreInventoryManager
    {
        /// <summary>
        /// The six data-access dependencies are set once in the constructor and only read
        /// afterwards. The class keeps no other state, so each call depends only on its request and
        /// on what these DALs return.
        /// </summary>
        private readonly IStoreInventoryDAL _storeInventoryDAL;
        private readonly IPackageDAL _packageDAL;
        private readonly ITypePurchaseDAL _typePurchaseDAL;
        private readonly IProductDAL _productDAL;
        private readonly IPromotionDAL _promotionDAL;
        private readonly IApplicationLogDAL _applicationLogDAL;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="storeInventoryDAL"></param>
        /// 
        public StoreInventoryManager(IStoreInventoryDAL storeInventoryDAL, IPackageDAL packageDAL, ITypePurchaseDAL typePurchaseDAL, IProductDAL productDAL, IPromotionDAL promotionDAL, IApplicationLogDAL applicationLogDAL)
        {
            _storeInventoryDAL = storeInventoryDAL;
            _packageDAL = packageDAL;
            _typePurchaseDAL = typePurchaseDAL;
            _productDAL = productDAL;
            _promotionDAL = promotionDAL;
            _applicationLogDAL = applicationLogDAL;

        }
        /// <summary>
        /// Get stock for product and store
        /// </summary>
        /// <param name="requestStoreInventory"></param>
        /// <returns></returns>
        /// 
        public CalulatedStock GetStockForProductAndStore(RequestStoreInventory requestStoreInventory)
        {
            // Any exception thrown here comes back as a retry message rather than propagating.
            try
            {
                CalulatedStock calulatedStock = new CalulatedStock();

                // Original products are checked against their own stock row. Any other product is
                // checked through its list of component products in the else branch.
                if (_productDAL.GetIsOriginalProduct(requestStoreInventory.ProductId))
                {
                    StockForProductAndStore stockForProductAndStore = _storeInventoryDAL.GetStockForProductAndStore(requestStoreInventory.ProductId, requestStoreInventory.StoreId);
                    // A row with FreeStock false accepts any quantity. When FreeStock is true, the
                    // stored quantity must cover the request: with 5 in stock, a request for 5
                    // passes and a request for 6 fails.
                    bool isValid = !stockForProductAndStore.FreeStock || stockForProductAndStore.Quantity >= requestStoreInventory.Quantity;
                    // The refusal text quotes the quantity currently in the store, so the customer
                    // learns the largest amount they can order.
                    string message = $"Actualmente no contamos con Stock suficiente del producto, la cantida máxima permitida es de: {stockForProductAndStore.Quantity} unidad(es)";

                    if (isValid)
                    {
                        // The bonus-points promotion is read before the purchase type. It is
                        // passed on to GetCalulatedStock, which may raise the product's network
                        // points.
                        AdditionalScorePromotion additionalScorePromotion = _promotionDAL.GetAdditionalScorePromotion();
                        // FirstOrDefault gives null when the user has no purchase type with this
                        // id, and the product is then refused.
                        var typePurchase = _typePurchaseDAL.GetTypePurchases(requestStoreInventory.UserId).Where(x => x.TypePurchaseId == requestStoreInventory.TypePurchaseId).FirstOrDefault();
                        if (typePurchase == null)
                            return new CalulatedStock() { discountClient = 0, productStore = new ProductStore(), Message = "El tipo de compra no está disponible para este usuario" };
                        string lineProduct = _productDAL.GetLineProduct(requestStoreInventory.ProductId);
                        // The purchase type's SubTypePurchaseId is passed separately because
                        // GetCalulatedStock uses it to decide whether the bonus-points promotion
                        // applies.
                        calulatedStock = GetCalulatedStock(lineProduct, requestStoreInventory, typePurchase, additionalScorePromotion, typePurchase.SubTypePurchaseId);
                    }
                    else
                    {
                        calulatedStock = new CalulatedStock() { discountClient = 0, productStore = new ProductStore(), Message = message };
                    }
                }
                else
                {
                    // Products in this list are refused with a requirements message when the
                    // user's purchase points for the commission period are below 150. This happens
                    // before any stock is checked.
                    List<int> productsPromotionPuntaSal = _productDAL.GetProductsPromotionPuntaSal();
                    double puntos = _productDAL.GetPointsPurchaseByCommissionPeriod(requestStoreInventory.UserId);
                    var valid = productsPromotionPuntaSal.Any(x => x == requestStoreInventory.ProductId);
                    if (valid && puntos < 150)
                    {
                        calulatedStock = new CalulatedStock() { discountClient = 0, productStore = new ProductStore(), Message = "Lo sentimos, no cumple con los requisitos para adquirir este producto." };
                        return calulatedStock;
                    }
                    // Each entry pairs a component product with the units of it that one unit of
                    // the requested product uses. If the list is empty, the loop never runs,
                    // isValid stays false and the insufficient-stock message is returned.
                    List<OriginalProducts> all = _productDAL.GetOriginalProductsForStock(requestStoreInventory.ProductId);
                    bool isValid = false;
                    for (var i = 0; i < all.Count; i++)
                    {
                        StockForProductAndStore stockForProductAndStore = _storeInventoryDAL.GetStockForProductAndStore(all[i].OriginalProductId, requestStoreInventory.StoreId);
                        // Each component is checked against the requested quantity times its units
                        // per product. For example, ordering 3 of a product made from 2 units of a
                        // component needs 6 of that component when FreeStock is set. The first
                        // component that falls short stops the loop.
                        isValid = !stockForProductAndStore.FreeStock || stockForProductAndStore.Quantity >= requestStoreInventory.Quantity * all[i].Quantity;
                        if (!isValid)
                            break;
                    }
                    if (isValid)
                    {
                        // The purchase type is looked up here but only tested in the non-promotion
                        // branch. Promotion products are therefore evaluated even when the user
                        // has no matching purchase type.
                        var typePurchase = _typePurchaseDAL.GetTypePurchases(requestStoreInventory.UserId).Where(x => x.TypePurchaseId == requestStoreInventory.TypePurchaseId).FirstOrDefault();
                        List<int> promotionProductsId = _promotionDAL.GetProductsIncludePromotion45();
                        // Products in this promotion list skip discount and bonus-point pricing
                        // entirely. Their result comes from PromotionEvaluation, which always sets
                        // discountClient to 0.
                        if (promotionProductsId.Contains(requestStoreInventory.ProductId))
                        {
                            return PromotionEvaluation(requestStoreInventory, promotionProductsId);
                        }
                        else
                        {
                            if (typePurchase == null)
                                return new CalulatedStock() { discountClient = 0, productStore = new ProductStore(), Message = "El tipo de compra no está disponible para este usuario" };
                            string lineProduct = _productDAL.GetLineProduct(requestStoreInventory.ProductId);
                            AdditionalScorePromotion additionalScorePromotion = _promotionDAL.GetAdditionalScorePromotion();
                            calulatedStock = GetCalulatedStock(lineProduct, requestStoreInventory, typePurchase, additionalScorePromotion, typePurchase.SubTypePurchaseId);

                        }

                    }

                    else
                    {
                        calulatedStock = new CalulatedStock() { discountClient = 0, productStore = new ProductStore(), Message = "Lo sentimos, actualmente no contamos con Stock suficiente del producto." };

                    }
                }

                return calulatedStock;
            }
            catch (Exception e)
            {
                // The log entry records the product id and exception message. The caller gets only
                // a generic retry message with no product store attached.
                _applicationLogDAL.InsertApplicationLog(new RequestLog() { CreationTime = DateTime.Now, Message = $"StoreInventoryManager - GetStockForProductAndStore - ProductId: {requestStoreInventory.ProductId} Error: {e.Message}", TypeLog = (short)TypeApplicationLog.Error });
                return new CalulatedStock() { Message = "Intentelo nuevamente por favor" };
            }
        }

        /// <summary>
        /// Builds the priced result for a product that has already passed the stock and
        /// purchase-type checks. The discount is chosen by product line and purchase type. The
        /// product store's NetworkPoints may then be raised in place when the bonus-points
        /// promotion is running.
        /// </summary>
        private CalulatedStock GetCalulatedStock(string lineProduct, RequestStoreInventory requestStoreInventory, TypePurchases discountTypePurchase, AdditionalScorePromotion additionalPercentage, int subTypePurchaseId)
        {
            CalulatedStock calulatedStock = new CalulatedStock();

            // Products whose line text is exactly "No Discount" get discountClient 0 whatever the
            // purchase type. The comparison is ordinal and case-sensitive.
            if (lineProduct == "No Discount")
            {
                calulatedStock = new CalulatedStock() { discountClient = 0, productStore = _productDAL.GetProductStoreById(requestStoreInventory.ProductId), Message = "Ok" };
            }
            else
            {
                // For purchase type id 1 the discount comes from the user's package through the
                // package DAL. Every other type uses the Discount stored on the purchase type
                // itself.
                if (discountTypePurchase.TypePurchaseId == 1)
                {
                    calulatedStock = new CalulatedStock() { discountClient = _packageDAL.GetDiscountClient(requestStoreInventory.UserId), productStore = _productDAL.GetProductStoreById(requestStoreInventory.ProductId), Message = "Ok" };
                }
                else
                {
                    calulatedStock = new CalulatedStock() { discountClient = discountTypePurchase.Discount, productStore = _productDAL.GetProductStoreById(requestStoreInventory.ProductId), Message = "Ok" };
                }
            }

            if (additionalPercentage != null)
            {
                // The bonus applies only to sub-types 2 and 3, and only when a promotion row was
                // returned.
                if (subTypePurchaseId == 3 || subTypePurchaseId == 2)
                {
                    // Both window ends are inclusive and compared with the full current time, not
                    // just the date.
                    if (DateTime.Now >= additionalPercentage.StartDate && DateTime.Now <= additionalPercentage.EndDate)
                    {
                        // AdditionalPercentage is used as a fraction: 100 points with 0.2 becomes
                        // 100 + 100 × 0.2 = 120. The change is made on the ProductStore object the
                        // DAL returned.
                        calulatedStock.productStore.NetworkPoints = calulatedStock.productStore.NetworkPoints + calulatedStock.productStore.NetworkPoints * additionalPercentage.AdditionalPercentage;
                    }
                }
            }

            return calulatedStock;
        }

        /// <summary>
        /// Decides whether the user may add another unit of a promotion-limited product. It first
        /// checks the user's package, then tries each active promotion in turn and accepts the
        /// request as soon as one promotion's quantity allowance covers it. Every outcome goes
        /// through CreateCalculatedStockResult, so discountClient is always 0.
        /// </summary>
        public CalulatedStock PromotionEvaluation(RequestStoreInventory request, List<int> permittedProducts)
        {
            CalulatedStock calulatedStock = new CalulatedStock();

            DateTime currentDate = DateTime.Now;

            List<PromotionAmount45> promotionsStock = _promotionDAL.GetPromotionAmount45();
            int packageId = _packageDAL.GetPackageIdClient(request.UserId);
            double pointsNetworkClients = _promotionDAL.GetPointsUserByCurrentPeriod(request.UserId);

            bool isValidPromotion = false;
            // A promotion counts only when it is Active and today's date falls within its run
            // window, both ends inclusive. Only the date parts are compared, so the whole last day
            // is still inside the window.
            List<PromotionAmount45> promotions = promotionsStock
                .Where(x => x.Active ? currentDate.Date >= x.StartDatePromotionRun.Date && currentDate.Date <= x.EndDatePromotionRun.Date : false)
                .ToList();

            // Package id 2 is refused before the promotion list is examined, so it gets the
            // package message even when no promotion is running.
            if (packageId == 2)
            {
                return CreateCalculatedStockResult(isValidPromotion, request.ProductId, TypeMessagePromotionYapa.NoAdmittedByPackage);
            }
            
                if (promotions.Any())
            {
                // Cart lines for the other products of this promotion are added to the requested
                // quantity. The current product is left out because request.Quantity already
                // stands for it. An empty or null cart adds nothing.
                List<int> productsPermittedOtherThanTheCurrent = permittedProducts.Where(x => x != request.ProductId).ToList();
                int quantityAggregate = request.minimalDetailProductCart?.Any() == true ? request.minimalDetailProductCart.Where(x => productsPermittedOtherThanTheCurrent.Contains(x.ProductId)).Sum(x => x.Quantity) : 0;

                for (int i = 0; i < promotions.Count; i++)
                {
                    double points = _promotionDAL.GetPointsForPromotionAmount45(promotions[i].PromotionAmountId, request.UserId);
                    int quantityProductCurrentmonth = _promotionDAL.GetQuantityProductsPromotionAmountByUser(promotions[i].PromotionAmountId, request.UserId);

                    // The points of the order being placed count only while the promotion's
                    // evaluation period is still open. After that, only the points already
                    // recorded for the promotion are used.
                    double? pointsOrder = DateTime.Now < promotions[i].EndDatePromotionEvaluation ? request.Points : 0;
                    // The allowance is whole blocks of PointsEvaluated times the promotion's
                    // Quantity. For example, 80 recorded points plus 50 order points with
                    // PointsEvaluated 60 and Quantity 1 gives floor(130 / 60) × 1 = 2. A
                    // PointsEvaluated of 0 makes the decimal division throw DivideByZeroException.
                    int quantityCanPurchase = (int)Math.Floor(((decimal)points + (decimal)pointsOrder.Value) / (decimal)promotions[i].PointsEvaluated) * promotions[i].Quantity;

                    // The cart quantity, the requested quantity and the units already bought this
                    // month under this promotion must together stay within the allowance.
                    // Continuing the example, 1 in the cart, 1 requested and 0 bought gives 2,
                    // which is at most 2 and so is accepted.
                    if (( (quantityAggregate + request.Quantity) + quantityProductCurrentmonth) <= quantityCanPurchase)
                    {
                        isValidPromotion = true;
                        break;
                    }
                }

                return CreateCalculatedStockResult(isValidPromotion, request.ProductId, TypeMessagePromotionYapa.NotQualifyToPurchaseProduct);
            }

            // Reached only when no promotion is active today and the package check passed.
            return CreateCalculatedStockResult(false, request.ProductId, TypeMessagePromotionYapa.PromotionNotActive);
        }

        /// <summary>
        /// Turns a promotion outcome into a CalulatedStock. On success it loads the product store
        /// and sets the message to "Ok". On failure it leaves productStore unset and picks a
        /// message from the reason: NotQualifyToPurchaseProduct and PromotionNotActive each have
        /// their own text, and any other reason, such as NoAdmittedByPackage, gets the package
        /// text.
        /// </summary>
        private CalulatedStock CreateCalculatedStockResult(bool isPromotionSuccessful, int productId, TypeMessagePromotionYapa typeMessagePromotion)
        {
            CalulatedStock calulatedStockMessageError = new CalulatedStock() { discountClient = 0, Message = $"{(!isPromotionSuccessful ? typeMessagePromotion == TypeMessagePromotionYapa.NotQualifyToPurchaseProduct ? "No cumple con los requisitos para agregar el producto" : typeMessagePromotion == TypeMessagePromotionYapa.PromotionNotActive ? "Actualmente esta promoción no se encuentra activa" : "Promocion válida desde Pack Premium en adelante" : "Ok")}" };

            return isPromotionSuccessful
                ? new CalulatedStock()
                {
                    discountClient = 0,
                    productStore = _productDAL.GetProductStoreById(productId),
                    Message = $"Ok"
                }
                :
                calulatedStockMessageError;
        }

        /// <summary>
        /// Get stock for warehouse
        /// </summary>
        /// <param name="requestStoreInventory"></param>
        /// <returns></returns>
        /// 
        public CalulatedStock GetStockForWarehouse(RequestStoreInventory requestStoreInventory)
        {
            // Applies the same FreeStock rule as the store check but has no purchase-type,
            // discount, promotion or component logic. The product store is returned whether or not
            // stock is enough, and only Message tells the two apart.
            try
            {
                CalulatedStock calulatedStock = new CalulatedStock();
                StockForProductAndStore stockForProductAndStore = _storeInventoryDAL.GetStockForProductAndStore(requestStoreInventory.ProductId, requestStoreInventory.StoreId);
                bool isValid = !stockForProductAndStore.FreeStock || stockForProductAndStore.Quantity >= requestStoreInventory.Quantity;
                string message = $"Actualmente no contamos con Stock suficiente del producto, la cantida máxima permitida es de: {stockForProductAndStore.Quantity} unidad(es)";
                return new CalulatedStock() { discountClient = 0, productStore = _productDAL.GetProductStoreById(requestStoreInventory.ProductId), Message = isValid ? "Ok" : message };
            }
            catch (Exception e)
            {
                _applicationLogDAL.InsertApplicationLog(new RequestLog() { CreationTime = DateTime.Now, Message = $"StoreInventoryManager - GetStockForWarehouse - ProductId: {requestStoreInventory.ProductId} Error: {e.Message}", TypeLog = (short)TypeApplicationLog.Error });
                return new CalulatedStock() { Message = "Intentelo nuevamente por favor" };
            }
        }

        /// <summary>
        /// Get store inventory for admin with pagination
        /// </summary>
        /// <param name="requestStoreInventory"></param>
        /// <returns></returns>
        /// 
        public GetStoreInventoryForAdminPagination GetStoreInventoryForAdminPagination(RequestStoreInventoryForAdmin requestStoreInventory)
        {
            // Total pages is the row count divided by page size, rounded up: 45 rows at size 10
            // gives 4.5 and then 5 pages. Page and Size are echoed back unchanged. A size of 0
            // makes the double division yield infinity or NaN instead of throwing.
            double countStoreInventory = (double)_storeInventoryDAL.CountStoreInventoryForAdmin(requestStoreInventory) / (double)requestStoreInventory.size;
            return new GetStoreInventoryForAdminPagination
            {
                TotalPages = (int)Math.Ceiling(countStoreInventory),
                Page = requestStoreInventory.number,
                Size = requestStoreInventory.size,
                StoreInventoryForAdmin = _storeInventoryDAL.GetStoreInventoryForAdmin(requestStoreInventory)
            };
        }

        /// <summary>
        /// Get detail store inventory for admin with pagination
        /// </summary>
        /// <param name="requestDetailStoreInventory"></param>
        /// <returns></returns>
        /// 
        public GetDetailStoreInventoryForAdminPagination GetDetailStoreInventoryForAdminPagination(RequestDetailStoreInventoryForAdmin requestDetailStoreInventory)
        {
            // Same page arithmetic as the store inventory listing, using the detail count and
            // detail rows.
            double countDetailStoreInventory = (double)_storeInventoryDAL.CountDetailStoreInventoryForAdmin(requestDetailStoreInventory) / (double)requestDetailStoreInventory.size;
            return new GetDetailStoreInventoryForAdminPagination
            {
                TotalPages = (int)Math.Ceiling(countDetailStoreInventory),
                Page = requestDetailStoreInventory.number,
                Size = requestDetailStoreInventory.size,
                DetailStoreInventoryForAdmin = _storeInventoryDAL.GetDetailStoreInventoryForAdmin(requestDetailStoreInventory)
            };

        }

        /// <summary>
        /// Get detail store inventory for admin with pagination by store id
        /// </summary>
        /// <param name="requestDetailStoreInventory"></param>
        /// <returns></returns>
        public GetDetailStoreInventoryForAdminPagination GetDetailStoreInventoryByStoreId(RequestDetailStoreInventoryForAdmin requestDetailStoreInventory)
        {
            // Same page arithmetic again, with the count and rows restricted by store id.
            double countDetailStoreInventory = (double)_storeInventoryDAL.CountDetailStoreInventoryByStoreId(requestDetailStoreInventory) / (double)requestDetailStoreInventory.size;
            return new GetDetailStoreInventoryForAdminPagination
            {
                TotalPages = (int)Math.Ceiling(countDetailStoreInventory),
                Page = requestDetailStoreInventory.number,
                Size = requestDetailStoreInventory.size,
                DetailStoreInventoryForAdmin = _storeInventoryDAL.GetDetailStoreInventoryByStoreId(requestDetailStoreInventory)
            };
        }

        /// <summary>
        /// Update Stock for admin
        /// </summary>
        /// <param name="requestUpdateStockForAdmin"></param>
        /// <returns></returns>
        /// 
        public int UpdateStockForAdmin(RequestUpdateStockForAdmin requestUpdateStockForAdmin)
        {
            try
            {
                // The information log is written before the update, so the attempted decrease and
                // increase are recorded even when the update then fails.
                _applicationLogDAL.InsertApplicationLog(new RequestLog()
                {
                    CreationTime = DateTime.Now,
                    Message = $"StoreInventoryManager - UpdateStockForAdmin - WholesaleId: {requestUpdateStockForAdmin.storeInventoryId} Decrease:{requestUpdateStockForAdmin.decrease} Increase:{requestUpdateStockForAdmin.increase}",
                    TypeLog = (short)TypeApplicationLog.Information
                });
                // Returns whatever integer the DAL reports for the update.
                return _storeInventoryDAL.UpdateStockForAdmin(requestUpdateStockForAdmin);

            }
            catch (Exception e)
            {
                _applicationLogDAL.InsertApplicationLog(new RequestLog() { CreationTime = DateTime.Now, Message = $"StoreInventoryManager - UpdateStockForAdmin - WholesaleId: {requestUpdateStockForAdmin.storeInventoryId} Error: {e.Message}", TypeLog = (short)TypeApplicationLog.Error });
                // Any exception is logged and reported to the caller as 0.
                return 0;
            }
        }

        /// <summary>
        /// Writes one spreadsheet row per report record to a timestamped .xlsx file under
        /// StaticFiles/ReportStoreInventory in the current working directory. It returns only the
        /// file name, not the full path. The folder must already exist, or FileStream throws.
        /// </summary>
        public string GenerateStoreInventoryReport(RequestDetailStoreInventoryForReport inventoryForReport)
        {
            List<DetailStoreInventoryReport> data = _storeInventoryDAL.GetDetailStoreInventoryForReport(inventoryForReport);

            // The name has one-second resolution. Because FileMode.Create replaces an existing
            // file, two reports made within the same second end up as one file.
            string fileName = DateTime.Now.ToString("ddMMyyyy_HHmmss") + ".xlsx";

            string route = Path.Combine(Directory.GetCurrentDirectory(), "StaticFiles/ReportStoreInventory") + "/" + fileName;

            IWorkbook wb = new XSSFWorkbook();

            ISheet ws = wb.CreateSheet("Stock");
            IRow wsr = ws.CreateRow(0);

            // Columns follow the order GetProperties returns. Header labels and widths are matched
            // to those columns by index only.
            var properties = typeof(DetailStoreInventoryReport).GetProperties();
            int numberOfColumns = properties.Length;

            ICellStyle headerCellStyle = wb.CreateCellStyle();

            IFont fontStyle = wb.CreateFont();
            fontStyle.IsBold = true;
            fontStyle.Color = IndexedColors.White.Index;
            headerCellStyle.SetFont(fontStyle);
            headerCellStyle.FillForegroundColor = IndexedColors.Grey40Percent.Index;
            headerCellStyle.FillPattern = FillPattern.SolidForeground;

            #region Header

            for (int index = 0; index < numberOfColumns; index++)
            {
                ICell cell = wsr.CreateCell(index);
                cell.SetCellValue(GetDisplayName(index));
                cell.CellStyle = headerCellStyle;
                // NPOI column widths are in 1/256ths of a character, so a width of 60 becomes 60 ×
                // 256 = 15360 units.
                ws.SetColumnWidth(index, SetWidthColumn(index) * 256);
            }

            #endregion

            #region Body

            for (int indexRow = 0; indexRow < data.Count; indexRow++)
            {
                // Data starts at sheet row 1 because row 0 holds the header.
                IRow rw = ws.CreateRow(indexRow + 1);

                for (int indexColumn = 0; indexColumn < numberOfColumns; indexColumn++)
                {
                    ICell cell = rw.CreateCell(indexColumn);
                    
                    var value = properties[indexColumn].GetValue(data[indexRow]);

                    // Only boxed int and double values are written as numeric cells. Every other
                    // type is written as its ToString text, and null is written as an empty
                    // string.
                    if(value is int)
                    {
                        cell.SetCellValue((int)value);
                    }else if (value is double)
                    {
                        cell.SetCellValue((double)value);
                    }
                    else
                    {
                        cell.SetCellValue(value?.ToString() ?? string.Empty);
                    }
                }
            }
            #endregion
            using (var fStream = new FileStream(route, FileMode.Create, FileAccess.Write))
            {
                wb.Write(fStream);
            }

            return fileName;
        }

        /// <summary>
        /// Only indexes 0 and 1 have widths. Any other index throws KeyNotFoundException, so the
        /// report type's property count must stay at two for this map to cover it.
        /// </summary>
        private int SetWidthColumn(int i)
        {
            Dictionary<int, int> contectDictionary = new Dictionary<int, int>()
            {
                {0,60 },
                {1,13 },
            };
            return contectDictionary[i];
        }

        /// <summary>
        /// Header labels for the same two indexes. Any other index throws KeyNotFoundException,
        /// just as in SetWidthColumn.
        /// </summary>
        private string GetDisplayName(int i)
        {
            Dictionary<int, string> contectDictionary = new Dictionary<int, string>()
            {
                {0,"Producto" },
                {1,"Cantidad" }
            };
            return contectDictionary[i];
        }
    }
}
