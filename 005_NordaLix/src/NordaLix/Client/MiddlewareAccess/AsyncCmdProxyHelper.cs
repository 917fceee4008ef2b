/*
 * Implements ICmdProxyHelper over AsyncCmdProxy for commands sent without waiting for data back.
 * ExecCmd sends the request through a new proxy on each call and returns a result XML built
 * locally rather than any reply. Data set reads and the three transaction calls are not supported
 * and always throw NotSupportedException, with entry and exit still logged by each finally block.
 */
using System;
using System.Data;

using ArchestrA.Diagnostics;
using NordaLix.Server.Proxies;

namespace NordaLix.Client.MiddlewareAccess
{
    public class AsyncCmdProxyHelper : ICmdProxyHelper
    {
        /// <summary>
        /// Sent with every request as its message source; set once by the constructor and never
        /// changed.
        /// </summary>
        private string m_MessageSource;

        public AsyncCmdProxyHelper( string messageSource )
        {
            m_MessageSource = messageSource;
        }

        public string
            ExecCmd( string xmlRequest )
        {
            Logger.LogEntryExit( "Entry: AsyncCmdProxyHelper.ExecCmd" );

            var asyncProxy = new AsyncCmdProxy();

            try
            {
                // The third argument is always an empty string here; if the call throws, the
                // exception propagates after the finally block disposes the proxy.
                asyncProxy.ExecCmd( xmlRequest, m_MessageSource, "" );

                // The caller always gets the fixed result from GetFakeResultXml, never data
                // produced by the command.
                return GetFakeResultXml();
            }
            finally
            {
                asyncProxy.Dispose();
                Logger.LogEntryExit( "Exit: AsyncCmdProxyHelper.ExecCmd" );
            }
        }

        public DataSet GetDS( string xmlRequest )
        {
            Logger.LogEntryExit( "Entry: AsyncCmdProxyHelper.GetDS" );
            try
            {
                throw ( new NotSupportedException() );
            }
            finally
            {
                Logger.LogEntryExit( "Exit: AsyncCmdProxyHelper.GetDS" );
            }
        }

        public void StartTransaction()
        {
            Logger.LogEntryExit( "Entry: AsyncCmdProxyHelper.StartTransaction" );
            try
            {
                throw ( new NotSupportedException() );
            }
            finally
            {
                Logger.LogEntryExit( "Exit: AsyncCmdProxyHelper.StartTransaction" );
            }
        }

        public void CommitTransaction()
        {
            Logger.LogEntryExit( "Entry: AsyncCmdProxyHelper.CommitTransaction" );
            try
            {
                throw ( new NotSupportedException() );
            }
            finally
            {
                Logger.LogEntryExit( "Exit: AsyncCmdProxyHelper.CommitTransaction" );
            }
        }

        public void AbortTransaction()
        {
            Logger.LogEntryExit( "Entry: AsyncCmdProxyHelper.AbortTransaction" );
            try
            {
                throw ( new NotSupportedException() );
            }
            finally
            {
                Logger.LogEntryExit( "Exit: AsyncCmdProxyHelper.AbortTransaction" );
            }
        }

        /// <summary>
        /// Builds the result every ExecCmd returns: a builder constructed with 0, identity "-1", an
        /// empty prod_info and last_edit_at set to DateTime.MinValue. The date text comes from
        /// ToString, so it follows the current culture. The method is static, so it can be called
        /// without an instance.
        /// </summary>
        public static string GetFakeResultXml()
        {
            var xmlRes = new Fact.Common.XMLResultBuilder( 0 );
            xmlRes.AddResultParam( "identity", "-1" );
            xmlRes.AddResultParam( "prod_info", string.Empty );
            xmlRes.AddResultParam( "last_edit_at", DateTime.MinValue.ToString() );

            return xmlRes.Xml;
        }
    }
}
