/*
 * Serves product listings and edits over one product data-access object and one application log.
 * Each listing pairs a count call with a page query and sets total pages to the count over the
 * page size, rounded up. SaveProduct and UpdateProduct stamp audit fields and read an optional
 * JSON list of bundled products. They then write the product and its package links, and turn any
 * exception into an error log entry and a false result.
 */
using Welmetro.Data.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Welmetro.Entities;
using Newtonsoft.Json;
using Welmetro.Entities.Request;
using Welmetro.CrossCutting.Enumerators;

namespace Welmetro.Domain
{
    public class ProductManager
    {
        private readonly IProductDAL _productDAL;
        /// <summary>
        /// Receives error entries from save and update, and one informational entry after each
        /// successful update.
        /// </summary>
        private readonly IApplicationLogDAL _applicationLogDAL;

        public ProductManager(IProductDAL productDAL, IApplicationLogDAL applicationLogDAL)
        {
            _productDAL = productDAL;
            _applicationLogDAL = applicationLogDAL;
        }

        /// <summary>
        /// Pages active products: 45 active at size 20 gives 2.25, rounded up to 3 pages. Number
        /// and size pass to the page query unchanged.
        /// </summary>
        public GetProductsPagination ProductsPagination(RequestProductPagination requestProduct)
        {
            GetProductsPagination getProductsPagination = new GetProductsPagination();
            double countPage = (double)_productDAL.CountProductsActive() / (double)requestProduct.size;
            getProductsPagination.TotalPages = (int)Math.Ceiling(countPage);
            getProductsPagination.Page = requestProduct.number;
            getProductsPagination.Size = requestProduct.size;
            getProductsPagination.ProductStore =
                _productDAL.GetProductStore(requestProduct.number, requestProduct.size);
            return getProductsPagination;
        }
        /// <summary>
        /// Count and page are both filtered by the same name, so the page total matches the
        /// filtered results.
        /// </summary>
        public GetProductsPagination ProductsByNamePagination(RequestProductByNamePagination requestProduct)
        {
            GetProductsPagination getProductsPagination = new GetProductsPagination();
            double countPage = (double)_productDAL.CountProductsByName(requestProduct.name) / (double)requestProduct.size;
            getProductsPagination.TotalPages = (int)Math.Ceiling(countPage);
            getProductsPagination.Page = requestProduct.number;
            getProductsPagination.Size = requestProduct.size;
            getProductsPagination.ProductStore =
                _productDAL.GetProductByName(requestProduct.number, requestProduct.size, requestProduct.name);
            return getProductsPagination;
        }
        /// <summary>
        /// The whole admin request goes to both the count and the page query.
        /// </summary>
        public GetProductsForAdminPagination GetProductForAdminPagination(RequestProductForAdmin requestProductForAdmin)
        {
            GetProductsForAdminPagination getProductsForAdminPagination = new GetProductsForAdminPagination();
            double countPage = (double)_productDAL.CountProductForAdmin(requestProductForAdmin) / (double)requestProductForAdmin.size;
            getProductsForAdminPagination.TotalPages = (int)Math.Ceiling(countPage);
            getProductsForAdminPagination.Page = requestProductForAdmin.number;
            getProductsForAdminPagination.Size = requestProductForAdmin.size;
            getProductsForAdminPagination.ProductForAdmin =
                _productDAL.GetProductForAdmin(requestProductForAdmin);
            return getProductsForAdminPagination;
        }
        /// <summary>
        /// Loads the product, then sets its productPackages to the original products linked to the
        /// same product id, so the caller gets the bundle contents in one object.
        /// </summary>
        public ProductEdit GetProductForEdit(RequestGetProductForEdit requestGetProduct)
        {
            ProductEdit product = _productDAL.GetProductForEdit(requestGetProduct);

            product.productPackages = _productDAL.GetOriginalProductsByProductId(requestGetProduct.productId);

            return product;
        }
        /// <summary>
        /// Returns false instead of throwing; the error is logged with the product name.
        /// </summary>
        public bool SaveProduct(SaveProduct saveProduct)
        {
            try
            {
                // Audit fields are overwritten here, so values sent by the caller are ignored.
                saveProduct.CreationTime = DateTime.Now;
                saveProduct.LastModifierTime = DateTime.Now;
                saveProduct.CreationUser = 1;
                saveProduct.LastModifierUser = 1;

                // A non-empty productPackageJson replaces any productPackages already on the
                // request; a null or empty string leaves them as sent.
                if (!String.IsNullOrEmpty(saveProduct.productPackageJson))
                {
                    saveProduct.productPackages = JsonConvert.DeserializeObject<List<ProductPackageBySaveProduct>>(saveProduct.productPackageJson);
                }

                // The product is written first because its new id becomes the ProductId of every
                // package link.
                int productId = _productDAL.SaveProduct(saveProduct);

                // Each link records which original product goes into the new product and how many
                // units of it.
                if (saveProduct.productPackages != null && saveProduct.productPackages.Count > 0)
                {
                    foreach (var item in saveProduct.productPackages)
                    {
                        ProductPackage productPackage = new ProductPackage();
                        productPackage.OriginalProductId = item.productId;
                        productPackage.ProductId = productId;
                        productPackage.Quantity = item.quantity;
                        _productDAL.SaveProductPackage(productPackage);
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                _applicationLogDAL.InsertApplicationLog(new RequestLog { CreationTime = DateTime.Now, Message = $"ProductManager - SaveProduct - ProductName: {saveProduct.productName} Error: {e.Message}", TypeLog = (short)TypeApplicationLog.Error });
                return false;
            }


        }
        /// <summary>
        /// Works like SaveProduct, but leaves creation fields alone and replaces package links
        /// instead of adding to them.
        /// </summary>
        public bool UpdateProduct(ProductEdit productEdit)
        {
            try
            {
                productEdit.LastModifierTime = DateTime.Now;
                productEdit.LastModifierUser = 1;

                if (!string.IsNullOrEmpty(productEdit.productPackageJson))
                {
                    productEdit.productPackages = JsonConvert.DeserializeObject<List<ProductPackageBySaveProduct>>(productEdit.productPackageJson);
                }

                _productDAL.UpdateProduct(productEdit);

                // A non-null list, even an empty one, removes every existing link before writing
                // the new ones, so an empty list clears the bundle. A null list leaves existing
                // links untouched.
                if (productEdit.productPackages != null)
                {
                    _productDAL.RemoveProductPackage(productEdit.ProductId);

                    foreach (var item in productEdit.productPackages)
                    {
                        ProductPackage productPackage = new ProductPackage
                        {
                            OriginalProductId = item.productId,
                            ProductId = productEdit.ProductId,
                            Quantity = item.quantity
                        };
                        _productDAL.SaveProductPackage(productPackage);
                    }
                }

                // Only the first package's original product id goes into the log; 0 is logged when
                // there are none.
                int originalProductId = productEdit.productPackages?.Any() == true
                    ? productEdit.productPackages.FirstOrDefault().productId
                    : 0;

                // The success entry is written inside the try, so if logging throws, the method
                // logs an error and returns false after the update has already been written.
                _applicationLogDAL.InsertApplicationLog(new RequestLog
                {
                    CreationTime = DateTime.Now,
                    Message = $"ProductManager - UpdateProduct - ProductId: {productEdit.ProductId} IsOriginalProduct:{productEdit.IsOriginalProduct} OriginalProductId:{originalProductId}",
                    TypeLog = 1
                });

                return true;
            }
            catch (Exception e)
            {
                _applicationLogDAL.InsertApplicationLog(new RequestLog { CreationTime = DateTime.Now, Message = $"ProductManager - UpdateProduct - ProductId: {productEdit.ProductId} Error: {e.Message}", TypeLog = (short)TypeApplicationLog.Error });
                return false;
            }


        }
        /// <summary>
        /// Wholesale listing filtered by product name, paged the same way as the other listings.
        /// </summary>
        public GetProductsPaginationForWholesale ProductsWholesalePagination(RequestProductWholesalePagination requestProduct)
        {
            GetProductsPaginationForWholesale getProductsPagination = new GetProductsPaginationForWholesale();
            double countPage = (double)_productDAL.CountProductsWholesale(requestProduct.productName) / (double)requestProduct.size;
            getProductsPagination.TotalPages = (int)Math.Ceiling(countPage);
            getProductsPagination.Page = requestProduct.number;
            getProductsPagination.Size = requestProduct.size;
            getProductsPagination.ProductStore =
                _productDAL.GetProductWholesale(requestProduct.number, requestProduct.size, requestProduct.productName);
            return getProductsPagination;
        }

        /// <summary>
        /// Passes the autocomplete request straight to the data layer.
        /// </summary>
        public List<ProductAutocomplete> GetDropDownProduct(RequestProductAutocomplete request)
        {
            return _productDAL.GetDropDownProduct(request);
        }
    }
}
