using System;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.ComponentModel;


namespace Bravinex.eHealthPlatform.IK.Model.IH
{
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
