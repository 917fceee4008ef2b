/*
 * Transport choices for proxies: Tcp, Http or Default. The enum is hidden from COM.
 */
using System.Runtime.InteropServices;

namespace NordaLix.Server.Proxies
{
    [ComVisible(false)]
    public enum MWProtocolType
    {
        Tcp = 0,
        Http = 1,
        Default = 2,
    }
}
