using System;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using Bravinex.eHealthPlatform.IK.Utils;


namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.81.0")]
    [NotifyPropertyChanged]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class requestContext : INotifyPropertyChanged
    {

        private requestContextApplication applicationField;

        private requestContextOrganization organizationField;

        private string processCodeField;

        private string requestIdField;

        private string sesionIdField;

        /// <remarks/>
        public requestContextApplication application
        {
            get
            {
                return this.applicationField;
            }
            set
            {
                this.applicationField = value;
                this.RaisePropertyChanged("application");
            }
        }

        /// <remarks/>
        public requestContextOrganization organization
        {
            get
            {
                return this.organizationField;
            }
            set
            {
                this.organizationField = value;
                this.RaisePropertyChanged("organization");
            }
        }

        /// <remarks/>
        public string processCode
        {
            get
            {
                return this.processCodeField;
            }
            set
            {
                this.processCodeField = value;
                this.RaisePropertyChanged("processCode");
            }
        }

        /// <remarks/>
        public string requestId
        {
            get
            {
                return this.requestIdField;
            }
            set
            {
                this.requestIdField = value;
                this.RaisePropertyChanged("requestId");
            }
        }

        /// <remarks/>
        public string sesionId
        {
            get
            {
                return this.sesionIdField;
            }
            set
            {
                this.sesionIdField = value;
                this.RaisePropertyChanged("sesionId");
            }
        }

    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.81.0")]
    [NotifyPropertyChanged]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class requestContextApplication : INotifyPropertyChanged
    {

        private string apiKeyField;

        private string hostnameField;

        private string systemNameField;

        private string vendorField;

        /// <remarks/>
        public string apiKey
        {
            get
            {
                return this.apiKeyField;
            }
            set
            {
                this.apiKeyField = value;
                this.RaisePropertyChanged("apiKey");
            }
        }

        /// <remarks/>
        public string hostname
        {
            get
            {
                return this.hostnameField;
            }
            set
            {
                this.hostnameField = value;
                this.RaisePropertyChanged("hostname");
            }
        }

        /// <remarks/>
        public string systemName
        {
            get
            {
                return this.systemNameField;
            }
            set
            {
                this.systemNameField = value;
                this.RaisePropertyChanged("systemName");
            }
        }

        /// <remarks/>
        public string vendor
        {
            get
            {
                return this.vendorField;
            }
            set
            {
                this.vendorField = value;
                this.RaisePropertyChanged("vendor");
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.81.0")]
    [NotifyPropertyChanged]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class requestContextOrganization : INotifyPropertyChanged
    {

        private string healthCareProviderIndexField;

        /// <remarks/>
        public string healthCareProviderIndex
        {
            get
            {
                return this.healthCareProviderIndexField;
            }
            set
            {
                this.healthCareProviderIndexField = value;
                this.RaisePropertyChanged("healthCareProviderIndex");
            }
        }
    }


    /// <remarks/>
    [System.SerializableAttribute()]
    public enum ihExceptionReason
    {

        /// <remarks/>
        @internal,

        /// <remarks/>
        ihe,

        /// <remarks/>
        validationFailed,

        /// <remarks/>
        external,

        /// <remarks/>
        unauthorized,

        /// <remarks/>
        patientPolicyViolation,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.81.0")]
    [NotifyPropertyChanged]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://hl7.org/ehealth/xds/messaging/exceptions")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://hl7.org/ehealth/xds/messaging/exceptions", IsNullable = false)]
    public partial class ihException : INotifyPropertyChanged
    {

        private string messageField;

        private ihExceptionReason reasonField;

        private bool reasonFieldSpecified;

        /// <remarks/>
        public string message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
                this.RaisePropertyChanged("message");
            }
        }

        /// <remarks/>
        public ihExceptionReason reason
        {
            get
            {
                return this.reasonField;
            }
            set
            {
                this.reasonField = value;
                this.RaisePropertyChanged("reason");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool reasonSpecified
        {
            get
            {
                return this.reasonFieldSpecified;
            }
            set
            {
                this.reasonFieldSpecified = value;
                this.RaisePropertyChanged("reasonSpecified");
            }
        }
    }

    /// <remarks/>
    [NotifyPropertyChanged]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class xdsSignedDocumentHandle : INotifyPropertyChanged
    {

        private xdsSignedDocumentHandleDocumentId documentIdField;

        private xdsSignedDocumentHandleSignatureId signatureIdField;

        /// <remarks/>
        public xdsSignedDocumentHandleDocumentId documentId
        {
            get
            {
                return this.documentIdField;
            }
            set
            {
                this.documentIdField = value;
                this.RaisePropertyChanged("documentId");
            }
        }

        /// <remarks/>
        public xdsSignedDocumentHandleSignatureId signatureId
        {
            get
            {
                return this.signatureIdField;
            }
            set
            {
                this.signatureIdField = value;
                this.RaisePropertyChanged("signatureId");
            }
        }
    }

    /// <remarks/>
    [NotifyPropertyChanged]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class xdsSignedDocumentHandleDocumentId : INotifyPropertyChanged
    {

        private string repositoryUniqueIdField;

        private string documentUniqueIdField;

        /// <remarks/>
        public string repositoryUniqueId
        {
            get
            {
                return this.repositoryUniqueIdField;
            }
            set
            {
                this.repositoryUniqueIdField = value;
                this.RaisePropertyChanged("repositoryUniqueId");
            }
        }

        /// <remarks/>
        public string documentUniqueId
        {
            get
            {
                return this.documentUniqueIdField;
            }
            set
            {
                this.documentUniqueIdField = value;
                this.RaisePropertyChanged("documentUniqueId");
            }
        }
    }



    /// <remarks/>
    [NotifyPropertyChanged]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class xdsSignedDocumentHandleSignatureId : INotifyPropertyChanged
    {

        private string repositoryUniqueIdField;

        private string documentUniqueIdField;

        /// <remarks/>
        public string repositoryUniqueId
        {
            get
            {
                return this.repositoryUniqueIdField;
            }
            set
            {
                this.repositoryUniqueIdField = value;
                this.RaisePropertyChanged("repositoryUniqueId");
            }
        }

        /// <remarks/>
        public string documentUniqueId
        {
            get
            {
                return this.documentUniqueIdField;
            }
            set
            {
                this.documentUniqueIdField = value;
                this.RaisePropertyChanged("documentUniqueId");
            }
        }
    }
    /// <remarks/>
    [NotifyPropertyChanged]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.81.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public partial class xdsSignedDocumentHandleSigna : INotifyPropertyChanged

    {

        private string repositoryUniqueIdField;

        private string documentUniqueIdField;

        /// <remarks/>
        public string repositoryUniqueId
        {
            get
            {
                return this.repositoryUniqueIdField;
            }
            set
            {
                this.repositoryUniqueIdField = value;
                this.RaisePropertyChanged("repositoryUniqueId");
            }
        }

        /// <remarks/>
        public string documentUniqueId
        {
            get
            {
                return this.documentUniqueIdField;
            }
            set
            {
                this.documentUniqueIdField = value;
                this.RaisePropertyChanged("documentUniqueId");
            }
        }
    }
}
