namespace Bravinex.eHealthPlatform.IK.ihService {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ezdravje/services:ihAdapter")]
    public class xdsDocumentMetadataFilter {
        private string[] authorField;
        
        private catalogCode[] classCodeField;
        
        private catalogCode[] confidentialityCodeField;
        
        private dateTime creationTimeFromField;
        
        private dateTime creationTimeToField;
        
        private catalogCode[] formatCodeField;
        
        private catalogCode[] healthcareFacilityTypeCodeField;
        
        private catalogCode[] practiceSettingCodeField;
        
        private System.Nullable<xdsStatus>[] statusField;
        
        private catalogCode[] typeCodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("author", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] author {
            get {
                return this.authorField;
            }
            set {
                this.authorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("classCode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public catalogCode[] classCode {
            get {
                return this.classCodeField;
            }
            set {
                this.classCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("confidentialityCode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public catalogCode[] confidentialityCode {
            get {
                return this.confidentialityCodeField;
            }
            set {
                this.confidentialityCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public dateTime creationTimeFrom {
            get {
                return this.creationTimeFromField;
            }
            set {
                this.creationTimeFromField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public dateTime creationTimeTo {
            get {
                return this.creationTimeToField;
            }
            set {
                this.creationTimeToField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("formatCode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public catalogCode[] formatCode {
            get {
                return this.formatCodeField;
            }
            set {
                this.formatCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("healthcareFacilityTypeCode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public catalogCode[] healthcareFacilityTypeCode {
            get {
                return this.healthcareFacilityTypeCodeField;
            }
            set {
                this.healthcareFacilityTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("practiceSettingCode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public catalogCode[] practiceSettingCode {
            get {
                return this.practiceSettingCodeField;
            }
            set {
                this.practiceSettingCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("status", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<xdsStatus>[] status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("typeCode", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public catalogCode[] typeCode {
            get {
                return this.typeCodeField;
            }
            set {
                this.typeCodeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ezdravje/services:ihAdapter")]
    public class xdsQueryDocumentsResult {
        private xdsDocumentMetadata[] documentsField;
        
        private string queryIdField;
        
        private int totalCountField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("documents", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public xdsDocumentMetadata[] documents {
            get {
                return this.documentsField;
            }
            set {
                this.documentsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string queryId {
            get {
                return this.queryIdField;
            }
            set {
                this.queryIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int totalCount {
            get {
                return this.totalCountField;
            }
            set {
                this.totalCountField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ezdravje/services:ihAdapter")]
    public class queryPopulationDocumentsFilter {
    }
}
