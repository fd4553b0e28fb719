namespace Bravinex.eHealthPlatform.IK.MessagesService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AnnouncementServiceServiceSoapBinding", Namespace="http://vs.mju.si/")]
    public partial class AnnouncementServiceService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetAnnouncementsOperationCompleted;
        
        private System.Threading.SendOrPostCallback SubmitSignedAnnouncementOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        protected override System.Net.WebRequest GetWebRequest(System.Uri uri) {
            System.Net.WebRequest result = base.GetWebRequest(uri);

            Log.Debug("URI = " + uri.AbsoluteUri);

            System.Net.ServicePoint servicePoint = System.Net.ServicePointManager.FindServicePoint(uri);
            if (servicePoint != null) Log.Debug("SP1.HC = " + servicePoint.GetHashCode());

            Log.Debug("SP1.HC = " + (result as System.Net.HttpWebRequest).ServicePoint.GetHashCode());

            Log.Debug("SPM.MSPIT = " + System.Net.ServicePointManager.MaxServicePointIdleTime);

            Log.Debug("SP.MIT = " + (result as System.Net.HttpWebRequest).ServicePoint.MaxIdleTime);

            Log.Debug("SP.CLT = " + (result as System.Net.HttpWebRequest).ServicePoint.ConnectionLeaseTimeout);

            Log.Debug("REQ.KA = " + (result as System.Net.HttpWebRequest).KeepAlive);

            Log.Debug("SP.E1C = " + (result as System.Net.HttpWebRequest).ServicePoint.Expect100Continue);

            (result as System.Net.HttpWebRequest).KeepAlive = false;

            return result;
        }

        private static readonly log4net.ILog Log = Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <remarks/>
        public AnnouncementServiceService() {
            this.Url = global::Bravinex.eHealthPlatform.IK.Properties.Settings.Default.IKLib_MessagesService_messagesService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event GetAnnouncementsCompletedEventHandler GetAnnouncementsCompleted;
        
        /// <remarks/>
        public event SubmitSignedAnnouncementCompletedEventHandler SubmitSignedAnnouncementCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://vs.mju.si/", ResponseNamespace="http://vs.mju.si/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public announcement[] GetAnnouncements([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")] byte[] publicKey, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string serviceUrl) {
            object[] results = this.Invoke("GetAnnouncements", new object[] {
                        publicKey,
                        serviceUrl});
            return ((announcement[])(results[0]));
        }
        
        /// <remarks/>
        public void GetAnnouncementsAsync(byte[] publicKey, string serviceUrl) {
            this.GetAnnouncementsAsync(publicKey, serviceUrl, null);
        }
        
        /// <remarks/>
        public void GetAnnouncementsAsync(byte[] publicKey, string serviceUrl, object userState) {
            if ((this.GetAnnouncementsOperationCompleted == null)) {
                this.GetAnnouncementsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAnnouncementsOperationCompleted);
            }
            this.InvokeAsync("GetAnnouncements", new object[] {
                        publicKey,
                        serviceUrl}, this.GetAnnouncementsOperationCompleted, userState);
        }
        
        private void OnGetAnnouncementsOperationCompleted(object arg) {
            if ((this.GetAnnouncementsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAnnouncementsCompleted(this, new GetAnnouncementsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://vs.mju.si/", ResponseNamespace="http://vs.mju.si/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SubmitSignedAnnouncement([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")] byte[] publicKey, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string announcementId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")] byte[] signature, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] out bool @return, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] [System.Xml.Serialization.XmlIgnoreAttribute()] out bool returnSpecified) {
            object[] results = this.Invoke("SubmitSignedAnnouncement", new object[] {
                        publicKey,
                        announcementId,
                        signature});
            @return = ((bool)(results[0]));
            returnSpecified = ((bool)(results[1]));
        }
        
        /// <remarks/>
        public void SubmitSignedAnnouncementAsync(byte[] publicKey, string announcementId, byte[] signature) {
            this.SubmitSignedAnnouncementAsync(publicKey, announcementId, signature, null);
        }
        
        /// <remarks/>
        public void SubmitSignedAnnouncementAsync(byte[] publicKey, string announcementId, byte[] signature, object userState) {
            if ((this.SubmitSignedAnnouncementOperationCompleted == null)) {
                this.SubmitSignedAnnouncementOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSubmitSignedAnnouncementOperationCompleted);
            }
            this.InvokeAsync("SubmitSignedAnnouncement", new object[] {
                        publicKey,
                        announcementId,
                        signature}, this.SubmitSignedAnnouncementOperationCompleted, userState);
        }
        
        private void OnSubmitSignedAnnouncementOperationCompleted(object arg) {
            if ((this.SubmitSignedAnnouncementCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SubmitSignedAnnouncementCompleted(this, new SubmitSignedAnnouncementCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://vs.mju.si/")]
    public partial class announcement {
        
        private byte[] announcement1Field;
        
        private long announcementIdField;
        
        private bool announcementIdFieldSpecified;
        
        private string codeField;
        
        private bool sigRequiredField;
        
        private bool sigRequiredFieldSpecified;
        
        private string titleField;
        
        private System.DateTime validFromField;
        
        private bool validFromFieldSpecified;
        
        private System.DateTime validToField;
        
        private bool validToFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("announcement", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")]
        public byte[] announcement1 {
            get {
                return this.announcement1Field;
            }
            set {
                this.announcement1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long announcementId {
            get {
                return this.announcementIdField;
            }
            set {
                this.announcementIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool announcementIdSpecified {
            get {
                return this.announcementIdFieldSpecified;
            }
            set {
                this.announcementIdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool sigRequired {
            get {
                return this.sigRequiredField;
            }
            set {
                this.sigRequiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool sigRequiredSpecified {
            get {
                return this.sigRequiredFieldSpecified;
            }
            set {
                this.sigRequiredFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime validFrom {
            get {
                return this.validFromField;
            }
            set {
                this.validFromField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool validFromSpecified {
            get {
                return this.validFromFieldSpecified;
            }
            set {
                this.validFromFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime validTo {
            get {
                return this.validToField;
            }
            set {
                this.validToField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool validToSpecified {
            get {
                return this.validToFieldSpecified;
            }
            set {
                this.validToFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GetAnnouncementsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetAnnouncementsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public announcement[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((announcement[])(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SubmitSignedAnnouncementCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal SubmitSignedAnnouncementCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public bool @return {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public bool returnSpecified {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[1]));
            }
        }
    }
}
