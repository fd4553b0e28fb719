using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Bravinex.eHealthPlatform.IK.Helpers;
using Bravinex.eHealthPlatform.IK.IKServer;
using Bravinex.eHealthPlatform.IK.Konfiguracija;
using Bravinex.eHealthPlatform.IK.Vmesniki;

namespace Bravinex.eHealthPlatform.IK
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1C48C630-C339-4282-B47A-4B38A313E39B")]
    public class IH : iIH
    {
        private readonly bool testMode;
        private readonly VarnostnaShema.IVarnostnaShema varnostnaShema;
        private readonly IIHAdapterService ihAdapter;
        /// <summary>
        /// Answers the remote session's requests from Login until Logout (remote work).
        /// </summary>
        private OperationsFolderServer folderServer;
        private static readonly log4net.ILog Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// One generator for all unique ids: generators made one after another within a clock tick
        /// would start from the same seed and give the same numbers.
        /// </summary>
        private static readonly Random uniqueIdRandom = new Random();

        /// <summary>
        /// Konstruktor za IH, ki inicializira varnostno shemo
        /// </summary>
        public IH()
        {

            var vs = new VarnostnaShema.VarnostnaShema(Model.Application.IH);

            // The constructor sets the readonly fields through ref parameters, which is allowed
            // only while the constructor runs; IHSetup is internal so another caller can pass its
            // own adapter and security schema.
            IHSetup(ref testMode, false, ref this.ihAdapter, new IHAdapterService(vs), ref varnostnaShema, vs);
        }


        /// <summary>
        ///  Setup for informacijske hrbtenice invoker. 
        /// </summary>
        /// <param name="testModeField">testMode prameter for info hrbtenica</param>
        /// <param name="testMode">testMode prameter for info hrbtenica</param>
        /// <param name="ihAdapterField">IH adapter</param>
        /// <param name="ihAdapter">IH adapter</param>
        /// <param name="varnostnaShemaField">Security schema</param>
        /// <param name="varnostnaShema">Security schema</param>
        internal void IHSetup(ref bool testModeField, bool testMode,
            ref IIHAdapterService ihAdapterField, IIHAdapterService ihAdapter,
            ref VarnostnaShema.IVarnostnaShema varnostnaShemaField, VarnostnaShema.IVarnostnaShema varnostnaShema)
        {
            testModeField = testMode;
            ihAdapterField = ihAdapter;
            varnostnaShemaField = varnostnaShema;

            // The logger level is raised to All for the duration of the startup logging, so the
            // version and remote-session lines are written whatever level is configured; the
            // finally block always puts the previous level back. The cast assumes the log4net
            // Hierarchy logger and throws if another repository type is in use.
            var logger = (log4net.Repository.Hierarchy.Logger)Log.Logger;
            var savedLogLevel = logger.Level;
            logger.Level = log4net.Core.Level.All;

            try
            {

                Log.Info("IH");

                // A failure while reading assembly information is logged and swallowed so
                // construction can continue; the remote-session check after it still runs.
                try
                {
                    //prikaz informacij o MileTra

                    if (Assembly.GetExecutingAssembly() != null && Assembly.GetExecutingAssembly().GetName() != null)
                    {
                        if (Assembly.GetExecutingAssembly().GetName().Version != null)
                        {
                            Log.Info(Assembly.GetExecutingAssembly().GetName().Name + ", " +
                                     Assembly.GetExecutingAssembly().GetName().Version.ToString());
                        }
                        Log.Info(Assembly.GetExecutingAssembly().GetName().Name + ", " +
                            new System.IO.FileInfo(Assembly.GetExecutingAssembly().Location).LastWriteTime.ToString());

                    }

                    // GetEntryAssembly can return null, for example when the library is loaded by
                    // an unmanaged COM host, so the entry assembly is logged only when one exists.
                    if (Assembly.GetEntryAssembly() != null && Assembly.GetEntryAssembly().GetName() != null)
                    {
                        if (Assembly.GetEntryAssembly().GetName().Version != null)
                        {
                            Log.Info(Assembly.GetEntryAssembly().GetName().Name + ", " +
                                     Assembly.GetEntryAssembly().GetName().Version.ToString());
                        }
                        Log.Info(Assembly.GetEntryAssembly().GetName().Name + ", " +
                            new System.IO.FileInfo(Assembly.GetEntryAssembly().Location).LastWriteTime.ToString());
                    }

                    if (Assembly.GetExecutingAssembly() != null && Assembly.GetExecutingAssembly().GetName() != null &&
                        !String.IsNullOrEmpty(Assembly.GetExecutingAssembly().Location))
                    {
                        var AppVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;

                        Log.Info(Assembly.GetExecutingAssembly().GetName().Name + ", " +
                                 AppVersion);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Logiranje osnovnih MileTra informacij je bilo neuspešno: ", ex);
                }

                if (OperationsHelper.RunningRemote())
                {
                    Log.Info("Remote session detected.");
                    Log.Info("Client IP:" + OperationsHelper.GetClientAddress());
                }
            }
            finally
            {
                logger.Level = savedLogLevel;
            }
        }


        /// <summary>
        /// Metoda za konfiguriranje okolja v katerem se javljamo na MileTra
        /// </summary>
        public Model.Odgovor KonfigurirajOkolje(string okolje)
        {
            return ConfigCommon.KonfigurirajOkolje(okolje);
        }

        /// <summary>
        /// Metoda za konfiguriranje delovanja knjižnice
        /// </summary>
        /// <param name="konfiguracija">Konfiguracija delovanja knjižnice.</param>
        /// <returns>Status izvedbe</returns>
        public Model.Odgovor Konfiguriraj(string konfiguracija)
        {
            return ConfigCommon.Konfiguriraj(konfiguracija);
        }

        /// <summary>
        /// Metoda za prijavo na informacijsko hrbtenico
        /// </summary>
        /// <param name="b64EncodedCertPublicKey">Base64 zakodiran javni del digitalnega potrdila.</param>
        /// <param name="virCertifikata">Vir certifikatov za prijavo</param>
        /// <param name="institucija">Zdravstvena ali socialna institucija v imenu katere dostopamo do informacijske hrbtenice.</param>
        /// <returns>Status izvedbe</returns>
        public Model.Odgovor Login(string b64EncodedCertPublicKey, Model.Enum.S35VirCertifikata virCertifikata, Model.EHealthBase.Institucija institucija)
        {
            // A new operations proxy is obtained on every call, so per-call state is kept only in
            // varnostnaShema and ihAdapter, which are shared by all calls on this instance.
            IOperationsIH operations = OperationsFactory.GetOperationsProxy(varnostnaShema, ihAdapter);
            Model.Odgovor odgovor = operations.Login(b64EncodedCertPublicKey, virCertifikata, institucija);
            folderServer?.Dispose();
            folderServer = OperationsFolderServer.Start(Model.Application.IH, operations, odgovor);
            return odgovor;
        }

        /// <summary>
        /// Metoda za odjavo z informacijske hrbtenice
        /// </summary>
        /// <returns>Status izvedbe</returns>
        public Model.Odgovor Logout()
        {
            folderServer?.Dispose();
            return OperationsFactory.GetOperationsProxy(varnostnaShema, ihAdapter).Logout();
        }

        /// <summary>
        /// Metoda za pridobivanje digitalnega potrdila (grafični vmesnik uporabniku izbire potrdila znotraj Windows trgovine).
        /// </summary>
        /// <returns>Odgovor z Base64 kodirano vrednostjo izbranega digitalnega potrdila.</returns>
        public Model.IzbiraCertifikataOdgovor IzbiraCertifikata()
        {
            return Execution.ExecuteAndHandleErrors(DigSigHelper.SelectCertificateGUI,
                delegate (object cert, Model.IzbiraCertifikataOdgovor odg)
                {
                    // A cancelled dialog returns null, which is turned into SplosnaIzjema;
                    // ExecuteAndHandleErrors then turns it into the error reply. The cast assumes
                    // SelectCertificateGUI returns an X509Certificate2.
                    if (cert != null) odg.Base64RawData = Convert.ToBase64String((cert as System.Security.Cryptography.X509Certificates.X509Certificate2).RawData);
                    else throw new Model.Izjeme.SplosnaIzjema("Digitalno potrdilo ni izbrano.");
                });
        }

        /// <summary>
        /// Metoda, ki vrne informacije o dejanski prijavi.
        /// </summary>
        /// <returns>Status prijave</returns>
        public Model.VrniStatusPrijaveOdgovor VrniStatusPrijave()
        {
            Log.Info($"Entering method...");
            return OperationsFactory.GetOperationsProxy(varnostnaShema, ihAdapter).VrniStatusPrijave();
        }

		/// <summary>
		/// Metoda za iskanje in pridobivanje metapodatkov dokumentov glede na parametre
		/// </summary>
		/// <param name="requestContext">Kontekst zahteve</param>
		/// <param name="patientId">Identifikator pacienta</param>
		/// <param name="filter">Filter metapodatkov dokumentov</param>
		/// <param name="pageSize">Maksimalno število vračanih rezultatov</param>
		/// <returns>Rezultat poizvedbe</returns>
		public Model.xdsQueryDocumentsResultOdgovor QueryDocuments(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.xdsDocumentMetadataFilter filter, int pageSize)
		{
            Log.Info($"Entering method...");
            return OperationsFactory.GetOperationsProxy(varnostnaShema, ihAdapter).QueryDocuments(requestContext, patientId, filter, pageSize);
		}

		/// <summary>
		/// Metoda za pridobivanje naslednje strani metapodatkov dokumentov glede na predhodno poizvedbo
		/// </summary>
		/// <param name="requestContext">Kontekst zahteve</param>
		/// <param name="queryId">Identifikator poizvedbe</param>
		/// <returns>Rezultat poizvedbe</returns>
		public Model.xdsQueryDocumentsResultOdgovor QueryDocumentsNextPage(Model.IH.requestContext requestContext, System.String queryId)
		{
            Log.Info($"Entering method...");
            return OperationsFactory.GetOperationsProxy(varnostnaShema, ihAdapter).QueryDocumentsNextPage(requestContext, queryId);
		}

		/// <summary>
		/// Metoda za pridobivanje kod za določen šifrant
		/// </summary>
		/// <param name="requestContext">Kontekst zahteve</param>
		/// <param name="codeType">Vrsta šifranta</param>
		/// <returns>Rezultat poizvedbe</returns>
		public Model.catalogCodesOdgovor getCatalogCodes(Model.IH.requestContext requestContext, string codeType)
        {
            Log.Info($"Entering method...");
            var odg = OperationsFactory.GetOperationsProxy(varnostnaShema, ihAdapter).getCatalogCodes(requestContext, codeType);
            Log.Info($"getCatalogCodes - OK. Type: {codeType}");
            return odg;
        }

		/// <summary>
		/// Metoda za preklic dokumenta
		/// </summary>
		/// <param name="requestContext">Kontekst zahteve</param>
		/// <param name="patientId">Identifikator pacienta</param>
		/// <param name="documentHandle">Identifikator dokumenta</param>
		/// <param name="reason">Razlog preklica</param>
		public Model.Odgovor revokeDocument(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.xdsDocumentHandle documentHandle, string reason)
		{
            Log.Info($"Entering method...");
            return OperationsFactory.GetOperationsProxy(varnostnaShema, ihAdapter).revokeDocument(requestContext, patientId, documentHandle, reason);
		}

		/// <summary>
		/// Metoda za podpis PDF dokumenta na osnovi podanih parametrov
		/// </summary>
		/// <param name="bottomLeftX">X začetne koordinate vsebine - spodnji levi kot</param>
		/// <param name="bottomLeftY">Y  začetne koordinate vsebine - spodnji levi kot</param>
		/// <param name="topRightX">X končne koordinate vsebine - zgornji desni kot</param>
		/// <param name="topRightY">Y končne koordinate vsebine - zgornji desni kot</param>
		/// <param name="signLocation">Lokacija podpisa vsebine</param>
		/// <param name="signReason">Razlog podpisa vsebine</param>
		/// <param name="base64Pdf">PDF vsebina - base64 zakodirana</param>
		/// <param name="imageName">Ime slike, ki se vstavi v PDF dokument</param>
		public Model.signPdfOdgovor signPdfDocument(int bottomLeftX, int bottomLeftY, int topRightX, int topRightY, string signLocation, string signReason, string base64Pdf, string imageName)
		{
            Log.Info($"Entering method...");
            return OperationsFactory.GetOperationsProxy(varnostnaShema, ihAdapter).signPdfDocument(bottomLeftX, bottomLeftY, topRightX, topRightY, signLocation, signReason, base64Pdf, imageName);
		}

		/// <summary>
		/// Metoda za pridobivanje dokumenta glede na parametre
		/// </summary>
		/// <param name="requestContext">Kontekst zahteve</param>
		/// <param name="patientId">Identifikator pacienta</param>
		/// <param name="documentHandle">Identifikator dokumenta</param>
		/// <returns>Vsebina dokumenta</returns>
		public Model.xdsDocumentContentOdgovor retrieveDocument(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.xdsDocumentHandle documentHandle)
		{
            Log.Info($"Entering method...");
            return OperationsFactory.GetOperationsProxy(varnostnaShema, ihAdapter).retrieveDocument(requestContext, patientId, documentHandle);
		}

		/// <summary>
		/// Metoda za shranjevanje pacientovih soglasij
		/// </summary>
		/// <param name="requestContext">Kontekst zahteve</param>
		/// <param name="patient">Pacient</param>
		/// <param name="document">Dokument soglasja z vsebino v base64 formatu</param>
		/// <returns>Identifikator shranjenega dokumenta</returns>
		public Model.xdsDocumentHandleOdgovor storePatientConsent(Model.IH.requestContext requestContext, Model.IH.patient patient, Model.IH.documentSubmission document)
		{
            Log.Info($"Entering method...");
            IOperationsIH ops =OperationsFactory.GetOperationsProxy(varnostnaShema, ihAdapter);
            // The caller passes document.content as the UTF-8 bytes of a base64 string, not the
            // raw document; it is decoded here so the service gets the real bytes. Content that is
            // not valid base64 makes Convert.FromBase64String throw FormatException before
            // anything is sent. The passed document object is changed in place, so a caller
            // reusing it will see decoded content.
            string base64Content = Encoding.UTF8.GetString(document.content);
            document.content = Convert.FromBase64String(base64Content);

			return ops.storePatientConsent(requestContext, patient, document);
		}

		/// <summary>
		/// Metoda za preklic pacientovih soglasij
		/// </summary>
		/// <param name="requestContext">Kontekst zahteve</param>
		/// <param name="patientId">Identifikator pacienta</param>
		/// <param name="revocationDocument">Dokument o preklicu</param>
		/// <param name="revokedConsentHandle">Identifikator preklicanega soglasja</param>
		/// <param name="reason">Razlog preklica</param>
		/// <returns>Identifikator shranjenega dokumenta</returns>
		public Model.xdsDocumentHandleOdgovor revokePatientConsent(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.documentSubmission revocationDocument, Model.IH.xdsDocumentHandle revokedConsentHandle, System.String reason)
		{
            Log.Info($"Entering method...");
            return OperationsFactory.GetOperationsProxy(varnostnaShema, ihAdapter).revokePatientConsent(requestContext, patientId, revocationDocument, revokedConsentHandle, reason);
		}

		/// <summary>
		/// Metoda za shranjevanje podpisanega dokumenta
		/// </summary>
		/// <param name="requestContext">Kontekst zahteve</param>
		/// <param name="patient">Pacient</param>
		/// <param name="document">Dokument z vsebino v base64 formatu</param>
		/// <returns>Rezultat shranjevanja</returns>
		public Model.xdsStoreSignedDocumentOdgovor storeSignedDocument(Model.IH.requestContext requestContext, Model.IH.patient patient, Model.IH.signedDocumentSubmission document)
		{
            Log.Info($"Entering method...");

            var ops = OperationsFactory.GetOperationsProxy(varnostnaShema, ihAdapter);

            // Content arrives as UTF-8 bytes of base64 text and is decoded before signing, so the
            // signature covers the real document bytes and not their base64 form. This must run
            // before prepareAndSignDocumentSubmission, or the signed bytes and the stored bytes
            // would differ.
            var base64Content = Encoding.UTF8.GetString(document.documentField.content);
            document.documentField.content= Convert.FromBase64String(base64Content);

            // Signing changes the passed document in place: it sets metadata.uniqueId,
            // digitalSignatureField and signaturePurposeField before the store call reads them.
            prepareAndSignDocumentSubmission(requestContext, document);

			return ops.storeSignedDocument(requestContext, patient, document);
		}

        /// <summary>
        /// Metoda za pripravo in podpis dokumentnih objektov iz vhodnih parametrov
        /// </summary>
        /// <param name="requestContext">requestContext parametri</param>
        /// <param name="document">document objekt</param>
        private void prepareAndSignDocumentSubmission(Model.IH.requestContext requestContext, Model.IH.signedDocumentSubmission document)
        {
            // 1. Se generira unikatni identifikator dokumenta (uniqueId)
            document.documentField.metadata.uniqueId = getNextUniqueId(requestContext.organization.healthCareProviderIndex);

            // 2. Digitalni podpis nad vsebino dokumenta in metapodatkom uniqueId
            // rezultat digitalnega podpisa se zapiše v polje: digitalSignatureField
            byte[] signature = CreateSignature(document.documentField.content, document.documentField.metadata.uniqueId);
            // The signature is computed over the content together with the uniqueId set just
            // above, so uniqueId must not be changed after this point or the signature will no
            // longer match the metadata.
            document.digitalSignatureField = signature;

            // 3. Namen podpisa: "1.2.840.10065.1.12.1.1" – Author ID
            var code = new Model.IH.catalogCode();
            // This fixed code marks the signature purpose as Author ID within the coding scheme
            // set on the next line; the server reads the purpose from this code.
            code.code = "1.2.840.10065.1.12.1.1";
            code.codingScheme = "1.2.840.10065.1.12";
            code.displayName = "Author ID";

            document.signaturePurposeField = code;
        }

        /// <summary>
        /// Metoda za podpis vsebine dokumenta s certifikatom klienta
        /// </summary>
        /// <param name="content">Vsebina za podpis</param>
        /// <param name="uniqueId">Unikatni identifikator</param>
        /// <returns>Byte array</returns>
        private byte[] CreateSignature(byte[] content, string uniqueId)
        {
            // BravinexSecurity is disposed as soon as the signature bytes are returned; the client
            // certificate comes from the security schema that was set at login.
            using (var infoSecurity = new BravinexSecurity())
            {
                return infoSecurity.SignIHDocument(varnostnaShema.GetClientCertificate(), content, uniqueId);

            }
        }

        /// <summary>
        /// Metoda za generiranje unikatnega identifikatorja
        /// </summary>
        /// <param name="idBPI">Identifikator izvajalca</param>
        /// <returns>Sestavljen identifikator</returns>
        private string getNextUniqueId(string idBPI)
        {
            // Builds the id as a fixed OID prefix, then the provider index, the current
            // millisecond (0 to 999) and a random number (0 to 2147483646) from the shared
            // generator. For example, provider 12345 at 417 ms with random 83 gives prefix +
            // "12345.417.83". A null idBPI adds an empty segment, giving "..", and a null
            // organization on requestContext throws NullReferenceException before this is reached.
            lock (uniqueIdRandom)
            {
                return "2.16.840.1.113883.3.711.2.1.4.4.1." + idBPI + "." + DateTime.Now.Millisecond + "." + uniqueIdRandom.Next();
            }
        }

		/// <summary>
		/// Metoda za zamenjavo dokumenta s podpisanim dokumentom
		/// </summary>
		/// <param name="requestContext">Kontekst zahteve</param>
		/// <param name="patientId">Identifikator pacienta</param>
		/// <param name="document">Nov dokument z vsebino v base64 formatu</param>
		/// <param name="documentHandle">Identifikator zamenjanega dokumenta</param>
		/// <param name="reason">Razlog zamenjave</param>
		/// <returns>Rezultat zamenjave</returns>
		public Model.xdsReplaceWithSignedDocumentOdgovor replaceWithSignedDocument(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.signedDocumentSubmission document, Model.IH.xdsDocumentHandle documentHandle, string reason)
		{
            Log.Info($"Entering method...");
            var ops = OperationsFactory.GetOperationsProxy(varnostnaShema, ihAdapter);
            // Same order as storeSignedDocument: decode the base64 content first, then sign, so
            // the signature matches the bytes sent to replaceWithSignedDocument.
            var base64Content = Encoding.UTF8.GetString(document.documentField.content);
            document.documentField.content = Convert.FromBase64String(base64Content);
            this.prepareAndSignDocumentSubmission(requestContext, document);
            return ops.replaceWithSignedDocument(requestContext, patientId, document, documentHandle, reason);
		}

		/// <summary>
		/// Metoda za dodajanje podpisanega dokumenta k predhodnemu dokumentu
		/// </summary>
		/// <param name="requestContext">Kontekst zahteve</param>
		/// <param name="patientId">Identifikator pacienta</param>
		/// <param name="signedDocument">Dokument z vsebino v base64 formatu</param>
		/// <param name="parentDocumentHandle">Identifikator predhodnega dokumenta</param>
		/// <returns>Rezultat dodajanja</returns>
		public Model.xdsAppendWithSignedDocumentOdgovor appendWithSignedDocument(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.signedDocumentSubmission signedDocument, Model.IH.xdsDocumentHandle parentDocumentHandle)
		{
            Log.Info($"Entering method...");
            var ops = OperationsFactory.GetOperationsProxy(varnostnaShema, ihAdapter);
            // Same order as storeSignedDocument: decode the base64 content first, then sign, so
            // the signature matches the bytes sent to appendWithSignedDocument.
            var base64Content = Encoding.UTF8.GetString(signedDocument.documentField.content);
            signedDocument.documentField.content = Convert.FromBase64String(base64Content);
            prepareAndSignDocumentSubmission(requestContext, signedDocument);
            return ops.appendWithSignedDocument(requestContext, patientId, signedDocument, parentDocumentHandle);
		}

        // XML metode - posamezen vmesnik za API

        /// <summary>
        /// Metoda za iskanje in pridobivanje metapodatkov dokumentov glede na parametre
        /// </summary>
        /// <param name="queryDocumentsXML">XML dokument vhodnih parametrov</param>
        /// <returns>XML dokument odgovora</returns>
        public string QueryDocumentsXML(string queryDocumentsXML)
        {
            try
            {
                // Every XML wrapper catches any exception and throws it again as SplosnaIzjema
                // carrying only the message, so COM callers always get one exception type; the
                // original type and stack trace are lost.
                Model.IH.queryDocuments vp = SerializationHelper.Deserialize<Model.IH.queryDocuments>(queryDocumentsXML);
                Model.xdsQueryDocumentsResultOdgovor odg = QueryDocuments(vp.requestContext, vp.patientId,
                    vp.filter, vp.pageSize);
                return SerializationHelper.Serialize(odg);
            }
            catch (Exception ex)
            {
                throw new Model.Izjeme.SplosnaIzjema(ex.Message);
            }
        }

        /// <summary>
        /// Metoda za pridobivanje naslednje strani metapodatkov dokumentov glede 
        /// na predhodno poizvedbo (QueryDocuments). 
        /// </summary>
        /// <param name="queryDocumentsNextPageXML">XML dokument vhodnih parametrov</param>
        /// <returns>XML dokument odgovora</returns>
        public string QueryDocumentsNextPageXML(string queryDocumentsNextPageXML)
        {
            try
            {
                var vp = SerializationHelper.Deserialize<Model.IH.queryDocumentsNextPage>(queryDocumentsNextPageXML);
                Model.xdsQueryDocumentsResultOdgovor odg = QueryDocumentsNextPage(vp.requestContext, vp.queryId);
                return SerializationHelper.Serialize(odg);
            }
            catch (Exception ex)
            {
                throw new Model.Izjeme.SplosnaIzjema(ex.Message);
            }
        }

        /// <summary>
        /// Metoda za prijavo na informacijsko hrbtenico, serializacijski vmesnik
        /// </summary>
        /// <param name="b64EncodedCertPublicKey">Base64 zakodiran javni del digitalnega potrdila.</param>
        /// <param name="virCertifikata">Vir certifikatov za prijavo</param>
        /// <param name="institucija">XML zapis institucije v imenu katere dostopamo do informacijske hrbtenice.</param>
        /// <returns>Status izvedbe</returns>
        public string LoginXML(string b64EncodedCertPublicKey, string virCertifikata, string institucija)
        {
            try
            {
                // An empty or unknown certificate source name falls back to WindowsStore instead
                // of failing. Matching is on the exact, case-sensitive enum member name.
                Model.Enum.S35VirCertifikata virCert = ToEnum(virCertifikata, Model.Enum.S35VirCertifikata.WindowsStore);
                Model.EHealthBase.Institucija inst = SerializationHelper
                    .Deserialize<Model.EHealthBase.Institucija>(institucija);
                Model.Odgovor odg = Login(b64EncodedCertPublicKey, virCert, inst);
                return SerializationHelper.Serialize(odg);
            }
            catch (Exception ex)
            {
                throw new Model.Izjeme.SplosnaIzjema(ex.Message);
            }
        }

        /// <summary>
        /// Metoda za odjavo z informacijske hrbtenice, serializacijski vmesnik
        /// </summary>
        /// <returns>Status izvedbe</returns>
        public string LogoutXML()
        {
            try
            {
                return SerializationHelper.Serialize(Logout());
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
                throw new Model.Izjeme.SplosnaIzjema(ex.Message);
            }
        }

        /// <summary>
        /// Metoda za konfiguriranje okolja v katerem se javljamo na MileTra, serializacijski vmesnik
        /// </summary>
        public string KonfigurirajOkoljeXML(string okolje)
        {
            try
            {
                return SerializationHelper.Serialize(KonfigurirajOkolje(okolje));
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
                throw new Model.Izjeme.SplosnaIzjema(ex.Message);
            }
        }

        /// <summary>
        /// Metoda za konfiguriranje delovanja knjižnice, serializacijski vmesnik
        /// </summary>
        /// <param name="konfiguracija">Konfiguracija delovanja knjižnice.</param>
        /// <returns>Status izvedbe</returns>
        public string KonfigurirajXML(string konfiguracija)
        {
            try
            {
                return SerializationHelper.Serialize(Konfiguriraj(konfiguracija));
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
                throw new Model.Izjeme.SplosnaIzjema(ex.Message);
            }
        }

        /// <summary>
        /// Metoda za pridobivanje digitalnega potrdila (grafični vmesnik uporabniku izbire potrdila znotraj Windows trgovine). Serializacijski vmesnik.
        /// </summary>
        /// <returns>Odgovor z Base64 kodirano vrednostjo izbranega digitalnega potrdila.</returns>
        public string IzbiraCertifikataXML()
        {
            try
            {
                return SerializationHelper.Serialize(IzbiraCertifikata());
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
                throw new Model.Izjeme.SplosnaIzjema(ex.Message);
            }
        }

        // Pomožne metode

        /// <summary>
        /// Metoda za transformacijo v enumerator
        /// </summary>
        /// <param name="strEnumValue">String podatek za pretvorbo</param>
        /// <param name="defaultValue">Enumerator default vrednost</param>
        /// <returns>Transformiran enumerator</returns>
        protected static TEnum ToEnum<TEnum>(string strEnumValue, TEnum defaultValue)
        {
            // Enum.IsDefined on a string compares it case-sensitively against member names, so
            // "windowsstore" or a numeric string gives the default value, while Enum.Parse below
            // could have accepted them. This check also means Parse cannot throw for a non-empty
            // value.
            if (String.IsNullOrEmpty(strEnumValue) || !Enum.IsDefined(typeof(TEnum), strEnumValue))
            {
                return defaultValue;
            }

            return (TEnum)Enum.Parse(typeof(TEnum), strEnumValue);
        }
    }


}
