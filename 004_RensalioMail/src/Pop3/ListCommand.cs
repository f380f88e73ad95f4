namespace Rensalio.Mail.Pop3
{
    using Rensalio.Mail.Common;
    using System;
    using System.Collections.Generic;

    public static class ListCommand
    {
        private static readonly ByteString LIST = (ByteString) "LIST";

        public static Dictionary<int, int> Send(Pop3Connection connection)
        {
            connection.Append(LIST);
            connection.Append(POP3Helper.CrLf);
            connection.Flush();
            ByteString str = connection.ReadLine();
            if (str.StartWith(POP3Helper.Minus))
            {
                throw new Rensalio.Mail.Common.MailException("Server return error response.", str);
            }
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            while (true)
            {
                str = connection.ReadLine();
                if (str.Contains(POP3Helper.Point) & (str.Length == 3))
                {
                    return dictionary;
                }
                int index = str.IndexOf(POP3Helper.Space);
                int num2 = str.IndexOf(POP3Helper.CrLf);
                try
                {
                    dictionary.Add(Convert.ToInt32((string) str.Substring(0, index)), Convert.ToInt32((string) str.Substring(index + 1, (num2 - index) - 1)));
                }
                catch (InvalidCastException)
                {
                    throw new Rensalio.Mail.Common.MailException("Server return error response", str);
                }
                catch (FormatException)
                {
                    throw new Rensalio.Mail.Common.MailException("Server return error response", str);
                }
            }
        }

        public static int Send(Pop3Connection connection, int msgNumber)
        {
            connection.Append(LIST);
            connection.Append(POP3Helper.Space);
            connection.Append((ByteString) msgNumber.ToString());
            connection.Append(POP3Helper.CrLf);
            connection.Flush();
            ByteString str = connection.ReadLine();
            if (str.StartWith(POP3Helper.Minus))
            {
                throw new Rensalio.Mail.Common.MailException("Server return error response.", str);
            }
            int index = str.IndexOf(POP3Helper.Space, 4);
            int num2 = str.IndexOf(POP3Helper.CrLf);
            try
            {
                return Convert.ToInt32((string) str.Substring(index + 1, (num2 - index) - 1));
            }
            catch (InvalidCastException)
            {
                throw new Rensalio.Mail.Common.MailException("Server return error response", str);
            }
            catch (FormatException)
            {
                throw new Rensalio.Mail.Common.MailException("Server return error response", str);
            }
        }
    }
}
