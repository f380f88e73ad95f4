/*
 * Holds the TLS options that SmtpClient passes to its connection: when security starts, the
 * certificate selection and validation callbacks, allowed protocols, client certificates and
 * revocation checking. Setters for both callbacks and for the certificate collection reject null
 * with ArgumentNullException. The validation callback alone gets a lazy default, which accepts a
 * server certificate only when it has no SslPolicyErrors.
 */
namespace Rensalio.Mail
{
    using Rensalio.Mail.Common;
    using System;
    using System.Net.Security;
    using System.Security.Authentication;
    using System.Security.Cryptography.X509Certificates;

    public class SecuritySettings
    {
        private SecurityMode _securityModeStart;
        private LocalCertificateSelectionCallback _certificateSelectionCalback;
        private RemoteCertificateValidationCallback _certificationRemoteCalback;
        /// <summary>
        /// Until assigned, this holds the zero value of SslProtocols, which is None.
        /// </summary>
        private SslProtocols _sslProtocols;
        private X509CertificateCollection _X509CertificateCollection;
        private bool _checkCertificateRevocation;

        /// <summary>
        /// Until assigned, this returns the zero value of SecurityMode.
        /// </summary>
        public SecurityMode SecutiryModeStart
        {
            get
            {
                return this._securityModeStart;
            }
            set
            {
                this._securityModeStart = value;
            }
        }

        /// <summary>
        /// The setter rejects null, but the getter returns null until a value is assigned, because
        /// no default is created here.
        /// </summary>
        public LocalCertificateSelectionCallback CertificateSelectionCallback
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                this._certificateSelectionCalback = value;
            }
            get
            {
                return this._certificateSelectionCalback;
            }
        }

        /// <summary>
        /// Default validator: any policy error at all, such as a name mismatch or a broken chain,
        /// makes it return false and rejects the certificate.
        /// </summary>
        private static bool OnCertificateValidation(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }

        public RemoteCertificateValidationCallback CertificateValidationCallback
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                this._certificationRemoteCalback = value;
            }
            get
            {
                // The default is stored on first read, so later reads return the same delegate.
                // Because the setter refuses null, this getter can never return null.
                if (this._certificationRemoteCalback == null)
                {
                    this._certificationRemoteCalback = new RemoteCertificateValidationCallback(SecuritySettings.OnCertificateValidation);
                }
                return this._certificationRemoteCalback;
            }
        }

        public SslProtocols SslProtocols
        {
            set
            {
                this._sslProtocols = value;
            }
            get
            {
                return this._sslProtocols;
            }
        }

        /// <summary>
        /// Like CertificateSelectionCallback, this refuses null but returns null until a collection
        /// has been assigned.
        /// </summary>
        public X509CertificateCollection ClientSertificates
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException();
                }
                this._X509CertificateCollection = value;
            }
            get
            {
                return this._X509CertificateCollection;
            }
        }

        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        public bool CheckCertificateRevocation
        {
            set
            {
                this._checkCertificateRevocation = value;
            }
            get
            {
                return this._checkCertificateRevocation;
            }
        }
    }
}
