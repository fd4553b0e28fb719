/*
 * The three certificate sources Login accepts: the Windows store, or a qualified (KDP) or
 * non-qualified (NDP) professional-card certificate.
 */
using System.ComponentModel;

namespace Bravinex.eHealthPlatform.IK.Model.Enum
{
    public enum S35VirCertifikata
    {
        [Description("Windows Store")]
        WindowsStore,
        [Description("Kvalificirano digitalno potrdilo s profesionalne kartice")]
        KDP,
        [Description("Nekvalificirano digitalno potrdilo s profesionalne kartice")]
        NDP
    }
}
