using System;

namespace Rensalio.Common.LicenceManager
{
    /// <summary>
    /// This interface wrap .NET application domain service
    /// that is responsible to deal with Rensalio licences.
    /// </summary>
    public interface ILicenceService
    {
        /// <summary>
        /// Return a requested RegisterType.
        /// </summary>
        RegisterType GetRegisterType();

        RegisterMailerType GetRegisterMailerType();

        /// <summary>
        /// Return order number.
        /// </summary>
        string OrderID
        { get; }

        string Skey
        { get; }

        /// <summary>
        /// Return an email address that was requested.
        /// </summary>
        string Email
        { get; }

        /// <summary>
        /// Return true if user is using trial...
        /// </summary>
        bool UseTrial
        { get; }

        bool CheckRegistrationValidity(string sEmail, string sOrderId, string sKey);

        bool IsOidValid(string szOid,string szKey,bool startUP);
       
        /// <summary>
        /// Register service with given parameters.
        /// </summary>
        void DoRegister(string sIdentity, string sOrderInfo, string sKey, long iDays);

        /// <summary>
        /// Reload current service.
        /// </summary>
        void Reload();

        /// <summary>
        /// Notifies clients that info (reg/oid...) has been changed.
        /// </summary>
        event EventHandler LicenceChange;


    }
}
