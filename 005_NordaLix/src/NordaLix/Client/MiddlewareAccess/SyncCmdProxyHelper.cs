/*
 * Implements ICmdProxyHelper over SyncCmdProxy and keeps at most one proxy per thread as the open
 * transaction. StartTransaction creates or reuses that proxy, and ExecCmd and GetDS run on it
 * while it exists. CommitTransaction or AbortTransaction clears and disposes it. Outside a
 * transaction, each call uses and disposes its own new proxy. Any exception clears the thread's
 * transaction proxy before it is rethrown.
 */
using System;
using System.Data;

using ArchestrA.Diagnostics;
using NordaLix.Server.Proxies;


namespace NordaLix.Client.MiddlewareAccess
{
    public class SyncCmdProxyHelper : ICmdProxyHelper
    {
        /// <summary>
        /// ThreadStatic gives each thread its own copy, shared by every SyncCmdProxyHelper on that
        /// thread. A transaction begun on one thread is not seen by calls made from another.
        /// </summary>
        [ThreadStatic]
        private static SyncCmdProxy _currentTxProxy;

        public SyncCmdProxyHelper()
        {
        }

        public string
            ExecCmd( string xmlRequest )
        {
            Logger.LogEntryExit( "Entry: SyncCmdProxyHelper.ExecCmd" );
            
            // Read once into a local so the finally block disposes the proxy this call used, even
            // after the catch has nulled the field.
            var proxy = _currentTxProxy;

            if ( proxy == null )
                proxy = new SyncCmdProxy();

            try
            {
                return proxy.ExecCmd( xmlRequest );
            }
            catch ( Exception )
            {
                // On failure the transaction proxy is dropped, so the finally block sees null and
                // disposes the proxy used here, ending the transaction on this thread.
                _currentTxProxy = null;

                throw;
            }
            finally
            {
                //  Don't dispose if in transaction.
                if ( _currentTxProxy == null )
                    proxy.Dispose();

                Logger.LogEntryExit( "Exit: SyncCmdProxyHelper.ExecCmd" );
            }
        }

        public DataSet GetDS( string xmlRequest )
        {
            Logger.LogEntryExit( "Entry: SyncCmdProxyHelper.GetDS" );

            var proxy = _currentTxProxy;

            if ( proxy == null )
                proxy = new SyncCmdProxy();
            
            try
            {
                return proxy.GetDS( xmlRequest );
            }
            catch ( Exception )
            {
                _currentTxProxy = null;

                throw;
            }
            finally
            {
                //  Don't dispose if in transaction.
                if ( _currentTxProxy == null )
                    proxy.Dispose();
 
                Logger.LogEntryExit( "Exit: SyncCmdProxyHelper.GetDS" );
            }
        }

        public void StartTransaction()
        {
            Logger.LogEntryExit( "Entry: SyncCmdProxyHelper.StartTransaction" );

            // If this thread already holds a transaction proxy, it is reused and StartTransaction
            // is called on it again.
            if ( _currentTxProxy == null )
                _currentTxProxy = new SyncCmdProxy();

            try
            {
                _currentTxProxy.StartTransaction();
            }
            catch ( Exception )
            {
                // Exception occured. Release the proxy.
                _currentTxProxy.Dispose();

                _currentTxProxy = null;

                throw;
            }
            finally
            {
                Logger.LogEntryExit( "Exit: SyncCmdProxyHelper.StartTransaction" );
            }
        }

        public void CommitTransaction()
        {
            Logger.LogEntryExit( "Entry: SyncCmdProxyHelper.CommitTransaction" );

            // With no open transaction, the commit runs on a brand-new proxy, which the finally
            // block then disposes.
            var proxy = _currentTxProxy;

            if ( proxy == null )
                proxy = new SyncCmdProxy();

            try
            {
                proxy.CommitTransaction();

                // Successfully completed. Release the proxy.
                _currentTxProxy = null;
            }
            catch ( Exception )
            {
                // Exception occured. Release the proxy.
                _currentTxProxy = null;

                throw;
            }
            finally
            {
                // Both the success path and the failure path clear the field, so the proxy is
                // always disposed here.
                if ( _currentTxProxy == null )
                    proxy.Dispose();

                Logger.LogEntryExit( "Exit: SyncCmdProxyHelper.CommitTransaction" );
            }
        }

        public void AbortTransaction()
        {
            Logger.LogEntryExit( "Entry: SyncCmdProxyHelper.AbortTransaction" );

            // Follows the same pattern as CommitTransaction: a new proxy is used if none is open,
            // and the proxy is disposed in every outcome.
            var proxy = _currentTxProxy;

            if ( proxy == null )
                proxy = new SyncCmdProxy();

            try
            {
                proxy.AbortTransaction();

                // Successfully completed. Release the proxy.
                _currentTxProxy = null;
            }
            catch ( Exception )
            {
                // Exception occured. Release the proxy.
                _currentTxProxy = null;

                throw;
            }
            finally
            {
                if ( _currentTxProxy == null )
                    proxy.Dispose();
 
                Logger.LogEntryExit( "Exit: SyncCmdProxyHelper.AbortTransaction" );
            }
        }
    }
}
