/*
 * Filter holding a single string, healthCareProviderIndexField, which documentNotificationRequest
 * carries as organizationFilter.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IHService;


namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("0146a42a-b6c9-4f7a-8593-79252dc40738")]
    public class organizationNotificationFilter : iOrganizationNotificationFilter
    {

        public string healthCareProviderIndexField { get; set; }

    }
}
