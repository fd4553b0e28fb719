/*
 * Contract summarizing a document's relations; addendums and signatures have both a flag and a
 * count, while replaced and replacement have only flags.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{

    /// <remarks/>
    public interface ixdsDocumentRelationsSummary 
    {
        bool addendum { get; set; }
        int addendums { get; set; }
        bool replaced { get; set; }
        bool replacement { get; set; }
        bool signature { get; set; }
        int signatures { get; set; }
    }
}
