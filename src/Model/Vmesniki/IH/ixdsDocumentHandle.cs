/*
 * Contract for a document handle made of four strings: home community id, id, repository unique id
 * and unique id.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{

    /// <remarks/>
    public interface ixdsDocumentHandle
    {
        string homeCommunityId { get; set; }
        string id { get; set; }
        string repositoryUniqueId { get; set; }
        string uniqueId { get; set; }
    }
}
