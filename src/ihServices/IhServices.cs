using System;
using System.Net;
using System.Resources;
using System.ServiceModel;
using System.Reflection;
using System.Xml.Serialization;
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Services;
using Bravinex.eHealthPlatform.IK.VarnostnaShema;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System.Xml.Schema;

namespace Bravinex.eHealthPlatform.IK.ihServices {
/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="IhServicesPortBinding", Namespace="urn:ezdravje/services:ihAdapter")]
public class IhServices : System.Web.Services.Protocols.SoapHttpClientProtocol, ISecurityHeader<SecurityToken> {
    
    private SecurityToken securityTokenHeader;
    
    private System.Threading.SendOrPostCallback loadCatalogOperationCompleted;
    
    private System.Threading.SendOrPostCallback listCatalogsOperationCompleted;
    
    private System.Threading.SendOrPostCallback pollDocumentNotificationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback listSubscriptionsOperationCompleted;
    
    private System.Threading.SendOrPostCallback saveCatalogOperationCompleted;
    
    private System.Threading.SendOrPostCallback subscribeOperationCompleted;
    
    private System.Threading.SendOrPostCallback unsubscribeOperationCompleted;
    
    private System.Threading.SendOrPostCallback listPatientCovidDocumentNotificationsOperationCompleted;
    
    private System.Threading.SendOrPostCallback listCovidTestResultNotificationsOperationCompleted;
    
    private bool useDefaultCredentialsSetExplicitly;

    public SecurityToken SecurityTokenHeader
    {
        get { return securityTokenHeader; }
        set { securityTokenHeader = value; }
    }

    public void InitConnection(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, CookieContainer cookieContainer)
    {
        Log.Debug("Entering method (ihServices)...");

        ClientCertificates.Clear();
        if (certificate != null && !Konfiguracija.IKConfig.Konfiguracija.KonfiguracijaIHServices.DisableClientCertificate)
            ClientCertificates.Add(certificate);
        CookieContainer = cookieContainer;
    }
    
    protected override WebRequest GetWebRequest(Uri uri)
    {
        WebRequest request = base.GetWebRequest(uri);
        Log.Debug("URI = " + uri.AbsoluteUri);

        var servicePoint = ServicePointManager.FindServicePoint(uri);

        if (servicePoint != null)
            Log.Debug("SP1.HC = " + servicePoint.GetHashCode().ToString());

        Log.Debug("SP1.HC = " + ((request as HttpWebRequest).ServicePoint.GetHashCode()).ToString());

        Log.Debug("SPM.MSPIT = " + ServicePointManager.MaxServicePointIdleTime.ToString());
        Log.Debug("SP.MIT = " + ((request as HttpWebRequest).ServicePoint.MaxIdleTime).ToString());
        Log.Debug("SP.CLT = " + ((request as HttpWebRequest).ServicePoint.ConnectionLeaseTimeout).ToString());
        Log.Debug("REQ.KA = " + (request as HttpWebRequest).KeepAlive.ToString());
        Log.Debug("SP.E1C = " + ((request as HttpWebRequest).ServicePoint.Expect100Continue).ToString());

        (request as HttpWebRequest).ServicePoint.MaxIdleTime = 4 * 60 * 60 * 1000; // 4 hours
        (request as HttpWebRequest).KeepAlive = true;

        (request as HttpWebRequest).ServicePoint.SetTcpKeepAlive(true, 3 * 60 * 1000, 3 * 60 * 1000); // 3 min keep alive

        (request as HttpWebRequest).ServicePoint.Expect100Continue = false;

        return request;
    }

    private void VarnostnaShema_OnAuthenticated(Application application, System.Security.SecureString samlTokenSignature, string samlTokenWOSignature, string idBPI, string idBPIOrganization, string organizationName, string connectionGroupName)
    {
        if (application == Application.IhServices)
        {
            securityTokenHeader.TokenSignature = samlTokenSignature;
            securityTokenHeader.SamlToken = samlTokenWOSignature;
            securityTokenHeader.IdBPI = idBPI;
            securityTokenHeader.IdBPIOrganization = idBPIOrganization;
            ConnectionGroupName = connectionGroupName;

        }
    }


    public IhServices(IVarnostnaShema varnostnaShema) {
        this.SoapVersion = System.Web.Services.Protocols.SoapProtocolVersion.Soap12;
        this.Url = Bravinex.eHealthPlatform.IK.Properties.Settings.Default.IKLib_ihService_IhServices;

        if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
            this.UseDefaultCredentials = true;
            this.useDefaultCredentialsSetExplicitly = false;
        }
        else {
            this.useDefaultCredentialsSetExplicitly = true;
        }

        this.securityTokenHeader = new SecurityToken();

        varnostnaShema.OnAuthenticated += new VarnostnaShema.VarnostnaShema.Authenticated(VarnostnaShema_OnAuthenticated);
    }

    /// <remarks/>
    public new string Url
    {
        get
        {
            return base.Url;
        }
        set
        {
            if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                        && (this.useDefaultCredentialsSetExplicitly == false)) 
                        && (this.IsLocalFileSystemWebService(value) == false))) {
                base.UseDefaultCredentials = false;
            }
            base.Url = value;
        }
    }
    
    /// <remarks/>
    public new bool UseDefaultCredentials
    {
        get
        {
            return base.UseDefaultCredentials;
        }
        set
        {
            base.UseDefaultCredentials = value;
            this.useDefaultCredentialsSetExplicitly = true;
        }
    }
    
    /// <remarks/>
    public event loadCatalogCompletedEventHandler loadCatalogCompleted;
    
    /// <remarks/>
    public event listCatalogsCompletedEventHandler listCatalogsCompleted;
    
    /// <remarks/>
    public event pollDocumentNotificationsCompletedEventHandler pollDocumentNotificationsCompleted;
    
    /// <remarks/>
    public event listSubscriptionsCompletedEventHandler listSubscriptionsCompleted;
    
    /// <remarks/>
    public event saveCatalogCompletedEventHandler saveCatalogCompleted;
    
    /// <remarks/>
    public event subscribeCompletedEventHandler subscribeCompleted;
    
    /// <remarks/>
    public event unsubscribeCompletedEventHandler unsubscribeCompleted;
    
    /// <remarks/>
    public event listPatientCovidDocumentNotificationsCompletedEventHandler listPatientCovidDocumentNotificationsCompleted;
    
    /// <remarks/>
    public event listCovidTestResultNotificationsCompletedEventHandler listCovidTestResultNotificationsCompleted;
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public catalog loadCatalog([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] requestContext requestContext, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string catalogId) {
        object[] results = this.Invoke("loadCatalog", new object[] {
                    requestContext,
                    catalogId});
        return ((catalog)(results[0]));
    }
    
    /// <remarks/>
    public void loadCatalogAsync(requestContext requestContext, string catalogId) {
        this.loadCatalogAsync(requestContext, catalogId, null);
    }
    
    /// <remarks/>
    public void loadCatalogAsync(requestContext requestContext, string catalogId, object userState) {
        if ((this.loadCatalogOperationCompleted == null)) {
            this.loadCatalogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnloadCatalogOperationCompleted);
        }
        this.InvokeAsync("loadCatalog", new object[] {
                    requestContext,
                    catalogId}, this.loadCatalogOperationCompleted, userState);
    }
    
    private void OnloadCatalogOperationCompleted(object arg) {
        if ((this.loadCatalogCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.loadCatalogCompleted(this, new loadCatalogCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public catalogMetadata[] listCatalogs([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] requestContext requestContext) {
        object[] results = this.Invoke("listCatalogs", new object[] {
                    requestContext});
        return ((catalogMetadata[])(results[0]));
    }
    
    /// <remarks/>
    public void listCatalogsAsync(requestContext requestContext) {
        this.listCatalogsAsync(requestContext, null);
    }
    
    /// <remarks/>
    public void listCatalogsAsync(requestContext requestContext, object userState) {
        if ((this.listCatalogsOperationCompleted == null)) {
            this.listCatalogsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistCatalogsOperationCompleted);
        }
        this.InvokeAsync("listCatalogs", new object[] {
                    requestContext}, this.listCatalogsOperationCompleted, userState);
    }
    
    private void OnlistCatalogsOperationCompleted(object arg) {
        if ((this.listCatalogsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.listCatalogsCompleted(this, new listCatalogsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public documentNotificationResponse pollDocumentNotifications([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] requestContext requestContext, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] documentNotificationRequest request) {
        object[] results = this.Invoke("pollDocumentNotifications", new object[] {
                    requestContext,
                    request});
        return ((documentNotificationResponse)(results[0]));
    }
    
    /// <remarks/>
    public void pollDocumentNotificationsAsync(requestContext requestContext, documentNotificationRequest request) {
        this.pollDocumentNotificationsAsync(requestContext, request, null);
    }
    
    /// <remarks/>
    public void pollDocumentNotificationsAsync(requestContext requestContext, documentNotificationRequest request, object userState) {
        if ((this.pollDocumentNotificationsOperationCompleted == null)) {
            this.pollDocumentNotificationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnpollDocumentNotificationsOperationCompleted);
        }
        this.InvokeAsync("pollDocumentNotifications", new object[] {
                    requestContext,
                    request}, this.pollDocumentNotificationsOperationCompleted, userState);
    }
    
    private void OnpollDocumentNotificationsOperationCompleted(object arg) {
        if ((this.pollDocumentNotificationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.pollDocumentNotificationsCompleted(this, new pollDocumentNotificationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public subscription[] listSubscriptions([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] requestContext requestContext) {
        object[] results = this.Invoke("listSubscriptions", new object[] {
                    requestContext});
        return ((subscription[])(results[0]));
    }
    
    /// <remarks/>
    public void listSubscriptionsAsync(requestContext requestContext) {
        this.listSubscriptionsAsync(requestContext, null);
    }
    
    /// <remarks/>
    public void listSubscriptionsAsync(requestContext requestContext, object userState) {
        if ((this.listSubscriptionsOperationCompleted == null)) {
            this.listSubscriptionsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistSubscriptionsOperationCompleted);
        }
        this.InvokeAsync("listSubscriptions", new object[] {
                    requestContext}, this.listSubscriptionsOperationCompleted, userState);
    }
    
    private void OnlistSubscriptionsOperationCompleted(object arg) {
        if ((this.listSubscriptionsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.listSubscriptionsCompleted(this, new listSubscriptionsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void saveCatalog([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] requestContext requestContext, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] catalogMetadata catalogMetadata, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string content) {
        this.Invoke("saveCatalog", new object[] {
                    requestContext,
                    catalogMetadata,
                    content});
    }
    
    /// <remarks/>
    public void saveCatalogAsync(requestContext requestContext, catalogMetadata catalogMetadata, string content) {
        this.saveCatalogAsync(requestContext, catalogMetadata, content, null);
    }
    
    /// <remarks/>
    public void saveCatalogAsync(requestContext requestContext, catalogMetadata catalogMetadata, string content, object userState) {
        if ((this.saveCatalogOperationCompleted == null)) {
            this.saveCatalogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsaveCatalogOperationCompleted);
        }
        this.InvokeAsync("saveCatalog", new object[] {
                    requestContext,
                    catalogMetadata,
                    content}, this.saveCatalogOperationCompleted, userState);
    }
    
    private void OnsaveCatalogOperationCompleted(object arg) {
        if ((this.saveCatalogCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.saveCatalogCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void subscribe([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] requestContext requestContext, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] subscription subscription) {
        this.Invoke("subscribe", new object[] {
                    requestContext,
                    subscription});
    }
    
    /// <remarks/>
    public void subscribeAsync(requestContext requestContext, subscription subscription) {
        this.subscribeAsync(requestContext, subscription, null);
    }
    
    /// <remarks/>
    public void subscribeAsync(requestContext requestContext, subscription subscription, object userState) {
        if ((this.subscribeOperationCompleted == null)) {
            this.subscribeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsubscribeOperationCompleted);
        }
        this.InvokeAsync("subscribe", new object[] {
                    requestContext,
                    subscription}, this.subscribeOperationCompleted, userState);
    }
    
    private void OnsubscribeOperationCompleted(object arg) {
        if ((this.subscribeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.subscribeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void unsubscribe([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] requestContext requestContext, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string subscriptionId) {
        this.Invoke("unsubscribe", new object[] {
                    requestContext,
                    subscriptionId});
    }
    
    /// <remarks/>
    public void unsubscribeAsync(requestContext requestContext, string subscriptionId) {
        this.unsubscribeAsync(requestContext, subscriptionId, null);
    }
    
    /// <remarks/>
    public void unsubscribeAsync(requestContext requestContext, string subscriptionId, object userState) {
        if ((this.unsubscribeOperationCompleted == null)) {
            this.unsubscribeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnunsubscribeOperationCompleted);
        }
        this.InvokeAsync("unsubscribe", new object[] {
                    requestContext,
                    subscriptionId}, this.unsubscribeOperationCompleted, userState);
    }
    
    private void OnunsubscribeOperationCompleted(object arg) {
        if ((this.unsubscribeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.unsubscribeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [return: System.Xml.Serialization.XmlArrayItemAttribute("notifications", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public patientCovidDocumentNotification[] listPatientCovidDocumentNotifications([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] requestContext requestContext, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] patientCovidDocumentNotificationsRequest request) {
        object[] results = this.Invoke("listPatientCovidDocumentNotifications", new object[] {
                    requestContext,
                    request});
        return ((patientCovidDocumentNotification[])(results[0]));
    }
    
    /// <remarks/>
    public void listPatientCovidDocumentNotificationsAsync(requestContext requestContext, patientCovidDocumentNotificationsRequest request) {
        this.listPatientCovidDocumentNotificationsAsync(requestContext, request, null);
    }
    
    /// <remarks/>
    public void listPatientCovidDocumentNotificationsAsync(requestContext requestContext, patientCovidDocumentNotificationsRequest request, object userState) {
        if ((this.listPatientCovidDocumentNotificationsOperationCompleted == null)) {
            this.listPatientCovidDocumentNotificationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistPatientCovidDocumentNotificationsOperationCompleted);
        }
        this.InvokeAsync("listPatientCovidDocumentNotifications", new object[] {
                    requestContext,
                    request}, this.listPatientCovidDocumentNotificationsOperationCompleted, userState);
    }
    
    private void OnlistPatientCovidDocumentNotificationsOperationCompleted(object arg) {
        if ((this.listPatientCovidDocumentNotificationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.listPatientCovidDocumentNotificationsCompleted(this, new listPatientCovidDocumentNotificationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }
    
    /// <remarks/>
    [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityTokenHeader")]
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="urn:ezdravje/services:ihAdapter", ResponseNamespace="urn:ezdravje/services:ihAdapter", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    [return: System.Xml.Serialization.XmlArrayAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [return: System.Xml.Serialization.XmlArrayItemAttribute("notifications", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public covidTestNotification[] listCovidTestResultNotifications([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] requestContext requestContext, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] listCovidTestResultNotificationsRequest request) {
        object[] results = this.Invoke("listCovidTestResultNotifications", new object[] {
                    requestContext,
                    request});
        return ((covidTestNotification[])(results[0]));
    }
    
    /// <remarks/>
    public void listCovidTestResultNotificationsAsync(requestContext requestContext, listCovidTestResultNotificationsRequest request) {
        this.listCovidTestResultNotificationsAsync(requestContext, request, null);
    }
    
    /// <remarks/>
    public void listCovidTestResultNotificationsAsync(requestContext requestContext, listCovidTestResultNotificationsRequest request, object userState) {
        if ((this.listCovidTestResultNotificationsOperationCompleted == null)) {
            this.listCovidTestResultNotificationsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistCovidTestResultNotificationsOperationCompleted);
        }
        this.InvokeAsync("listCovidTestResultNotifications", new object[] {
                    requestContext,
                    request}, this.listCovidTestResultNotificationsOperationCompleted, userState);
    }
    
    private void OnlistCovidTestResultNotificationsOperationCompleted(object arg) {
        if ((this.listCovidTestResultNotificationsCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.listCovidTestResultNotificationsCompleted(this, new listCovidTestResultNotificationsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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

    private static readonly log4net.ILog Log = Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
}

}
