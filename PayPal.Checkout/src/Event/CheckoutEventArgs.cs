/*
 * Argument types for the events of BuyNow. Only CompleteEventArgs and ErrorEventArgs carry data;
 * the others just mark a stage of Execute.
 */
using System;

namespace PayPal.Checkout.Event
{
    public class StartEventArgs : EventArgs { }

    public class AuthEventArgs : EventArgs { }

    public class CancelEventArgs : EventArgs { }

    public class CompleteEventArgs : EventArgs
    {
        /// <summary>
        /// BuyNow passes the callback's "tx" value here, which is null when the callback did not
        /// include it.
        /// </summary>
        public CompleteEventArgs(string transactionID) { TransactionID = transactionID; }
        public string TransactionID { get; private set; }
    }

    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(string type, string message) { Type = type; Message = message; }

        /// <summary>"Connessione", "Servizio" or "Configurazione".</summary>
        public string Type { get; private set; }
        public string Message { get; private set; }
    }
}
