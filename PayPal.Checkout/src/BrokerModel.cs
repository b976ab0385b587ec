/*
 * Holds a request URI, callback URI and token as a data contract, where serialization goes through
 * the three fields while the properties give public reads and internal writes.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace PayPal.Checkout
{
    [DataContract]
    internal sealed class BrokerModel
    {
        public string RequestUri
        {
            get { return requestUri; }
            internal set { requestUri = value; }
        }

        public string CallbackUri
        {
            get { return callbackUri; }
            internal set { callbackUri = value; }
        }

        public string Token
        {
            get { return token; }
            internal set { token = value; }
        }

        /// <summary>
        /// The fields, not the properties, carry DataMember, so the serialized member names are the
        /// field names.
        /// </summary>
        [DataMember]
#pragma warning disable 649
        internal String requestUri;

        [DataMember]
        internal String callbackUri;

        [DataMember]
        internal String token;
#pragma warning restore 649  
    }
}
