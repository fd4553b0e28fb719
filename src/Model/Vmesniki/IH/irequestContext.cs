/*
 * Contract for the context passed with each IH call: an int API version, application, organization
 * and user sub-objects, a language code string, and two members, practiceSetting and careTeamId,
 * typed as catalogCode rather than string.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{

    /// <remarks/>
    public interface irequestContext
    {
        int apiVersion { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.requestContextApplication application { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.requestContextOrganization organization { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.requestContextUser user { get; set; }
        string languageCode { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode practiceSetting { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode careTeamId { get; set; }
    }
}
