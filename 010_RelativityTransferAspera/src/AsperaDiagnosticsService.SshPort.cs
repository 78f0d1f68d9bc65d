/*
 * Tests the Aspera server's SSH port by opening a TCP connection within a timeout and records the
 * outcome on the shared check result. Success marks the result supported. Any failure other than
 * cancellation marks it unsupported, with a message chosen by the socket error code.
 */
namespace Relativity.Transfer.Aspera
{
	using System;
	using System.Globalization;
	using System.Net.Sockets;
	using System.Threading;

	using Relativity.Transfer.Aspera.Resources;

	internal partial class AsperaDiagnosticsService
	{
		/// <summary>
		/// Connects to the Aspera server's SSH (TCP) port; success leaves the result supported for the UDP check that follows.
		/// </summary>
		private void TestSshPort(SupportCheckResult result, CancellationToken token)
		{
			// Cancellation returns at once and leaves the result untouched.
			if (token.IsCancellationRequested)
			{
				return;
			}

			Uri hostName = this.asperaCredential.Host;
			int tcpPort = this.configuration.TcpPort;
			this.LogInformation(string.Format("Preparing to verify the Aspera SSH port ['{0}'] on the '{1}' Aspera server...", tcpPort, hostName));
			using (TcpClient tcpClient = new TcpClient())
			{
				try
				{
					// The wait is in milliseconds, so a MaxTimeoutSeconds of 30 gives 30000. A
					// false return means the connect timed out, and it is turned into a TimedOut
					// socket error so it gets the host-or-server-down message.
					if (!tcpClient.ConnectAsync(hostName.DnsSafeHost, tcpPort).Wait(this.MaxTimeoutSeconds * 1000, token))
					{
						throw new SocketException((int)SocketError.TimedOut);
					}

					result.IsSupported = true;
					this.LogInformation(string.Format("Successfully verified the Aspera SSH port ['{0}'] on the '{1}' Aspera server.", tcpPort, hostName));
				}
				catch (Exception ex) when (!(ex is OperationCanceledException))
				{
					// A failed connect task throws an AggregateException, so the inner exception
					// is checked as well. With no socket error the switch sees null and uses the
					// default port message.
					SocketException socketException = ex as SocketException ?? ex.InnerException as SocketException;
					this.LogError(string.Format("Failed to verify the Aspera SSH port ['{0}'] on the '{1}' Aspera server.", tcpPort, hostName), ex);
					result.IsSupported = false;
					switch (socketException?.SocketErrorCode)
					{
						case SocketError.ConnectionRefused:
							result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionFailedInvalidPortOrBlockedMessage, tcpPort);
							break;
						case SocketError.HostNotFound:
						case SocketError.TimedOut:
							result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionFailedInvalidPortOrHostOrServerDownMessage, tcpPort, hostName);
							break;
						default:
							result.ErrorMessage = string.Format(CultureInfo.CurrentCulture, AsperaStrings.AsperaTestConnectionFailedSshPortMessage, tcpPort);
							break;
					}
				}
			}
		}
	}
}
