using System;
using System.Collections.Generic;
using System.Linq;

using Bravinex.eHealthPlatform.IK.Konfiguracija;
using Bravinex.eHealthPlatform.IK.Model.IH;
using Bravinex.eHealthPlatform.IK.Services;

using IhModel = Bravinex.eHealthPlatform.IK.ihServices;
using ModelIn = Bravinex.eHealthPlatform.IK.Model.IH;


namespace Bravinex.eHealthPlatform.IK
{
    /// <summary>
    /// A single service instance serves every call, so the one proxy in ws and its Url are shared
    /// by all callers.
    /// </summary>
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.Single)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class IHServicesService : BaseServiceAdapter<IhModel.IhServices>, IIHServicesService, Services.ISecurityHeader<Services.SecurityToken>, IDisposable
    {
        /// <summary>
        /// Builds the service proxy from the current configuration and subscribes to configuration
        /// changes, which keeps this instance reachable from IKConfig until Dispose runs.
        /// </summary>
        public IHServicesService(VarnostnaShema.IVarnostnaShema varnostnaShema)
        {
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            ws = new IhModel.IhServices(varnostnaShema)
            {
                Url = IKConfig.Konfiguracija.KonfiguracijaIHServices.UrlPoizvedbe,
                UserAgent = string.Format(IKConfig.UserAgent, version)
            };
            // Must be paired with the unsubscribe in Dispose, otherwise the static event keeps
            // this object alive and keeps rewriting its Url.
            IKConfig.OnConfigurationChanged += OnConfigurationChanged;
        }

        public void Dispose()
        {
            IKConfig.OnConfigurationChanged -= OnConfigurationChanged;
        }

        public Services.SecurityToken SecurityTokenHeader => ws.SecurityTokenHeader;

        protected static object[] getArgs(params object[] args)
        {
            return args;
        }

        /// <summary>
        /// Writes the caller name and the payload at Debug level, and only when
        /// LogirajZahtevkeInOdgovore is on. With an empty logType the leading space is trimmed
        /// away.
        /// </summary>
        void log(string logType, object[] logData = null, [System.Runtime.CompilerServices.CallerMemberName] string callerName = "")
        {
            if (IKConfig.Konfiguracija.LogirajZahtevkeInOdgovore)
            {
                Log.Debug((callerName + " " + logType).TrimStart());
                Log.Debug(logData);
            }
        }

        #region Interface implementations

        /// <summary>
        /// Maps the request and context into the service model, calls the service and maps the
        /// answer back. A null result from the service is returned as null.
        /// </summary>
        public documentNotificationResponse pollDocumentNotifications(requestContext requestContext, documentNotificationRequest request)
        {
            var mappedRequestContext = mapRequestContext(requestContext);
            var mappedRequest = mapRequest(request);

            // The context is mapped a second time so the copy that gets logged is a separate
            // object. Masking the apiKey on it leaves the apiKey on the object that is actually
            // sent untouched.
            var loggedRequestContext = mappedRequestContext != null ? mapRequestContext(requestContext) : null;
            if (loggedRequestContext?.application != null)
                loggedRequestContext.application.apiKey = "***";

            // Each argument is serialized only when it is not null, so a missing request is logged
            // as null instead of throwing.
            log("REQUEST", getArgs(loggedRequestContext != null ? Helpers.SerializationHelper.Serialize(loggedRequestContext) : null,
                                   mappedRequest != null ? Helpers.SerializationHelper.Serialize(mappedRequest) : null));

            var result = ws.pollDocumentNotifications(mappedRequestContext, mappedRequest);

            log("RESULT", getArgs(result != null ? Helpers.SerializationHelper.Serialize(result) : null));

            return mapPollDocumentNotificationsResponse(result);
        }

        private readonly static log4net.ILog Log = Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Map out

        /// <summary>
        /// Returns null for a null response. An empty or all-null notifications array comes back as
        /// null documentNotifications, not as an empty array.
        /// </summary>
        private documentNotificationResponse mapPollDocumentNotificationsResponse(IhModel.documentNotificationResponse dnrIn)
        {
            if (dnrIn == null)
                return null;
            return new documentNotificationResponse
            {
                documentNotifications = mapNotifications(dnrIn.notifications),
                hasMoreResults = dnrIn.hasMoreResults,
                position = dnrIn.position
            };
        }

        /// <summary>
        /// Null entries are dropped. The list is created only when the first entry is kept, so an
        /// input where nothing survives, for example [null, null], returns null rather than an
        /// empty array.
        /// </summary>
        private documentNotification[] mapNotifications(IhModel.documentNotification[] notifications)
        {
            if (notifications == null)
                return null;
            List<documentNotification> retval = null;
            foreach(var not in notifications)
            {
                var dn = mapNotification(not);
                if(dn != null)
                {
                    if (retval == null)
                        retval = new List<documentNotification>();
                    retval.Add(dn);
                }
            }
            return retval?.ToArray();
        }

        private documentNotification mapNotification(IhModel.documentNotification not)
        {
            if (not == null)
                return null;
            return new documentNotification
            {
                action = mapActionToMy(not.action),
                eventTimestamp = mapDateTime(not.eventTimestamp),
                id = not.id,
                document = mapDocument(not.document),
                originalHandle =  mapDocumentHandleToMy(not.originalHandle),
                patientId = mapPatientIdToMy(not.patientId),
                recipientOrganization = not.recipientOrganization,
                recipientUser = mapExternalIdentifierToMy(not.recipientUser),
                senderOrganization= not.senderOrganization,
                senderUser = mapExternalIdentifierToMy(not.senderUser),
                topic = mapTopic(not.topic)
            };
        }

        /// <summary>
        /// Copies only the components from year down to second. Milliseconds and DateTimeKind are
        /// dropped, so the time is passed on exactly as received, with no time-zone conversion.
        /// </summary>
        private dateTime mapDateTime(DateTime dtIn)
        {
            return new dateTime
            {
                day = dtIn.Day,
                hour = dtIn.Hour,
                minute = dtIn.Minute,
                month = dtIn.Month,
                second = dtIn.Second,
                year = dtIn.Year
            };
        }

        /// <summary>
        /// This is a numeric enum cast. It relies on both enums having the same underlying values
        /// in the same order, and a value missing on our side passes through as an unnamed number
        /// instead of failing.
        /// </summary>
        private action mapActionToMy(IhModel.documentAction action)
        {
            return (ModelIn.action)action;
        }

        /// <summary>
        /// Same numeric cast rule as mapActionToMy. Here the parameter name hides the type name,
        /// and the cast still resolves to the target accessType enum.
        /// </summary>
        private accessType mapAccessTypeToMy(IhModel.accessType accessType)
        {
            return (accessType)accessType;
        }

        private catalogCode mapCatalogCodeToMy(IhModel.catalogCode catalogCode)
        {
            if (catalogCode == null)
                return null;
            return new catalogCode
            {
                code = catalogCode.code,
                codingScheme = catalogCode.codingScheme,
                displayName = catalogCode.displayName
            };
        }

        private dateTime mapDateTimeToMy(IhModel.dateTime dtIn)
        {
            if (dtIn == null)
                return null;
            return new dateTime
            {
                day = dtIn.day,
                hour = dtIn.hour,
                minute = dtIn.minute,
                month = dtIn.month,
                second = dtIn.second,
                year = dtIn.year
            };
        }

        /// <summary>
        /// Numeric enum cast; xdsStatus values must line up one to one between the two models.
        /// </summary>
        private xdsStatus mapXdsStatusToMy(IhModel.xdsStatus xsIn)
        {
            return (xdsStatus)xsIn;
        }

        /// <summary>
        /// Same rule as mapNotifications: null codes are skipped, and when nothing is left the
        /// result is null.
        /// </summary>
        private catalogCode[] mapEventCodeListToMy(IhModel.catalogCode[] eventCodeList)
        {
            if (eventCodeList == null)
                return null;
            List<catalogCode> retval = null;
            foreach (var c in eventCodeList)
            {
                var evc = mapCatalogCodeToMy(c);
                if (evc != null)
                {
                    if (retval == null)
                        retval = new List<catalogCode>();
                    retval.Add(evc);
                }
            }
            return retval?.ToArray();
        }

        private xdsDocumentRelationsSummary mapRelationsSummaryToMy(IhModel.xdsDocumentRelationsSummary xdrsIn)
        {
            if (xdrsIn == null)
                return null;
            return new xdsDocumentRelationsSummary
            {
                addendum = xdrsIn.addendum,
                addendums = xdrsIn.addendums,
                replaced = xdrsIn.replaced,
                replacement = xdrsIn.replacement,
                signature = xdrsIn.signature,
                signatures = xdrsIn.signatures
            };
        }

        /// <summary>
        /// statusSpecified is copied along with status, because the status value alone cannot tell
        /// a missing status from the enum's default value.
        /// </summary>
        private xdsDocumentMetadata mapDocument(IhModel.xdsDocumentMetadata docIn)
        {
            if (docIn == null)
                return null;
            return new xdsDocumentMetadata
            {
                accessType = mapAccessTypeToMy(docIn.accessType),
                authorInstitution = docIn.authorInstitution,
                authorPerson = docIn.authorPerson,
                authorRole = docIn.authorRole,
                authorSpecialty = docIn.authorSpecialty,
                classCode = mapCatalogCodeToMy(docIn.classCode),
                confidentialityCode = mapCatalogCodeToMy(docIn.confidentialityCode),
                creationTime = mapDateTimeToMy(docIn.creationTime),
                description = docIn.description,
                eventCodeList = mapEventCodeListToMy(docIn.eventCodeList),
                formatCode = mapCatalogCodeToMy(docIn.formatCode),
                healthcareFacilityTypeCode = mapCatalogCodeToMy(docIn.healthcareFacilityTypeCode),
                homeCommunityId = docIn.homeCommunityId,
                id = docIn.id,
                languageCode = docIn.languageCode,
                legalAuthenticator = docIn.legalAuthenticator,
                mimetype = docIn.mimetype,
                patientId = docIn.patientId,
                practiceSettingCode = mapCatalogCodeToMy(docIn.practiceSettingCode),
                referralUniqueId = docIn.referralUniqueId,
                relationsSummary = mapRelationsSummaryToMy(docIn.relationsSummary),
                repositoryUniqueId = docIn.repositoryUniqueId,
                serviceStartTime = mapDateTimeToMy(docIn.serviceStartTime),
                serviceStopTime = mapDateTimeToMy(docIn.serviceStopTime),
                size = docIn.size,
                sourcePatientId = docIn.sourcePatientId,
                status = mapXdsStatusToMy(docIn.status),
                statusSpecified = docIn.statusSpecified,
                title = docIn.title,
                typeCode = mapCatalogCodeToMy(docIn.typeCode),
                uniqueId = docIn.uniqueId,
                version = docIn.version
            };
        }

        private xdsDocumentHandle mapDocumentHandleToMy(IhModel.xdsDocumentHandle dhIn)
        {
            if (dhIn == null)
                return null;
            return new xdsDocumentHandle
            {
                homeCommunityId = dhIn.homeCommunityId,
                id = dhIn.id,
                repositoryUniqueId = dhIn.repositoryUniqueId,
                uniqueId = dhIn.uniqueId
            };
        }

        private patientId mapPatientIdToMy(IhModel.patientId patientId)
        {
            if (patientId == null)
                return null;
            return new patientId
            {
                classCode = patientId.classCode,
                id = patientId.id
            };
        }

        /// <summary>
        /// The target fields are idField and labelField, which differ in naming from the other
        /// model types.
        /// </summary>
        private topic mapTopic(IhModel.documentNotificationTopic topic)
        {
            if (topic == null)
                return null;
            return new ModelIn.topic
            {
                idField = topic.id,
                labelField = topic.label
            };
        }
        #endregion

        #region Map in

        /// <summary>
        /// A null, empty or whitespace-only position is left unset, so the service treats the call
        /// as having no position. Otherwise the given position is sent.
        /// </summary>
        private IhModel.documentNotificationRequest mapRequest(documentNotificationRequest request)
        {
            if (request == null)
                return null;
            var retVal = new IhModel.documentNotificationRequest();
            retVal.organization = mapOrganizationNotification(request.organizationFilter);
            if (!String.IsNullOrWhiteSpace(request.position))
                retVal.position = request.position;
            return retVal;
        }

        private IhModel.organizationNotificationFilter mapOrganizationNotification(organizationNotificationFilter organization)
        {
            if (organization == null)
                return null;
            return new IhModel.organizationNotificationFilter
            {
                healthCareProviderIndex = organization.healthCareProviderIndexField
            };
        }

        private IhModel.requestContext mapRequestContext(ModelIn.requestContext requestContext)
        {
            if (requestContext == null)
                return null;
            return new IhModel.requestContext
            {
                apiVersion = requestContext.apiVersion,
                apiVersionSpecified = true,
                application = mapApplication(requestContext.application),
                organization = mapOrganization(requestContext.organization),
                user = mapUser(requestContext.user),
                languageCode = requestContext.languageCode,
                practiceSetting = mapCatalogCode(requestContext.practiceSetting),
                careTeamId = mapCatalogCode(requestContext.careTeamId)
            };
        }

        private IhModel.requestContextUser mapUser(ModelIn.requestContextUser requestContextUser)
        {
            if (requestContextUser == null)
                return null;
            return new IhModel.requestContextUser
            {
                externalIdentifier = mapExternalIdentifier(requestContextUser.externalIdentifier),
                userDisplayName = requestContextUser.userDisplayName,
                userGroupCode = requestContextUser.userGroupCode,
                userGroupCodingScheme = requestContextUser.userGroupCodingScheme,
                userName = requestContextUser.userName
            };
        }

        private IhModel.catalogCode mapCatalogCode(ModelIn.catalogCode cc)
        {
            if (cc == null)
                return null;
            return new IhModel.catalogCode
            {
                code = cc.code,
                codingScheme = cc.codingScheme,
                displayName = cc.displayName
            };
        }

        private IhModel.externalIdentifier mapExternalIdentifier(ModelIn.externalIdentifier externalIdentifier)
        {
            if (externalIdentifier == null)
                return null;
            return new IhModel.externalIdentifier
            {
                classCode = externalIdentifier.classCode,
                id = externalIdentifier.id
            };
        }

        private ModelIn.externalIdentifier mapExternalIdentifierToMy(IhModel.externalIdentifier externalIdentifier)
        {
            if (externalIdentifier == null)
                return null;
            return new ModelIn.externalIdentifier
            {
                classCode = externalIdentifier.classCode,
                id = externalIdentifier.id
            };
        }

        private IhModel.requestContextOrganization mapOrganization(ModelIn.requestContextOrganization requestContextOrganization)
        {
            if (requestContextOrganization == null)
                return null;
            return new IhModel.requestContextOrganization
            {
                healthCareProviderIndex = requestContextOrganization.healthCareProviderIndex
            };
        }

        /// <summary>
        /// apiKey is copied in plain form here. The only masking happens on the logging copy in
        /// pollDocumentNotifications.
        /// </summary>
        private IhModel.requestContextApplication mapApplication(ModelIn.requestContextApplication requestContextApplication)
        {
            if (requestContextApplication == null)
                return null;
            return new IhModel.requestContextApplication
            {
                apiKey = requestContextApplication.apiKey,
                hostname = requestContextApplication.hostname,
                systemName = requestContextApplication.systemName,
                vendor = requestContextApplication.vendor
            };
        }
        #endregion

        #region Konfiguracija
        /// <summary>
        /// A missing or empty URL in the new configuration keeps the current Url, so a partial
        /// configuration cannot clear the endpoint.
        /// </summary>
        private void OnConfigurationChanged(Konfiguracija.Konfiguracija konfiguracija)
        {
            if (konfiguracija != null)
            {
                if (konfiguracija.KonfiguracijaIHServices != null && !String.IsNullOrEmpty(konfiguracija.KonfiguracijaIHServices.UrlPoizvedbe))
                {
                    ws.Url = konfiguracija.KonfiguracijaIHServices.UrlPoizvedbe;
                }
            }
        }
        #endregion
    }
}
