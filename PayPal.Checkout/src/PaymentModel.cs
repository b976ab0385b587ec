/*
 * Data contracts for the checkout request and the service's error answer. PaymentModel and
 * ItemModel are written in their Order sequence as the request body, and ErrorModel is read from a
 * failed response.
 */
using System.Runtime.Serialization;

namespace PayPal.Checkout
{
    // JSON sent to the checkout service.
    [DataContract]
    internal sealed class PaymentModel
    {
        [DataMember(Order = 0)] internal string merchant;
        [DataMember(Order = 1)] internal string currency;
        [DataMember(Order = 2)] internal string paymentMethod;
        /// <summary>
        /// If no items were added, this is an empty array, not null.
        /// </summary>
        [DataMember(Order = 3)] internal ItemModel[] items;
    }

    [DataContract]
    internal sealed class ItemModel
    {
        [DataMember(Order = 0)] internal string name;
        [DataMember(Order = 1)] internal string description;
        [DataMember(Order = 2)] internal string id;
        [DataMember(Order = 3)] internal string price;
    }

    // Error answer of the checkout service: {"error": "..."}.
    [DataContract]
    internal sealed class ErrorModel
    {
#pragma warning disable 649
        /// <summary>
        /// A missing field leaves this null, and BuyNow then reports the HTTP status instead.
        /// </summary>
        [DataMember] internal string error;
#pragma warning restore 649
    }
}
