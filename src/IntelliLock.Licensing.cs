using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace LicenseKeys
{
    internal partial class KeyedLicenseProvider : LicenseProvider
    {
        internal partial class LicenseData
        {
            internal bool LoadLicense(byte[] data)
            {
                try
                {
                    var memoryStream = new MemoryStream(data);
                    var binaryReader = new BinaryReader(memoryStream);
                    memoryStream.Position = 0L;

                    int signatureLength = binaryReader.ReadInt32();
                    var signature = binaryReader.ReadBytes(signatureLength);

                    var licenseBytes = binaryReader.ReadBytes((int)(memoryStream.Length - 4L - signature.Length));

                    binaryReader.Close();
                    var licenseText = Encoding.Unicode.GetString(licenseBytes, 0, licenseBytes.Length);

                    e4usRtl3U.Clear();
                    CustomSettings.Clear();

                    string[] array = licenseText.Split('|');

                    for (int i = 0; i < array.Length / 2; i++)
                    {
                        var key = array[i * 2];

                        switch (key)
                        {
                            case "icwl": IsEnabled = ParseBool(array[i * 2 + 1]); continue;
                            case "efwah": IsActivated = ParseBool(array[i * 2 + 1]); continue;
                            case "ack": ProductName = DecodeString(array[i * 2 + 1]); continue;
                            case "edboh": AllowOffline = ParseBool(array[i * 2 + 1]); continue;
                            case "eeot": ShowReminder = ParseBool(array[i * 2 + 1]); continue;
                            case "wolvt": IsTrial = ParseBool(array[i * 2 + 1]); continue;
                            case "trnm": ShowNag = ParseBool(array[i * 2 + 1]); continue;
                            case "rctg": AllowNetwork = ParseBool(array[i * 2 + 1]); continue;
                            case "ndtb": RequireRegistration = ParseBool(array[i * 2 + 1]); continue;
                            case "iudaf": AllowCopy = ParseBool(array[i * 2 + 1]); continue;
                            case "iwwvh": BringToFront = ParseBool(array[i * 2 + 1]); continue;
                            case "kcf": ShowSplash = ParseBool(array[i * 2 + 1]); continue;
                            case "fttbk": LicenseeName = DecodeString(array[i * 2 + 1]); continue;
                            case "if4mm": CheckHardware = ParseBool(array[i * 2 + 1]); continue;
                            case "ndj0z": LogUsage = ParseBool(array[i * 2 + 1]); continue;
                            case "mglml": IsDebugMode = ParseBool(array[i * 2 + 1]); continue;
                            case "c3FLz": AllowExport = ParseBool(array[i * 2 + 1]); continue;
                            case "fk2ji": ProductKey = DecodeString(array[i * 2 + 1]); continue;
                            case "upho0": ContactEmail = DecodeString(array[i * 2 + 1]); continue;
                            case "efgpi6": MaxUsers = ParseInt(array[i * 2 + 1]); continue;
                            case "hsd2a": MaxDays = ParseInt(array[i * 2 + 1]); continue;
                            case "hsfma": IsLocked = ParseBool(array[i * 2 + 1]); continue;
                            case "epolri": IsInvalid = ParseBool(array[i * 2 + 1]); continue;
                            case "eloebg": GraceDays = ParseInt(array[i * 2 + 1]); continue;
                            case "eaoznf": IsCorrupt = ParseBool(array[i * 2 + 1]); continue;
                            case "eaoznidr": ExpiryDate = ParseDate(array[i * 2 + 1]); continue;
                            case "edagi": IsTampered = ParseBool(array[i * 2 + 1]); continue;
                            case "ebgixie": MaxRuns = ParseInt(array[i * 2 + 1]); continue;
                            case "omg5h2s": IsExpired = ParseBool(array[i * 2 + 1]); continue;
                            case "mgu2ra": RunCount = ParseInt(array[i * 2 + 1]); continue;
                            case "ltei5d": IsBlocked = ParseBool(array[i * 2 + 1]); continue;
                            case "Mcfvi": MaxInstances = ParseInt(array[i * 2 + 1]); continue;
                            case "ejatea": IsRevoked = ParseBool(array[i * 2 + 1]); continue;
                            case "ecm5v": ReminderInterval = ParseInt(array[i * 2 + 1]); continue;
                            case "aw4cmc": IsValid = ParseBool(array[i * 2 + 1]); continue;
                            case "evg4s": esobUGJFG = ParseBool(array[i * 2 + 1]); continue;
                            case "wdgl": AllowVirtualMachine = ParseBool(array[i * 2 + 1]); continue;
                            case "ecwacw": AllowRemote = ParseBool(array[i * 2 + 1]); continue;
                            case "aey": ShowMessageBox = ParseBool(array[i * 2 + 1]); continue;
                            case "bool8p": NotifyUser = ParseBool(array[i * 2 + 1]); continue;
                            case "bP5Kul": AllowTrial = ParseBool(array[i * 2 + 1]); continue;
                            case "b6KXst": AllowExtensions = ParseBool(array[i * 2 + 1]); continue;
                            case "bxRayH": LogToFile = ParseBool(array[i * 2 + 1]); continue;
                            case "b2Ofh": AllowReport = ParseBool(array[i * 2 + 1]); continue;
                            case "bfwaCl": efev1GyGA = ParseBool(array[i * 2 + 1]); continue;
                            case "be0kA": AllowBackup = ParseBool(array[i * 2 + 1]); continue;
                            case "bldeSQ": AllowRestore = ParseBool(array[i * 2 + 1]); continue;
                            case "baZDsY": UseTimer = ParseBool(array[i * 2 + 1]); continue;
                            case "usy": SupportUrl = DecodeString(array[i * 2 + 1]); continue;
                            case "dacplc": CompanyName = DecodeString(array[i * 2 + 1]); continue;
                            case "aporS": PurchaseUrl = DecodeString(array[i * 2 + 1]); continue;
                            case "jbo": ActivationKey = DecodeString(array[i * 2 + 1]); continue;
                            case "dgyw10": ProductVersion = DecodeString(array[i * 2 + 1]); continue;
                            case "nctm": ProductEdition = DecodeString(array[i * 2 + 1]); continue;
                            case "pacjp": Signature = DecodeString(array[i * 2 + 1]); continue;
                            case "ewy": ExpiredMessage = DecodeString(array[i * 2 + 1]); continue;
                            case "fd2sa1": ActivationUrl = DecodeString(array[i * 2 + 1]); continue;
                            case "ffhds5": Comment = DecodeString(array[i * 2 + 1]); continue;
                            case "hsuw3": break;
                            default: continue;
                        }

                        string[] array2 = DecodeString(array[i * 2 + 1])
                                              .Split('|');

                        for (int j = 0;
                             j < array2.Length / 2;
                             j++)
                        {
                            CustomSettings.Add(
                                array2[j * 2].Replace("[PIPE_SYMBOL]", "|"),
                                array2[j * 2 + 1].Replace("[PIPE_SYMBOL]", "|"));
                        }
                    }

                    if (IsTampered || IsInvalid || IsExpired || IsBlocked || IsRevoked || IsCorrupt)
                        IsValid = false;
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }

            internal bool ParseBool(string value)
            {
                if (value == "true")
                    return true;
                return false;
            }

            internal int ParseInt(string value) => Convert.ToInt32(value);

            internal string DecodeString(string value)
            {
                if (value.Length != 0)
                {
                    var convertedBinary = Convert.FromBase64String(value);
                    return Encoding.Unicode.GetString(convertedBinary, 0, convertedBinary.Length).Trim();
                }
                return "";
            }

            internal DateTime ParseDate(string value)
            {
                var dateY = value.Substring(0, 4);
                var dateM = value.Substring(4, 2);
                var dateD = value.Substring(6, 2);
                return new DateTime(Convert.ToInt32(dateY), Convert.ToInt32(dateM), Convert.ToInt32(dateD));
            }
        }

        internal class LicenseActivator
        {
            private readonly ActivationSoapClient licenseClient;

            public LicenseActivator(string url) =>
                licenseClient = new ActivationSoapClient(url);

            public byte[] Activate(byte[] license) =>
                licenseClient.Activate(license);
        }

        [GeneratedCode("wsdl", "2.0.50727.42")]
        [DebuggerStepThrough()]
        [DesignerCategory("code")]
        [WebServiceBinding(Name = "ActivationServiceSoap", Namespace = "http://tempuri.org/")]
        internal class ActivationSoapClient : SoapHttpClientProtocol
        {
            private SendOrPostCallback activateCompletedCallback;

            private ActivateCompletedEventHandler activateCompletedHandler;

            public ActivationSoapClient(string url) => Url = url;

            public event ActivateCompletedEventHandler ActivateCompleted
            {
                add
                {
                    lock (this)
                    {
                        activateCompletedHandler = (ActivateCompletedEventHandler)Delegate.Combine(activateCompletedHandler, value);
                    }
                }
                remove
                {
                    lock (this)
                    {
                        activateCompletedHandler = (ActivateCompletedEventHandler)Delegate.Remove(activateCompletedHandler, value);
                    }
                }
            }

            [SoapDocumentMethod("http://tempuri.org/Activate", RequestNamespace = "http://tempuri.org/",
                ResponseNamespace = "http://tempuri.org/", Use = System.Web.Services.Description.SoapBindingUse.Literal,
                ParameterStyle = SoapParameterStyle.Wrapped)]
            [return: XmlElement(DataType = "base64Binary")]
            public byte[] Activate([XmlElement(DataType = "base64Binary")] byte[] license)
            {
                object[] results = Invoke("Activate", new object[]
                    {
                        license
                    });
                return (byte[])results[0];
            }

            public System.IAsyncResult BeginActivate(byte[] license, AsyncCallback callback, object asyncState) =>
                BeginInvoke("Activate", new object[] { license }, callback, asyncState);

            public byte[] EndActivate(System.IAsyncResult asyncResult)
            {
                object[] results = EndInvoke(asyncResult);
                return (byte[])results[0];
            }

            public void ActivateAsync(byte[] license) => ActivateAsyncWithToken(license, null);

            public void ActivateAsyncWithToken(byte[] license, object userState)
            {
                if (activateCompletedCallback == null)
                {
                    activateCompletedCallback = OnActivateCompleted;
                }

                InvokeAsync("Activate", new object[] { license }, activateCompletedCallback, userState);
            }

            private void OnActivateCompleted(object arg)
            {
                if (activateCompletedHandler != null)
                {
                    InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                    activateCompletedHandler(this, new ActivateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
                }
            }

            public void CancelActivate(object userState) => CancelAsync(userState);
        }

        [GeneratedCode("wsdl", "2.0.50727.42")]
        internal delegate void ActivateCompletedEventHandler(object sender, ActivateCompletedEventArgs e);

        [GeneratedCode("wsdl", "2.0.50727.42")]
        [DebuggerStepThrough()]
        [DesignerCategory("code")]
        internal class ActivateCompletedEventArgs : AsyncCompletedEventArgs
        {
            private object[] activateResults;

            internal ActivateCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) => activateResults = results;

            public byte[] Result()
            {
                RaiseExceptionIfNecessary();
                return (byte[])activateResults[0];
            }
        }

        internal class ExpirationHandler
        {
            internal static ExpirationHandler currentInstance;

            internal Timer expiryTimer;

            private readonly LicenseData licenseData;

            private readonly Assembly hostAssembly;

            public ExpirationHandler(LicenseData data, Assembly assembly)
            {
                hostAssembly = assembly;
                licenseData = data;
            }
            public void ReleaseInstance()
            {
                if (expiryTimer != null) expiryTimer.Dispose();
                currentInstance = null;
            }

            internal void CheckExpiration(object state)
            {
                try
                {
                    expiryTimer.Dispose();
                }
                catch
                {
                    // ignored
                }

                try
                {
                    HostRegistry.HostEntryPoint.GetInstance().SetLicenseStatus(LicenseStatus.EvaluationExpired);
                    if (HostRegistry.HostEntryPoint.GetInstance().GetLicenseLocation() == LicenseLocation.HDD)
                        HostRegistry.HostEntryPoint.GetInstance().SaveLicenseFile(HostRegistry.HostEntryPoint.GetInstance().GetCurrentLicense());

                    if (HostRegistry.HostEntryPoint.GetInstance().GetLicenseLocation() == LicenseLocation.ExternalAssembly)
                        HostRegistry.HostEntryPoint.GetInstance().SaveLicenseAssembly(HostRegistry.HostEntryPoint.GetInstance().GetCurrentLicense());

                    if (licenseData.UseTimer)
                    {
                        ExpiryTimerCallback.reminderTimer = new Timer(
                            new ExpiryTimerCallback().OnReminderTick,
                            null, 90000, 30000); // Every 30 seconds

                        if (licenseData.ShowMessageBox)
                        {
                            try
                            {
                                EnableWindow(Process.GetCurrentProcess().MainWindowHandle, false);
                            }
                            catch
                            {
                            }
                        }

                        ShowMessage(licenseData.ExpiredMessage);
                    }

                    if (licenseData.ShowMessageBox)
                    {
                        try
                        {
                            TerminateProcess(GetCurrentProcess(), 1);
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
            }
        }

        private class ExpiryTimerCallback
        {
            internal static Timer reminderTimer;

            public ExpiryTimerCallback()
            {
            }

            internal void OnReminderTick(object state)
            {
                reminderTimer.Dispose();
                try
                {
                    TerminateProcess(GetCurrentProcess(), 1);
                }
                catch
                {
                    // ignored
                }
            }
        }

        private interface ISignatureProvider
        {
        }

        private partial class RecheckHandler
        {
            internal static RecheckHandler currentInstance;

            internal Timer checkTimer;

            internal int retryCount;
            internal int maxRetries;

            private byte[] secondaryData = new byte[0];


            private readonly LicenseData licenseData;

            private byte[] primaryData = new byte[0];

            private readonly ISignatureProvider licenseHost;

            private readonly Type targetType;

            public RecheckHandler(LicenseData data, ISignatureProvider host, Type type, byte[] primary, byte[] secondary)
            {
                licenseData = data;
                licenseHost = host;
                targetType = type;
                primaryData = primary;
                secondaryData = secondary;
            }

            public void ReleaseInstance()
            {
                if (checkTimer != null) checkTimer.Dispose();
                currentInstance = null;
            }
        }
    }
}
