using Bravinex.eHealthPlatform.IK.Model.Enum;

namespace Bravinex.eHealthPlatform.IK.DigSig.PinCaching
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class PinCachingUtils
    {
        /// <summary>
        /// KDP and NDP are the two sources whose certificate is read from the professional smart
        /// card; every other source uses the supplied encoded certificate.
        /// </summary>
        public static bool GetCertificateFromPK(S35VirCertifikata certificateSource)
        {
            return certificateSource == S35VirCertifikata.KDP || certificateSource == S35VirCertifikata.NDP;
        }
    }
}
