namespace SyvaRex.Components
{
    /// <summary>
    /// Marks the first page of a wizard: the navigation path starts a new wizard there.
    /// </summary>
    public interface IFirstWizardPage
    {
    }
}
