/*
 * Contract for the calling user: an external identifier object plus display name, user name, and a
 * group code with its coding scheme.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{
    /// <remarks/>
    public interface irequestContextUser
    {
        Bravinex.eHealthPlatform.IK.Model.IH.externalIdentifier externalIdentifier { get; set; }
        string userDisplayName { get; set; }
        string userGroupCode { get; set; }
        string userGroupCodingScheme { get; set; }
        string userName { get; set; }
    }
}
