using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Xml;
using System.Reflection;
using ADODB;
using ArchestrA.Diagnostics;
using System.ServiceModel;

using Fact.Common;

namespace NordaLix.Server.Proxies
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients see only ILegacyDirectorProxy. The Guid and ProgId
    /// are the identity clients bind to, so changing either breaks existing registrations.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("1EE50624-6A98-4fd7-85D9-BD289FAC5D43")]
    [ProgId("NordaLix.Server.Proxies.LegacyDirectorProxy.1")]
    [ComDefaultInterface(typeof(ILegacyDirectorProxy))]
    public sealed class LegacyDirectorProxy : ILegacyDirectorProxy, IDisposable
    {
        #region constructors
        /// <summary>
        /// Creates a new instance of the LegacyDirectorProxy class.
        /// </summary>
        public LegacyDirectorProxy()
            : base()
        {
        }
        #endregion

        #region ILegacyDirectorProxy Members

        /// <summary>
        /// This method allows the client to send XML commands
        /// for getting a list of record structures and to
        /// execute a particular action on one or more record structures.
        /// The msgtype element of the request decides which
        /// method handles the request.
        /// </summary>
        /// <remarks>
        /// <para>Valid values for the MsgType are:
        /// <list type="table">
        /// <item>
        /// <term>
        /// GETALL
        /// </term>
        /// <description>
        /// Retrieves all occurrances of the specified 
        /// record structure and returns it as XML.
        /// </description>
        /// </item>
        /// <item>
        /// <term>
        /// GETSPEC
        /// </term>
        /// <description>
        /// Retrieves specific record structure occurrances based on a supplied
        /// filter on the selection and returns it as XML.
        /// </description>
        /// </item>
        /// <item>
        /// <term>
        /// GETBYSQL
        /// </term>
        /// <description>
        /// Retrieves the record structures by executing
        /// the SQL string passed in on the request XML. 
        /// </description>
        /// </item>
        /// <item>
        /// <term>
        /// EXEC, EXECBATCH, BATCHEXEC
        /// </term>
        /// <description>
        /// Executes the specified action on any
        /// record structures.
        /// </description>
        /// </item>
        /// </list> 
        /// QUERY and GETSHAPED are not supported.
        /// </para>
        /// <para>In the case of the GetRSasXML, GetSpecificRSasXML, and 
        /// GetRSbySQLasXML methods, the XML returned is in ADO XML format. 
        /// </para>
        /// </remarks>
        public string GenericXMLRequest(string xmlRequest)
        {
            Logger.LogEntryExit("ENTER - LegacyDirectorProxy.GenericXMLRequest");
            
            string msgType = "";

            // The request is parsed here only to read msgtype. The unchanged string is what each
            // handler receives.
            XmlTextReader reader = new XmlTextReader(xmlRequest, XmlNodeType.Document, null);
            // ReadToFollowing finds the first msgtype element in document order at any depth. The
            // name match is case-sensitive, and the reader is closed before throwing.
            if (reader.ReadToFollowing("msgtype") == false)
            {
                reader.Close();
                throw new MiddlewareException("Could not find msgtype element in XmlRequest", MiddlewareExceptionType.Unknown);
            }
            msgType = reader.ReadString();
            if (msgType != null)
            {
                // Upper-casing lets "GetAll" or "getall" match the cases below. An empty msgtype
                // falls to default and is reported as "[]".
                msgType = msgType.ToUpperInvariant();
            }
            reader.Close();

            //Check for msgtype validity
            string retVal = "";
            // QUERY and GETSHAPED are recognised and rejected with their own messages, distinct
            // from unknown types. EXEC, EXECBATCH and BATCHEXEC all go to ExecuteXMLCmd with the
            // same request.
            switch (msgType)
            {
                case "GETALL":
                    retVal = GetRSasXML(xmlRequest);
                    break;
                case "EXEC":
                    retVal = ExecuteXMLCmd(xmlRequest);
                    break;
                case "GETSPEC":
                    retVal = GetSpecificRSasXML(xmlRequest);
                    break;
                case "QUERY":
                    throw new MiddlewareException("QUERY message type is not supported", MiddlewareExceptionType.Unknown);
                case "GETBYSQL":
                    retVal = GetRSbySQLasXML(xmlRequest);
                    break;
                case "GETSHAPED":
                    throw new MiddlewareException("GETSHAPED message type is not supported", MiddlewareExceptionType.Unknown);
                case "EXECBATCH":
                case "BATCHEXEC":
                    retVal = ExecuteXMLCmd(xmlRequest);
                    break;
                default:
                    throw new MiddlewareException("Unknown message type received in GenericXMLRequest: [" + msgType + "]", MiddlewareExceptionType.Unknown);
            }
            // The exit entry is logged only when a handler returns, so any throw above skips it.
            Logger.LogEntryExit("EXIT - LegacyDirectorProxy.GenericXMLRequest");
            return retVal;
        }

        /// <summary>
        /// This method allows the client to send XML commands
        /// for a particular action on one or more record structures.
        /// The result is output back to the COM client as XML.
        /// </summary>
        /// <param name="xmlRequest">The XML definition of the
        /// request to get responses.</param>
        /// <returns>An XML string representing the result of the call.</returns>
        public string ExecuteXMLCmd(string xmlRequest)
        {
            // Each call uses its own SyncCmdProxy, which is disposed in finally even when ExecCmd
            // throws.
            SyncCmdProxy syncCmdProxy = new SyncCmdProxy();
            try
            {
                return syncCmdProxy.ExecCmd(xmlRequest);
            }
            finally
            {
                if (syncCmdProxy != null)
                {
                    syncCmdProxy.Dispose();
                }
            }
        }

        /// <summary>
        /// This method allows the client to send an XML command
        /// for getting a list of record structures and
        /// send it back to the client as an
        /// ADO Recordset.
        /// <para>
        /// The resulting DataSet is converted 
        /// to an ADO Recordset and then sent back to the client.</para>
        /// </summary>
        /// <param name="xmlRequest">The XML definition of the
        /// request to get responses.</param>
        /// <returns>An ADO Recordset of the results of the call.</returns>
        public ADODB.Recordset GetRSbyXML( string xmlRequest )
        {
            SyncCmdProxy syncCmdProxy = new SyncCmdProxy();
            try
            {
                // Conversion finishes before the finally block disposes the proxy. The returned
                // recordset holds its own copy of the rows.
                DataSet ds = syncCmdProxy.GetDS(xmlRequest);

                Recordset rs = ConvertToRecordset(ds);

                return rs;
            }
            finally
            {
                if (syncCmdProxy != null)
                {
                    syncCmdProxy.Dispose();
                }
            }
        }

        /// <summary>
        /// This method allows the client to send an XML command
        /// for getting a list of record structures and
        /// send it back to the client as an
        /// XML document formatted in the ADO XML Recordset format.
        /// </summary>
        /// <param name="xmlRequest">The XML definition of the
        /// request to get responses.</param>
        /// <returns>An XML representation of the ADO Recordset
        /// of the results from the call.</returns>
        public string GetRSasXML( string xmlRequest )
        {
            // GetRSasXML and GetSpecificRSasXML take the same path, so any filter must already be
            // in the request XML.
            Recordset rs = GetRSbyXML(xmlRequest);

            return RecordsetToXml(rs);
        }

        /// <summary>
        /// This method allows the client to send an XML command
        /// for getting a list of record structures and
        /// send it back to the client as an
        /// ADO Recordset.
        /// </summary>
        /// <param name="xmlRequest">The XML definition of the
        /// request to get responses.</param>
        /// <returns>An ADO Recordset of the results of the call.</returns>
        public ADODB.Recordset GetSpecificRS( string xmlRequest )
        {
            // This is identical to GetRSbyXML.
            Recordset rs = GetRSbyXML(xmlRequest);

            return rs;
        }

        /// <summary>
        /// This method allows the client to send an XML command
        /// for getting a list of record structures and
        /// send it back to the client as an
        /// XML document formatted in the ADO XML Recordset format.
        /// </summary>
        /// <param name="xmlRequest">The XML definition of the
        /// request to get responses.</param>
        /// <returns>An XML representation of the ADO Recordset
        /// of the results from the call.</returns>
        public string GetSpecificRSasXML(string xmlRequest)
        {
            Recordset rs = GetRSbyXML(xmlRequest);

            return RecordsetToXml(rs);
        }

        /// <summary>
        /// This method allows the client to get a list of record
        /// structures by a SQL select statement.  The results would get
        /// send back to the client as an
        /// ADO Recordset.
        /// </summary>
        /// <param name="sql">The SQL select statement that will get records.</param>
        /// <returns>An ADO Recordset of the results of the call.</returns>
        public ADODB.Recordset GetRSbySQL( string sql )
        {
            SyncCmdProxy syncCmdProxy = new SyncCmdProxy();
            try
            {
                // The SQL text is passed on unchanged.
                DataSet ds = syncCmdProxy.GetDSbySQL(sql);

                Recordset rs = ConvertToRecordset(ds);

                return rs;
            }
            finally
            {
                if (syncCmdProxy != null)
                {
                    syncCmdProxy.Dispose();
                }
            }
        }

        /// <summary>
        /// This method allows the client to get a list of record
        /// structures by a SQL select statement.  The results would get
        /// send back to the client as an
        /// XML document formatted in the ADO XML Recordset format.
        /// </summary>
        /// <param name="sql">The SQL select statement that will get records.</param>
        /// <returns>An XML representation of the ADO Recordset
        /// of the results from the call.</returns>
        public string GetRSbySQLasXML( string sql )
        {
            Recordset rs = GetRSbySQL(sql);

            return RecordsetToXml(rs);
        }

        /// <summary>
        /// Cleans up the proxy.  This 
        /// needs to be called when the program using
        /// this proxy is done using it.
        /// </summary>
        public void Close()
        {
            // Dispose holds no resources here; it only suppresses finalization. Each call already
            // disposes its own SyncCmdProxy.
            Dispose();
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// This method takes the DataSet and converts
        /// it to an ADO Recordset using the DataTable
        /// and its underlying schema, data types,
        /// and column names to create the recordset.
        /// If there is more than one DataTable in the
        /// DataSet only the first table is used.
        /// </summary>
        /// <param name="ds">The source DataSet.</param>
        /// <returns>An ADO Recordset.</returns>
        private static Recordset ConvertToRecordset(DataSet ds)
        {
            Logger.LogEntryExit("ENTER - LegacyDirectorProxy.ConvertToRecordset");
            // A client-side cursor is needed for a recordset built from appended fields with no
            // connection. All fields are defined before Open.
            Recordset rs = new RecordsetClass();
            rs.CursorLocation = CursorLocationEnum.adUseClient;

            // This check sits outside the try, so a missing or empty DataSet raises
            // ImproperDStoRSError rather than the wrapped DStoRSError.
            if (ds == null || ds.Tables == null || ds.Tables.Count < 1)
            {
                throw new MiddlewareException(string.Format(StringResource.ImproperDStoRSError),
                    MiddlewareExceptionType.Unknown);
            }

            try
            {
                // Only the first table is converted; any further tables are ignored.
                DataTable source = ds.Tables[0];
                Fields rsFields = rs.Fields;
                DataColumnCollection inColumns = source.Columns;
                // Fields are appended in column order with lower-cased names. Rows are later
                // copied by index, so field i must stay column i.
                foreach (DataColumn inColumn in inColumns)
                {
                    // Get the recordset correct field type
                    DataTypeEnum colType = TranslateType(inColumn.DataType);

                    // Double check to see if a decimal holds fractional values
                    if (colType == DataTypeEnum.adDecimal && inColumn.DataType.UnderlyingSystemType.ToString() != "System.Int16")
                    {
                        foreach (DataRow row in source.Rows)
                        {
                            if (row[inColumn] != DBNull.Value && Convert.ToDecimal(row[inColumn]) % 1 != 0)
                            {
                                colType = DataTypeEnum.adDouble;
                                break;
                            }
                        }
                    }

                    // DataColumn.MaxLength is -1 when unset. For adVarWChar the width grows to the
                    // longest non-null value's ToString length, e.g. -1 with "ab" and "abcde"
                    // gives 5. Types that TranslateType does not list also land here and are sized
                    // by their text form.
                    int colWidth = inColumn.MaxLength;
                    // The max length of the column may be too small for the data,
                    // so widen it to the longest value found.
                    if ((int)colType == (int)DataTypeEnum.adVarWChar)
                    {
                        foreach (DataRow row in source.Rows)
                        {
                            if (row[inColumn].GetType().ToString() != "System.DBNull")
                            {
                                string cellValue = row[inColumn].ToString();
                                if (cellValue.Length > colWidth)
                                {
                                    colWidth = cellValue.Length;
                                }
                            }
                        }
                        // A column that has no MaxLength and only null or empty values would still
                        // be 0 or -1 wide, so it falls back to 200.
                        if (colWidth <= 0)
                        {
                            colWidth = 200;
                        }
                    }

                    // Create the column in the ADO Recordset to receive the data
                    rsFields.Append(
                        inColumn.ColumnName.ToLowerInvariant(),
                        colType,
                        colWidth,
                        inColumn.AllowDBNull ? FieldAttributeEnum.adFldIsNullable : FieldAttributeEnum.adFldUnspecified,
                        null
                    );
                }

                //Open the ADO Recordset
                rs.Open(Missing.Value, Missing.Value, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockOptimistic, 0);

                // iterate through the source records
                foreach (DataRow row in source.Rows)
                {
                    rs.AddNew(Missing.Value, Missing.Value);
                    // iterate each column and fill with data
                    for (int i = 0; i < inColumns.Count; i++)
                    {
                        // Values are copied by position rather than by name, which relies on the
                        // field order set by the append loop.
                        rsFields[i].Value = row[i];
                    }
                }

                // The guard means an empty result is returned without any cursor move.
                if (rs.RecordCount > 0)
                {
                    rs.MoveFirst(); // move the position to first row found.
                }
            }
            catch (Exception ex)
            {
                // Any failure while appending, opening or filling is rethrown as DStoRSError, with
                // the original kept as the inner exception.
                throw new MiddlewareException(string.Format(StringResource.DStoRSError),
                    MiddlewareExceptionType.Unknown, ex);
            }
            Logger.LogEntryExit("EXIT - LegacyDirectorProxy.ConvertToRecordset");
            return rs;
        }

        /// <summary>
        /// This maps the type of the field from the 
        /// DataTable to the ADO Recordset/Field types.
        /// </summary>
        /// <param name="columnType">The <c>System.Data.DataTable</c> column data type.</param>
        /// <returns>The appropriate <c>DataTypeEnum</c> for the recordset.</returns>
        private static DataTypeEnum TranslateType(Type columnType)
        {
            // Types are matched by full name. Int16 to adDecimal is paired with the fraction check
            // in ConvertToRecordset. Every unlisted type, such as Guid or TimeSpan, becomes
            // adVarWChar.
            switch (columnType.UnderlyingSystemType.ToString())
            {
                case "System.Boolean":
                    return DataTypeEnum.adBoolean;
                case "System.Byte":
                    return DataTypeEnum.adUnsignedTinyInt;
                case "System.Char":
                    return DataTypeEnum.adChar;
                case "System.DateTime":
                    return DataTypeEnum.adDate;
                case "System.Decimal":
                    return DataTypeEnum.adDecimal;
                case "System.Double":
                    return DataTypeEnum.adDouble;
                case "System.Int16":
                    return DataTypeEnum.adDecimal;
                case "System.Int32":
                    return DataTypeEnum.adInteger;
                case "System.Int64":
                    return DataTypeEnum.adBigInt;
                case "System.SByte":
                    return DataTypeEnum.adTinyInt;
                case "System.Single":
                    return DataTypeEnum.adSingle;
                case "System.UInt16":
                    return DataTypeEnum.adUnsignedSmallInt;
                case "System.UInt32":
                    return DataTypeEnum.adUnsignedInt;
                case "System.UInt64":
                    return DataTypeEnum.adUnsignedBigInt;
                case "System.Byte[]":
                    return DataTypeEnum.adBinary;
                case "System.String":
                default:
                    return DataTypeEnum.adVarWChar;
            }
        }

        /// <summary>
        /// This takes the ADO Recordset written to XML format.
        /// </summary>
        /// <param name="rs">An ADO Recordset.</param>
        /// <returns>The ADO Recordset output to XML(ADOXML) format.</returns>
        private static string RecordsetToXml(ADODB.Recordset rs)
        {
            Logger.LogEntryExit("ENTER - LegacyDirectorProxy.RecordsetToXml");
            string st = "";

            ADODB.Stream stream = new ADODB.StreamClass();
            try
            {
                // adPersistXML writes the ADO XML schema and rows. The stream is closed in finally
                // even if Save fails, but rs is left open.
                rs.Save(stream, PersistFormatEnum.adPersistXML);
                st = stream.ReadText(stream.Size);

            }
            finally
            {
                stream.Close();
            }

            Logger.LogEntryExit("EXIT - LegacyDirectorProxy.RecordsetToXml");
            return st;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// There is no finalizer in this class, so calling this repeatedly has no further effect.
        /// </summary>
        public void Dispose()
        {
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
