using System;
using System.Data;
using System.Runtime.InteropServices;
using NordaLix.Server.Contracts;

namespace NordaLix.Server.Proxies
{
	/// <summary>
    /// <para>Describes the event arguments that are passed when a data change callback is raised</para>
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
    [ComVisible(false)]
    public class DataChangeCallbackArgs
    {
        private DataSet _element;
        private bool _isHistorical;
        /// <summary>
        /// Both error flags start false, so a freshly built instance describes a data event with no
        /// error.
        /// </summary>
        private bool _isError = false;                  // Set to true if the DataElement contains an error instead of data.
        private bool _communicationError = false;       // Set to true if WCF error processed, trying to reconnect.
        /// <summary>
        /// The string fields start as empty strings rather than null, so readers can use them
        /// unchecked unless a setter later assigns null.
        /// </summary>
        private string _errorMessage = "";
        private string _subscriptionId = "";
        private string _tableOrView = "";
        /// <summary>
        /// The last id and date stay at 0 and DateTime.MinValue until set, so those values mean
        /// "not set" rather than a real record.
        /// </summary>
        private int _lastID;
        private DateTime _lastDate;
        private DataChangeColumnType _dataChangeColumnType;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="element">Element containing the data element that the callback event is being raised for.</param>
        /// <param name="isHistorical">Flags whether the event is the initial event, which might contain historical data elements.</param>
        public DataChangeCallbackArgs(DataSet element, bool isHistorical)
        {
            // The DataSet is stored as given and is not checked. It may be null, for example when
            // the event carries an error.
            _element = element;
            _isHistorical = isHistorical;
        }

        /// <summary>
        /// <para>The <see cref="System.Data.DataSet"/> that contains the new or modified data element for this event.
        /// The desired table or view will be contained with the reference number as the table name.</para>
        /// <para>If the <see cref="IsError"/> property is true, then the _element will be null when this property is accessed, because it contains an error instead.</para>
        /// </summary>
        public DataSet Element
        {
            get { return _element; }
        }



        /// <summary>
        /// Flags whether or not the event callback was raised for initial
        /// data, such as historical samples.
        /// </summary>
        public bool IsHistorical
        {
            get { return _isHistorical; }
            set { _isHistorical = value; }
        }


        /// <summary>
        /// Flags whether or not this event represents the deletion of a record.
        /// In this case, the <see cref="Element"/> property of this class will contain
        /// the PrimaryKeyID column and value, so that a client application can match
        /// up the id to whatever information it is displaying. For the PrimaryKeyID column,
        /// the ModifyDate, and the ModifyDateUTC columns will all be populated.
        /// 
        /// If is a historical request, then all the historical data will be returned.
        /// </summary>
        public bool IsDeletion
        {
            get;
            set;
        }

        /// <summary>
        /// Flags whether or not this callback contains an error response instead of data.
        /// If this is true, then _element will be set to null.
        /// </summary>
        public bool IsError
        {
            get { return _isError; }
            set { _isError = value; }
        }

        /// <summary>
        /// Flags whether or not this callback is notifying of a WCF communication error.
        /// This means that the client proxy will try again to connect to the server.
        /// This may be able to be looked at programmatically and decided whether or not to
        /// do anything.
        /// </summary>
        public bool CommunicationError
        {
            get { return _communicationError; }
            set { _communicationError = value; }
        }


        /// <summary>
        /// For internal use - DO NOT SET OR USE THIS PROPERTY - this IS set by the web service 
        /// from a returned DataElement instance if the Mode property is set to Error.
        /// </summary>
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }


        /// <summary>
        /// For internal use - DO NOT SET OR USE THIS PROPERTY - this IS set by the web service 
        /// From a returned DataElement instance.
        /// </summary>
        public string SubscriptionId
        {
            get { return _subscriptionId; }
            set { _subscriptionId = value; }
        }


        /// <summary>
        /// For internal use - DO NOT SET OR USE THIS PROPERTY - this IS set by the web service 
        /// From a returned DataElement instance.
        /// </summary>
        public string TableOrView
        {
            get { return _tableOrView; }
            set { _tableOrView = value; }
        }

        /// <summary>
        /// Gets the last retrieved record id.
        /// </summary>
        public int LastRetrievedRecordId
        {
            get { return _lastID; }
            set { _lastID = value; }
        }

        /// <summary>
        /// Gets the last retrieved record time.
        /// </summary>
        public DateTime LastRetrievedRecordTime
        {
            get { return _lastDate; }
            set { _lastDate = value; }
        }

        /// <summary>
        /// Type of the data change column - either integer or datetime.
        /// </summary>
        public DataChangeColumnType DataChangeColumnType
        {
            get { return _dataChangeColumnType; }
            set { _dataChangeColumnType = value; }
        }
    }
}
