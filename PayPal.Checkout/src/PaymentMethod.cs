/*
 * The member name is sent to the service as written; paypal is the default value.
 */
namespace PayPal.Checkout
{
    public enum PaymentMethod
    {
        paypal,
        creditCard
    }
}
