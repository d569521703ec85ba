/*
 * Carries a product's flags, name, description, image name, price, category, point values and
 * discount. It also holds an original-product link, multipack count, code, promotion flags, and
 * package entries both as a list and as a string.
 */
using System.Collections.Generic;

namespace Welmetro.Entities.Request;

public partial class RequestSaveProduct
{
    public bool active { get; set; }

    public bool wholesaleVisualisable { get; set; }

    public string productName { get; set; }

    /// <summary>
    /// Starts null despite its non-nullable type, and imageName below does the same.
    /// </summary>
    public string description { get; set; } = null!;

    public string imageName { get; set; } = null!;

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
    /// Defaults to an empty string, unlike the productPackages list above, which can be null.
    /// </summary>
    public string productPackageJson { get; set; } = "";

}
