/*
 * A fluent builder for one checkout item. Each setter stores its value and returns the same
 * instance; BuyNow reads the fields when it sends the payment, and any unset field is sent as
 * null.
 */
namespace PayPal.Checkout
{
    public class ItemBuilder
    {
        internal readonly string name;
        internal string description, id, price;

        public ItemBuilder(string name) { this.name = name; }

        public ItemBuilder Description(string description) { this.description = description; return this; }

        public ItemBuilder ID(string id) { this.id = id; return this; }

        /// <summary>Amount as an invariant-culture decimal string, e.g. "12.50".</summary>
        public ItemBuilder Price(string price) { this.price = price; return this; }
    }
}
