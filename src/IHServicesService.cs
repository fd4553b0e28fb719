/*
 * Adapts document-notification calls between the program's ModelIH types and the Service types of
 * the IhServices web client. pollDocumentNotifications maps the incoming request context and
 * request to Service types, logs a copy with the API key masked, calls the client held in ws, logs
 * the raw result and maps it back. The map-out methods build new ModelIH objects field by field,
 * and the map-in methods do the reverse; the reference-type mappers return null for null input.
 * The client URL comes from IKConfig at construction and is replaced on each IKConfig
 * configuration change, until Dispose detaches the handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Bravinex.eHealthPlatform.IK.Konfiguracija;
using Bravinex.eHealthPlatform.IK.Model.IH;
using Bravinex.eHealthPlatform.IK.Services;

using Service = Bravinex.eHealthPlatform.IK.ihServices;
using ModelIH = Bravinex.eHealthPlatform.IK.Model.IH;


namespace Bravinex.eHealthPlatform.IK
{
    /// <summary>
    /// With InstanceContextMode.Single a WCF host uses one instance for every call, so ws and its
    /// Url, which OnConfigurationChanged can change, are shared by all callers.
    /// </summary>
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.Single)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class IHServicesService : BaseServiceAdapter<Service.IhServices>, IIHServicesService, Services.ISecurityHeader<Services.SecurityToken>, IDisposable
    {
        /// <summary>
        /// The user agent is IKConfig.UserAgent formatted with this assembly's version as argument
        /// {0}, so that format string may refer to no argument beyond {0}, or string.Format throws.
        /// </summary>
        public IHServicesService(VarnostnaShema.IVarnostnaShema varnostnaShema)
        {
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            ws = new Service.IhServices(varnostnaShema)
            {
                Url = IKConfig.Konfiguracija.KonfiguracijaIHServices.UrlPoizvedbe,
                UserAgent = string.Format(IKConfig.UserAgent, version)
            };
            // The subscription keeps this instance referenced by IKConfig's event until Dispose
            // removes it, and until then each configuration change also updates this client.
            IKConfig.OnConfigurationChanged += OnConfigurationChanged;
        }

        /// <summary>
        /// Detaches the handler added in the constructor; calling it again does nothing more, since
        /// removing a handler that is not attached has no effect.
        /// </summary>
        public void Dispose()
        {
            IKConfig.OnConfigurationChanged -= OnConfigurationChanged;
        }

        /// <summary>
        /// Read-only view of the wrapped client's token header.
        /// </summary>
        public Services.SecurityToken SecurityTokenHeader => ws.SecurityTokenHeader;

        /// <summary>
        /// params gathers the arguments into an array, e.g. getArgs(a, b) gives a two-element
        /// object[] for log.
        /// </summary>
        protected static object[] getArgs(params object[] args)
        {
            return args;
        }

        /// <summary>
        /// Writes two debug entries only while LogirajZahtevkeInOdgovore is on: a heading, then the
        /// data. The compiler fills callerName with the calling member, giving e.g.
        /// "pollDocumentNotifications REQUEST"; TrimStart drops the leading space left when
        /// callerName is empty.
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
        /// Maps in, logs, calls the service and maps out, in that order; a null context or request
        /// is sent as null, and a null result is returned as null.
        /// </summary>
        public documentNotificationResponse pollDocumentNotifications(requestContext requestContext, documentNotificationRequest request)
        {
            var mappedRequestContext = mapRequestContext(requestContext);
            var mappedRequest = mapRequest(request);

            // Mapping again gives a separate context and application object, so writing the mask
            // into this copy leaves the real API key in mappedRequestContext for the service call.
            var loggedRequestContext = mappedRequestContext != null ? mapRequestContext(requestContext) : null;
            if (loggedRequestContext?.application != null)
                loggedRequestContext.application.apiKey = "***";

            // Each part is serialized only when present; an absent part becomes a null entry in
            // the logged array.
            log("REQUEST", getArgs(loggedRequestContext != null ? Helpers.SerializationHelper.Serialize(loggedRequestContext) : null,
                                   mappedRequest != null ? Helpers.SerializationHelper.Serialize(mappedRequest) : null));

            // An exception from the call propagates to the caller, and the RESULT entry is then
            // not written.
            var result = ws.pollDocumentNotifications(mappedRequestContext, mappedRequest);

            log("RESULT", getArgs(result != null ? Helpers.SerializationHelper.Serialize(result) : null));

            return mapPollDocumentNotificationsResponse(result);
        }

        /// <summary>
        /// One logger for the declaring type, found by reflection when the type is initialized.
        /// </summary>
        private readonly static log4net.ILog Log = Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Map out

        /// <summary>
        /// position is copied as is, and a caller can send it back in
        /// documentNotificationRequest.position, which mapRequest forwards when it is not blank.
        /// </summary>
        private documentNotificationResponse mapPollDocumentNotificationsResponse(Service.documentNotificationResponse dnrIn)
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
        /// Skips null entries and returns null rather than an empty array when nothing is left: [a,
        /// null, b] gives two items, while [] or [null] gives null.
        /// </summary>
        private documentNotification[] mapNotifications(Service.documentNotification[] notifications)
        {
            if (notifications == null)
                return null;
            List<documentNotification> retval = null;
            foreach(var notification in notifications)
            {
                var mappedNotification = mapNotification(notification);
                if(mappedNotification != null)
                {
                    if (retval == null)
                        retval = new List<documentNotification>();
                    retval.Add(mappedNotification);
                }
            }
            return retval?.ToArray();
        }

        /// <summary>
        /// Timestamps, handles, identifiers, the document and the topic go through their own
        /// mappers; the organization values are copied as they are.
        /// </summary>
        private documentNotification mapNotification(Service.documentNotification notification)
        {
            if (notification == null)
                return null;
            return new documentNotification
            {
                action = mapActionToMy(notification.action),
                eventTimestamp = mapDateTime(notification.eventTimestamp),
                id = notification.id,
                document = mapDocument(notification.document),
                originalHandle =  mapDocumentHandleToMy(notification.originalHandle),
                patientId = mapPatientIdToMy(notification.patientId),
                recipientOrganization = notification.recipientOrganization,
                recipientUser = mapExternalIdentifierToMy(notification.recipientUser),
                senderOrganization= notification.senderOrganization,
                senderUser = mapExternalIdentifierToMy(notification.senderUser),
                topic = mapTopic(notification.topic)
            };
        }

        /// <summary>
        /// Copies only the calendar parts of the DateTime value, so milliseconds and Kind are lost:
        /// 13:05:09.750 becomes hour 13, minute 5, second 9.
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
        /// An enum cast keeps the numeric value, so each documentAction maps to the action member
        /// with the same underlying number, and a number with no matching member passes through
        /// unchanged.
        /// </summary>
        private action mapActionToMy(Service.documentAction action)
        {
            return (ModelIH.action)action;
        }

        /// <summary>
        /// Same numeric cast as mapActionToMy, applied to access types.
        /// </summary>
        private accessType mapAccessTypeToMy(Service.accessType accessType)
        {
            return (accessType)accessType;
        }

        private catalogCode mapCatalogCodeToMy(Service.catalogCode catalogCode)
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

        /// <summary>
        /// Unlike mapDateTime, this takes the service's own dateTime class, which can be null.
        /// </summary>
        private dateTime mapDateTimeToMy(Service.dateTime dtIn)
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
        /// Numeric enum cast; statusSpecified is copied separately in mapDocument.
        /// </summary>
        private xdsStatus mapXdsStatusToMy(Service.xdsStatus xsIn)
        {
            return (xdsStatus)xsIn;
        }

        /// <summary>
        /// Same filtering as mapNotifications: null codes are skipped, and an empty result becomes
        /// null.
        /// </summary>
        private catalogCode[] mapEventCodeListToMy(Service.catalogCode[] eventCodeList)
        {
            if (eventCodeList == null)
                return null;
            List<catalogCode> retval = null;
            foreach (var code in eventCodeList)
            {
                var mappedCode = mapCatalogCodeToMy(code);
                if (mappedCode != null)
                {
                    if (retval == null)
                        retval = new List<catalogCode>();
                    retval.Add(mappedCode);
                }
            }
            return retval?.ToArray();
        }

        private xdsDocumentRelationsSummary mapRelationsSummaryToMy(Service.xdsDocumentRelationsSummary xdrsIn)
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
        /// Nested codes, times, the event code list and the relations summary go through their
        /// mappers; all other fields are copied as they are, statusSpecified included, so the
        /// status flag follows the incoming document.
        /// </summary>
        private xdsDocumentMetadata mapDocument(Service.xdsDocumentMetadata docIn)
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

        private xdsDocumentHandle mapDocumentHandleToMy(Service.xdsDocumentHandle dhIn)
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

        private patientId mapPatientIdToMy(Service.patientId patientId)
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
        /// The ModelIH topic takes the service topic's id and label in idField and labelField.
        /// </summary>
        private topic mapTopic(Service.documentNotificationTopic topic)
        {
            if (topic == null)
                return null;
            return new ModelIH.topic
            {
                idField = topic.id,
                labelField = topic.label
            };
        }
        #endregion

        #region Map in

        /// <summary>
        /// position is set only when it holds non-whitespace text, so an empty or blank position
        /// leaves the field as the new object holds it.
        /// </summary>
        private Service.documentNotificationRequest mapRequest(documentNotificationRequest request)
        {
            if (request == null)
                return null;
            var retVal = new Service.documentNotificationRequest();
            retVal.organization = mapOrganizationNotification(request.organizationFilter);
            if (!String.IsNullOrWhiteSpace(request.position))
                retVal.position = request.position;
            return retVal;
        }

        /// <summary>
        /// healthCareProviderIndexField is the only filter value carried over.
        /// </summary>
        private Service.organizationNotificationFilter mapOrganizationNotification(organizationNotificationFilter organization)
        {
            if (organization == null)
                return null;
            return new Service.organizationNotificationFilter
            {
                healthCareProviderIndex = organization.healthCareProviderIndexField
            };
        }

        /// <summary>
        /// apiVersionSpecified is set to true whatever the source holds, so apiVersion is always
        /// marked as given; practiceSetting and careTeamId both use the catalog code mapper.
        /// </summary>
        private Service.requestContext mapRequestContext(ModelIH.requestContext requestContext)
        {
            if (requestContext == null)
                return null;
            return new Service.requestContext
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

        private Service.requestContextUser mapUser(ModelIH.requestContextUser requestContextUser)
        {
            if (requestContextUser == null)
                return null;
            return new Service.requestContextUser
            {
                externalIdentifier = mapExternalIdentifier(requestContextUser.externalIdentifier),
                userDisplayName = requestContextUser.userDisplayName,
                userGroupCode = requestContextUser.userGroupCode,
                userGroupCodingScheme = requestContextUser.userGroupCodingScheme,
                userName = requestContextUser.userName
            };
        }

        private Service.catalogCode mapCatalogCode(ModelIH.catalogCode cc)
        {
            if (cc == null)
                return null;
            return new Service.catalogCode
            {
                code = cc.code,
                codingScheme = cc.codingScheme,
                displayName = cc.displayName
            };
        }

        private Service.externalIdentifier mapExternalIdentifier(ModelIH.externalIdentifier externalIdentifier)
        {
            if (externalIdentifier == null)
                return null;
            return new Service.externalIdentifier
            {
                classCode = externalIdentifier.classCode,
                id = externalIdentifier.id
            };
        }

        /// <summary>
        /// Used for the sender and recipient users of notifications.
        /// </summary>
        private ModelIH.externalIdentifier mapExternalIdentifierToMy(Service.externalIdentifier externalIdentifier)
        {
            if (externalIdentifier == null)
                return null;
            return new ModelIH.externalIdentifier
            {
                classCode = externalIdentifier.classCode,
                id = externalIdentifier.id
            };
        }

        private Service.requestContextOrganization mapOrganization(ModelIH.requestContextOrganization requestContextOrganization)
        {
            if (requestContextOrganization == null)
                return null;
            return new Service.requestContextOrganization
            {
                healthCareProviderIndex = requestContextOrganization.healthCareProviderIndex
            };
        }

        /// <summary>
        /// The API key is copied in clear; pollDocumentNotifications masks it only in its logging
        /// copy.
        /// </summary>
        private Service.requestContextApplication mapApplication(ModelIH.requestContextApplication requestContextApplication)
        {
            if (requestContextApplication == null)
                return null;
            return new Service.requestContextApplication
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
        /// Keeps the current URL when the configuration, its IHServices section or that section's
        /// UrlPoizvedbe is null or empty; otherwise it points ws at the new URL for later calls.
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
