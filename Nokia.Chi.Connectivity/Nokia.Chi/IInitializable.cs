namespace Nokia.Chi
{
    /// <summary>
    /// A Chi component that is initialized before use.
    /// </summary>
    public interface IInitializable
    {
        /// <summary>
        /// Initializes the component.
        /// </summary>
        void Initialize();
    }

    /// <summary>
    /// A Chi component that is released after use.
    /// </summary>
    public interface IReleasable
    {
        /// <summary>
        /// Releases the component.
        /// </summary>
        void Release();
    }
}
