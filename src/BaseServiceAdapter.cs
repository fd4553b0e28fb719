using System;
using System.Reflection;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using static Bravinex.eHealthPlatform.IK.Helpers.Execution;
using Bravinex.eHealthPlatform.IK.Services;

namespace Bravinex.eHealthPlatform.IK
{
	#region Class BaseServiceAdapter

	/// <summary>
	/// Base adapter for all services.
	/// </summary>
	public class BaseServiceAdapter<T> where T : System.Web.Services.Protocols.HttpWebClientProtocol, ISecurityHeader<SecurityToken>
	{
		#region Fields (2)

		/// <summary>
		/// Setting _ws directly bypasses the restart of the stopwatch in the ws setter.
		/// </summary>
		protected T _ws = null;

		private static readonly log4net.ILog Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion Fields

		#region Properties (1)

		/// <summary>
		/// Every read acts as an activity tick. When more than 75 seconds have passed since the
		/// last access, pooled connections are dropped before the client is handed out, so the next
		/// call opens a new TLS channel.
		/// </summary>
		protected T ws
		{
			get
			{
				if (ConnectionStopwatch.IsRunning)
				{
					Log.Debug("TIMEOUT TEST ElapsedMS = " + ConnectionStopwatch.ElapsedMilliseconds);

					if (ConnectionStopwatch.ElapsedMilliseconds > 75000)
					{
						CloseUnderlyingConnections();
						// The restart here is repeated on the next line, which is harmless because
						// Reset comes first.
						RestartConnectionStopwatch();
					}

					RestartConnectionStopwatch();
				}

				return _ws;
			}
			set
			{
				_ws = value;

				if (ConnectionStopwatch.IsRunning)
				{
					RestartConnectionStopwatch();
				}
			}
		}

		#endregion Properties

		#region Methods (3)

		/// <summary>
		/// The stopwatch runs only while a client exists; with a null _ws it stays stopped, and ws
		/// then stops checking for the timeout.
		/// </summary>
		protected void RestartConnectionStopwatch()
		{
			Log.Debug("TIMEOUT TEST Resetting stopwatch...");

			// Reset stop watch.
			ConnectionStopwatch.Reset();

			if (_ws != null)
			{
				Log.Debug("TIMEOUT TEST Restarting stopwatch...");

				// Restart stop watch.
				ConnectionStopwatch.Start();
			}
		}

		protected void CloseUnderlyingConnections()
		{
			Log.Debug("TIMEOUT TEST Closing underlying connections...");

			// Close connection group for the service - this forces the client to create a new HTTP connection including a new SSL/TLS channel - thereby forcing a recycle of the server key credentials.
			if (_ws != null)
			{
				Log.Debug("TIMEOUT TEST Searching service point...");

				ServicePoint ourServicePoint = ServicePointManager.FindServicePoint(new Uri(_ws.Url));

				if (ourServicePoint != null)
				{
					Log.Debug("TIMEOUT  TEST Service point found, do it...");

					// Close outgoing HTTP connections.
					ourServicePoint.CloseConnectionGroup(_ws.ConnectionGroupName);

					Log.Debug("TIMEOUT TEST Service point found, do it all...");

					// Closing the connection group alone is not sufficient,
					// so all connection groups are released through the
					// non-public ReleaseAllConnectionGroups method.
					try
					{
						// Reflection on a non-public framework method; if that method is absent or
						// throws, the error is only logged.
						ourServicePoint.GetType().GetMethod("ReleaseAllConnectionGroups", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ourServicePoint, null);
					}
					catch
					{
						Log.Error("TIMEOUT TEST Service point found, do it all...failed!");
					}

					Log.Debug("TIMEOUT TEST Service point found, do it...done");
				}
			}
		}

		/// <summary>
		/// Reading ws here counts as access and may close stale connections before
		/// reinitialisation.
		/// </summary>
		public void InitConnection(X509Certificate2 certificate, CookieContainer cookieContainer)
		{
			Log.Debug("Entering method...");

			ws.ClientCertificates.Clear();

			ws.InitConnection(certificate, cookieContainer);

			int timeout = 60000;

			// The fixed 60000 always falls within the 5 to 300 second window, so the timeout is
			// always applied.
			if (timeout > 5000 && timeout < 300000)
				ws.Timeout = timeout;
		}

		#endregion Methods
	}

	#endregion
}
