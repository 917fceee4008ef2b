/*
 * Enumerates three security modes, NATIVE, OS_USER and OS_GROUP, numbered from zero.
 */
namespace Fact.Common
{
    public enum SecurityMode
    {
        NATIVE = 0,
        OS_USER = 1,
        OS_GROUP = 2,
    }
}
