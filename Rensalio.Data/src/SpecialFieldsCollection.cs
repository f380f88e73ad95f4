/*
 * Declares an empty public class with no members.
 */
namespace Rensalio.Data
{
    public class SpecialFieldsCollection
    {
    }
}
