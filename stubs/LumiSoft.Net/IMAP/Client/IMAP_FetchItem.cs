// Stand-in for LumiSoft.Net's IMAP_FetchItem (the LumiSoft.Net library is not served):
// one message's FETCH result as IMAP_Client.FetchMessages returns it.
namespace LumiSoft.Net.IMAP.Client
{
    public class IMAP_FetchItem
    {
        private int _no;
        private int _uid;
        private int _size;

        internal IMAP_FetchItem(int no, int uid, int size)
        {
            _no = no;
            _uid = uid;
            _size = size;
        }

        /// <summary>
        /// Sequence number of the message in the folder.
        /// </summary>
        public int MessageNumber
        {
            get { return _no; }
        }

        public int UID
        {
            get { return _uid; }
        }

        public int Size
        {
            get { return _size; }
        }
    }
}
