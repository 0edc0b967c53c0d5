namespace Store
{
    /// <summary>
    /// Marks the namespace of the shop's code, which the dog carousel imports.
    /// </summary>
    internal static class StoreNamespace
    {
    }
}
