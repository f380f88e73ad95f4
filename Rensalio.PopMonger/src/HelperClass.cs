/*
 * Holds a server name and port whose setters reject a null name and a negative port.
 */
using System;

namespace Rensalio.PopMonger
{
    public sealed class HelperClass
    {
        /// <summary>
        /// Starts empty so Server never returns null.
        /// </summary>
        private string _server = "";

        public string Server
        {
            get
            {
                return _server;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();

                this._server = value;
            }
        }

        private int _port;

        public int Port
        {
            get
            {
                return this._port;
            }
            set
            {
                // Zero passes this check; only values below zero throw.
                if (value < 0)
                    throw new ArgumentOutOfRangeException();

                this._port = value;
            }
        }
    }
}
