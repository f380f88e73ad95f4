/*
 * UacStarter raises this exception when a service start or stop fails or times out, and Main
 * catches it and returns -1.
 */
using System;
using System.Runtime.Serialization;

// ReSharper disable once CheckNamespace
// ReSharper disable once IdentifierTypo
namespace Rensalio.SchedullerServiceUacStarter
{
    [Serializable]
    public class UacStarterException : Exception
    {
        #region Constructors

        public UacStarterException()
        {
        }

        public UacStarterException(string message) : base(message)
        {
        }

        public UacStarterException(string message, Exception ex) : base(message, ex)
        {
        }

         /// <summary>
         /// Serialization constructor that the standard ISerializable pattern expects for a
         /// [Serializable] exception.
         /// </summary>
         protected UacStarterException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion
    }
}
