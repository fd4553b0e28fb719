namespace Bravinex.eHealthPlatform.IK.ihServices {

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ezdravje/services:ihAdapter")]
public class requestContext {
    
    private int apiVersionField;

    private bool apiVersionFieldSpecified;

    private requestContextApplication applicationField;

    private catalogCode careTeamIdField;

    private string languageCodeField;

    private requestContextOrganization organizationField;

    private catalogCode practiceSettingField;

    private requestContextUser userField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public int apiVersion {
        get {
            return this.apiVersionField;
        }
        set {
            this.apiVersionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool apiVersionSpecified {
        get {
            return this.apiVersionFieldSpecified;
        }
        set {
            this.apiVersionFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public requestContextApplication application {
        get {
            return this.applicationField;
        }
        set {
            this.applicationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public catalogCode careTeamId {
        get {
            return this.careTeamIdField;
        }
        set {
            this.careTeamIdField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string languageCode {
        get {
            return this.languageCodeField;
        }
        set {
            this.languageCodeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public requestContextOrganization organization {
        get {
            return this.organizationField;
        }
        set {
            this.organizationField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public catalogCode practiceSetting {
        get {
            return this.practiceSettingField;
        }
        set {
            this.practiceSettingField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public requestContextUser user {
        get {
            return this.userField;
        }
        set {
            this.userField = value;
        }
    }
}

}
