namespace Rensalio.Common.LicenceManager
{
    public enum RegisterType
    {
        PM4Gold, //< Register a required PM4 gold registration information.
        PM4Free  //< Register a required PM4 free registration information.
    }

    public enum RegisterMailerType
    {
        M4Free,
        M4Regular,
        M4Gold
    }
}
