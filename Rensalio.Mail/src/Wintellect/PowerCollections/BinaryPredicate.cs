namespace Wintellect.PowerCollections
{
    /// <summary>
    /// BinaryPredicate is a delegate for a method that tests if two items in
    /// the same order in a container.
    /// </summary>
    /// <typeparam name="T">The type of the items in the collection.</typeparam>
    public delegate bool BinaryPredicate<T>(T item1, T item2);

    /// <summary>
    /// How are duplicate keys treated?
    /// </summary>
    internal enum DuplicatePolicy
    {
        InsertFirst,
        InsertLast,
        ReplaceFirst,
        ReplaceLast,
        DoNothing
    }
}
