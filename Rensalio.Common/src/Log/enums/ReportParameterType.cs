namespace Rensalio.Common.Log.enums
{
    public enum ReportParameterType
    {
        Label,
        Text,
        Date,
        List,
        Innear/*in one line, collection of horisontally located controls*/,
        CheckBox
    }
}
