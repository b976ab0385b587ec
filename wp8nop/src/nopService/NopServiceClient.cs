namespace wp8nop.nopService {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class NopServiceClient : System.ServiceModel.ClientBase<INopService>, INopService {
        
        private System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate onBeginSetOrderPaymentPaidDelegate;
        
        private System.ServiceModel.ClientBase<INopService>.EndOperationDelegate onEndSetOrderPaymentPaidDelegate;
        
        private System.Threading.SendOrPostCallback onSetOrderPaymentPaidCompletedDelegate;
        
        private System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate onBeginGetProductsDelegate;
        
        private System.ServiceModel.ClientBase<INopService>.EndOperationDelegate onEndGetProductsDelegate;
        
        private System.Threading.SendOrPostCallback onGetProductsCompletedDelegate;
        
        private System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate onBeginConfirmOrderDelegate;

        private System.ServiceModel.ClientBase<INopService>.EndOperationDelegate onEndConfirmOrderDelegate;

        private System.Threading.SendOrPostCallback onConfirmOrderCompletedDelegate;

        private System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate onBeginGetProductsByCategoryDelegate;

        private System.ServiceModel.ClientBase<INopService>.EndOperationDelegate onEndGetProductsByCategoryDelegate;

        private System.Threading.SendOrPostCallback onGetProductsByCategoryCompletedDelegate;

        private System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate onBeginPostMessageDelegate;

        private System.ServiceModel.ClientBase<INopService>.EndOperationDelegate onEndPostMessageDelegate;

        private System.Threading.SendOrPostCallback onPostMessageCompletedDelegate;

        private System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate onBeginRegisterUserDelegate;

        private System.ServiceModel.ClientBase<INopService>.EndOperationDelegate onEndRegisterUserDelegate;

        private System.Threading.SendOrPostCallback onRegisterUserCompletedDelegate;

        private System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate onBeginValidateUserDelegate;

        private System.ServiceModel.ClientBase<INopService>.EndOperationDelegate onEndValidateUserDelegate;

        private System.Threading.SendOrPostCallback onValidateUserCompletedDelegate;

        private System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate onBeginPostDataDelegate;

        private System.ServiceModel.ClientBase<INopService>.EndOperationDelegate onEndPostDataDelegate;

        private System.Threading.SendOrPostCallback onPostDataCompletedDelegate;

        private System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate onBeginOpenDelegate;

        private System.ServiceModel.ClientBase<INopService>.EndOperationDelegate onEndOpenDelegate;

        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<INopService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        public NopServiceClient() {
        }
        
        public NopServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public NopServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public NopServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public NopServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCo" +
                            "okieContainerBindingElement.");
                }
            }
        }
        
        public event System.EventHandler<SetOrderPaymentPaidCompletedEventArgs> SetOrderPaymentPaidCompleted;
        
        public event System.EventHandler<GetProductsCompletedEventArgs> GetProductsCompleted;
        
        public event System.EventHandler<ConfirmOrderCompletedEventArgs> ConfirmOrderCompleted;

        public event System.EventHandler<GetProductsByCategoryCompletedEventArgs> GetProductsByCategoryCompleted;

        public event System.EventHandler<PostMessageCompletedEventArgs> PostMessageCompleted;

        public event System.EventHandler<RegisterUserCompletedEventArgs> RegisterUserCompleted;

        public event System.EventHandler<ValidateUserCompletedEventArgs> ValidateUserCompleted;

        public event System.EventHandler<PostDataCompletedEventArgs> PostDataCompleted;

        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult INopService.BeginSetOrderPaymentPaid(int orderid, string transactionid, string user, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetOrderPaymentPaid(orderid, transactionid, user, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        bool INopService.EndSetOrderPaymentPaid(System.IAsyncResult result) {
            return base.Channel.EndSetOrderPaymentPaid(result);
        }
        
        private System.IAsyncResult OnBeginSetOrderPaymentPaid(object[] inValues, System.AsyncCallback callback, object asyncState) {
            int orderid = ((int)(inValues[0]));
            string transactionid = ((string)(inValues[1]));
            string user = ((string)(inValues[2]));
            string password = ((string)(inValues[3]));
            return ((INopService)(this)).BeginSetOrderPaymentPaid(orderid, transactionid, user, password, callback, asyncState);
        }
        
        private object[] OnEndSetOrderPaymentPaid(System.IAsyncResult result) {
            bool retVal = ((INopService)(this)).EndSetOrderPaymentPaid(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetOrderPaymentPaidCompleted(object state) {
            if ((this.SetOrderPaymentPaidCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetOrderPaymentPaidCompleted(this, new SetOrderPaymentPaidCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetOrderPaymentPaidAsync(int orderid, string transactionid, string user, string password) {
            this.SetOrderPaymentPaidAsync(orderid, transactionid, user, password, null);
        }
        
        public void SetOrderPaymentPaidAsync(int orderid, string transactionid, string user, string password, object userState) {
            if ((this.onBeginSetOrderPaymentPaidDelegate == null)) {
                this.onBeginSetOrderPaymentPaidDelegate = new System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate(this.OnBeginSetOrderPaymentPaid);
            }
            if ((this.onEndSetOrderPaymentPaidDelegate == null)) {
                this.onEndSetOrderPaymentPaidDelegate = new System.ServiceModel.ClientBase<INopService>.EndOperationDelegate(this.OnEndSetOrderPaymentPaid);
            }
            if ((this.onSetOrderPaymentPaidCompletedDelegate == null)) {
                this.onSetOrderPaymentPaidCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetOrderPaymentPaidCompleted);
            }
            base.InvokeAsync(this.onBeginSetOrderPaymentPaidDelegate, new object[] {
                        orderid,
                        transactionid,
                        user,
                        password}, this.onEndSetOrderPaymentPaidDelegate, this.onSetOrderPaymentPaidCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult INopService.BeginGetProducts(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProducts(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Prodotti INopService.EndGetProducts(System.IAsyncResult result) {
            return base.Channel.EndGetProducts(result);
        }
        
        private System.IAsyncResult OnBeginGetProducts(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((INopService)(this)).BeginGetProducts(callback, asyncState);
        }
        
        private object[] OnEndGetProducts(System.IAsyncResult result) {
            Prodotti retVal = ((INopService)(this)).EndGetProducts(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetProductsCompleted(object state) {
            if ((this.GetProductsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetProductsCompleted(this, new GetProductsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProductsAsync() {
            this.GetProductsAsync(null);
        }
        
        public void GetProductsAsync(object userState) {
            if ((this.onBeginGetProductsDelegate == null)) {
                this.onBeginGetProductsDelegate = new System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate(this.OnBeginGetProducts);
            }
            if ((this.onEndGetProductsDelegate == null)) {
                this.onEndGetProductsDelegate = new System.ServiceModel.ClientBase<INopService>.EndOperationDelegate(this.OnEndGetProducts);
            }
            if ((this.onGetProductsCompletedDelegate == null)) {
                this.onGetProductsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProductsCompleted);
            }
            base.InvokeAsync(this.onBeginGetProductsDelegate, null, this.onEndGetProductsDelegate, this.onGetProductsCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult INopService.BeginConfirmOrder(System.Collections.Generic.List<productscart> prodcart, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginConfirmOrder(prodcart, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        confirmorderesponse INopService.EndConfirmOrder(System.IAsyncResult result) {
            return base.Channel.EndConfirmOrder(result);
        }
        
        private System.IAsyncResult OnBeginConfirmOrder(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.Generic.List<productscart> prodcart = ((System.Collections.Generic.List<productscart>)(inValues[0]));
            return ((INopService)(this)).BeginConfirmOrder(prodcart, callback, asyncState);
        }
        
        private object[] OnEndConfirmOrder(System.IAsyncResult result) {
            confirmorderesponse retVal = ((INopService)(this)).EndConfirmOrder(result);
            return new object[] {
                    retVal};
        }
        
        private void OnConfirmOrderCompleted(object state) {
            if ((this.ConfirmOrderCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ConfirmOrderCompleted(this, new ConfirmOrderCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ConfirmOrderAsync(System.Collections.Generic.List<productscart> prodcart) {
            this.ConfirmOrderAsync(prodcart, null);
        }
        
        public void ConfirmOrderAsync(System.Collections.Generic.List<productscart> prodcart, object userState) {
            if ((this.onBeginConfirmOrderDelegate == null)) {
                this.onBeginConfirmOrderDelegate = new System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate(this.OnBeginConfirmOrder);
            }
            if ((this.onEndConfirmOrderDelegate == null)) {
                this.onEndConfirmOrderDelegate = new System.ServiceModel.ClientBase<INopService>.EndOperationDelegate(this.OnEndConfirmOrder);
            }
            if ((this.onConfirmOrderCompletedDelegate == null)) {
                this.onConfirmOrderCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnConfirmOrderCompleted);
            }
            base.InvokeAsync(this.onBeginConfirmOrderDelegate, new object[] {
                        prodcart}, this.onEndConfirmOrderDelegate, this.onConfirmOrderCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult INopService.BeginGetProductsByCategory(string IDCategory, string PriceMin, string PriceMax, string Brand, string Search, string IncludeSubCat, string Page, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetProductsByCategory(IDCategory, PriceMin, PriceMax, Brand, Search, IncludeSubCat, Page, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Prodotti INopService.EndGetProductsByCategory(System.IAsyncResult result) {
            return base.Channel.EndGetProductsByCategory(result);
        }
        
        private System.IAsyncResult OnBeginGetProductsByCategory(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string IDCategory = ((string)(inValues[0]));
            string PriceMin = ((string)(inValues[1]));
            string PriceMax = ((string)(inValues[2]));
            string Brand = ((string)(inValues[3]));
            string Search = ((string)(inValues[4]));
            string IncludeSubCat = ((string)(inValues[5]));
            string Page = ((string)(inValues[6]));
            return ((INopService)(this)).BeginGetProductsByCategory(IDCategory, PriceMin, PriceMax, Brand, Search, IncludeSubCat, Page, callback, asyncState);
        }
        
        private object[] OnEndGetProductsByCategory(System.IAsyncResult result) {
            Prodotti retVal = ((INopService)(this)).EndGetProductsByCategory(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetProductsByCategoryCompleted(object state) {
            if ((this.GetProductsByCategoryCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetProductsByCategoryCompleted(this, new GetProductsByCategoryCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetProductsByCategoryAsync(string IDCategory, string PriceMin, string PriceMax, string Brand, string Search, string IncludeSubCat, string Page) {
            this.GetProductsByCategoryAsync(IDCategory, PriceMin, PriceMax, Brand, Search, IncludeSubCat, Page, null);
        }
        
        public void GetProductsByCategoryAsync(string IDCategory, string PriceMin, string PriceMax, string Brand, string Search, string IncludeSubCat, string Page, object userState) {
            if ((this.onBeginGetProductsByCategoryDelegate == null)) {
                this.onBeginGetProductsByCategoryDelegate = new System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate(this.OnBeginGetProductsByCategory);
            }
            if ((this.onEndGetProductsByCategoryDelegate == null)) {
                this.onEndGetProductsByCategoryDelegate = new System.ServiceModel.ClientBase<INopService>.EndOperationDelegate(this.OnEndGetProductsByCategory);
            }
            if ((this.onGetProductsByCategoryCompletedDelegate == null)) {
                this.onGetProductsByCategoryCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetProductsByCategoryCompleted);
            }
            base.InvokeAsync(this.onBeginGetProductsByCategoryDelegate, new object[] {
                        IDCategory,
                        PriceMin,
                        PriceMax,
                        Brand,
                        Search,
                        IncludeSubCat,
                        Page}, this.onEndGetProductsByCategoryDelegate, this.onGetProductsByCategoryCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult INopService.BeginPostMessage(string userid, string touserid, string message, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPostMessage(userid, touserid, message, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int INopService.EndPostMessage(System.IAsyncResult result) {
            return base.Channel.EndPostMessage(result);
        }
        
        private System.IAsyncResult OnBeginPostMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string userid = ((string)(inValues[0]));
            string touserid = ((string)(inValues[1]));
            string message = ((string)(inValues[2]));
            return ((INopService)(this)).BeginPostMessage(userid, touserid, message, callback, asyncState);
        }
        
        private object[] OnEndPostMessage(System.IAsyncResult result) {
            int retVal = ((INopService)(this)).EndPostMessage(result);
            return new object[] {
                    retVal};
        }
        
        private void OnPostMessageCompleted(object state) {
            if ((this.PostMessageCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PostMessageCompleted(this, new PostMessageCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PostMessageAsync(string userid, string touserid, string message) {
            this.PostMessageAsync(userid, touserid, message, null);
        }
        
        public void PostMessageAsync(string userid, string touserid, string message, object userState) {
            if ((this.onBeginPostMessageDelegate == null)) {
                this.onBeginPostMessageDelegate = new System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate(this.OnBeginPostMessage);
            }
            if ((this.onEndPostMessageDelegate == null)) {
                this.onEndPostMessageDelegate = new System.ServiceModel.ClientBase<INopService>.EndOperationDelegate(this.OnEndPostMessage);
            }
            if ((this.onPostMessageCompletedDelegate == null)) {
                this.onPostMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPostMessageCompleted);
            }
            base.InvokeAsync(this.onBeginPostMessageDelegate, new object[] {
                        userid,
                        touserid,
                        message}, this.onEndPostMessageDelegate, this.onPostMessageCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult INopService.BeginRegisterUser(string nome, string cognome, string indirizzo, string cap, string prov, string citta, string country, string user, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRegisterUser(nome, cognome, indirizzo, cap, prov, citta, country, user, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        EsitoRegistrazione INopService.EndRegisterUser(System.IAsyncResult result) {
            return base.Channel.EndRegisterUser(result);
        }
        
        private System.IAsyncResult OnBeginRegisterUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string nome = ((string)(inValues[0]));
            string cognome = ((string)(inValues[1]));
            string indirizzo = ((string)(inValues[2]));
            string cap = ((string)(inValues[3]));
            string prov = ((string)(inValues[4]));
            string citta = ((string)(inValues[5]));
            string country = ((string)(inValues[6]));
            string user = ((string)(inValues[7]));
            string password = ((string)(inValues[8]));
            return ((INopService)(this)).BeginRegisterUser(nome, cognome, indirizzo, cap, prov, citta, country, user, password, callback, asyncState);
        }
        
        private object[] OnEndRegisterUser(System.IAsyncResult result) {
            EsitoRegistrazione retVal = ((INopService)(this)).EndRegisterUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRegisterUserCompleted(object state) {
            if ((this.RegisterUserCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RegisterUserCompleted(this, new RegisterUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RegisterUserAsync(string nome, string cognome, string indirizzo, string cap, string prov, string citta, string country, string user, string password) {
            this.RegisterUserAsync(nome, cognome, indirizzo, cap, prov, citta, country, user, password, null);
        }
        
        public void RegisterUserAsync(string nome, string cognome, string indirizzo, string cap, string prov, string citta, string country, string user, string password, object userState) {
            if ((this.onBeginRegisterUserDelegate == null)) {
                this.onBeginRegisterUserDelegate = new System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate(this.OnBeginRegisterUser);
            }
            if ((this.onEndRegisterUserDelegate == null)) {
                this.onEndRegisterUserDelegate = new System.ServiceModel.ClientBase<INopService>.EndOperationDelegate(this.OnEndRegisterUser);
            }
            if ((this.onRegisterUserCompletedDelegate == null)) {
                this.onRegisterUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRegisterUserCompleted);
            }
            base.InvokeAsync(this.onBeginRegisterUserDelegate, new object[] {
                        nome,
                        cognome,
                        indirizzo,
                        cap,
                        prov,
                        citta,
                        country,
                        user,
                        password}, this.onEndRegisterUserDelegate, this.onRegisterUserCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult INopService.BeginValidateUser(string user, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginValidateUser(user, password, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        int INopService.EndValidateUser(System.IAsyncResult result) {
            return base.Channel.EndValidateUser(result);
        }
        
        private System.IAsyncResult OnBeginValidateUser(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string user = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return ((INopService)(this)).BeginValidateUser(user, password, callback, asyncState);
        }
        
        private object[] OnEndValidateUser(System.IAsyncResult result) {
            int retVal = ((INopService)(this)).EndValidateUser(result);
            return new object[] {
                    retVal};
        }
        
        private void OnValidateUserCompleted(object state) {
            if ((this.ValidateUserCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ValidateUserCompleted(this, new ValidateUserCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ValidateUserAsync(string user, string password) {
            this.ValidateUserAsync(user, password, null);
        }
        
        public void ValidateUserAsync(string user, string password, object userState) {
            if ((this.onBeginValidateUserDelegate == null)) {
                this.onBeginValidateUserDelegate = new System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate(this.OnBeginValidateUser);
            }
            if ((this.onEndValidateUserDelegate == null)) {
                this.onEndValidateUserDelegate = new System.ServiceModel.ClientBase<INopService>.EndOperationDelegate(this.OnEndValidateUser);
            }
            if ((this.onValidateUserCompletedDelegate == null)) {
                this.onValidateUserCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnValidateUserCompleted);
            }
            base.InvokeAsync(this.onBeginValidateUserDelegate, new object[] {
                        user,
                        password}, this.onEndValidateUserDelegate, this.onValidateUserCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult INopService.BeginPostData(string data, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPostData(data, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        string INopService.EndPostData(System.IAsyncResult result) {
            return base.Channel.EndPostData(result);
        }
        
        private System.IAsyncResult OnBeginPostData(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string data = ((string)(inValues[0]));
            return ((INopService)(this)).BeginPostData(data, callback, asyncState);
        }
        
        private object[] OnEndPostData(System.IAsyncResult result) {
            string retVal = ((INopService)(this)).EndPostData(result);
            return new object[] {
                    retVal};
        }
        
        private void OnPostDataCompleted(object state) {
            if ((this.PostDataCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.PostDataCompleted(this, new PostDataCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void PostDataAsync(string data) {
            this.PostDataAsync(data, null);
        }
        
        public void PostDataAsync(string data, object userState) {
            if ((this.onBeginPostDataDelegate == null)) {
                this.onBeginPostDataDelegate = new System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate(this.OnBeginPostData);
            }
            if ((this.onEndPostDataDelegate == null)) {
                this.onEndPostDataDelegate = new System.ServiceModel.ClientBase<INopService>.EndOperationDelegate(this.OnEndPostData);
            }
            if ((this.onPostDataCompletedDelegate == null)) {
                this.onPostDataCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPostDataCompleted);
            }
            base.InvokeAsync(this.onBeginPostDataDelegate, new object[] {
                        data}, this.onEndPostDataDelegate, this.onPostDataCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<INopService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<INopService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<INopService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
        protected override INopService CreateChannel() {
            return new NopServiceClientChannel(this);
        }
        
        private class NopServiceClientChannel : System.ServiceModel.ClientBase<INopService>.ChannelBase<INopService>, INopService {
            
            public NopServiceClientChannel(System.ServiceModel.ClientBase<INopService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginSetOrderPaymentPaid(int orderid, string transactionid, string user, string password, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[4];
                _args[0] = orderid;
                _args[1] = transactionid;
                _args[2] = user;
                _args[3] = password;
                System.IAsyncResult _result = base.BeginInvoke("SetOrderPaymentPaid", _args, callback, asyncState);
                return _result;
            }
            
            public bool EndSetOrderPaymentPaid(System.IAsyncResult result) {
                object[] _args = new object[0];
                bool _result = ((bool)(base.EndInvoke("SetOrderPaymentPaid", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetProducts(System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[0];
                System.IAsyncResult _result = base.BeginInvoke("GetProducts", _args, callback, asyncState);
                return _result;
            }
            
            public Prodotti EndGetProducts(System.IAsyncResult result) {
                object[] _args = new object[0];
                Prodotti _result = ((Prodotti)(base.EndInvoke("GetProducts", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginConfirmOrder(System.Collections.Generic.List<productscart> prodcart, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = prodcart;
                System.IAsyncResult _result = base.BeginInvoke("ConfirmOrder", _args, callback, asyncState);
                return _result;
            }
            
            public confirmorderesponse EndConfirmOrder(System.IAsyncResult result) {
                object[] _args = new object[0];
                confirmorderesponse _result = ((confirmorderesponse)(base.EndInvoke("ConfirmOrder", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginGetProductsByCategory(string IDCategory, string PriceMin, string PriceMax, string Brand, string Search, string IncludeSubCat, string Page, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[7];
                _args[0] = IDCategory;
                _args[1] = PriceMin;
                _args[2] = PriceMax;
                _args[3] = Brand;
                _args[4] = Search;
                _args[5] = IncludeSubCat;
                _args[6] = Page;
                System.IAsyncResult _result = base.BeginInvoke("GetProductsByCategory", _args, callback, asyncState);
                return _result;
            }
            
            public Prodotti EndGetProductsByCategory(System.IAsyncResult result) {
                object[] _args = new object[0];
                Prodotti _result = ((Prodotti)(base.EndInvoke("GetProductsByCategory", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginPostMessage(string userid, string touserid, string message, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = userid;
                _args[1] = touserid;
                _args[2] = message;
                System.IAsyncResult _result = base.BeginInvoke("PostMessage", _args, callback, asyncState);
                return _result;
            }
            
            public int EndPostMessage(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("PostMessage", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginRegisterUser(string nome, string cognome, string indirizzo, string cap, string prov, string citta, string country, string user, string password, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[9];
                _args[0] = nome;
                _args[1] = cognome;
                _args[2] = indirizzo;
                _args[3] = cap;
                _args[4] = prov;
                _args[5] = citta;
                _args[6] = country;
                _args[7] = user;
                _args[8] = password;
                System.IAsyncResult _result = base.BeginInvoke("RegisterUser", _args, callback, asyncState);
                return _result;
            }
            
            public EsitoRegistrazione EndRegisterUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                EsitoRegistrazione _result = ((EsitoRegistrazione)(base.EndInvoke("RegisterUser", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginValidateUser(string user, string password, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = user;
                _args[1] = password;
                System.IAsyncResult _result = base.BeginInvoke("ValidateUser", _args, callback, asyncState);
                return _result;
            }
            
            public int EndValidateUser(System.IAsyncResult result) {
                object[] _args = new object[0];
                int _result = ((int)(base.EndInvoke("ValidateUser", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginPostData(string data, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = data;
                System.IAsyncResult _result = base.BeginInvoke("PostData", _args, callback, asyncState);
                return _result;
            }
            
            public string EndPostData(System.IAsyncResult result) {
                object[] _args = new object[0];
                string _result = ((string)(base.EndInvoke("PostData", _args, result)));
                return _result;
            }
        }
    }
}
