/*
 * Runs ActivationServer.exe on a free loopback port and checks that activation is refused. It
 * checks this through the synchronous LicenseActivator and through the event-based
 * ActivationSoapClient, with the fault text carrying the byte count sent. It then expects a
 * WebException once nothing listens on the port.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Web.Services.Protocols;
using Xunit;

namespace LicenseKeys.Tests
{
	public class ActivationTests
	{
		/// <summary>
		/// Binding to port 0 lets the OS choose an unused port. The listener is stopped so that the
		/// server can take that port.
		/// </summary>
		private static int FreePort()
		{
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		[Fact]
		public void TheActivationServerRefusesTheLicenseItWasSent()
		{
			int port = FreePort();
			string url = "http://127.0.0.1:" + port + "/";
			var server = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActivationServer.exe"), port.ToString())
			{
				UseShellExecute = false,
				RedirectStandardOutput = true
			});
			try
			{
				// The server writes its first line after its listener starts, so reading that line
				// first means no request is sent too early.
				server.StandardOutput.ReadLine();

				var refusal = Assert.Throws<SoapException>(() => new KeyedLicenseProvider.LicenseActivator(url).Activate(new byte[12]));
				Assert.Contains("refused", refusal.Message);
				Assert.Contains("12 license bytes", refusal.Message);

				var client = new KeyedLicenseProvider.ActivationSoapClient(url);
				KeyedLicenseProvider.ActivateCompletedEventArgs completed = null;
				var done = new ManualResetEvent(false);
				client.ActivateCompleted += (sender, e) =>
				{
					completed = e;
					done.Set();
				};
				client.ActivateAsync(new byte[5]);
				Assert.True(done.WaitOne(30000));
				Assert.IsType<SoapException>(completed.Error);
				Assert.Contains("5 license bytes", completed.Error.Message);
				// Reading Result after a failure throws TargetInvocationException, which wraps the
				// same error object.
				Assert.Same(completed.Error, Assert.Throws<TargetInvocationException>(() => completed.Result()).InnerException);
			}
			finally
			{
				server.Kill();
			}

			Assert.Throws<WebException>(() => new KeyedLicenseProvider.LicenseActivator("http://127.0.0.1:" + FreePort() + "/").Activate(new byte[1]));
		}
	}
}
