namespace Welmetro.Entities.Request
{
    /// <summary>
    /// A product and quantity to put into the cart, with the member, store, purchase type, the
    /// order's points and the cart's lines.
    /// </summary>
    public class RequestStoreInventory
    {
        public int ProductId { get; set; }
        public int StoreId { get; set; }
        public int Quantity { get; set; }
        public int UserId { get; set; }
        public int TypePurchaseId { get; set; }
        public double Points { get; set; }
        public List<MinimalDetailProductCart> minimalDetailProductCart { get; set; }

        public class MinimalDetailProductCart
        {
            public int ProductId { get; set; }
            public int Quantity { get; set; }
        }
    }

}
