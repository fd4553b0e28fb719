namespace Bravinex.eHealthPlatform.IK.ihService {
    using System.Xml.Serialization;
}
