/*
 * Adds a paged list of purchase detail lines to RequestUpdatePurchaseAdmin's members; that list
 * stays null until it is assigned.
 */
using Welmetro.Entities.Request;

namespace Welmetro.Entities;

public class EditPurchaseAdmin : RequestUpdatePurchaseAdmin
{
    public GetPurchaseDetailForAdminPagination PurchaseDetailPagination { get; set; }
}
