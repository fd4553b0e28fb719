/*
 * Converts calls made with the Model.IH types into calls on one IhAdapter client, held in ws, and
 * converts the replies back. Each public operation follows the same steps: it maps its Model.IH
 * arguments into the ihService types and logs the mapped request. It then calls the matching ws
 * method, logs the raw reply and maps that reply back into Model.IH types. revokeDocument returns
 * nothing, so it stops after the call. ws gets its Url and UserAgent from IKConfig in the
 * constructor, and a configuration-change handler moves it to a new non-empty query URL; Dispose
 * must run to drop that handler. When requests are logged, the apiKey is hidden only while
 * serializing and then put back, so the service still receives it.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

using Bravinex.eHealthPlatform.IK.Helpers;
using Bravinex.eHealthPlatform.IK.ihService;
using Bravinex.eHealthPlatform.IK.Konfiguracija;

using Bravinex.eHealthPlatform.IK.VarnostnaShema;

namespace Bravinex.eHealthPlatform.IK
{
    /// <summary>
    /// With InstanceContextMode.Single the WCF host uses one instance of this class for all calls.
    /// So ws, its Url and the configuration subscription are shared by every caller rather than
    /// created per request.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false),
     System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.Single)]
    public class IHAdapterService : BaseServiceAdapter<IhAdapter>, IIHAdapterService, Services.ISecurityHeader<Services.SecurityToken>, System.IDisposable
    {
        /// <summary>
        /// Builds the shared IhAdapter with the given security scheme and configures it from
        /// IKConfig. The {0} placeholder in the configured UserAgent template receives the version
        /// text read just before. The subscription made at the end is what lets
        /// OnConfigurationChanged move ws to another URL later.
        /// </summary>
        public IHAdapterService(IVarnostnaShema varnostnaShema)
        {
            // GetExecutingAssembly is the assembly that holds this class, so the version put into
            // UserAgent is this adapter's own.
            var verzija = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // ws is created once here and reused by every operation below for the lifetime of this
            // instance.
            ws = new IhAdapter(varnostnaShema)
            {
                Url = IKConfig.Konfiguracija.KonfiguracijaIH.UrlPoizvedbe,
                UserAgent = string.Format(IKConfig.UserAgent, verzija)
            };
            // Subscribed only after ws exists, because the handler writes ws.Url and would find ws
            // unset if it ran earlier.
            IKConfig.OnConfigurationChanged += OnConfigurationChanged;
        }

        /// <summary>
        /// Removes the handler added in the constructor. Until this runs, IKConfig keeps a
        /// reference to this instance through the event, which keeps the instance alive and still
        /// reacting to configuration changes.
        /// </summary>
        public void Dispose()
        {
            IKConfig.OnConfigurationChanged -= OnConfigurationChanged;
        }

        /// <summary>
        /// Satisfies ISecurityHeader by reading the token from ws on every get, so it always
        /// reflects what ws currently holds.
        /// </summary>
        public Services.SecurityToken SecurityTokenHeader
        {
            get
            {
                return ws.SecurityTokenHeader;
            }
        }


        /// <summary>
        /// Joins a fixed dotted prefix, idBPI, the millisecond part of the current local time (0 to
        /// 999) and a random number from 0 to 999 with dots. For idBPI "55", millisecond 120 and
        /// random 7 the tail is "55.120.7". A new Random is created on each call.
        /// </summary>
        string getNextUniqueId(string idBPI)
        {
            //2.16.840. 1.113883.3.<čezmejni OID>.2.1. 4.4.< oid odjemalca1 >< oid odjemalca2 >.<čas milisekund >
            return "2.16.840.1.113883.3.711.2.1.4.4." + idBPI + "." + System.DateTime.Now.Millisecond.ToString() + "." + new System.Random().Next(1000);
        }

        /// <summary>
        /// Returns its params array unchanged, so callers can write getArgs(a, b, c) and hand log a
        /// single object[] holding the values in order.
        /// </summary>
        protected static object[] getArgs(params object[] args)
        {
            return args;
        }

        /// <summary>
        /// Writes two debug entries, a header and then the data array, and only when
        /// LogirajZahtevkeInOdgovore is set. CallerMemberName fills callerName with the calling
        /// method's name, so a call from storeSignedDocument gives "storeSignedDocument REQUEST".
        /// TrimStart drops the leading space when callerName is empty, leaving just "REQUEST".
        /// </summary>
        private void log(string logType, object[] logData = null, [CallerMemberName] string callerName = "")
        {
            // The flag is read from IKConfig.Konfiguracija on each call rather than cached in this
            // class.
            if (IKConfig.Konfiguracija.LogirajZahtevkeInOdgovore)
            {
                Log.Debug($"{(callerName + " " + logType).TrimStart()}");
                Log.Debug(logData);
            }
        }

        /// <summary>
        /// Serializes a mapped request context for the log with application.apiKey shown as "***".
        /// A null context gives null. A context without an application is serialized as it is,
        /// because the null tests skip both the mask and the restore.
        /// </summary>
        private static string serializeRequestContext(requestContext requestContext)
        {
            if (requestContext == null)
            {
                return null;
            }
            var application = requestContext.application;
            var apiKey = application != null ? application.apiKey : null;
            // The real key is saved in apiKey first, because the mask is written into the very
            // object that is later passed to ws.
            if (application != null) { application.apiKey = "***"; }
            try
            {
                return SerializationHelper.Serialize<requestContext>(requestContext);
            }
            finally
            {
                // Runs whether Serialize returns or throws, so the object handed to the service
                // call always carries the real key again (null if it had none).
                if (application != null) { application.apiKey = apiKey; }
            }
        }

        /// <summary>
        /// Searches documents for a patient, passing pageSize through unchanged. Null arguments map
        /// to null and are logged as null, so the service alone decides what a missing patient id
        /// or filter means. The queryId in the mapped reply is what queryDocumentsNextPage takes to
        /// continue.
        /// </summary>
        public Model.IH.xdsQueryDocumentsResult queryDocuments(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.xdsDocumentMetadataFilter filter, int pageSize)
        {
            var mappedRequestContext = mapRequestContext(requestContext);
            var mappedPatientId = mapPatientId(patientId);
            var mappedFilter = mapxdsDocumentMetadataFilter(filter);
            // Each argument is serialized only when it is non-null; pageSize goes into the array
            // as a boxed int.
            log(
                $"REQUEST", 
                getArgs(
                    serializeRequestContext(mappedRequestContext), 
                    mappedPatientId != null ? SerializationHelper.Serialize<patientId>(mappedPatientId) : null, 
                    mappedFilter != null ? SerializationHelper.Serialize<xdsDocumentMetadataFilter>(mappedFilter) : null,
                    pageSize
                    )
                );
            // The service receives the same mapped objects that were just logged; by this point
            // serializeRequestContext has restored the apiKey on mappedRequestContext.
            var result = ws.queryDocuments(mappedRequestContext, mappedPatientId, mappedFilter, pageSize);
            // The raw service result is logged before mapping, so the log shows the answer as
            // received.
            log($"RESULT", getArgs(result != null ? SerializationHelper.Serialize(result) : null));
            // Mapping back copies queryId and totalCount and maps each document's metadata,
            // including relationsSummary and accessType.
            return mapxdsQueryDocumentsResult(result);
        }

        /// <summary>
        /// Stores a signed document using the full patient record rather than only an id. The
        /// reply's document and signature handles come back together in one
        /// Model.IH.xdsSignedDocumentHandle.
        /// </summary>
        public Model.IH.xdsSignedDocumentHandle storeSignedDocument(Model.IH.requestContext requestContext, Model.IH.patient patient, Model.IH.signedDocumentSubmission documentSubmission)
        {
            var mappedRequestContext = mapRequestContext(requestContext);
            var mappedPatient = mapPatient(patient);
            var mappedSigned = mapSignedDocSubmission(documentSubmission);
            log(
                $"REQUEST", 
                getArgs(
                    serializeRequestContext(mappedRequestContext), 
                    mappedPatient != null ? SerializationHelper.Serialize<patient>(mappedPatient) : null, 
                    mappedSigned != null ? SerializationHelper.Serialize<signedDocumentSubmission>(mappedSigned) : null
                    )
                );
            var result = ws.storeSignedDocument(mappedRequestContext, mappedPatient, mappedSigned);
            log($"RESULT", getArgs(result != null ? SerializationHelper.Serialize(result) : null));
            return mapXDSSignedHandleToMy(result);
        }

        /// <summary>
        /// Replaces the document named by xdsDocumentHandle with a new signed submission; reason is
        /// logged and passed to the service as a plain string.
        /// </summary>
        public Model.IH.xdsSignedDocumentHandle replaceWithSignedDocument(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.signedDocumentSubmission documentSubmission, Model.IH.xdsDocumentHandle xdsDocumentHandle, string reason)
        {
            var mappedRequestContext = mapRequestContext(requestContext);
            var mappedPatientId = mapPatientId(patientId);
            var mappedDocSubmission = mapSignedDocSubmission(documentSubmission);
            var mappedxdsDocumentHandle = mapXDSHandle(xdsDocumentHandle);
            log($"REQUEST", getArgs(
                    serializeRequestContext(mappedRequestContext),
                    mappedPatientId != null ? SerializationHelper.Serialize<patientId>(mappedPatientId) : null,
                    mappedDocSubmission != null ? SerializationHelper.Serialize<signedDocumentSubmission>(mappedDocSubmission) : null,
                    mappedxdsDocumentHandle != null ? SerializationHelper.Serialize<xdsDocumentHandle>(mappedxdsDocumentHandle) : null,
                    reason
                    )
                );
            var result = ws.replaceWithSignedDocument(mappedRequestContext, mappedPatientId, mappedDocSubmission, mappedxdsDocumentHandle, reason);
            log($"RESULT", getArgs(result != null ? SerializationHelper.Serialize(result) : null));
            return mapXDSSignedHandleToMy(result);
        }

        /// <summary>
        /// Appends a signed document to the one named by parentDocumentHandle; unlike
        /// replaceWithSignedDocument it takes no reason.
        /// </summary>
        public Model.IH.xdsSignedDocumentHandle appendWithSignedDocument(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.signedDocumentSubmission signedDocument, Model.IH.xdsDocumentHandle parentDocumentHandle)
        {
            var mappedRequestContext = mapRequestContext(requestContext);
            var mappedPatientId = mapPatientId(patientId);
            var mappedSignedSubmission = mapSignedDocSubmission(signedDocument);
            var mappedxdsDocumentHandle = mapXDSHandle(parentDocumentHandle);
            log($"REQUEST", getArgs(
                serializeRequestContext(mappedRequestContext),
                mappedPatientId != null ? SerializationHelper.Serialize<patientId>(mappedPatientId) : null,
                mappedSignedSubmission != null ? SerializationHelper.Serialize<signedDocumentSubmission>(mappedSignedSubmission) : null,
                mappedxdsDocumentHandle != null ? SerializationHelper.Serialize<xdsDocumentHandle>(mappedxdsDocumentHandle) : null
                ));
            var result = ws.appendWithSignedDocument(mappedRequestContext, mappedPatientId, mappedSignedSubmission, mappedxdsDocumentHandle);
            log($"RESULT", getArgs(result != null ? SerializationHelper.Serialize(result) : null));
            return mapXDSSignedHandleToMy(result);
        }

        /// <summary>
        /// Stores a consent document for the patient. The submission is an unsigned
        /// documentSubmission, and the reply is a single handle mapped by mapXDSHandleToMy.
        /// </summary>
        public Model.IH.xdsDocumentHandle  storePatientConsent(Model.IH.requestContext requestContext, Model.IH.patient patient, Model.IH.documentSubmission document)
        {
            var mappedRequestContext = mapRequestContext(requestContext);
            var mappedPatient = mapPatient(patient);
            var mappedDocument = mapDocSubmission(document);
            log($"REQUEST", getArgs(
                serializeRequestContext(mappedRequestContext),
                mappedPatient != null ? SerializationHelper.Serialize<patient>(mappedPatient) : null,
                mappedDocument != null ? SerializationHelper.Serialize<documentSubmission>(mappedDocument) : null
                ));
            var result = ws.storePatientConsent(mappedRequestContext, mappedPatient, mappedDocument);
            log($"RESULT", getArgs(result != null ? SerializationHelper.Serialize(result) : null));
            return mapXDSHandleToMy(result);
        }

        /// <summary>
        /// Revokes the consent at revokedConsentHandle by submitting revocationDocument together
        /// with reason; the returned handle is mapped back as in storePatientConsent.
        /// </summary>
        public Model.IH.xdsDocumentHandle revokePatientConsent(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.documentSubmission revocationDocument, Model.IH.xdsDocumentHandle revokedConsentHandle, string reason)
        {
            var mappedRequestContext = mapRequestContext(requestContext);
            var mappedPatientId = mapPatientId(patientId);
            var mappedRevocationDocument = mapDocSubmission(revocationDocument);
            var mappedrevokedConsentHandle = mapXDSHandle(revokedConsentHandle);
            log($"REQUEST", getArgs(
                serializeRequestContext(mappedRequestContext),
                mappedPatientId != null ? SerializationHelper.Serialize<patientId>(mappedPatientId) : null,
                mappedRevocationDocument != null ? SerializationHelper.Serialize<documentSubmission>(mappedRevocationDocument) : null,
                mappedrevokedConsentHandle != null ? SerializationHelper.Serialize<xdsDocumentHandle>(mappedrevokedConsentHandle) : null,
                reason                
                )
                );
            var result = ws.revokePatientConsent(mappedRequestContext, mappedPatientId, mappedRevocationDocument, mappedrevokedConsentHandle, reason);
            log($"RESULT", getArgs(result != null ? SerializationHelper.Serialize(result) : null));
            return mapXDSHandleToMy(result);
        }

        #region Map from namespace My to service
        /// <summary>
        /// Builds the service patient field by field. Addresses, birth date, chosen doctors,
        /// patient ids, last-read time and name go through their own mappers, each of which turns
        /// null into null. The plain string fields are assigned as they are.
        /// </summary>
        private patient mapPatient(Model.IH.patient patient)
        {
            if (patient == null)
            {
                return null;
            }
            return
                new patient
                {
                    addresses = mapAddresses(patient.addresses),
                    birthDate = mapDateTime(patient.birthDate),
                    chosenDoctors = mapChosenDoctors(patient.chosenDoctors),
                    citizenshipCountryCode = patient.citizenshipCountryCode,
                    citizenshipCountryName = patient.citizenshipCountryName,
                    genderCode = patient.genderCode,
                    patientIds = mapPatientIds(patient.patientIds),
                    lastReadTimestamp = mapDateTime(patient.lastReadTimestamp),
                    name = mapName(patient.name)
                };
        }

        /// <summary>
        /// Maps each id in order: the result has the input's length, a null item stays null, and an
        /// empty array gives an empty array.
        /// </summary>
        private patientId[] mapPatientIds(Model.IH.patientId[] patientId)
        {
            if (patientId == null)
            {
                return null;
            }

            List<patientId> mappedList = new List<patientId>();
            foreach (var item in patientId)
            {
                mappedList.Add(mapPatientId(item));
            }
            return mappedList.ToArray();
        }

        /// <summary>
        /// Copies classCode and id into a new service patientId.
        /// </summary>
        private patientId mapPatientId(Model.IH.patientId patientId)
        {
            if (patientId == null)
            {
                return null;
            }
            return 
                new patientId
                {
                    classCode = patientId.classCode,
                    id = patientId.id
                };
        }

        /// <summary>
        /// Same item-by-item rule as mapPatientIds: order and length are kept and null items stay
        /// null.
        /// </summary>
        private address[] mapAddresses(Model.IH.address[] addressIn)
        {
            if (addressIn == null)
            {
                return null;
            }

            List<address> mappedList = new List<address>();
            foreach (var item in addressIn)
            {
                mappedList.Add(mapAddress(item));
            }
            return mappedList.ToArray();
        }

        /// <summary>
        /// Copies every address field directly, type included, with no nested mapper.
        /// </summary>
        private address mapAddress(Model.IH.address address)
        {
            if (address == null)
            {
                return null;
            }
            return new address
            {
                countryCode = address.countryCode,
                countryName = address.countryName,
                foreignPostOffice = address.foreignPostOffice,
                municipalityCode = address.municipalityCode,
                municipalityName = address.municipalityName,
                postOfficeCode = address.postOfficeCode,
                postOfficeName = address.postOfficeName,
                street = address.street,
                type = address.type
            };
        }

        /// <summary>
        /// Same item-by-item rule as the other array mappers, delegating each doctor to
        /// mapChosenDoctor.
        /// </summary>
        private chosenDoctor[] mapChosenDoctors(Model.IH.chosenDoctor[] chosenDoctorIn)
        {
            if (chosenDoctorIn == null)
            {
                return null;
            }

            List<chosenDoctor> mappedList = new List<chosenDoctor>();
            foreach (var item in chosenDoctorIn)
            {
                mappedList.Add(mapChosenDoctor(item));
            }
            return mappedList.ToArray();
        }

        /// <summary>
        /// Reuses mapDateTime, mapName and mapAddress for the nested parts, so the rules for those
        /// types live in one place.
        /// </summary>
        private chosenDoctor mapChosenDoctor(Model.IH.chosenDoctor chosenDoctor)
        {
            if (chosenDoctor == null)
            {
                return null;
            }

            return
                new chosenDoctor()
                {
                    choiceDate = mapDateTime(chosenDoctor.choiceDate),
                    code = chosenDoctor.code,
                    doctorActivityCode = chosenDoctor.doctorActivityCode,
                    doctorActivityName = chosenDoctor.doctorActivityName,
                    name = mapName(chosenDoctor.name),
                    organizationAddress = mapAddress(chosenDoctor.organizationAddress)
                };
        }

        /// <summary>
        /// Copies all six name parts one to one.
        /// </summary>
        private name mapName(Model.IH.name name)
        {
            if (name == null)
            {
                return null;
            }
            return
                new name
                {
                    firstName1 = name.firstName1,
                    firstName2 = name.firstName2,
                    firstNameHyphen = name.firstNameHyphen,
                    lastName1 = name.lastName1,
                    lastName2 = name.lastName2,
                    lastNameHyphen = name.lastNameHyphen
                };
        }

        /// <summary>
        /// Copies the six date and time parts without checking or normalizing them, so whatever
        /// numbers the caller set reach the service unchanged.
        /// </summary>
        private dateTime mapDateTime(Model.IH.dateTime dateTime)
        {
            if (dateTime == null)
            {
                return null;
            }
            return
                new dateTime
                {
                    day = dateTime.day,
                    hour = dateTime.hour,
                    minute = dateTime.minute,
                    month = dateTime.month,
                    second = dateTime.second,
                    year = dateTime.year
                };
        }

        /// <summary>
        /// Maps a service handle back to Model.IH. homeCommunityId is copied only when it is not
        /// the empty string: an empty value leaves the new handle's field at its initial value,
        /// while null is copied as null. id, repositoryUniqueId and uniqueId are always copied.
        /// </summary>
        private Model.IH.xdsDocumentHandle mapXDSHandleToMy(xdsDocumentHandle dhIn)
        {
            if (dhIn == null)
            {
                return null;
            }
            Model.IH.xdsDocumentHandle handle = new Model.IH.xdsDocumentHandle();
            if (dhIn.homeCommunityId != "") { handle.homeCommunityId = dhIn.homeCommunityId; }
            handle.id = dhIn.id;
            handle.repositoryUniqueId = dhIn.repositoryUniqueId;
            handle.uniqueId = dhIn.uniqueId;
            return handle;
        }

        /// <summary>
        /// Maps the document and signature handles separately. If the reply lacks either part, the
        /// matching field is left unset; a non-null input still gives a non-null result.
        /// </summary>
        private Model.IH.xdsSignedDocumentHandle mapXDSSignedHandleToMy(xdsSignedDocumentHandle xdsSignedDocumentHandle)
        {
            if (xdsSignedDocumentHandle == null)
            {
                return null;
            }
            Model.IH.xdsSignedDocumentHandle signedHandle = new Model.IH.xdsSignedDocumentHandle();
            if(xdsSignedDocumentHandle.document != null) { signedHandle.documentField = mapXDSHandleToMy(xdsSignedDocumentHandle.document); }
            if(xdsSignedDocumentHandle.signature != null) { signedHandle.signatureField = mapXDSHandleToMy(xdsSignedDocumentHandle.signature); }
            return signedHandle;
        }

        /// <summary>
        /// Maps an unsigned submission: content is assigned directly, contentTypeCode goes through
        /// mapCatalogCode and metadata through mapMetadata.
        /// </summary>
        private documentSubmission mapDocSubmission(Model.IH.documentSubmission document)
        {
            if (document == null)
            {
                return null;
            }
            return
                new documentSubmission
                {
                    content = document.content,
                    contentTypeCode = mapCatalogCode(document.contentTypeCode),
                    metadata = mapMetadata(document.metadata)                    
                };
        }

        /// <summary>
        /// digitalSignature is assigned directly and signaturePurpose is mapped as a catalog code.
        /// The inner document reuses mapDocSubmission, so a signed submission carries the same
        /// document mapping as an unsigned one.
        /// </summary>
        private Bravinex.eHealthPlatform.IK.ihService.signedDocumentSubmission mapSignedDocSubmission(Model.IH.signedDocumentSubmission documentSubmission)
        {
            if (documentSubmission == null)
            {
                return null;
            }
            return
                new Bravinex.eHealthPlatform.IK.ihService.signedDocumentSubmission
                {
                    digitalSignature=documentSubmission.digitalSignatureField,
                    signaturePurpose = mapCatalogCode(documentSubmission.signaturePurposeField),
                    document= mapDocSubmission(documentSubmission.documentField)
                };
        }

        /// <summary>
        /// Maps outgoing metadata field by field: codes go through mapCatalogCode or
        /// mapCatalogCodes, times through mapDateTime, and status and accessType are numeric enum
        /// casts. status is cast even when statusSpecified is false, and the flag is copied beside
        /// it. relationsSummary is not part of this outgoing map, while mapMetadataToMy does bring
        /// it back from replies.
        /// </summary>
        private xdsDocumentMetadata mapMetadata(Model.IH.xdsDocumentMetadata xdsDocumentMetadata)
        {
            if(xdsDocumentMetadata == null)
            {
                return null;
            }
            return
                new xdsDocumentMetadata
                {
                    authorInstitution = xdsDocumentMetadata.authorInstitution,
                    authorPerson = xdsDocumentMetadata.authorPerson,
                    authorRole = xdsDocumentMetadata.authorRole,
                    authorSpecialty = xdsDocumentMetadata.authorSpecialty,
                    classCode = mapCatalogCode(xdsDocumentMetadata.classCode),
                    confidentialityCode = mapCatalogCode(xdsDocumentMetadata.confidentialityCode),
                    creationTime = mapDateTime(xdsDocumentMetadata.creationTime),
                    description = xdsDocumentMetadata.description,
                    formatCode = mapCatalogCode(xdsDocumentMetadata.formatCode),
                    healthcareFacilityTypeCode = mapCatalogCode(xdsDocumentMetadata.healthcareFacilityTypeCode),
                    homeCommunityId = xdsDocumentMetadata.homeCommunityId,
                    id = xdsDocumentMetadata.id,
                    languageCode = xdsDocumentMetadata.languageCode,
                    legalAuthenticator = xdsDocumentMetadata.legalAuthenticator,
                    mimetype = xdsDocumentMetadata.mimetype,
                    patientId = xdsDocumentMetadata.patientId,                    
                    practiceSettingCode = mapCatalogCode(xdsDocumentMetadata.practiceSettingCode),
                    repositoryUniqueId = xdsDocumentMetadata.repositoryUniqueId,
                    serviceStartTime = mapDateTime(xdsDocumentMetadata.serviceStartTime),
                    serviceStopTime = mapDateTime(xdsDocumentMetadata.serviceStopTime),
                    size = xdsDocumentMetadata.size,
                    sourcePatientId = xdsDocumentMetadata.sourcePatientId,
                    status = mapStatus(xdsDocumentMetadata.status),
                    statusSpecified = xdsDocumentMetadata.statusSpecified,
                    title = xdsDocumentMetadata.title,
                    typeCode = mapCatalogCode(xdsDocumentMetadata.typeCode),
                    uniqueId = xdsDocumentMetadata.uniqueId,
                    version = xdsDocumentMetadata.version,
                    eventCodeList = mapCatalogCodes(xdsDocumentMetadata.eventCodeList),
                    referralUniqueId = xdsDocumentMetadata.referralUniqueId,
                    accessType = (accessType)xdsDocumentMetadata.accessType
                };
        }

        /// <summary>
        /// Maps a search filter: each code list goes through mapCatalogCodes, the two creation-time
        /// bounds through mapDateTime and the statuses through mapStatuses. author is assigned
        /// directly, and any part left null in the input stays null.
        /// </summary>
        private xdsDocumentMetadataFilter mapxdsDocumentMetadataFilter(Model.IH.xdsDocumentMetadataFilter filter)
        {
            if(filter == null)
            {
                return null;
            }
            return
                new xdsDocumentMetadataFilter
                {
                    author = filter.author,
                    classCode = mapCatalogCodes(filter.classCode),
                    confidentialityCode = mapCatalogCodes(filter.confidentialityCode),
                    creationTimeFrom = mapDateTime(filter.creationTimeFrom),
                    creationTimeTo = mapDateTime(filter.creationTimeTo),
                    formatCode = mapCatalogCodes(filter.formatCode),
                    healthcareFacilityTypeCode = mapCatalogCodes(filter.healthcareFacilityTypeCode),
                    practiceSettingCode = mapCatalogCodes(filter.practiceSettingCode),
                    status = mapStatuses(filter.status),
                    typeCode = mapCatalogCodes(filter.typeCode)
                };
        }

        /// <summary>
        /// Produces the nullable-element array the service filter uses. Every element holds a
        /// value, because the input enum array cannot hold nulls, and the order and length are
        /// kept.
        /// </summary>
        private xdsStatus?[] mapStatuses(Model.IH.xdsStatus[] sIn)
        {
            if (sIn == null)
            {
                return null;
            }
            List<xdsStatus?> mappedList = new List<xdsStatus?>();
            foreach (var item in sIn)
            {
                mappedList.Add(mapStatus(item));
            }
            return mappedList.ToArray();
        }

        /// <summary>
        /// Casts by numeric value, not by name, so the two xdsStatus enums must use the same number
        /// for the same member. A number with no matching member is passed on as that number.
        /// </summary>
        private xdsStatus mapStatus(Model.IH.xdsStatus s)
        {
            return (xdsStatus)s;
        }

        /// <summary>
        /// Same item-by-item rule as the other array mappers: order and length are kept and null
        /// items stay null.
        /// </summary>
        private catalogCode[] mapCatalogCodes(Model.IH.catalogCode[] catalogCodesIn)
        {
            if (catalogCodesIn == null)
            {
                return null;
            }

            List<catalogCode> mappedList = new List<catalogCode>();
            foreach (var item in catalogCodesIn)
            {
                mappedList.Add(mapCatalogCode(item));
            }
            return mappedList.ToArray();
        }

        /// <summary>
        /// Copies code, codingScheme and displayName into a new service catalogCode.
        /// </summary>
        private catalogCode mapCatalogCode(Model.IH.catalogCode cc)
        {
            if (cc == null)
            {
                return null;
            }
            return
                new catalogCode
                {
                    code = cc.code,
                    codingScheme = cc.codingScheme,
                    displayName = cc.displayName
                };
        }

        /// <summary>
        /// Maps the caller context that every operation sends first. user, organization,
        /// application, practiceSetting and careTeamId each go through their own null-safe mapper.
        /// The apiKey carried in application is the value serializeRequestContext masks when
        /// logging.
        /// </summary>
        private requestContext mapRequestContext(Model.IH.requestContext requestContext)
        {
            if (requestContext == null)
            {
                return null;
            }
            return
                new requestContext
                {
                    apiVersion = requestContext.apiVersion,
                    application = mapApplication(requestContext.application),
                    organization = mapOrganization(requestContext.organization),
                    user = mapUser(requestContext.user),
                    languageCode = requestContext.languageCode,
                    practiceSetting = mapCatalogCode(requestContext.practiceSetting),
                    careTeamId = mapCatalogCode(requestContext.careTeamId)
                };
        }

        /// <summary>
        /// Copies the user's name and group fields and maps externalIdentifier separately.
        /// </summary>
        private requestContextUser mapUser(Model.IH.requestContextUser requestContextUser)
        {
            if (requestContextUser == null)
            {
                return null;
            }
            return
                new requestContextUser
                {
                    externalIdentifier = mapExternalIdentifier(requestContextUser.externalIdentifier),
                    userDisplayName = requestContextUser.userDisplayName,
                    userGroupCode = requestContextUser.userGroupCode,
                    userGroupCodingScheme = requestContextUser.userGroupCodingScheme,
                    userName = requestContextUser.userName
                };
        }

        private externalIdentifier mapExternalIdentifier(Model.IH.externalIdentifier externalIdentifier)
        {
            if (externalIdentifier == null)
            {
                return null;
            }
            return
                new externalIdentifier
                {
                    classCode = externalIdentifier.classCode,
                    id = externalIdentifier.id
                };
        }

        /// <summary>
        /// Only healthCareProviderIndex is carried over for the organization.
        /// </summary>
        private requestContextOrganization mapOrganization(Model.IH.requestContextOrganization requestContextOrganization)
        {
            if (requestContextOrganization == null)
            {
                return null;
            }
            return
                new requestContextOrganization
                {
                    healthCareProviderIndex = requestContextOrganization.healthCareProviderIndex
                };
        }

        /// <summary>
        /// apiKey is copied here unmasked because the service needs it; serializeRequestContext is
        /// what keeps it out of the log.
        /// </summary>
        private requestContextApplication mapApplication(Model.IH.requestContextApplication requestContextApplication)
        {
            if (requestContextApplication == null)
            {
                return null;
            }
            return
                new requestContextApplication
                {
                    apiKey = requestContextApplication.apiKey,
                    hostname = requestContextApplication.hostname,
                    systemName = requestContextApplication.systemName,
                    vendor = requestContextApplication.vendor
                };
        }
        #endregion Map from namespace My to service


        #region Map from namespace service to My
        /// <summary>
        /// Maps a query reply back. A null documents array stays null rather than becoming empty,
        /// so callers must test for it.
        /// </summary>
        private Model.IH.xdsQueryDocumentsResult mapxdsQueryDocumentsResult(xdsQueryDocumentsResult drIn)
        {
            if(drIn == null)
            {
                return null;
            }
            return
                new Model.IH.xdsQueryDocumentsResult
                {
                    queryId = drIn.queryId,
                    totalCount = drIn.totalCount,
                    documents = mapDocumentMetadatasToMy(drIn.documents)
                };
        }

        /// <summary>
        /// Maps each reply metadata item in order through mapMetadataToMy; null items stay null and
        /// the length is kept.
        /// </summary>
        private Model.IH.xdsDocumentMetadata[] mapDocumentMetadatasToMy(xdsDocumentMetadata[] xdsDocumentMetadataIn)
        {
            if (xdsDocumentMetadataIn == null)
            {
                return null;
            }

            List<Model.IH.xdsDocumentMetadata> mappedList = new List<Model.IH.xdsDocumentMetadata>();
            foreach (var item in xdsDocumentMetadataIn)
            {
                mappedList.Add(mapMetadataToMy(item));
            }
            return mappedList.ToArray();
        }

        /// <summary>
        /// Uses the same field rules as mapMetadata in the other direction. It also brings back
        /// relationsSummary and converts accessType through mapAccessTypeToMy.
        /// </summary>
        private Model.IH.xdsDocumentMetadata mapMetadataToMy(xdsDocumentMetadata xdm)
        {
            if (xdm == null)
            {
                return null;
            }
            return
                new Model.IH.xdsDocumentMetadata
                {
                    authorInstitution = xdm.authorInstitution,
                    authorPerson = xdm.authorPerson,
                    authorRole = xdm.authorRole,
                    authorSpecialty = xdm.authorSpecialty,
                    classCode = mapCatalogCodeToMy(xdm.classCode),
                    confidentialityCode = mapCatalogCodeToMy(xdm.confidentialityCode),
                    creationTime = mapDateTimeToMy(xdm.creationTime),
                    description = xdm.description,
                    formatCode = mapCatalogCodeToMy(xdm.formatCode),
                    healthcareFacilityTypeCode = mapCatalogCodeToMy(xdm.healthcareFacilityTypeCode),
                    homeCommunityId = xdm.homeCommunityId,
                    id = xdm.id,
                    languageCode = xdm.languageCode,
                    legalAuthenticator = xdm.legalAuthenticator,
                    mimetype = xdm.mimetype,
                    patientId = xdm.patientId,                    
                    practiceSettingCode = mapCatalogCodeToMy(xdm.practiceSettingCode),
                    repositoryUniqueId = xdm.repositoryUniqueId,
                    serviceStartTime = mapDateTimeToMy(xdm.serviceStartTime),                    
                    serviceStopTime = mapDateTimeToMy(xdm.serviceStopTime),
                    size = xdm.size,
                    sourcePatientId = xdm.sourcePatientId,
                    status = mapStatusToMy(xdm.status),
                    statusSpecified = xdm.statusSpecified,
                    title = xdm.title,
                    typeCode = mapCatalogCodeToMy(xdm.typeCode),
                    uniqueId = xdm.uniqueId,
                    version = xdm.version,
                    relationsSummary = mapRelationsSummaryToMy(xdm.relationsSummary),
                    accessType= mapAccessTypeToMy(xdm.accessType),
                    eventCodeList = mapCatalogCodesToMy(xdm.eventCodeList),
                    referralUniqueId = xdm.referralUniqueId
                };
        }

        /// <summary>
        /// Copies the six relation fields directly, with no nested mapping.
        /// </summary>
        private Model.IH.xdsDocumentRelationsSummary mapRelationsSummaryToMy(xdsDocumentRelationsSummary xdsDocumentRelationsSummaryIn)
        {
            if(xdsDocumentRelationsSummaryIn == null)
            {
                return null;
            }
            return
                new Model.IH.xdsDocumentRelationsSummary
                {
                    addendum = xdsDocumentRelationsSummaryIn.addendum,
                    addendums = xdsDocumentRelationsSummaryIn.addendums,
                    replaced = xdsDocumentRelationsSummaryIn.replaced,
                    replacement = xdsDocumentRelationsSummaryIn.replacement,
                    signature = xdsDocumentRelationsSummaryIn.signature,
                    signatures = xdsDocumentRelationsSummaryIn.signatures
                };
        }
                

        /// <summary>
        /// Inverse of mapStatus and likewise a numeric cast, so the rule about matching enum values
        /// holds both ways.
        /// </summary>
        private Model.IH.xdsStatus mapStatusToMy(xdsStatus xdsStatus)
        {
            return (Model.IH.xdsStatus)xdsStatus;
        }
        
        /// <summary>
        /// Numeric cast as well, so both accessType enums must keep the same values for the same
        /// members.
        /// </summary>
        private Model.IH.accessType mapAccessTypeToMy(accessType accessType)
        {
            return (Model.IH.accessType)accessType;
        }

        /// <summary>
        /// Same six-part copy as mapDateTime, from the service type back to Model.IH.
        /// </summary>
        private Model.IH.dateTime mapDateTimeToMy(dateTime dateTime)
        {
            if (dateTime == null)
            {
                return null;
            }
            return
                new Model.IH.dateTime
                {
                    day = dateTime.day,
                    hour = dateTime.hour,
                    minute = dateTime.minute,
                    month = dateTime.month,
                    second = dateTime.second,
                    year = dateTime.year
                };
        }

        /// <summary>
        /// Copies code, codingScheme and displayName into a new Model.IH.catalogCode.
        /// </summary>
        private Model.IH.catalogCode mapCatalogCodeToMy(catalogCode cc)
        {
            if (cc == null)
            {
                return null;
            }
            return
                new Model.IH.catalogCode
                {
                    code = cc.code,
                    codingScheme = cc.codingScheme,
                    displayName = cc.displayName
                };
        }
        #endregion // Map from namespace service to My

        /// <summary>
        /// Fetches a document's content for the given patient and handle. The outgoing handle goes
        /// through mapXDSHandle, which drops an empty homeCommunityId just as its inverse does.
        /// </summary>
        public Model.IH.xdsDocumentContent retrieveDocument(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.xdsDocumentHandle documentHandle)
        {
            requestContext mappedRequestContext = mapRequestContext(requestContext);
            Bravinex.eHealthPlatform.IK.ihService.patientId mappedPatientId = mapPatientId(patientId);
            Bravinex.eHealthPlatform.IK.ihService.xdsDocumentHandle mappedxdsDocumentHandle = mapXDSHandle(documentHandle);
            log($"REQUEST", getArgs(
                serializeRequestContext(mappedRequestContext),
                mappedPatientId != null ? SerializationHelper.Serialize<patientId>(mappedPatientId) : null,
                mappedxdsDocumentHandle != null ? SerializationHelper.Serialize<xdsDocumentHandle>(mappedxdsDocumentHandle) : null
                )
            );
            var result = ws.retrieveDocument(mappedRequestContext, mappedPatientId, mappedxdsDocumentHandle);
            log($"RESULT", getArgs(result != null ? SerializationHelper.Serialize(result) : null));
            return mapxdsDocumentContent(result);
        }

        /// <summary>
        /// Maps a Model.IH handle to the service handle, copying homeCommunityId only when it is
        /// not the empty string. For a handle with homeCommunityId "" and id "d1", the result has
        /// id "d1", the same repositoryUniqueId and uniqueId, and an untouched homeCommunityId.
        /// </summary>
        private xdsDocumentHandle mapXDSHandle(Model.IH.xdsDocumentHandle dhIn)
        {
            if (dhIn == null)
            {
                return null;
            }
            xdsDocumentHandle handle = new xdsDocumentHandle();
            if (dhIn.homeCommunityId != "") { handle.homeCommunityId = dhIn.homeCommunityId; }
            handle.id = dhIn.id;
            handle.repositoryUniqueId = dhIn.repositoryUniqueId;
            handle.uniqueId = dhIn.uniqueId;
            return handle;
        }

        /// <summary>
        /// Copies content, documentUniqueId, mimetype and repositoryUniqueId from the reply;
        /// content is assigned directly.
        /// </summary>
        private Model.IH.xdsDocumentContent mapxdsDocumentContent(xdsDocumentContent dcIn)
        {
            if (dcIn == null)
            {
                return null;
            }
            return
                new Model.IH.xdsDocumentContent
                {
                    content = dcIn.content,
                    documentUniqueId = dcIn.documentUniqueId,
                    mimetype = dcIn.mimetype,
                    repositoryUniqueId = dcIn.repositoryUniqueId
                };
        }

        /// <summary>
        /// Revokes a document. The service call returns nothing, so there is no RESULT entry and
        /// nothing to map back. An exception from ws reaches the caller after the REQUEST entry has
        /// been written.
        /// </summary>
        public void revokeDocument(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.xdsDocumentHandle documentHandle, string reason)
        {
            Bravinex.eHealthPlatform.IK.ihService.requestContext mappedRequestContext = mapRequestContext(requestContext);
            Bravinex.eHealthPlatform.IK.ihService.patientId mappedPatientId = mapPatientId(patientId);
            Bravinex.eHealthPlatform.IK.ihService.xdsDocumentHandle mappedxdsDocumentHandle = mapXDSHandle(documentHandle);
            log($"REQUEST", getArgs(
                serializeRequestContext(mappedRequestContext),
                mappedPatientId != null ? SerializationHelper.Serialize<patientId>(mappedPatientId) : null,
                mappedxdsDocumentHandle != null ? SerializationHelper.Serialize<xdsDocumentHandle>(mappedxdsDocumentHandle) : null,
                reason
                )
            );
            ws.revokeDocument(mappedRequestContext, mappedPatientId, mappedxdsDocumentHandle, reason);
        }

        /// <summary>
        /// Fetches the catalog codes of the given codeType, which is passed to the service as is,
        /// and maps the returned array back item by item.
        /// </summary>
        public Model.IH.catalogCode[] getCatalogCodes(Model.IH.requestContext requestContext, string codeType)
        {
            requestContext mappedRequestContext = mapRequestContext(requestContext);
            log($"REQUEST", getArgs(
                serializeRequestContext(mappedRequestContext),
                codeType
                )
            );
            var result = ws.getCatalogCodes(mappedRequestContext, codeType);
            log($"RESULT", getArgs(result != null ? SerializationHelper.Serialize(result) : null));

            return mapCatalogCodesToMy(result);
        }

        /// <summary>
        /// Writes an Info entry at the start and another at the end, regardless of
        /// LogirajZahtevkeInOdgovore. A null input returns after only the first entry. Items are
        /// mapped in order and null items stay null.
        /// </summary>
        private Model.IH.catalogCode[] mapCatalogCodesToMy(catalogCode[] catalogCodesIn)
        {
            Log.Info("mapCatalogCodesToMy...");
            if (catalogCodesIn == null)
            {
                return null;
            }

            List<Model.IH.catalogCode> mappedList = new List<Model.IH.catalogCode>();
            foreach (var item in catalogCodesIn)
            {
                mappedList.Add(mapCatalogCodeToMy(item));
            }
            Log.Info("mapCatalogCodesToMy end...");
            return mappedList.ToArray();
        }

        /// <summary>
        /// Fetches the next page of an earlier query by its queryId. The request context is mapped
        /// once for the log and again for the call, so the service receives a separate object with
        /// the same values.
        /// </summary>
        public Model.IH.xdsQueryDocumentsResult queryDocumentsNextPage(Model.IH.requestContext requestContext, string queryId)
        {
            requestContext mappedRequestContext = mapRequestContext(requestContext);
            log($"REQUEST", getArgs(
                serializeRequestContext(mappedRequestContext),
                queryId
                )
            );
            var result = ws.queryDocumentsNextPage(mapRequestContext(requestContext), queryId);
            log($"RESULT", getArgs(result != null ? SerializationHelper.Serialize(result) : null));
            return mapxdsQueryDocumentsResult(result);
        }
        /// <summary>
        /// The logger is named after IHAdapterService: inside a static initializer,
        /// MethodBase.GetCurrentMethod() returns the type initializer, whose DeclaringType is this
        /// class.
        /// </summary>
        private static readonly log4net.ILog Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Points ws at the query URL of the new configuration, and only when the configuration,
        /// its KonfiguracijaIH section and a non-empty UrlPoizvedbe are all present; otherwise ws
        /// keeps its current Url. UserAgent is not changed here. Because there is one service
        /// instance, the new URL applies to every caller's later requests.
        /// </summary>
        private void OnConfigurationChanged(Konfiguracija.Konfiguracija konfiguracija)
        {
            if (konfiguracija != null && konfiguracija.KonfiguracijaIH != null && !string.IsNullOrEmpty(konfiguracija.KonfiguracijaIH.UrlPoizvedbe))
            {
                ws.Url = konfiguracija.KonfiguracijaIH.UrlPoizvedbe;
            }
        }
    }
}
