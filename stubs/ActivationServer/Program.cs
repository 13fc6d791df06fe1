// Stand-in for the activation server, the licence server behind ActivationSoapClient, which is not
// part of this source. It takes the SOAP 1.1 Activate request on 127.0.0.1 at the port given as its
// argument and, being a licence server stand-in, always refuses: every answer is a SOAP fault that
// says how many license bytes it received, or why it could not read the request.
using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace ActivationServer
{
	internal static class Program
	{
		private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

		private static readonly XNamespace Service = "http://tempuri.org/";

		private static void Main(string[] args)
		{
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
			listener.Start();
			Console.WriteLine("Activation server stand-in listening on " + listener.Prefixes.First());
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				string faultCode = "soap:Client";
				string faultText;
				try
				{
					XElement license = XDocument.Load(context.Request.InputStream)
						.Descendants(Service + "Activate").Elements(Service + "license").FirstOrDefault();
					if (license == null)
					{
						faultText = "The request holds no Activate license element.";
					}
					else
					{
						byte[] data = Convert.FromBase64String(license.Value);
						faultCode = "soap:Server";
						faultText = "Activation refused: received " + data.Length + " license bytes.";
					}
				}
				catch (XmlException exception)
				{
					faultText = "The request is not readable XML: " + exception.Message;
				}
				catch (FormatException)
				{
					faultText = "The license is not valid Base64.";
				}
				Console.WriteLine(faultText);
				Refuse(context.Response, faultCode, faultText);
			}
		}

		/// <summary>
		/// Answers with a SOAP 1.1 fault. The empty detail element marks it as a fault of the body, not
		/// of a header.
		/// </summary>
		private static void Refuse(HttpListenerResponse response, string faultCode, string faultText)
		{
			var envelope = new XDocument(new XElement(Soap + "Envelope",
				new XAttribute(XNamespace.Xmlns + "soap", Soap),
				new XElement(Soap + "Body",
					new XElement(Soap + "Fault",
						new XElement("faultcode", faultCode),
						new XElement("faultstring", faultText),
						new XElement("detail")))));
			byte[] body = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
			response.StatusCode = 500;
			response.ContentType = "text/xml; charset=utf-8";
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}
}
