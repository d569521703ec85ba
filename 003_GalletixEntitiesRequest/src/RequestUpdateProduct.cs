/*
 * Holds every RequestSaveProduct field plus a product id and the old image name. Here the
 * description and image name default to empty strings instead of null.
 */
namespace Welmetro.Entities.Request;
using System.Collections.Generic;

public partial class RequestUpdateProduct
{
    public int productId { get; set; }

    public bool active { get; set; }

    public bool wholesaleVisualisable { get; set; }

    public string productName { get; set; }

    public string description { get; set; } = "";

    /// <summary>
    /// Empty unless set, so a request without it carries an empty old name.
    /// </summary>
    public string oldImageName { get; set; } = "";

    public string imageName { get; set; } = "";

    public double price { get; set; }

    public string category { get; set; }

    public double activationPoints { get; set; }

    public double networkPoints { get; set; }

    public double pointsWholesale { get; set; }

    public double discount { get; set; }

    public bool isOriginalProduct { get; set; }

    public int idOriginalProduct { get; set; }

    public int multipack { get; set; }

    public string codeGalletix { get; set; } = "";

    public bool promotionPrice { get; set; }

    public bool promotionPoints { get; set; }

    public List<ProductPackageBySaveProduct>? productPackages { get; set; }
    /// <summary>
    /// Empty by default, while the productPackages list above can be null.
    /// </summary>
    public string productPackageJson { get; set; } = "";

}
