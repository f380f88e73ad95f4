namespace Rensalio.Common
{
    /// <summary>
    /// Use to identifies a generic class that can create a new object <typeparamref name="T"/>.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IFactoryCreator<T>
    {
        /// <summary>
        /// Creates a new instance of Type <typeparamref name="T"/>.
        /// </summary>
        T Create();
    }
}
