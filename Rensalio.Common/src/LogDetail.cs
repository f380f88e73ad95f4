/*
 * Gives two levels of logging detail: Fundamental or Detailed.
 */
namespace Rensalio.Common
{
    public enum LogDetail
    {
        Fundamental,
        Detailed
    }
}
