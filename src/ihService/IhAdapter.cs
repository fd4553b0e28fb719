namespace Bravinex.eHealthPlatform.IK.ihService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using Bravinex.eHealthPlatform.IK.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="IhAdapterPortBinding", Namespace="urn:ezdravje/services:ihAdapter")]
    public class IhAdapter : System.Web.Services.Protocols.SoapHttpClientProtocol, ISecurityHeader<SecurityToken> {
        SecurityToken securityTokenHeaderValue;

        public SecurityToken SecurityTokenHeader {
            get => securityTokenHeaderValue;
            set => securityTokenHeaderValue = value;
        }

        public void InitConnection(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, System.Net.CookieContainer cookieContainer)
        {
            Log.Debug("Entering method (ihAdapter)...");
            ClientCertificates.Clear();

            if (certificate != null && !Konfiguracija.IKConfig.Konfiguracija.KonfiguracijaIH.DisableClientCertificate) {
                ClientCertificates.Add(certificate);
            }

            CookieContainer = cookieContainer;
        }

        protected override System.Net.WebRequest GetWebRequest(System.Uri uri)
        {
            System.Net.WebRequest req = base.GetWebRequest(uri);

            Log.Debug("URI = " + uri.AbsoluteUri);

            System.Net.ServicePoint servicePoint = System.Net.ServicePointManager.FindServicePoint(uri);
            if (servicePoint != null)
            {
                Log.Debug("SP1.HC = " + servicePoint.GetHashCode());
            }

            Log.Debug("SP1.HC = " + (req as System.Net.HttpWebRequest).ServicePoint.GetHashCode());
            Log.Debug("SPM.MSPIT = " + System.Net.ServicePointManager.MaxServicePointIdleTime);
            Log.Debug("SP.MIT = " + (req as System.Net.HttpWebRequest).ServicePoint.MaxIdleTime);
            Log.Debug("SP.CLT = " + (req as System.Net.HttpWebRequest).ServicePoint.ConnectionLeaseTimeout);
            Log.Debug("REQ.KA = " + (req as System.Net.HttpWebRequest).KeepAlive);
            Log.Debug("SP.E1C = " + (req as System.Net.HttpWebRequest).ServicePoint.Expect100Continue);

            (req as System.Net.HttpWebRequest).ServicePoint.MaxIdleTime = 4 * 60 * 60 * 1000; // 4 hours or 14400000 ms
            (req as System.Net.HttpWebRequest).KeepAlive = true;
            (req as System.Net.HttpWebRequest).ServicePoint.SetTcpKeepAlive(true, 180 * 1000, 180 * 1000);
            (req as System.Net.HttpWebRequest).ServicePoint.Expect100Continue = false;

            return req;
        }

        void VarnostnaShema_OnAuthenticated(Model.Application application, System.Security.SecureString samlTokenSignature, string samlTokenWOSignature, string idBPI, string idBPIOrganization, string organizationName, string connectionGroupName)
        {
            if (application == Model.Application.IH)
            {
                this.securityTokenHeaderValue.TokenSignature = samlTokenSignature;
                this.securityTokenHeaderValue.SamlToken = samlTokenWOSignature;
                this.securityTokenHeaderValue.IdBPI = idBPI;
                this.securityTokenHeaderValue.IdBPIOrganization = idBPIOrganization;
                this.ConnectionGroupName = connectionGroupName;
            }
        }

        public IhAdapter(VarnostnaShema.IVarnostnaShema varnostnaShema) {
            this.SoapVersion = System.Web.Services.Protocols.SoapProtocolVersion.Soap12;
            this.Url = Properties.Settings.Default.IKLib_ihService_IhAdapter;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
            this.securityTokenHeaderValue = new SecurityToken();

            varnostnaShema.OnAuthenticated += new VarnostnaShema.VarnostnaShema.Authenticated(VarnostnaShema_OnAuthenticated);
        }

        private System.Threading.SendOrPostCallback getRelatedDocumentsOperationCompleted;

        private System.Threading.SendOrPostCallback queryDocumentsNextPageOperationCompleted;

        private System.Threading.SendOrPostCallback queryDocumentsOperationCompleted;

        private System.Threading.SendOrPostCallback revokeDocumentOperationCompleted;

        private System.Threading.SendOrPostCallback revokePatientConsentOperationCompleted;

        private System.Threading.SendOrPostCallback appendDocumentOperationCompleted;

        private System.Threading.SendOrPostCallback getVersionOperationCompleted;

        private System.Threading.SendOrPostCallback storePatientConsentOperationCompleted;

        private System.Threading.SendOrPostCallback replaceWithSignedDocumentOperationCompleted;

        private System.Threading.SendOrPostCallback getCatalogCodesOperationCompleted;

        private System.Threading.SendOrPostCallback appendWithSignedDocumentOperationCompleted;

        private System.Threading.SendOrPostCallback signDocumentOperationCompleted;

        private System.Threading.SendOrPostCallback storeSignedDocumentOperationCompleted;

        private System.Threading.SendOrPostCallback listPatientConsentsOperationCompleted;

        private System.Threading.SendOrPostCallback queryPopulationDocumentsOperationCompleted;

        private System.Threading.SendOrPostCallback retrieveDocumentOperationCompleted;

        private System.Threading.SendOrPostCallback replaceDocumentOperationCompleted;

        private System.Threading.SendOrPostCallback storeDocumentOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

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
        
        /// <remarks/>
        public event getRelatedDocumentsCompletedEventHandler getRelatedDocumentsCompleted;
        
        /// <remarks/>
        public event queryDocumentsNextPageCompletedEventHandler queryDocumentsNextPageCompleted;
        
        /// <remarks/>
        public event queryDocumentsCompletedEventHandler queryDocumentsCompleted;
        
        /// <remarks/>
        public event revokeDocumentCompletedEventHandler revokeDocumentCompleted;
        
        /// <remarks/>
        public event revokePatientConsentCompletedEventHandler revokePatientConsentCompleted;
        
        /// <remarks/>
        public event appendDocumentCompletedEventHandler appendDocumentCompleted;
        
        /// <remarks/>
        public event getVersionCompletedEventHandler getVersionCompleted;
        
        /// <remarks/>
        public event storePatientConsentCompletedEventHandler storePatientConsentCompleted;
        
        /// <remarks/>
        public event replaceWithSignedDocumentCompletedEventHandler replaceWithSignedDocumentCompleted;
        
        /// <remarks/>
        public event getCatalogCodesCompletedEventHandler getCatalogCodesCompleted;
        
        /// <remarks/>
        public event appendWithSignedDocumentCompletedEventHandler appendWithSignedDocumentCompleted;
        
        /// <remarks/>
        public event signDocumentCompletedEventHandler signDocumentCompleted;
        
        /// <remarks/>
        public event storeSignedDocumentCompletedEventHandler storeSignedDocumentCompleted;
        
        /// <remarks/>
        public event listPatientConsentsCompletedEventHandler listPatientConsentsCompleted;

        /// <remarks/>
        public event queryPopulationDocumentsCompletedEventHandler queryPopulationDocumentsCompleted;

        /// <remarks/>
        public event retrieveDocumentCompletedEventHandler retrieveDocumentCompleted;
        
        /// <remarks/>
        public event replaceDocumentCompletedEventHandler replaceDocumentCompleted;
        
        /// <remarks/>
        public event storeDocumentCompletedEventHandler storeDocumentCompleted;

        #region Web service functions

        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsDocumentMetadata[] getRelatedDocuments([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] requestContext requestContext, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] patientId patientId, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] xdsDocumentHandle documentHandle, [System.Xml.Serialization.XmlElementAttribute("relations", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] xdsDocumentRelation[] relations)
        {
            return (xdsDocumentMetadata[])this.Invoke("getRelatedDocuments", new object[] {
                    requestContext,
                    patientId,
                    documentHandle,
                    relations})[0];
        }

        /// <remarks/>
        public void getRelatedDocumentsAsync(requestContext requestContext, patientId patientId, xdsDocumentHandle documentHandle, xdsDocumentRelation[] relations)
        {
            this.getRelatedDocumentsAsync(requestContext, patientId, documentHandle, relations, null);
        }
        
        /// <remarks/>
        public void getRelatedDocumentsAsync(requestContext requestContext, patientId patientId, xdsDocumentHandle documentHandle, xdsDocumentRelation[] relations, object userState)
        {
            if ((this.getRelatedDocumentsOperationCompleted == null))
            {
                this.getRelatedDocumentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetRelatedDocumentsOperationCompleted);
            }
            this.InvokeAsync("getRelatedDocuments", new object[] {
                    requestContext,
                    patientId,
                    documentHandle,
                    relations}, this.getRelatedDocumentsOperationCompleted, userState);
        }
        
        private void OngetRelatedDocumentsOperationCompleted(object arg)
        {
            if ((this.getRelatedDocumentsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getRelatedDocumentsCompleted(this, new getRelatedDocumentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsQueryDocumentsResult queryDocumentsNextPage(
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    requestContext requestContext, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    string queryId) {
            object[] results = Invoke("queryDocumentsNextPage", new object[] {
                        requestContext,
                        queryId});
            return ((xdsQueryDocumentsResult)(results[0]));
        }

        /// <remarks/>
        public void queryDocumentsNextPageAsync(requestContext requestContext, string queryId) {
            this.queryDocumentsNextPageAsync(requestContext, queryId, null);
        }
        
        /// <remarks/>
        public void queryDocumentsNextPageAsync(requestContext requestContext, string queryId, object userState) {
            if ((this.queryDocumentsNextPageOperationCompleted == null)) {
                this.queryDocumentsNextPageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnqueryDocumentsNextPageOperationCompleted);
            }
            this.InvokeAsync("queryDocumentsNextPage", new object[] {
                        requestContext,
                        queryId}, this.queryDocumentsNextPageOperationCompleted, userState);
        }
        
        private void OnqueryDocumentsNextPageOperationCompleted(object arg) {
            if ((this.queryDocumentsNextPageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.queryDocumentsNextPageCompleted(this, new queryDocumentsNextPageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsQueryDocumentsResult queryDocuments(
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    requestContext requestContext, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    patientId patientId, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    xdsDocumentMetadataFilter filter, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    int pageSize) {
            object[] results = Invoke("queryDocuments", new object[] {
                        requestContext,
                        patientId,
                        filter,
                        pageSize});
            return ((xdsQueryDocumentsResult)(results[0]));
        }
        
        /// <remarks/>
        public void queryDocumentsAsync(requestContext requestContext, patientId patientId, xdsDocumentMetadataFilter filter, int pageSize) {
            this.queryDocumentsAsync(requestContext, patientId, filter, pageSize, null);
        }
        
        /// <remarks/>
        public void queryDocumentsAsync(requestContext requestContext, patientId patientId, xdsDocumentMetadataFilter filter, int pageSize, object userState) {
            if ((this.queryDocumentsOperationCompleted == null)) {
                this.queryDocumentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnqueryDocumentsOperationCompleted);
            }
            this.InvokeAsync("queryDocuments", new object[] {
                        requestContext,
                        patientId,
                        filter,
                        pageSize}, this.queryDocumentsOperationCompleted, userState);
        }
        
        private void OnqueryDocumentsOperationCompleted(object arg) {
            if ((this.queryDocumentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.queryDocumentsCompleted(this, new queryDocumentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void revokeDocument(
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    requestContext requestContext, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    patientId patientId, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    xdsDocumentHandle documentHandle, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    string reason) {
            this.Invoke("revokeDocument", new object[] {
                        requestContext,
                        patientId,
                        documentHandle,
                        reason});
        }
        
        /// <remarks/>
        public void revokeDocumentAsync(requestContext requestContext, patientId patientId, xdsDocumentHandle documentHandle, string reason) {
            this.revokeDocumentAsync(requestContext, patientId, documentHandle, reason, null);
        }
        
        /// <remarks/>
        public void revokeDocumentAsync(requestContext requestContext, patientId patientId, xdsDocumentHandle documentHandle, string reason, object userState) {
            if ((this.revokeDocumentOperationCompleted == null)) {
                this.revokeDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrevokeDocumentOperationCompleted);
            }
            this.InvokeAsync("revokeDocument", new object[] {
                        requestContext,
                        patientId,
                        documentHandle,
                        reason}, this.revokeDocumentOperationCompleted, userState);
        }
        
        private void OnrevokeDocumentOperationCompleted(object arg) {
            if ((this.revokeDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.revokeDocumentCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsDocumentHandle revokePatientConsent([System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] requestContext requestContext, [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] patientId patientId, [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] documentSubmission revocationDocument, [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] xdsDocumentHandle revokedConsentHandle, [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] string reason)
        {
            object[] results = this.Invoke("revokePatientConsent", new object[] {
                    requestContext,
                    patientId,
                    revocationDocument,
                    revokedConsentHandle,
                    reason});
            return ((xdsDocumentHandle)(results[0]));
        }
        
        /// <remarks/>
        public void revokePatientConsentAsync(requestContext requestContext, patientId patientId, documentSubmission revocationDocument, xdsDocumentHandle revokedConsentHandle, string reason)
        {
            this.revokePatientConsentAsync(requestContext, patientId, revocationDocument, revokedConsentHandle, reason, null);
        }
        
        /// <remarks/>
        public void revokePatientConsentAsync(requestContext requestContext, patientId patientId, documentSubmission revocationDocument, xdsDocumentHandle revokedConsentHandle, string reason, object userState)
        {
            if ((this.revokePatientConsentOperationCompleted == null))
            {
                this.revokePatientConsentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrevokePatientConsentOperationCompleted);
            }
            this.InvokeAsync("revokePatientConsent", new object[] {
                    requestContext,
                    patientId,
                    revocationDocument,
                    revokedConsentHandle,
                    reason}, this.revokePatientConsentOperationCompleted, userState);
        }
        
        private void OnrevokePatientConsentOperationCompleted(object arg)
        {
            if ((this.revokePatientConsentCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.revokePatientConsentCompleted(this, new revokePatientConsentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsDocumentHandle appendDocument(
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    requestContext requestContext, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    patientId patientId, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    documentSubmission document, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    xdsDocumentHandle parentDocumentHandle) {
            object[] results = Invoke("appendDocument", new object[] {
                        requestContext,
                        patientId,
                        document,
                        parentDocumentHandle});
            return ((xdsDocumentHandle)(results[0]));
        }
        
        /// <remarks/>
        public void appendDocumentAsync(requestContext requestContext, patientId patientId, documentSubmission document, xdsDocumentHandle parentDocumentHandle) {
            this.appendDocumentAsync(requestContext, patientId, document, parentDocumentHandle, null);
        }
        
        /// <remarks/>
        public void appendDocumentAsync(requestContext requestContext, patientId patientId, documentSubmission document, xdsDocumentHandle parentDocumentHandle, object userState) {
            if ((this.appendDocumentOperationCompleted == null)) {
                this.appendDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnappendDocumentOperationCompleted);
            }
            this.InvokeAsync("appendDocument", new object[] {
                        requestContext,
                        patientId,
                        document,
                        parentDocumentHandle}, this.appendDocumentOperationCompleted, userState);
        }
        
        private void OnappendDocumentOperationCompleted(object arg) {
            if ((this.appendDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.appendDocumentCompleted(this, new appendDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string getVersion([System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] requestContext requestContext)
        {
            object[] results = this.Invoke("getVersion", new object[] {
                        requestContext});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getVersionAsync(requestContext requestContext) {
            this.getVersionAsync(requestContext, null);
        }
        
        /// <remarks/>
        public void getVersionAsync(requestContext requestContext, object userState) {
            if ((this.getVersionOperationCompleted == null)) {
                this.getVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetVersionOperationCompleted);
            }
            this.InvokeAsync("getVersion", new object[] {
                        requestContext}, this.getVersionOperationCompleted, userState);
        }
        
        private void OngetVersionOperationCompleted(object arg) {
            if ((this.getVersionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getVersionCompleted(this, new getVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsDocumentHandle storePatientConsent(
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    requestContext requestContext, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    patient patient, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    documentSubmission document) {
            object[] results = Invoke("storePatientConsent", new object[] {
                        requestContext,
                        patient,
                        document});
            return ((xdsDocumentHandle)(results[0]));
        }

        /// <remarks/>
        public void storePatientConsentAsync(requestContext requestContext, patient patient, documentSubmission document) {
            this.storePatientConsentAsync(requestContext, patient, document, null);
        }

        /// <remarks/>
        public void storePatientConsentAsync(requestContext requestContext, patient patient, documentSubmission document, object userState) {
            if ((this.storePatientConsentOperationCompleted == null)) {
                this.storePatientConsentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstorePatientConsentOperationCompleted);
            }
            this.InvokeAsync("storePatientConsent", new object[] {
                        requestContext,
                        patient,
                        document}, this.storePatientConsentOperationCompleted, userState);
        }

        private void OnstorePatientConsentOperationCompleted(object arg) {
            if ((this.storePatientConsentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.storePatientConsentCompleted(this, new storePatientConsentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsSignedDocumentHandle replaceWithSignedDocument(
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    requestContext requestContext,
                    [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    patientId patientId, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    signedDocumentSubmission signedDocument, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    xdsDocumentHandle replacedDocumentHandle, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    string reason) {
            object[] results = Invoke("replaceWithSignedDocument", new object[] {
                        requestContext,
                        patientId,
                        signedDocument,
                        replacedDocumentHandle,
                        reason});
            return ((xdsSignedDocumentHandle)(results[0]));
        }
        
        /// <remarks/>
        public void replaceWithSignedDocumentAsync(
                    requestContext requestContext,
                    patientId patientId,
                    signedDocumentSubmission signedDocument, 
                    xdsDocumentHandle replacedDocumentHandle, 
                    string reason)
        {
            this.replaceWithSignedDocumentAsync(requestContext, patientId, signedDocument, replacedDocumentHandle, reason, null);
        }
        
        /// <remarks/>
        public void replaceWithSignedDocumentAsync(
                    requestContext requestContext,
                    patientId patientId, 
                    signedDocumentSubmission signedDocument, 
                    xdsDocumentHandle replacedDocumentHandle, 
                    string reason, 
                    object userState) {
            if ((this.replaceWithSignedDocumentOperationCompleted == null)) {
                this.replaceWithSignedDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnreplaceWithSignedDocumentOperationCompleted);
            }
            
            this.InvokeAsync("replaceWithSignedDocument", new object[] {
                        requestContext,
                        patientId,
                        signedDocument,
                        replacedDocumentHandle,
                        reason}, this.replaceWithSignedDocumentOperationCompleted, userState);
        }
        
        private void OnreplaceWithSignedDocumentOperationCompleted(object arg) {
            if ((this.replaceWithSignedDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.replaceWithSignedDocumentCompleted(this, new replaceWithSignedDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public catalogCode[] getCatalogCodes([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] requestContext requestContext, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string codeType)
        {
            object[] results = this.Invoke("getCatalogCodes", new object[] {
                        requestContext,
                        codeType});
            return ((catalogCode[])(results[0]));
        }
        
        /// <remarks/>
        public void getCatalogCodesAsync(requestContext requestContext, string codeType) {
            this.getCatalogCodesAsync(requestContext, codeType, null);
        }
        
        /// <remarks/>
        public void getCatalogCodesAsync(requestContext requestContext, string codeType, object userState) {
            if ((this.getCatalogCodesOperationCompleted == null)) {
                this.getCatalogCodesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetCatalogCodesOperationCompleted);
            }
            this.InvokeAsync("getCatalogCodes", new object[] {
                        requestContext,
                        codeType}, this.getCatalogCodesOperationCompleted, userState);
        }
        
        private void OngetCatalogCodesOperationCompleted(object arg) {
            if ((this.getCatalogCodesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getCatalogCodesCompleted(this, new getCatalogCodesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsSignedDocumentHandle appendWithSignedDocument(
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    requestContext requestContext, 
                [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                patientId patientId, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    signedDocumentSubmission signedDocument, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    xdsDocumentHandle parentDocumentHandle) {
            
            object[] results = this.Invoke("appendWithSignedDocument", new object[] {
                        requestContext,
                        patientId,
                        signedDocument,
                        parentDocumentHandle});
            return ((xdsSignedDocumentHandle)(results[0]));
        }
        
        /// <remarks/>
        public void appendWithSignedDocumentAsync(
                    requestContext requestContext,
                    patientId patientId,
                    signedDocumentSubmission signedDocument, 
                    xdsDocumentHandle parentDocumentHandle)
        {
            this.appendWithSignedDocumentAsync(requestContext, patientId, signedDocument, parentDocumentHandle, null);
        }
        
        /// <remarks/>
        public void appendWithSignedDocumentAsync(
                    requestContext requestContext,
                    patientId patientId,
                    signedDocumentSubmission signedDocument, 
                    xdsDocumentHandle parentDocumentHandle, object userState)
        {
            if ((this.appendWithSignedDocumentOperationCompleted == null)) {
                this.appendWithSignedDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnappendWithSignedDocumentOperationCompleted);
            }
            this.InvokeAsync("appendWithSignedDocument", new object[] {
                        requestContext,
                        patientId,
                        signedDocument,
                        parentDocumentHandle}, this.appendWithSignedDocumentOperationCompleted, userState);
        }
        
        private void OnappendWithSignedDocumentOperationCompleted(object arg) {
            if ((this.appendWithSignedDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.appendWithSignedDocumentCompleted(this, new appendWithSignedDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsDocumentHandle signDocument(
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    requestContext requestContext, 
                [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                patientId patientId, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")] 
                    byte[] digitalSignature, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    catalogCode signaturePurpose, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    xdsDocumentHandle originalDocumentHandle) {
            object[] results = this.Invoke("signDocument", new object[] {
                        requestContext,
                        patientId,
                        digitalSignature,
                        signaturePurpose,
                        originalDocumentHandle});
            return ((xdsDocumentHandle)(results[0]));
        }
        
        /// <remarks/>
        public void signDocumentAsync(
                    requestContext requestContext,
                    patientId patientId,
                    byte[] digitalSignature, 
                    catalogCode signaturePurpose, 
                    xdsDocumentHandle originalDocumentHandle)
        {
            this.signDocumentAsync(requestContext, patientId, digitalSignature, signaturePurpose, originalDocumentHandle, null);
        }
        
        /// <remarks/>
        public void signDocumentAsync(
                    requestContext requestContext,
                    patientId patientId,
                    byte[] digitalSignature, 
                    catalogCode signaturePurpose, 
                    xdsDocumentHandle originalDocumentHandle, 
                    object userState) {
            if ((this.signDocumentOperationCompleted == null)) {
                this.signDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsignDocumentOperationCompleted);
            }
            this.InvokeAsync("signDocument", new object[] {
                        requestContext,
                        patientId,
                        digitalSignature,
                        signaturePurpose,
                        originalDocumentHandle}, this.signDocumentOperationCompleted, userState);
        }
        
        private void OnsignDocumentOperationCompleted(object arg) {
            if ((this.signDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.signDocumentCompleted(this, new signDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsSignedDocumentHandle storeSignedDocument(
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    requestContext requestContext, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    patient patient, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    signedDocumentSubmission signedDocument) {
            object[] results = Invoke("storeSignedDocument", new object[] {
                        requestContext,
                        patient,
                        signedDocument});
            return ((xdsSignedDocumentHandle)(results[0]));
        }
        
        /// <remarks/>
        public void storeSignedDocumentAsync(requestContext requestContext, patient patient, signedDocumentSubmission signedDocument) {
            this.storeSignedDocumentAsync(requestContext, patient, signedDocument, null);
        }
        
        /// <remarks/>
        public void storeSignedDocumentAsync(requestContext requestContext, patient patient, signedDocumentSubmission signedDocument, object userState) {
            if ((this.storeSignedDocumentOperationCompleted == null)) {
                this.storeSignedDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstoreSignedDocumentOperationCompleted);
            }
            this.InvokeAsync("storeSignedDocument", new object[] {
                        requestContext,
                        patient,
                        signedDocument}, this.storeSignedDocumentOperationCompleted, userState);
        }
        
        private void OnstoreSignedDocumentOperationCompleted(object arg) {
            if ((this.storeSignedDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.storeSignedDocumentCompleted(this, new storeSignedDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("consents", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public consentPolicyInfo[] listPatientConsents(
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    requestContext requestContext, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    patientId patientId) {
            object[] results = this.Invoke("listPatientConsents", new object[] {
                        requestContext,
                        patientId});
            return ((consentPolicyInfo[])(results[0]));
        }
        
        /// <remarks/>
        public void listPatientConsentsAsync(requestContext requestContext, patientId patientId) {
            this.listPatientConsentsAsync(requestContext, patientId, null);
        }
        
        /// <remarks/>
        public void listPatientConsentsAsync(requestContext requestContext, patientId patientId, object userState) {
            if ((this.listPatientConsentsOperationCompleted == null)) {
                this.listPatientConsentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistPatientConsentsOperationCompleted);
            }
            this.InvokeAsync("listPatientConsents", new object[] {
                        requestContext,
                        patientId}, this.listPatientConsentsOperationCompleted, userState);
        }
        
        private void OnlistPatientConsentsOperationCompleted(object arg) {
            if ((this.listPatientConsentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listPatientConsentsCompleted(this, new listPatientConsentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsQueryDocumentsResult queryPopulationDocuments(
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    requestContext requestContext, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    queryPopulationDocumentsFilter filter, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    int pageSize) {
            object[] results = this.Invoke("queryPopulationDocuments", new object[] {
                        requestContext,
                        filter,
                        pageSize});
            return ((xdsQueryDocumentsResult)(results[0]));
        }
        
        /// <remarks/>
        public void queryPopulationDocumentsAsync(requestContext requestContext, queryPopulationDocumentsFilter filter, int pageSize) {
            this.queryPopulationDocumentsAsync(requestContext, filter, pageSize, null);
        }
        
        /// <remarks/>
        public void queryPopulationDocumentsAsync(requestContext requestContext, queryPopulationDocumentsFilter filter, int pageSize, object userState) {
            if ((this.queryPopulationDocumentsOperationCompleted == null)) {
                this.queryPopulationDocumentsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnqueryPopulationDocumentsOperationCompleted);
            }
            this.InvokeAsync("queryPopulationDocuments", new object[] {
                        requestContext,
                        filter,
                        pageSize}, this.queryPopulationDocumentsOperationCompleted, userState);
        }
        
        private void OnqueryPopulationDocumentsOperationCompleted(object arg) {
            if ((this.queryPopulationDocumentsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.queryPopulationDocumentsCompleted(this, new queryPopulationDocumentsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsDocumentContent retrieveDocument(
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    requestContext requestContext, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    patientId patientId, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    xdsDocumentHandle documentHandle) {
            object[] results = Invoke("retrieveDocument", new object[] {
                        requestContext,
                        patientId,
                        documentHandle});
            return ((xdsDocumentContent)(results[0]));
        }
        
        /// <remarks/>
        public void retrieveDocumentAsync(requestContext requestContext, patientId patientId, xdsDocumentHandle documentHandle) {
            this.retrieveDocumentAsync(requestContext, patientId, documentHandle, null);
        }
        
        /// <remarks/>
        public void retrieveDocumentAsync(requestContext requestContext, patientId patientId, xdsDocumentHandle documentHandle, object userState) {
            if ((this.retrieveDocumentOperationCompleted == null)) {
                this.retrieveDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnretrieveDocumentOperationCompleted);
            }
            this.InvokeAsync("retrieveDocument", new object[] {
                        requestContext,
                        patientId,
                        documentHandle}, this.retrieveDocumentOperationCompleted, userState);
        }
        
        private void OnretrieveDocumentOperationCompleted(object arg) {
            if ((this.retrieveDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.retrieveDocumentCompleted(this, new retrieveDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsDocumentHandle replaceDocument(
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    requestContext requestContext, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    patientId patientId, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    documentSubmission document, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    xdsDocumentHandle replacedDocumentHandle, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    string reason) {
            object[] results = Invoke("replaceDocument", new object[] {
                        requestContext,
                        patientId,
                        document,
                        replacedDocumentHandle,
                        reason});
            return ((xdsDocumentHandle)(results[0]));
        }
        
        /// <remarks/>
        public void replaceDocumentAsync(
                    requestContext requestContext,
                    patientId patientId,
                    documentSubmission document, 
                    xdsDocumentHandle replacedDocumentHandle, 
                    string reason)
        {
            this.replaceDocumentAsync(requestContext, patientId, document, replacedDocumentHandle, reason, null);
        }
        
        /// <remarks/>
        public void replaceDocumentAsync(
                    requestContext requestContext,
                    patientId patientId, 
                    documentSubmission document, 
                    xdsDocumentHandle replacedDocumentHandle, 
                    string reason, 
                    object userState) {
            if ((this.replaceDocumentOperationCompleted == null)) {
                this.replaceDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnreplaceDocumentOperationCompleted);
            }
            this.InvokeAsync("replaceDocument", new object[] {
                        requestContext,
                        patientId,
                        document,
                        replacedDocumentHandle,
                        reason}, this.replaceDocumentOperationCompleted, userState);
        }
        
        private void OnreplaceDocumentOperationCompleted(object arg) {
            if ((this.replaceDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.replaceDocumentCompleted(this, new replaceDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsDocumentHandle storeDocument(
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    requestContext requestContext, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    patient patient, 
                    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] 
                    documentSubmission document) {
            object[] results = Invoke("storeDocument", new object[] {
                        requestContext,
                        patient,
                        document});
            return ((xdsDocumentHandle)(results[0]));
        }
        
        /// <remarks/>
        public void storeDocumentAsync(requestContext requestContext, patient patient, documentSubmission document) {
            this.storeDocumentAsync(requestContext, patient, document, null);
        }
        
        /// <remarks/>
        public void storeDocumentAsync(requestContext requestContext, patient patient, documentSubmission document, object userState) {
            if ((this.storeDocumentOperationCompleted == null)) {
                this.storeDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnstoreDocumentOperationCompleted);
            }
            this.InvokeAsync("storeDocument", new object[] {
                        requestContext,
                        patient,
                        document}, this.storeDocumentOperationCompleted, userState);
        }
        
        private void OnstoreDocumentOperationCompleted(object arg) {
            if ((this.storeDocumentCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.storeDocumentCompleted(this, new storeDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        #endregion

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

        /// <summary>
        /// Global LOG4NET variable.
        /// </summary>
        private static readonly log4net.ILog Log = Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
