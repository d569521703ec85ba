/*
 * Holds a store's address, phone, mail and Ruc as strings; RequestInformationWholesaleProfile
 * inherits these fields unchanged.
 */
namespace Welmetro.Entities;

public class InformationWholesaleProfile
{
    public int StoreId { get; set; }
    public string StoreName { get; set; }
    public string Address { get; set; }
    public string Phone { get; set; }
    public string Mail { get; set; }
    public string Ruc { get; set; }
}
