/*
 * Lets code in a remote session call the Operations of the user's own computer through files in a
 * shared folder. A transparent proxy turns each contract call into a request file and polls for
 * the answer file until a configured deadline. On the user's computer, OperationsFolderServer
 * polls its folder on a timer, runs each unanswered request through Answer against the real
 * Operations object, and writes the reply. Both sides share Read, Write, the message version and
 * ArgumentsSerializer, so the two ends serialize alike.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Xml;
using Bravinex.eHealthPlatform.IK.Konfiguracija;
using Bravinex.eHealthPlatform.IK.Model.Izjeme;
using log4net;

namespace Bravinex.eHealthPlatform.IK.IKServer {
    /// <summary>
    /// Remote work: in a remote session, the Operations of the user's own computer, reached through
    /// the shared folder (OddaljenaMapa here, LokalnaMapa on the user's computer). A call is the
    /// request file "{id}.{application}.zahteva", answered by "{id}.{application}.odgovor" beside it.
    /// Both are SOAP messages: the action names the application and the operation, the body holds
    /// the arguments or the return value (DataContractSerializer), and a fault carries an error.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class OperationsFolderProxy : RealProxy {
        internal const string RequestExtension = ".zahteva";
        internal const string AnswerExtension = ".odgovor";
        /// <summary>
        /// The proxy's wait loop and the server's timer both use this interval.
        /// </summary>
        internal const int PollMilliseconds = 50;
        private const string Namespace = "urn:Bravinex.eHealthPlatform.IK";
        private static readonly MessageVersion Version = MessageVersion.Soap12WSAddressing10;
        /// <summary>
        /// Goes into every file name and action, so a server only picks up requests for its own
        /// application.
        /// </summary>
        private readonly Model.Application application;

        private OperationsFolderProxy(Type contract, Model.Application application) : base(contract) {
            this.application = application;
        }

        /// <summary>
        /// One proxy for any of the IOperations* contracts.
        /// </summary>
        public static T Create<T>(Model.Application application) where T : class {
            // Every method called on the returned object arrives in Invoke.
            return (T)new OperationsFolderProxy(typeof(T), application).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg) {
            var call = (IMethodCallMessage)msg;
            var method = (MethodInfo)call.MethodBase;
            // Each call gets a fresh GUID in "N" form, 32 hex digits, so concurrent calls never
            // share a file. The request is named {guid}.{application}.zahteva.
            string file = Path.Combine(IKConfig.Konfiguracija.OddaljenaMapa, Guid.NewGuid().ToString("N") + "." + application);
            // The action ends in the method name, which Answer uses to look the method up again.
            Write(Message.CreateMessage(Version, Namespace + "/" + application + "/" + method.Name, call.Args, ArgumentsSerializer(method)),
                file + RequestExtension);

            // CakajNaOdgovor is in milliseconds. For example, 5000 gives about 100 checks at the
            // 50 ms poll interval.
            DateTime deadline = DateTime.Now.AddMilliseconds(IKConfig.Konfiguracija.CakajNaOdgovor);
            while (!File.Exists(file + AnswerExtension)) {
                if (DateTime.Now > deadline) {
                    // Deleting the request stops the server from answering it later. The caller
                    // gets the SplosnaIzjema thrown.
                    File.Delete(file + RequestExtension);
                    return new ReturnMessage(new SplosnaIzjema($"Računalnik uporabnika ni odgovoril v {IKConfig.Konfiguracija.CakajNaOdgovor} ms.",
                        ErrorCodes.RemoteFileTimeout, string.Empty), call);
                }
                Thread.Sleep(PollMilliseconds);
            }

            Message answer = Read(file + AnswerExtension);
            if (IKConfig.Konfiguracija.IzbrisiDatotekoPoBranju) {
                File.Delete(file + AnswerExtension);
            }
            // Only the fault's reason text reaches the caller, as a new SplosnaIzjema.
            if (answer.IsFault) {
                return new ReturnMessage(new SplosnaIzjema(MessageFault.CreateFault(answer, int.MaxValue).Reason.GetMatchingTranslation().Text), call);
            }
            // A void method's answer has an empty body. Otherwise the body is read with the same
            // return-type serializer that Answer wrote it with.
            object result = method.ReturnType == typeof(void) ? null : new DataContractSerializer(method.ReturnType).ReadObject(answer.GetReaderAtBodyContents());
            // No out arguments are passed back, so ref and out parameters get no values.
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }

        internal static DataContractSerializer ArgumentsSerializer(MethodInfo method) {
            // The parameter types are the known types of the object[]. Both sides must build this
            // from the same MethodInfo, or reading fails.
            return new DataContractSerializer(typeof(object[]), method.GetParameters().Select(p => p.ParameterType));
        }

        internal static Message Read(string file) {
            // Maximum quotas and header size keep the reader limits from rejecting large messages.
            return Message.CreateMessage(XmlDictionaryReader.CreateTextReader(File.ReadAllBytes(file), XmlDictionaryReaderQuotas.Max), int.MaxValue, Version);
        }

        /// <summary>
        /// The file appears whole: it is written under another name, then renamed.
        /// </summary>
        internal static void Write(Message message, string file) {
            // The other side polls for the final name only. Writing to .tmp and then moving means
            // it never reads a half-written file.
            using (Stream stream = File.Create(file + ".tmp"))
            using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateTextWriter(stream)) {
                message.WriteMessage(writer);
            }
            File.Move(file + ".tmp", file);
        }

        /// <summary>
        /// The answer to a request, through the given Operations object; an error becomes a fault.
        /// </summary>
        internal static Message Answer(Message request, Type contract, object operations) {
            // The answer's action is the request's action with "Response" appended.
            string action = request.Headers.Action + "Response";
            try {
                // The method name is the action's text after its last '/'.
                MethodInfo method = contract.GetMethod(request.Headers.Action.Substring(request.Headers.Action.LastIndexOf('/') + 1));
                object[] arguments = (object[])ArgumentsSerializer(method).ReadObject(request.GetReaderAtBodyContents());
                object result = method.Invoke(operations, arguments);
                return method.ReturnType == typeof(void) ? Message.CreateMessage(Version, action)
                    : Message.CreateMessage(Version, action, result, new DataContractSerializer(method.ReturnType));
            }
            catch (Exception e) {
                // method.Invoke wraps the target's exception in TargetInvocationException.
                // Unwrapping it keeps the real message for the fault.
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                return Message.CreateMessage(Version, MessageFault.CreateFault(FaultCode.CreateReceiverFaultCode("Napaka", Namespace),
                    cause.Message), action);
            }
        }
    }

    /// <summary>
    /// On the user's computer: answers the requests for one application that appear in LokalnaMapa
    /// through that application's Operations object, from Login until Logout (Dispose).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class OperationsFolderServer : IDisposable {
        private static readonly ILog Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Read once, so a later change to LokalnaMapa does not move a running server.
        /// </summary>
        private readonly string folder = IKConfig.Konfiguracija.LokalnaMapa;
        private readonly string pattern;
        private readonly Type contract;
        private readonly object operations;
        private readonly Timer timer;
        /// <summary>
        /// Set to 1 while a Poll pass runs and to 0 when it ends.
        /// </summary>
        private int busy;

        private OperationsFolderServer(Model.Application application, Type contract, object operations) {
            pattern = "*." + application + OperationsFolderProxy.RequestExtension;
            this.contract = contract;
            this.operations = operations;
            // The due time of 0 makes the first poll start at once, then every 50 ms.
            timer = new Timer(Poll, null, 0, OperationsFolderProxy.PollMilliseconds);
        }

        /// <summary>
        /// Null where nothing is to be answered: a failed login, remote work off, a remote session
        /// or no LokalnaMapa.
        /// </summary>
        public static OperationsFolderServer Start<T>(Model.Application application, T operations, Model.Odgovor login) where T : class {
            // The server answers only after a successful login, with remote work on, outside a
            // remote session, and with a LokalnaMapa set.
            if (login.Status != Model.Enum.S11StatusOperacije.OK || !IKConfig.Konfiguracija.OmogociOddaljenoDelo || OperationsHelper.RunningRemote() ||
                string.IsNullOrEmpty(IKConfig.Konfiguracija.LokalnaMapa)) {
                return null;
            }
            return new OperationsFolderServer(application, typeof(T), operations);
        }

        private void Poll(object state) {
            // Timer callbacks can overlap when a pass takes longer than 50 ms. A second callback
            // returns at once instead of answering the same files twice.
            if (Interlocked.Exchange(ref busy, 1) == 1) {
                return;
            }
            try {
                foreach (string request in Directory.GetFiles(folder, pattern)) {
                    string answer = Path.ChangeExtension(request, OperationsFolderProxy.AnswerExtension);
                    // When read files are kept, the request stays in the folder. An existing
                    // answer marks it as done.
                    if (!File.Exists(answer)) {
                        Message message = OperationsFolderProxy.Read(request);
                        if (IKConfig.Konfiguracija.IzbrisiDatotekoPoBranju) {
                            File.Delete(request);
                        }
                        // Answer turns call errors into faults itself. A read or write failure
                        // ends this pass in the catch below, and any remaining requests are tried
                        // on the next tick.
                        OperationsFolderProxy.Write(OperationsFolderProxy.Answer(message, contract, operations), answer);
                    }
                }
            }
            catch (Exception e) {
                Log.Error("Napaka pri odgovoru oddaljenemu delu.", e);
            }
            finally {
                // Frees the flag for the next tick even after an error.
                Volatile.Write(ref busy, 0);
            }
        }

        public void Dispose() {
            // Stops further polls. A pass already running can still finish.
            timer.Dispose();
        }
    }
}
