/*
 * A mail address with an optional display name, as the address headers hold it.
 * ToString gives the header form: "name" <address>, or the bare address when there is no name.
 */
using System;

namespace Rensalio.Mail.Mime
{
    [Serializable]
    public class MailAddress
    {
        private string _address = "";
        private string _screenName = "";

        public MailAddress(string address) : this(address, null)
        {
        }

        public MailAddress(string address, string screenName)
        {
            Address = address;
            ScreenName = screenName;
        }

        public string Address
        {
            get { return _address; }
            set { _address = value == null ? "" : value.Trim(); }
        }

        public string ScreenName
        {
            get { return _screenName; }
            set { _screenName = value == null ? "" : value.Trim(); }
        }

        public override string ToString()
        {
            if (_screenName.Length > 0)
            {
                return "\"" + _screenName + "\" <" + _address + ">";
            }
            return _address;
        }
    }
}
