// Stand-in for the shop's web service (not the real server): the service contract the app calls.
using System.Collections.Generic;
using System.ServiceModel;

namespace NopServiceStub
{
    [ServiceContract(Namespace = "http://tempuri.org/", Name = "INopService")]
    public interface INopService
    {
        [OperationContract]
        bool SetOrderPaymentPaid(int orderid, string transactionid, string user, string password);

        [OperationContract]
        Prodotti GetProducts();

        [OperationContract]
        confirmorderesponse ConfirmOrder(List<productscart> prodcart);

        [OperationContract]
        Prodotti GetProductsByCategory(string IDCategory, string PriceMin, string PriceMax, string Brand, string Search, string IncludeSubCat, string Page);

        [OperationContract]
        EsitoRegistrazione RegisterUser(string nome, string cognome, string indirizzo, string cap, string prov, string citta, string country, string user, string password);

        [OperationContract]
        int ValidateUser(string user, string password);
    }
}
