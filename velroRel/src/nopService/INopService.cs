namespace velroRel.nopService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="nopService.INopService")]
    public interface INopService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/INopService/SetOrderPaymentPaid", ReplyAction="http://tempuri.org/INopService/SetOrderPaymentPaidResponse")]
        System.IAsyncResult BeginSetOrderPaymentPaid(int orderid, string transactionid, string user, string password, System.AsyncCallback callback, object asyncState);
        
        bool EndSetOrderPaymentPaid(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/INopService/GetProducts", ReplyAction="http://tempuri.org/INopService/GetProductsResponse")]
        System.IAsyncResult BeginGetProducts(System.AsyncCallback callback, object asyncState);
        
        Prodotti EndGetProducts(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/INopService/ConfirmOrder", ReplyAction="http://tempuri.org/INopService/ConfirmOrderResponse")]
        System.IAsyncResult BeginConfirmOrder(System.Collections.Generic.List<productscart> prodcart, System.AsyncCallback callback, object asyncState);
        
        confirmorderesponse EndConfirmOrder(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/INopService/GetProductsByCategory", ReplyAction="http://tempuri.org/INopService/GetProductsByCategoryResponse")]
        System.IAsyncResult BeginGetProductsByCategory(string IDCategory, string PriceMin, string PriceMax, string Brand, string Search, string IncludeSubCat, string Page, System.AsyncCallback callback, object asyncState);
        
        Prodotti EndGetProductsByCategory(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/INopService/PostMessage", ReplyAction="http://tempuri.org/INopService/PostMessageResponse")]
        System.IAsyncResult BeginPostMessage(string userid, string touserid, string message, System.AsyncCallback callback, object asyncState);
        
        int EndPostMessage(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/INopService/RegisterUser", ReplyAction="http://tempuri.org/INopService/RegisterUserResponse")]
        System.IAsyncResult BeginRegisterUser(string nome, string cognome, string indirizzo, string cap, string prov, string citta, string country, string user, string password, System.AsyncCallback callback, object asyncState);
        
        EsitoRegistrazione EndRegisterUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/INopService/ValidateUser", ReplyAction="http://tempuri.org/INopService/ValidateUserResponse")]
        System.IAsyncResult BeginValidateUser(string user, string password, System.AsyncCallback callback, object asyncState);
        
        int EndValidateUser(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/INopService/PostData", ReplyAction="http://tempuri.org/INopService/PostDataResponse")]
        System.IAsyncResult BeginPostData(string data, System.AsyncCallback callback, object asyncState);
        
        string EndPostData(System.IAsyncResult result);
    }
}
