using Rensalio.PopMonger.MailBodys.HelperClass;

namespace SyvaRex.PopMonger.FilterControl.HelperTypes
{
    public class NestingLevelHandler
    {
        FilterLayoutPanel _successor;
        public NestingLevelHandler(FilterLayoutPanel successor)
        {
            _successor = successor;
        }
        public int NestingLevel()
        {
            if (_successor != null && _successor.Embedded && _successor.LevelHandler != null)
                return _successor.LevelHandler.NestingLevel() + 1;
            return 2;
        }
    }
}
