using System;
using System.IO;
using System.Xml;
using Rensalio.Common.Helpers;

namespace Rensalio.Common.LicenceManager
{
    /// <summary>
    /// Keeps the registration (identity, order, key) in a file shared by the program and the scheduler service.
    /// Orders and keys are confirmed by the maker's licence server, which is not part of this build:
    /// every check refuses, so the program runs as the unregistered (free) version.
    /// </summary>
    public class LicenceService : ILicenceService
    {
        #region Fields

        private const string FILE_NAME = "licence.xml";

        private string _email = "";
        private string _orderId = "";
        private string _key = "";
        private long _days;
        private object _syncRoot = new object();

        #endregion

        public event EventHandler LicenceChange;

        #region Constructors

        /// <param name="isService">true in the scheduler service, false in the program; both read the same file.</param>
        public LicenceService(bool isService)
        {
            Reload();
        }

        #endregion

        #region ILicenceService Members

        /// <summary>
        /// A stored registration counts only once the licence server confirms its order, which can't happen here.
        /// </summary>
        public RegisterType GetRegisterType()
        {
            return RegisterType.PM4Free;
        }

        public RegisterMailerType GetRegisterMailerType()
        {
            return RegisterMailerType.M4Free;
        }

        public string OrderID
        {
            get { return _orderId; }
        }

        public string Skey
        {
            get { return _key; }
        }

        public string Email
        {
            get { return _email; }
        }

        public bool UseTrial
        {
            get { return _days > 0; }
        }

        /// <summary>
        /// A key is valid only when the licence server confirms it; it can't be reached here, so this refuses.
        /// </summary>
        public bool CheckRegistrationValidity(string sEmail, string sOrderId, string sKey)
        {
            return false;
        }

        /// <summary>
        /// An order is valid only when the licence server confirms it; it can't be reached here, so this refuses.
        /// Nothing is thrown: a refused order leaves the program unregistered, also at start-up.
        /// </summary>
        public bool IsOidValid(string szOid, string szKey, bool startUP)
        {
            return false;
        }

        /// <summary>
        /// Stores the registration; it takes effect once the licence server has confirmed its order.
        /// </summary>
        public void DoRegister(string sIdentity, string sOrderInfo, string sKey, long iDays)
        {
            lock (_syncRoot)
            {
                string folder = PathHelper.PathToBaseDirectory();
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                XmlDocument doc = new XmlDocument();
                XmlElement root = doc.CreateElement(LicenceHelper.root);
                doc.AppendChild(root);
                AppendValue(doc, LicenceHelper.identity, sIdentity);
                AppendValue(doc, LicenceHelper.orderInfo, sOrderInfo);
                AppendValue(doc, LicenceHelper.key, sKey);
                AppendValue(doc, LicenceHelper.days, iDays.ToString());
                AppendValue(doc, LicenceHelper.registerdate, DateTime.Now.ToString("o"));
                doc.Save(Path.Combine(folder, FILE_NAME));

                _email = sIdentity;
                _orderId = sOrderInfo;
                _key = sKey;
                _days = iDays;
            }
            if (LicenceChange != null)
            {
                LicenceChange(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads the stored registration again (nothing stored: unregistered).
        /// </summary>
        public void Reload()
        {
            lock (_syncRoot)
            {
                _email = "";
                _orderId = "";
                _key = "";
                _days = 0;

                string path = Path.Combine(PathHelper.PathToBaseDirectory(), FILE_NAME);
                if (!File.Exists(path))
                {
                    return;
                }
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(path);
                    _email = ReadValue(doc, LicenceHelper.identity);
                    _orderId = ReadValue(doc, LicenceHelper.orderInfo);
                    _key = ReadValue(doc, LicenceHelper.key);
                    long.TryParse(ReadValue(doc, LicenceHelper.days), out _days);
                }
                catch (XmlException)
                {
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        #endregion

        #region Private methods

        private static void AppendValue(XmlDocument doc, string name, string value)
        {
            XmlElement element = doc.CreateElement(name);
            element.InnerText = value ?? "";
            doc.DocumentElement.AppendChild(element);
        }

        private static string ReadValue(XmlDocument doc, string name)
        {
            XmlNode node = doc.DocumentElement[name];
            return node == null ? "" : node.InnerText;
        }

        #endregion
    }
}
