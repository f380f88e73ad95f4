/*
 * Records one received message by uidl and time, with an optional position in the mailbox and a
 * first-session flag; the MAPI mailbox creates one per received message when messages stay on the
 * server.
 */
using System;


namespace Rensalio.PopMonger
{
    /// <summary>
    /// Stored record of a received message: its UIDL and receive time.
    /// </summary>
    public sealed class StoreFormat
    {

        #region Members
        private int _numberInMailBox;
        private string _uidl = String.Empty;
        private bool _firstSession = false;
        /// <summary>
        /// Every constructor overwrites this initial time with the value passed in.
        /// </summary>
        private DateTime _datetime = DateTime.Now;
        #endregion

        #region Properties
        public string UIDL
        {
            get { return this._uidl; }
            set { this._uidl = value; }
        }
        public DateTime DateTime
        {
            get { return this._datetime; }
            set { this._datetime = value; }
        }
        public int NumberInMailBox
        {
            get{ return _numberInMailBox; }
            set { _numberInMailBox = value; }
        }

        public bool FirstSession
        {
            get
            {
                return _firstSession;
            }
            set
            {
                _firstSession = value;
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// The other constructors chain here, so uidl and time are always set; position stays 0 and
        /// the first-session flag false unless the matching constructor is used.
        /// </summary>
        public StoreFormat(string uidl, DateTime dateTime)
        {
            this._uidl = uidl;
            this._datetime = dateTime;
        }

        public StoreFormat(string uidl, DateTime dateTime, bool firstSession)
            : this(uidl, dateTime)
        {
            this._firstSession = firstSession;
        }

        public StoreFormat(int numberInMailBox, string uidl, DateTime dateTime)
            : this(uidl, dateTime)
        {
            this._numberInMailBox = numberInMailBox;
        }

        #endregion
    }
}
