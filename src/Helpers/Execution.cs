/*
 * Runs a service operation and turns its outcome into a response object derived from Odgovor, so
 * exceptions don't escape to the caller. ExecuteAndHandleErrors creates the response, runs an
 * optional precondition and then the action, marks success, and passes the result to a completion
 * callback. The project's exception types, and any other exception, each become an error or cancel
 * status with one message entry, and are logged. The helper methods turn codes carried in SOAP
 * fault messages into Slovenian texts or into the codes used in responses, and a shared stopwatch
 * is exposed for timing.
 */
using Bravinex.eHealthPlatform.IK.Model.Izjeme;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Web;
using System.Web.Services.Protocols;

namespace Bravinex.eHealthPlatform.IK.Helpers
{
    using Enum = Bravinex.eHealthPlatform.IK.Model.Enum;
    using log4net;
    using Bravinex.eHealthPlatform.IK.Model;

    internal class Execution
    {
        /// <summary>
        /// Logger for this class, obtained through Logger for the declaring type of the static
        /// initializer, which is Execution. Every handler below logs through it.
        /// </summary>
        private static readonly ILog Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Calls run in this order: preCondition if given, then akcija, then onComplete with
        /// akcija's result and the response already marked OK. An exception from any of the three
        /// lands in the catches below, so the caller gets a response instead of an exception,
        /// except when creating TOdgovor itself throws.
        /// </summary>
        internal static TOdgovor ExecuteAndHandleErrors<TOdgovor>(Func<object> akcija, Action<object, TOdgovor> onComplete, Action preCondition = null)
            where TOdgovor : Odgovor
        {
            // TOdgovor needs a public parameterless constructor. Creation runs before the try, so
            // if it throws, the exception reaches the caller unhandled.
            TOdgovor izhodniParametri = Activator.CreateInstance(typeof(TOdgovor)) as TOdgovor;

            try
            {
                // If this check trips, the ArgumentException goes to the general catch. That catch
                // skips filling the null response and only logs, so the method returns null.
                if (izhodniParametri == null)
                {
                    throw new ArgumentException("Napačen tip izhodnega parametra (odgovor) za izvedbo operacije.");
                }

                if (preCondition != null)
                {
                    preCondition();
                }

                var result = akcija();

                // Byte array results are left out of the debug log, so binary payloads are not
                // written there. Null results are skipped as well.
                if ((result != null) && (result.GetType() != typeof(Byte[])))
                {
                    Log.Debug(new object[] { result });
                }

                // Set before onComplete, so the callback sees OK and may change it. If onComplete
                // throws, a catch below overwrites this with an error status.
                izhodniParametri.Status = Enum.S11StatusOperacije.OK;

                onComplete(result, izhodniParametri);
            }
            catch (KomunikacijskaIzjema kIzv)
            {
                // Communication failures give one message with the exception's text and entity id
                // but no Sifra code, unlike the two handlers below.
                izhodniParametri.Status = Enum.S11StatusOperacije.Napaka;

                izhodniParametri.SeznamSporocil = new[] { new Sporocilo()
                                                          {
                                                              Status = Enum.S11StatusOperacije.Napaka,
                                                              Opis = kIzv.Message,
                                                              Id = kIzv.EntityId
                                                          } };

                kIzv.LogExceptionDetails(Log);
            }
            catch (VlogaIzjema vIzv)
            {
                // Only the exact, case-sensitive code "SignatureCanceled" yields Preklicano; any
                // other code, null included, yields Napaka. The message copies that status and
                // keeps the code in Sifra.
                izhodniParametri.Status = (vIzv.Code == "SignatureCanceled") ? Enum.S11StatusOperacije.Preklicano : Enum.S11StatusOperacije.Napaka;
                izhodniParametri.SeznamSporocil = new[] { new Sporocilo()
                                                          {
                                                              Status = izhodniParametri.Status,
                                                              Opis = vIzv.Message,
                                                              Id = vIzv.EntityId,
                                                              Sifra = vIzv.Code
                                                          } };

                vIzv.LogExceptionDetails(Log);
            }
            catch (SplosnaIzjema sIzv)
            {
                // Same status mapping and message shape as for VlogaIzjema.
                izhodniParametri.Status = (sIzv.Code == "SignatureCanceled") ? Enum.S11StatusOperacije.Preklicano : Enum.S11StatusOperacije.Napaka;

                izhodniParametri.SeznamSporocil = new[] { new Sporocilo()
                                                          {
                                                              Status = izhodniParametri.Status,
                                                              Opis = sIzv.Message,
                                                              Id = sIzv.EntityId,
                                                              Sifra = sIzv.Code
                                                          } };

                sIzv.LogExceptionDetails(Log);
            }
            catch (Exception ex)
            {
                // Catches everything else, including failures of the precondition, the action or
                // onComplete. The message wraps ex.Message and attaches every message of the
                // inner-exception chain, plus SOAP detail text, through GetExceptionDetailsList.
                if (izhodniParametri != null)
                {
                    izhodniParametri.Status = Enum.S11StatusOperacije.Napaka;
                    izhodniParametri.SeznamSporocil = new[] { new Sporocilo()
                                                              {
                                                                  Status = Enum.S11StatusOperacije.Napaka,
                                                                  Opis = String.Format("Notranja napaka IK ({0}). Preverite dnevnik napak.", ex.Message),
                                                                  SeznamPodrobnostiNapake = ex.GetExceptionDetailsList().ToArray()
                                                              } };
                }

                // Logged even when the response is null, at error level and with the stack trace.
                ex.LogExceptionDetails(Log);
            }

            return izhodniParametri;
        }

        #region Pomožne metode

        /// <summary>
        /// Maps the code at the start of a COS SOAP fault message to a fixed Slovenian text. A
        /// message without a code, or with a code not listed here such as "3004", gives
        /// String.Empty rather than null.
        /// </summary>
        internal static string GetCOSExceptionMessage(SoapException ex)
        {
            string cosExceptionCode = GetCOSExceptionCode(ex);
            if (cosExceptionCode != null)
            {
                switch (cosExceptionCode)
                {
                    case "0":
                        return "Neznana napaka na strežniku";
                    case "1":
                        return "Komunikacijska napaka na strežniku.";
                    case "1001":
                        return "XML zahteva na strežnik ni pravilno oblikovana.";
                    case "1002":
                        return "Storitev na strežniku ni na voljo.";
                    case "2":
                        return "Napaka pri validaciji podatkov.";
                    case "2001":
                        return "Zahtevano polje je prazno.";
                    case "2002":
                        return "Oblika vhodnega podatka je napačna.";
                    case "3":
                        return "Napaka, povezana z omejitvijo izbrane zdravstvene storitve.";
                    case "3001":
                        return "Zdravstvena storitev se izvaja samo na pacientih določenega spola.";
                    case "3002":
                        return "Zdravstvena storitev se izvaja samo za določene diagnoze.";
                    case "3003":
                        return "Pacient je premlad ali prestar za izbrano zdravstveno storitev.";
                }
            }

            return String.Empty;
        }

        internal static string GetCOSExceptionCode(SoapException ex)
        {
            // Worked example: "0 - Neznana napaka na strežniku." splits on '-' into "0 " and the
            // rest, and TrimEnd leaves "0". A message with no '-' returns null. Only trailing
            // spaces are removed, so the code must start the message.
            if (!String.IsNullOrEmpty(ex.Message))
            {
                // npr. '0 - Neznana napaka na strežniku.'
                string[] items = ex.Message.Split('-');
                if (items.Length > 1)
                {
                    return items[0].TrimEnd(' ');
                }
            }

            return null;
        }

        /// <summary>
        /// Turns a COS code into the symbolic code used in responses, e.g. "3003" becomes
        /// "COS_AgeRestriction". Unlisted codes pass through unchanged, while null and empty input
        /// both give null.
        /// </summary>
        internal static string ConvertCOSExceptionCodeToIKCode(string cosCode)
        {
            if (!String.IsNullOrEmpty(cosCode))
            {
                switch (cosCode)
                {
                    case "0":
                        return "COS_GeneralError";
                    case "0008":
                        return "COS_PermissionError";
                    case "1":
                        return "COS_CommunicationError";
                    case "1001":
                        return "COS_XMLSchemaError";
                    case "1002":
                        return "COS_CommunicationServiceNotAvailable";
                    case "1003":
                        return "COS_IHCommunicationServiceNotAvailable";
                    case "2":
                        return "COS_DataValidationError";
                    case "2001":
                        return "COS_RequiredFieldEmpty";
                    case "2002":
                        return "COS_DataFormatError";
                    case "3":
                        return "COS_MedicalDataValidationError";
                    case "3001":
                        return "COS_GenderRestriction";
                    case "3002":
                        return "COS_DiagnosisRestriction";
                    case "3003":
                        return "COS_AgeRestriction";
                    case "3004":
                        return "COS_EOrderingNotAllowed";
                    case "3005":
                        return "COS_EOrderingUrgencyCodeNotAllowed";
                    case "3006":
                        return "COS_MedicalProcedureNotActive";
                    case "3007":
                        return "COS_InvalidReferralStatus";
                    case "3008":
                        return "COS_InvalidAppointmentStatus";
                    case "3009":
                        return "COS_InvalidAppointmentMedicalFacility";
                    case "3010":
                        return "COS_EOrderingAfterFirstRealisationNotAllowed";

                    default:
                        return cosCode;
                }
            }

            return null;
        }

        /// <summary>
        /// Renames two server fault codes. Every other value, null included, is returned as given,
        /// because a null switch value falls to default.
        /// </summary>
        internal static string MapServerFaultCode(string faultCode)
        {
            switch (faultCode)
            {
                case "DATA_27":
                    return "DocumentAlreadyRevoked";
                case "DATA_22":
                    return "RevokeNotAllowed";
                default:
                    return faultCode;
            }
        }

        #endregion

        /// <summary>
        /// A single static Stopwatch, so all code that uses it starts, stops and reads the same
        /// timer.
        /// </summary>
        public static readonly Stopwatch ConnectionStopwatch = new Stopwatch();
    }
}
