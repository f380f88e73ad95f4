using System;


namespace Rensalio.PopMonger.Send.Command
{
    /// <summary>
    /// Содержит число отправленных писем и запись времени, когда была отправлена первая копия письма.
    /// </summary>
    public sealed class LoopPreventorData
    {
        private int _count;

        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }
      
        private DateTime _time;

        public DateTime Time
        {
            get { return _time; }
            set { _time = value; }
        }

        public LoopPreventorData(int count, DateTime time)
        {
            _count = count;
            _time = time;
        }
    }
}
