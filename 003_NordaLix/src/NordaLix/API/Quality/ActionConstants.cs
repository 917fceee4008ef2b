namespace NordaLix.API.Quality
{
    /// <summary>
    /// Command and read names sent to the middleware, spelled as the other wrappers send them.
    /// </summary>
    internal static class ActionConstants
    {
        public const string Add = "add";
        public const string GetAll = "getall";
        public const string GetByKey = "getbykey";
    }
}
