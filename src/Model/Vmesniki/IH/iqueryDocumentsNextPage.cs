/*
 * Contract that pairs a request context with a query identifier string and nothing else.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{
    /// <remarks/>
    public interface iqueryDocumentsNextPage
    {
        Bravinex.eHealthPlatform.IK.Model.IH.requestContext requestContext { get; set; }
        string queryId { get; set; }
    }
}
