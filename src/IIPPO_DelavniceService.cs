using System;
using Bravinex.eHealthPlatform.IK.Services;

namespace Bravinex.eHealthPlatform.IK
{
    /// <summary>
    /// The workshops service call that OperationsIPPO_Delavnice makes; implemented by
    /// IPPO_DelavniceService.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IIPPO_DelavniceService : ISecurityHeader<SecurityToken>
    {
        string GetDelavnice(string ckzRizddzIdIzv, string ckzRizddzIdLok, DateTime radDtmZacetek, DateTime radDtmZakljucek, bool mock);
    }
}
