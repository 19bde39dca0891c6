namespace DallaVan.Web.DallaVanSMS {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.Data;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="parametersOperateSoap", Namespace="http://sms.dallavan.example/")]
    public class parametersOperate : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback SelectCreditOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendSMSOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendlogSelectOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetHtmlOperationCompleted;
        
        private System.Threading.SendOrPostCallback ASSMSUserOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public parametersOperate() {
            this.Url = global::DallaVan.Web.Properties.Settings.Default.DallaVan_Web_DallaVanSMS_parametersOperate;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event SelectCreditCompletedEventHandler SelectCreditCompleted;
        
        public event SendSMSCompletedEventHandler SendSMSCompleted;
        
        public event SendlogSelectCompletedEventHandler SendlogSelectCompleted;
        
        public event GetHtmlCompletedEventHandler GetHtmlCompleted;
        
        public event ASSMSUserCompletedEventHandler ASSMSUserCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms.dallavan.example/SelectCredit", RequestNamespace="http://sms.dallavan.example/", ResponseNamespace="http://sms.dallavan.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SelectCredit(string username, string password) {
            object[] results = this.Invoke("SelectCredit", new object[] {
                        username,
                        password});
            return ((string)(results[0]));
        }
        
        public void SelectCreditAsync(string username, string password) {
            this.SelectCreditAsync(username, password, null);
        }
        
        public void SelectCreditAsync(string username, string password, object userState) {
            if ((this.SelectCreditOperationCompleted == null)) {
                this.SelectCreditOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSelectCreditOperationCompleted);
            }
            this.InvokeAsync("SelectCredit", new object[] {
                        username,
                        password}, this.SelectCreditOperationCompleted, userState);
        }
        
        private void OnSelectCreditOperationCompleted(object arg) {
            if ((this.SelectCreditCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SelectCreditCompleted(this, new SelectCreditCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms.dallavan.example/SendSMS", RequestNamespace="http://sms.dallavan.example/", ResponseNamespace="http://sms.dallavan.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SendSMS(string username, string password, string context, string receivephone) {
            object[] results = this.Invoke("SendSMS", new object[] {
                        username,
                        password,
                        context,
                        receivephone});
            return ((bool)(results[0]));
        }
        
        public void SendSMSAsync(string username, string password, string context, string receivephone) {
            this.SendSMSAsync(username, password, context, receivephone, null);
        }
        
        public void SendSMSAsync(string username, string password, string context, string receivephone, object userState) {
            if ((this.SendSMSOperationCompleted == null)) {
                this.SendSMSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendSMSOperationCompleted);
            }
            this.InvokeAsync("SendSMS", new object[] {
                        username,
                        password,
                        context,
                        receivephone}, this.SendSMSOperationCompleted, userState);
        }
        
        private void OnSendSMSOperationCompleted(object arg) {
            if ((this.SendSMSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendSMSCompleted(this, new SendSMSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms.dallavan.example/SendlogSelect", RequestNamespace="http://sms.dallavan.example/", ResponseNamespace="http://sms.dallavan.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet SendlogSelect(string username, string pwd, int iPageSize, int iPageIndex) {
            object[] results = this.Invoke("SendlogSelect", new object[] {
                        username,
                        pwd,
                        iPageSize,
                        iPageIndex});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public void SendlogSelectAsync(string username, string pwd, int iPageSize, int iPageIndex) {
            this.SendlogSelectAsync(username, pwd, iPageSize, iPageIndex, null);
        }
        
        public void SendlogSelectAsync(string username, string pwd, int iPageSize, int iPageIndex, object userState) {
            if ((this.SendlogSelectOperationCompleted == null)) {
                this.SendlogSelectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendlogSelectOperationCompleted);
            }
            this.InvokeAsync("SendlogSelect", new object[] {
                        username,
                        pwd,
                        iPageSize,
                        iPageIndex}, this.SendlogSelectOperationCompleted, userState);
        }
        
        private void OnSendlogSelectOperationCompleted(object arg) {
            if ((this.SendlogSelectCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendlogSelectCompleted(this, new SendlogSelectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms.dallavan.example/GetHtml", RequestNamespace="http://sms.dallavan.example/", ResponseNamespace="http://sms.dallavan.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetHtml(string username, string password) {
            object[] results = this.Invoke("GetHtml", new object[] {
                        username,
                        password});
            return ((string)(results[0]));
        }
        
        public void GetHtmlAsync(string username, string password) {
            this.GetHtmlAsync(username, password, null);
        }
        
        public void GetHtmlAsync(string username, string password, object userState) {
            if ((this.GetHtmlOperationCompleted == null)) {
                this.GetHtmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetHtmlOperationCompleted);
            }
            this.InvokeAsync("GetHtml", new object[] {
                        username,
                        password}, this.GetHtmlOperationCompleted, userState);
        }
        
        private void OnGetHtmlOperationCompleted(object arg) {
            if ((this.GetHtmlCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetHtmlCompleted(this, new GetHtmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://sms.dallavan.example/ASSMSUser", RequestNamespace="http://sms.dallavan.example/", ResponseNamespace="http://sms.dallavan.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ASSMSUser(string username, string password) {
            object[] results = this.Invoke("ASSMSUser", new object[] {
                        username,
                        password});
            return ((int)(results[0]));
        }
        
        public void ASSMSUserAsync(string username, string password) {
            this.ASSMSUserAsync(username, password, null);
        }
        
        public void ASSMSUserAsync(string username, string password, object userState) {
            if ((this.ASSMSUserOperationCompleted == null)) {
                this.ASSMSUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnASSMSUserOperationCompleted);
            }
            this.InvokeAsync("ASSMSUser", new object[] {
                        username,
                        password}, this.ASSMSUserOperationCompleted, userState);
        }
        
        private void OnASSMSUserOperationCompleted(object arg) {
            if ((this.ASSMSUserCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ASSMSUserCompleted(this, new ASSMSUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
