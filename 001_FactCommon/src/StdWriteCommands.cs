/*
 * Write commands numbered 1 to 5; XMLExecBuilder maps each to a lowercase name.
 */
namespace Fact.Common
{
    public enum StdWriteCommands
    {
        Add = 1,
        Update,
        UpdateSpecific,
        Delete,
        DeleteAll
    }
}
