/*
 * Declares DataChangeCallback, a handler delegate taking a sender and DataChangeCallbackArgs,
 * hidden from COM by ComVisible(false).
 */
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Description;
using ArchestrA.Diagnostics;
using Fact.Common;
using NordaLix.Server.Contracts;

namespace NordaLix.Server.Proxies
{
    [ComVisible(false)]
    public delegate void DataChangeCallback(object sender, DataChangeCallbackArgs args);
}
