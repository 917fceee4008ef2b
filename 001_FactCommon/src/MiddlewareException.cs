/// <summary>
/// 
/// Class:  MiddlewareException
///
/// Purpose: Support SPC Runtime Server class library exception handling. 
///
/// Functionality: 
///			MiddlewareException is derived from the standard .NET exception class. 
///			MiddlewareException implements several property members that are standard
///			on most exceptions shielding the user from numerous .Net exception types
///			and their property members.
///
/// </summary>
/// 
/// 

using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Runtime.Serialization;
using System.Threading;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;
using ArchestrA.Diagnostics;

namespace Fact.Common
{

    [Serializable]
    public class MiddlewareException : Exception, ISerializable
    {
        #region Private Members

        /// <summary>
        /// This field is static, so every thread and instance shares one value. It holds the level
        /// that the serialization constructor uses as its key suffix, and DeSerialize sets it while
        /// holding a lock on the type.
        /// </summary>
        [NonSerialized]
        private static int _curDeserializeLevel = 0;

        /// <summary>
        /// Depth of this exception in its chain: 0 for the outermost, 1 for its inner exception,
        /// and so on. GetObjectData appends it to every key it writes.
        /// </summary>
        private int _level = 0;
        /// <summary>
        /// Stack trace text copied from a wrapped exception. It is kept apart from the base
        /// StackTrace, which only reflects where this instance itself was thrown.
        /// </summary>
        private string _stackTrace = "";
        /// <summary>
        /// The chain is kept here as MiddlewareException instances only. None of these constructors
        /// passes an inner exception to the base Exception.
        /// </summary>
        private MiddlewareException _innerException = null;
        private int _dbErrorCode = 0;
        private int _dbNumber = 0;
        private string _dbProcedure = "";
        private MiddlewareExceptionDBProvider _dbProvider = MiddlewareExceptionDBProvider.DBPProviderNone;
        private int _dbLineNumber = 0;
        private byte _dbState = 0;
        private byte _dbClass = 0;
        private MiddlewareExceptionType _exType = MiddlewareExceptionType.General;
        private MESExceptionType _mesExType = MESExceptionType.None;
        /// <summary>
        /// Type name of the exception this instance was built from, shown in verbose messages.
        /// </summary>
        private string _origExType = "MiddlewareException";

        #endregion // Private Members

        #region Constructors

        /// <summary>
        /// 
        /// Purpose:
        ///     To create an instance of a MiddlewareException. 
        ///     
        /// Functionality:
        /// 
        /// Arguments:
        /// 
        /// </summary>
        public MiddlewareException() : base()
        {
            _level = 0;
            _exType = MiddlewareExceptionType.General;
        }

        /// <summary>
        /// 
        /// Purpose:
        ///     To create an instance of a MiddlewareException. 
        ///     
        /// Functionality:
        /// 
        /// Arguments:
        ///     Message - Error Message .
        ///     exType - Exception Type.
        /// </summary>
        public MiddlewareException(string message, MiddlewareExceptionType exType) : base(message)
        {
            _level = 0;
            _exType = exType;
        }

        /// <summary>
        /// 
        /// Purpose:
        ///     To create an instance of a MiddlewareException. 
        ///     
        /// Functionality:
        /// 
        /// Arguments:
        ///     message - Error Message .
        ///     exType - Exception Type.
        ///     innerEx - Inner Exception.
        /// </summary>
        public MiddlewareException(string message, MiddlewareExceptionType exType, Exception innerEx) : base(message)
        {
            _level = 0;
            _exType = exType;

            if (innerEx != null)
            {
                // GetType is compared exactly, so only a plain MiddlewareException is adopted as
                // is. Any other exception, subclasses included, is wrapped with type General. In
                // both cases the inner chain is renumbered from level 1.
                if (innerEx.GetType() == typeof(MiddlewareException))
                {
                    _innerException = (MiddlewareException)innerEx;
                    // The adopted instance is the caller's own object, so renumbering changes its
                    // _level, and those of its own chain, for every holder of it.
                    SetInnerExLevel(_innerException, 1);
                }
                else
                {
                    _innerException = new MiddlewareException(innerEx, MiddlewareExceptionType.General);
                    SetInnerExLevel(_innerException, 1);
                }
            }
        }

        /// <summary>
        /// 
        /// Purpose:
        ///     To create an instance of a MiddlewareException. 
        ///     
        /// Functionality:
        /// 
        /// Arguments:
        ///     ex     - Exception 
        ///     exType - Exception Type 
        /// </summary>
        public MiddlewareException(Exception ex, MiddlewareExceptionType exType) : base(ex.Message)
        {
            // ex must not be null, because the base call reads ex.Message. Source and stack trace
            // are copied only when present; otherwise _stackTrace keeps its empty-string default.
            if (ex.Source != null)
            {
                Source = ex.Source;
            }

            if (ex.StackTrace != null)
            {
                _stackTrace = ex.StackTrace;
            }

            // The new instance always starts as the outermost level, whatever level ex had.
            _level = 0;

            // A plain MiddlewareException is copied field by field. The exType argument is ignored
            // in this branch, so the copy keeps ex's own type, MES included.
            if (ex.GetType() == typeof(MiddlewareException))
            {
                // Copy from inner exception like a member variable copy constructor
                _dbClass = ((MiddlewareException)ex).DbClass;
                _dbErrorCode = ((MiddlewareException)ex).DbErrorCode;
                _dbLineNumber = ((MiddlewareException)ex).DbLineNumber;
                _dbNumber = ((MiddlewareException)ex).DbNumber;
                _dbProcedure = ((MiddlewareException)ex).DbProcedure;
                _dbProvider = ((MiddlewareException)ex).DbProvider;
                _dbState = ((MiddlewareException)ex).DbState;
                _exType = ((MiddlewareException)ex).ExceptionType;
                _mesExType = ((MiddlewareException)ex).MESExceptionType;
                _origExType = ((MiddlewareException)ex)._origExType;

                if (((MiddlewareException)ex).InnerException != null)
                {
                    // The inner instance is shared with ex, not copied, so renumbering it from 1
                    // also changes the levels seen through ex.
                    _innerException = ((MiddlewareException)ex).InnerException;
                    SetInnerExLevel(_innerException, 1);
                }
            }
            else
            {
                // For any other exception the caller's exType applies, except that an exact
                // MESException forces MES and records its MES type.
                _exType = exType;
                _origExType = ex.GetType().ToString();

                if (ex.GetType() == typeof(MESException))
                {
                    _mesExType = ((MESException)ex).ExceptionType;
                    _exType = MiddlewareExceptionType.MES;
                }

                if (ex.InnerException != null)
                {
                    // Inner exceptions are wrapped recursively through this same constructor, so a
                    // chain of ordinary exceptions becomes a MiddlewareException chain numbered 1,
                    // 2, 3 after renumbering.
                    _innerException = new MiddlewareException(ex.InnerException, MiddlewareExceptionType.General);
                    SetInnerExLevel(_innerException, 1);
                }
            }
        }

        #endregion // Constructors

        #region Serialization Constructor
        /// <summary>
        /// 
        /// Purpose:
        ///     To create an instance of a MiddlewareException. 
        ///     
        /// Functionality:
        /// 
        /// Arguments:
        ///     info    - Serialization info.
        ///     context - Streaming context.
        /// </summary>
        protected MiddlewareException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // This constructor runs inside DeSerialize, through DataContractSerializer, so
            // _curDeserializeLevel already holds the level this object was written with. Every key
            // read here carries that suffix, for example "DbNumber_1" for the first inner
            // exception.
            _level = _curDeserializeLevel;

            // GetObjectData always writes these keys. If one is absent, the getter throws, and
            // DeSerialize logs the error and returns null.
            _stackTrace = info.GetString("StackTrace_" + _curDeserializeLevel.ToString());
            _dbErrorCode = info.GetInt32("DbErrorCode_" + _curDeserializeLevel.ToString());
            _dbNumber = info.GetInt32("DbNumber_" + _curDeserializeLevel.ToString());
            _dbProcedure = info.GetString("DbProcedure_" + _curDeserializeLevel.ToString());
            _dbLineNumber = info.GetInt32("DbLineNumber_" + _curDeserializeLevel.ToString());
            _dbState = info.GetByte("DbState_" + _curDeserializeLevel.ToString());
            _dbClass = info.GetByte("DbClass_" + _curDeserializeLevel.ToString());
            _origExType = info.GetString("OrigExType_" + _curDeserializeLevel.ToString());

            // The enum values were written as names by ToString, and Parse turns them back. A
            // missing key or an unknown name leaves the default that was set just before.
            _dbProvider = MiddlewareExceptionDBProvider.DBPProviderNone;
            try
            {
                _dbProvider = (MiddlewareExceptionDBProvider)MiddlewareExceptionDBProvider.Parse(typeof(MiddlewareExceptionDBProvider),
                                                                                                 info.GetString("DbProvider_" + _curDeserializeLevel.ToString()));
            }
            catch (Exception) { }

            _exType = MiddlewareExceptionType.General;
            try
            {
                _exType = (MiddlewareExceptionType)MiddlewareExceptionType.Parse(typeof(MiddlewareExceptionType),
                                                                                 info.GetString("ExceptionType_" + _curDeserializeLevel.ToString()));
            }
            catch (Exception) { }

            _mesExType = MESExceptionType.None;
            try
            {
                _mesExType = (MESExceptionType)MESExceptionType.Parse(typeof(MESExceptionType),
                                                                      info.GetString("MESExceptionType_" + _curDeserializeLevel.ToString()));
            }
            catch (Exception) { }

            // GetObjectData writes this key only when an inner exception exists, so a missing key
            // is caught and treated like an empty string.
            string strInnerException = "";
            try
            {
                strInnerException = info.GetString("InnerException_" + _curDeserializeLevel.ToString());
            }
            catch (Exception) { }
            if (strInnerException != "")
            {
                // The inner exception was stored as its own XML string and is read one level
                // deeper. This re-enters DeSerialize on the same thread, which already holds the
                // type lock, and the nested call sets the shared level back to this level when it
                // finishes.
                _innerException = MiddlewareException.DeSerialize(strInnerException, _curDeserializeLevel + 1);
            }
        }

        #endregion // Serialization Constructor

        #region NonPublic Methods

        /// <summary>
        /// Writes this level's fields under keys suffixed with _level, then the inner exception as
        /// a nested XML string from Serialize, then the standard Exception fields through the base
        /// class. A null info writes nothing.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info != null)
            {
                info.AddValue("StackTrace_" + _level.ToString(), _stackTrace);
                info.AddValue("DbErrorCode_" + _level.ToString(), _dbErrorCode);
                info.AddValue("DbNumber_" + _level.ToString(), _dbNumber);
                info.AddValue("DbProcedure_" + _level.ToString(), _dbProcedure);
                info.AddValue("DbLineNumber_" + _level.ToString(), _dbLineNumber);
                info.AddValue("DbState_" + _level.ToString(), _dbState);
                info.AddValue("DbClass_" + _level.ToString(), _dbClass);
                info.AddValue("OrigExType_" + _level.ToString(), _origExType);

                // Enums are stored by name so that the serialization constructor can Parse them
                // back.
                info.AddValue("DbProvider_" + _level.ToString(), _dbProvider.ToString());
                info.AddValue("ExceptionType_" + _level.ToString(), _exType.ToString());
                info.AddValue("MESExceptionType_" + _level.ToString(), _mesExType.ToString());

                // Serialize the inner exception
                if (_innerException != null)
                {
                    // If serializing the inner exception fails, Serialize returns an empty string,
                    // which the serialization constructor reads as no inner exception.
                    info.AddValue("InnerException_" + _level.ToString(), MiddlewareException.Serialize(_innerException));
                }
                
                base.GetObjectData(info, context);
            }
        }


        /// <summary>
        /// Sets mex to level and walks down its chain, giving each deeper exception one more. For
        /// example, calling it with 1 on a chain of three gives levels 1, 2 and 3.
        /// </summary>
        private void SetInnerExLevel(MiddlewareException mex, int level)
        {
            mex._level = level;
            if (mex._innerException != null)
            {
                this.SetInnerExLevel(mex._innerException, level + 1);
            }
        }


		public override System.Collections.IDictionary Data
		{
			get { 
				return null;
			}
		}


        /// <summary>
        /// Hides the base InnerException with the typed chain. Code that reads InnerException
        /// through an Exception reference gets the base value instead.
        /// </summary>
        public MiddlewareException InnerException
        {
            get { return _innerException; }
        }

        
        public MiddlewareExceptionType ExceptionType
        {
            get { return _exType; }
            set { _exType = value; }
        }


        public MESExceptionType MESExceptionType
        {
            get { return _mesExType; }
            set 
            { 
                // Setting the MES type also switches ExceptionType to MES, which selects the MES
                // format in GetVerboseMessage.
                _mesExType = value;
                _exType = MiddlewareExceptionType.MES;
            }
        }

        public int DbErrorCode
        {
            get { return _dbErrorCode; }
            set { _dbErrorCode = value; }
        }

        public int DbNumber
        {
            get { return _dbNumber; }
            set { _dbNumber = value; }
        }

        public string DbProcedure
        {
            get { return _dbProcedure; }
            set { _dbProcedure = value; }
        }

        public MiddlewareExceptionDBProvider DbProvider
        {
            get { return _dbProvider; }
            set { _dbProvider = value; }
        }

        public int DbLineNumber
        {
            get { return _dbLineNumber; }
            set { _dbLineNumber = value; }
        }

        public byte DbState
        {
            get { return _dbState; }
            set { _dbState = value; }
        }

        public byte DbClass
        {
            get { return _dbClass; }
            set { _dbClass = value; }
        }

        public string VerboseMessage
        {
            get
            {
                string strRetMsg = GetVerboseMessage();

                return strRetMsg;
            }
        }

        public string VerboseStackTrace
        {
            get
            {
                // Starts from an empty string, so the recursion in GetVerboseStackTrace builds the
                // text from the innermost exception outward.
                string strRetMsg = "";

                strRetMsg = GetVerboseStackTrace(strRetMsg);

                return strRetMsg;
            }
        }
        #endregion // NonPublic Methods

        #region Public Methods

        /// <summary>
        /// 
        /// Purpose:
        ///     To determine if the exception is a retry condition. 
        ///     
        /// Functionality:
        /// 
        /// Arguments:
        /// 
        /// </summary>
        public bool IsRetryCondition(int maxDelay)
        {
            // The inner chain is checked first, so a retryable cause at any depth makes the whole
            // exception retryable. In that case the inner call has already done its own delay, and
            // this level returns without sleeping again.
            bool bRetry = false;
            bool bDelay = false;

            if (_innerException != null && _innerException.IsRetryCondition(maxDelay))
            {
                return true;
            }

            // For each provider, only the listed DbNumber codes count. For OLE DB the message text
            // is searched instead, ignoring case.
            if (DbProvider == MiddlewareExceptionDBProvider.DBProviderSQL)
            {
                if (DbNumber == 1205 ||  // deadlock condition.  
                    DbNumber == 1206 ||  // Deadlock error.  The transaction manager no longer knows the status of one or more enlisted resource managers.  
                    DbNumber == 3930 ||  // Deadlock error --> The current transaction cannot be committed and cannot support operations that write to the log file.  Roll back the transaction.
                    DbNumber == 3449)    // SQL Server needs to be restarted before MES can resume transactions
                {
                    bDelay = true;
                    bRetry = true;
                }
            }
            else if (DbProvider == MiddlewareExceptionDBProvider.DBProviderORCL)
            {
                if (DbNumber == 60)
                {
                    bDelay = true;
                    bRetry = true;
                }
            }
            else if (DbProvider == MiddlewareExceptionDBProvider.DBProviderOLEDB)
            {
                if (Message.ToLowerInvariant().Contains("deadlock"))
                {
                    bDelay = true;
                    bRetry = true;
                }
            }

            // Whatever the provider, a message containing the marker {6015} also counts as
            // retryable.
            if (bRetry == false && Message.ToLowerInvariant().Contains("{6015}"))
            {
                bDelay = true;
                bRetry = true;
            }

            // When the exception is retryable and maxDelay is positive, the thread sleeps a random
            // 0 to maxDelay-1 milliseconds; for example, maxDelay 500 gives 0 to 499 ms. A
            // maxDelay of 0 or less means no wait. The generator is seeded with the current
            // second, so calls within the same second wait the same time.
            if (bDelay && (maxDelay > 0))
            {
                Random rand = new Random(DateTime.Now.Second);
                int waitTime = rand.Next(maxDelay);
                System.Threading.Thread.Sleep(waitTime);
            }

            return bRetry;
        }
        /// <summary>
        /// 
        /// Purpose:
        ///     To determine if exception was a connection issue. 
        ///     
        /// Functionality:
        /// 
        /// Arguments:
        /// 
        /// </summary>
		public bool IsDBConnectionIssue()
		{
			return this.IsDBConnectionIssue(this);
		}


		/// <summary>
		/// Walks down the chain and returns true at the first level whose ExceptionType is DBConn;
		/// it returns false if no level has that type.
		/// </summary>
		private bool IsDBConnectionIssue(MiddlewareException mex)
		{
			if (mex.ExceptionType == MiddlewareExceptionType.DBConn)
			{
				return true;
			}
			else if (mex.InnerException != null)
			{
                return this.IsDBConnectionIssue(mex.InnerException);
			}
			else
			{
				return false;
			}
		}

		
        private string GetVerboseMessage()
        {
            // Builds the text for this level, then appends the inner chain's text, so the result
            // reads outermost first. Each deeper level is prefixed by a blank line and its number,
            // as in "...\r\n\r\n[1] inner message --> Source [...]".
            string strRetMsg = "";

            if (_level > 0)
            {
                strRetMsg += String.Format("\r\n\r\n[{0}] ", _level);
            }

            // The fields shown depend on ExceptionType: database details for DB, the MES type for
            // MES, and the original exception type for everything else.
            if (ExceptionType == MiddlewareExceptionType.DB)
            {
                strRetMsg += String.Format("{0} --> Source [{1}] DbClass[{2}] DbErrorCode[{3}] DbLineNumber[{4}] DbNumber[{5}] DbProcedure[{6}] DbProvider[{7}] DbState[{8}] ExceptionType [{9}]  OrigExceptionType [{10}]",
                                            Message,            //  0
                                            Source,             //  1
                                            DbClass,            //  2
                                            DbErrorCode,        //  3
                                            DbLineNumber,       //  4
                                            DbNumber,           //  5
                                            DbProcedure,        //  6
                                            DbProvider.ToString(),     //  7
                                            DbState,            //  8
                                            ExceptionType.ToString(),  //  9
                                            _origExType         // 10
                                            );
            }
            else if (ExceptionType == MiddlewareExceptionType.MES)
            {
                strRetMsg += String.Format("{0} --> Source [{1}] ExceptionType [{2}] MESExceptionType [{3}]",
                                            Message,                                       //  0
                                            Source,                                        // 1
                                            ExceptionType.ToString(),                                    // 2
                                            MESExceptionType.ToString()                                  // 3
                                            );
            }
            else
            {
                strRetMsg += String.Format("{0} --> Source [{1}] ExceptionType [{2}] OrigExceptionType [{3}]",
                                            Message,                             //  0
                                            Source,                              //  1
                                            ExceptionType.ToString(),                          //  2
                                            _origExType                          //  3
                                            );
            }

            // Add Inner Exception
            if (_innerException != null)
            {
                strRetMsg += _innerException.GetVerboseMessage();
            }

            return strRetMsg;
        }

        /// <summary>
        /// The inner chain's text is added first, so the output lists the innermost level first and
        /// this level last, each separated by a blank line. The top-level call passes an empty
        /// string.
        /// </summary>
        private string GetVerboseStackTrace(string curMsg)
        {
            // Add Inner Exception
            if (_innerException != null)
            {
                curMsg += _innerException.GetVerboseStackTrace(curMsg);
            }

            if (curMsg.Length > 0)
            {
                curMsg += "\r\n\r\n";
            }

            // If this instance was never thrown, only the copied trace is shown. If both traces
            // exist and differ, the copied trace comes first, then a marker line, then the trace
            // of where this instance was thrown.
            string currentStackTrace = StackTrace;
            if (string.IsNullOrEmpty(currentStackTrace))
            {
                currentStackTrace = _stackTrace;
            }
            else if (currentStackTrace != _stackTrace)
            {
                currentStackTrace = _stackTrace + "\r\n...caught and rethrown...\r\n" + currentStackTrace;               
            }
            curMsg += String.Format("[{0}] Source: [{1}] StackTrace: {2}", _level, Source, currentStackTrace);

            return curMsg;
        }

		#endregion // Public Methods

		#region Serialization Methods

		/// <summary>
		/// Writes the exception with DataContractSerializer, which calls GetObjectData because the
		/// type implements ISerializable, and returns the UTF-8 XML as a string. On any failure it
		/// logs and returns an empty string.
		/// </summary>
		public static string Serialize(MiddlewareException mex)
		{
            Logger.LogEntryExit("ENTER MiddlewareException.Serialize");
			// Serialize to a MemoryStream
			string strRetMsg = "";
			try
			{
				MemoryStream m = new MemoryStream();
				// Allows at most 32767 items in the object graph and does not preserve object
				// references.
				DataContractSerializer serializer = new DataContractSerializer(typeof(MiddlewareException), null, 32767, false, false, null);

				XmlTextWriter writer = new XmlTextWriter(m, Encoding.UTF8);

				serializer.WriteObject(writer, mex);

				// Flushed before reading, so that all buffered XML is in the stream.
				writer.Flush();

				strRetMsg = MemoryStreamToXMLString(m);

				writer.Close();
				m.Dispose();
			}
			catch (Exception ex)
			{
				Logger.LogError("MiddlewareException.Serialize - Exception while serializing exception - " + ex.Message);
			}
            Logger.LogEntryExit("EXIT MiddlewareException.Serialize");
			return strRetMsg;
		}


		/// <summary>
		/// Always reads keys at level 0, so it matches XML produced from an exception whose _level
		/// is 0, such as the outermost exception of a chain.
		/// </summary>
		public static MiddlewareException DeSerialize(string mex)
		{
			return MiddlewareException.DeSerialize(mex, 0);
		}


		private static MiddlewareException DeSerialize(string mex, int level)
		{
            // Returns null, after logging, if the XML cannot be read.
            Logger.LogEntryExit("ENTER MiddlewareException.DeSerialize - Level: " + level.ToString());
			MiddlewareException objMiddlewareException = null;
			try
			{
				// The lock on the type guards the shared _curDeserializeLevel across threads. The
				// same thread can take it again for nested inner exceptions, because Monitor locks
				// are re-entrant.
				Monitor.Enter(typeof(Fact.Common.MiddlewareException));

				try
				{
					// Must be set before ReadObject, because the serialization constructor reads
					// it to choose its key suffix.
					_curDeserializeLevel = level;

					MemoryStream m = XMLStringToMemoryStream(mex);
					DataContractSerializer deserializer = new DataContractSerializer(typeof(MiddlewareException), null, 32767, false, false, null);

					XmlTextReader reader = new XmlTextReader(m);
					// DTDs are refused and no resolver is set, so the reader fetches no external
					// resources.
					reader.DtdProcessing = DtdProcessing.Prohibit;
					reader.XmlResolver = null;

					objMiddlewareException = (MiddlewareException)deserializer.ReadObject(reader);

					reader.Close();
					m.Dispose();

					// Restores the value the enclosing call expects. For example, a nested call at
					// level 2 leaves 1 behind, which is its caller's level; level 0 stays 0.
					if (_curDeserializeLevel > 0)
					{
						_curDeserializeLevel = _curDeserializeLevel - 1;
					}
				}
				finally
				{
					Monitor.Exit(typeof(Fact.Common.MiddlewareException));
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("MiddlewareException.DeSerialize - Exception while deserializing exception - " + ex.Message);
			}
            Logger.LogEntryExit("EXIT MiddlewareException.DeSerialize - Level: " + level.ToString());
			return objMiddlewareException;
		}

		#endregion // Serialization Methods

        #region Static Methods

        private static string MemoryStreamToXMLString(MemoryStream m)
        {
            string strRetMsg = "";
            // Rewinds because the writer left the position at the end. Closing the reader also
            // closes the stream.
            m.Seek(0, System.IO.SeekOrigin.Begin);
            StreamReader r = new StreamReader(m, Encoding.UTF8);

            strRetMsg = r.ReadToEnd();

            r.Close();

            return strRetMsg;
        }

        private static MemoryStream XMLStringToMemoryStream(string str)
        {
            // Encodes as UTF-8 to match the encoding Serialize writes.
            byte[] byteArray = Encoding.UTF8.GetBytes(str);

            MemoryStream m = new MemoryStream(byteArray);

            return m;
        }

        #endregion // Static Methods

	}
}
