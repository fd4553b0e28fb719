namespace Bravinex.eHealthPlatform.IK.ihService
{
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ezdravje/services:ihAdapter")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
    public enum xdsDocumentRelation {
        
        /// <remarks/>
        addendum,
        
        /// <remarks/>
        signature,
        
        /// <remarks/>
        replacement,
    }
}
