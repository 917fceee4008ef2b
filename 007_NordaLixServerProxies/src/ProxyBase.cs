using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Runtime.InteropServices;
using Fact.Common;
using ArchestrA.Diagnostics;

namespace NordaLix.Server.Proxies
{
	/// <summary>
	/// The ProxyBase is a generic class used to manage the common communication mechanisms for talking to a Middleware Service.
	/// </summary>
	/// <typeparam name="TChannel">
	/// Generic type for TChannel could either be of type IStatusProvider or ITransactionRequest.
	/// </typeparam>
	[ComVisible(false)]
	[ClassInterface(ClassInterfaceType.None)]
	public abstract class ProxyBase<TChannel> : IDisposable
	{
		#region Member Variables

		/// <summary>
		/// Default server name.
		/// </summary>
		private const string DEF_HOST = "localhost";

		/// <summary>
		/// Default http port.
		/// </summary>
		private const int DEF_PORT = 80;

		/// <summary>
		/// Default protocol type.
		/// </summary>
		private const MWProtocolType DEF_PROTOCOL = MWProtocolType.Tcp;

		/// <summary>
		/// Default host value.
		/// </summary>
		private static string _host = "localhost";

		/// <summary>
		/// Default value for the http port. 
		/// </summary>
		private static int _httpPort = 80;

		/// <summary>
		/// Protocol value.
		/// </summary>
		private static MWProtocolType _protocolType = MWProtocolType.Tcp;
        
		/// <summary>
		/// Channel type of IStatusProvider or ITransactionRequest interfaces.
		/// </summary>
		private TChannel _channel = default(TChannel);

		/// <summary>
		/// This is the EndpointName that the middleware uses to determine how the call will be routed.
		/// </summary>
		private string _endpointName = "";
		/// <summary>
		/// LastRegHost value.
		/// </summary>
		private static string _lastRegHost = DEF_HOST;

		/// <summary>
		/// LastRegPort value.
		/// </summary>
		private static int _lastRegHttpPort = DEF_PORT;

		/// <summary>
		/// LastRegProtocolType value.
		/// </summary>
		private static MWProtocolType _lastRegProtocolType = DEF_PROTOCOL;

		/// <summary>
		/// To keep track if these items have been manually set beforehand.
		/// </summary>
		private static bool _regItemsManuallySet = false;

		/// <summary>
		/// To keep track of the baseClientId externally.
		/// </summary>
		private static string _baseCliId = "";

		/// <summary>
		/// To keep track of the log warning ids.
		/// </summary>
		private static int _logWarningId = -1;

		/// <summary>
		/// To keep track of log warning time logged.
		/// </summary>
		private static DateTime _logWarningTime = DateTime.Now;

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the client id of the derived proxy.
		/// </summary>
		public abstract string ClientId { get; }

		/// <summary>
		/// Holds the Cached Service Endpoint for the derived class
		/// </summary>
		protected abstract ServiceEndpoint ContractCachedEndpoint { get; set; }

		/// <summary>
		/// Holds the Cached Config data for the derived class
		/// </summary>
		protected abstract IDictionary<string, string> ContractConfigItems { get; set; }

		#endregion

		#region Properties Getter/Setter

		/// <summary>
		/// Gets the ConfigurtationItems associated with the contract.
		/// </summary>
		public IDictionary<string, string> ConfigItems
		{
			get 
			{
				// A new empty dictionary is returned when the items are null, so callers can look
				// up keys without a null check. Changes made to that dictionary are not kept.
				if (ContractConfigItems == null)
				{
					return new Dictionary<string, string>();
				}
				else
				{
					return ContractConfigItems;
				}
			}
		}

		/// <summary>
		/// Channel type.
		/// </summary>
		protected TChannel Channel
		{
			get
			{
				return _channel;
			}
			set
			{
				_channel = value;
			}
		}

		/// <summary>
		/// To get the Base Client Id we want or to reset it.
		/// </summary>
		protected string BaseClientId
		{
			get
			{
				if (string.IsNullOrEmpty(_baseCliId))
				{
					// The lock is on the open generic type. All closed ProxyBase types share one
					// lock here, matching the single _baseCliId value they all read.
					lock (typeof(ProxyBase<>))
					{
						if (string.IsNullOrEmpty(_baseCliId))
						{
							Assembly assm = Assembly.GetEntryAssembly();
							string moduleName;
							if (assm != null)
							{
								// Only the literal ".exe" is removed. An entry module "Client.exe"
								// yields "Client", giving a value such as "HOST1.Client".
								moduleName = Assembly.GetEntryAssembly().ManifestModule.Name.Replace(".exe", "");
							}
							else
							{
								// With no managed entry assembly, for example when hosted from
								// unmanaged code, the AppDomain name is used instead.
								moduleName = AppDomain.CurrentDomain.FriendlyName;
							}
							_baseCliId = string.Format("{0}.{1}", System.Net.Dns.GetHostName(), moduleName);
						}
					}
				}
				return _baseCliId;
			}
		}

		/// <summary>
		/// To get the Protocol Type we want or to set it.
		/// </summary>
		public MWProtocolType ProtocolType
		{
			get { return _protocolType; }
			set { _protocolType = value; }
		}

		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// Default constructor for ProxyBase.
		/// </summary>
		private ProxyBase()
		{
		}

		/// <summary>
		/// The destructor calls Dispose(false) this is so if a user forgets to call Dispose
		/// the Proxy will Dispose on its own when GC runs.
		/// </summary>
		~ProxyBase()
		{
			Dispose(false);
		}

		/// <summary>
		/// The constructor that uses the default Registry values that are set by the Proxy Configuration Utility.
		/// </summary>
		/// <param name="endpointName">
		/// This is the endpoint name used in the creation of the channel.
		/// </param>
		/// <param name="forcedProtocol">
		/// Force the behavior of the proxy to communicate using a specific protocol.
		/// </param>
		protected ProxyBase(string endpointName, MWProtocolType? forcedProtocol)
		{
			this._endpointName = endpointName;

			// if default settings are to be used
			if ((this.ContractCachedEndpoint == null) && (_regItemsManuallySet == false))
			{
				if (ProxyHelper.DoProxyConfigRegistryValuesExist() == false)
				{
					Logger.LogWarning(string.Format("Client Proxy configuration settings are missing. Please run the Middleware Proxy Configuration utility on this computer. Using default values."));
				}
				string regHost;
				int regPort;
				MWProtocolType regProtocolType;
				ProxyHelper.GetProxyConfigRegistryValues(out regHost, out regPort, out regProtocolType);

				// forcedProtocol overrides only the protocol read from the registry. It is also
				// stored as the last registry protocol, so later proxies of this type that take
				// the else branch inherit it.
				if (forcedProtocol != null)
				{
					regProtocolType = (MWProtocolType)forcedProtocol;
				}

				_lastRegHost = regHost;
				_lastRegHttpPort = regPort;
				_lastRegProtocolType = regProtocolType;

				this.Initialize(regHost, regPort, regProtocolType);
			}
			else
			{
				// This branch does not clear ContractCachedEndpoint even when the last values
				// differ from the current ones. A cached endpoint found under other settings is
				// kept as is.
				_host = _lastRegHost;
				_httpPort = _lastRegHttpPort;
				_protocolType = _lastRegProtocolType;
				Initialize();
			}
		}

		/// <summary>
		/// The constructor for ProxyBase that initializes the Channel given a host.
		/// </summary>
		/// <param name="endpointName">
		/// This is the endpoint name used in the creation of the channel.
		/// </param>
		/// <param name="host">
		/// This is the middleware hostname where the Service will schedule its work.
		/// </param>
		protected ProxyBase(string endpointName, string host)
		{
			this._endpointName = endpointName;
			Initialize(host);
		}

		/// <summary>
		/// The constructor for ProxyBase that initializes the Channel given a hostName and a http port.
		/// </summary>
		/// <param name="endpointName">
		/// This is the endpoint name used in the creation of the channel.
		/// </param>
		/// <param name="host">
		/// This is the middleware hostname where the Service will schedule its work.
		/// </param>
		/// <param name="httpPort">
		/// This is the http port to be used for communication.
		/// </param>
		protected ProxyBase(string endpointName, string host, int httpPort)
		{
			this._endpointName = endpointName;
			Initialize(host, httpPort);
		}

		/// <summary>
		/// The constructor for ProxyBase that initializes the Channel given a host
		/// and the protocolType to use for communication.
		/// </summary>
		/// <param name="endpointName">
		/// This is the endpoint name used in the creation of the channel.
		/// </param>
		/// <param name="host">
		/// This is the middleware hostname where the Service will schedule its work.
		/// </param>
		/// <param name="protocolType">
		/// This is the protocol type to be used for communication.
		/// </param>
		protected ProxyBase(string endpointName, string host, MWProtocolType protocolType)
		{
			this._endpointName = endpointName;
			Initialize(host, protocolType);
		}

		/// <summary>
		/// The constructor for ProxyBase that initializes the Channel given a host
		/// name, the http port and the protocolType to use for communication.
		/// </summary>
		/// <param name="endpointName">
		/// This is the endpoint name used in the creation of the channel.
		/// </param>
		/// <param name="host">
		/// This is the middleware hostname where the Service will schedule its work.
		/// </param>
		/// <param name="httpPort">
		/// This is the http port to be used for communication.
		/// </param>
		/// <param name="protocolType">
		/// This is the protocol type to be used for communication.
		/// </param>
		protected ProxyBase(string endpointName, string host, int httpPort, MWProtocolType protocolType)
		{
			this._endpointName = endpointName;
			Initialize(host, httpPort, protocolType);
		}

		#endregion

		#region Proxy Channel Initialization Methods

		/// <summary>
		/// The Initialize method takes the host and initializes the channel.
		/// </summary>
		/// <param name="host">
		/// This is the middleware hostname where the Service will schedule its work.
		/// </param>
		private void Initialize(string host)
		{
			// Changing host, port or protocol drops the cached endpoint so that Initialize()
			// rediscovers it through MEX. This method always resets the port and protocol to their
			// defaults.
			if ((_host != host) || (_httpPort != DEF_PORT) || (_protocolType != DEF_PROTOCOL))
			{
				ContractCachedEndpoint = null;
			}

			_host = host;
			_httpPort = DEF_PORT;
			_protocolType = DEF_PROTOCOL;
			Initialize();
		}

		/// <summary>
		/// The Initialize method takes the hostname and the http port and initializes the channel.
		/// </summary>
		/// <param name="host">
		/// This is the middleware hostname where the Service will schedule its work.
		/// </param>
		/// <param name="httpPort">
		/// This is the http port to be used for communication.
		/// </param>
		private void Initialize(string host, int httpPort)
		{
			if ((_host != host) || (_httpPort != httpPort) || (_protocolType != DEF_PROTOCOL))
			{
				ContractCachedEndpoint = null;
			}

			_host = host;
			_httpPort = httpPort;
			_protocolType = DEF_PROTOCOL;
			Initialize();
		}

		/// <summary>
		/// The Initialize method takes the host and the protocol type and initializes the channel.  If
		/// no port is specified the default is used.
		/// </summary>
		/// <param name="host">
		/// This is the middleware hostname where the Service will schedule its work.
		/// </param>
		/// <param name="protocolType">
		/// This is the protocol type to be used for communication.
		/// </param>
		private void Initialize(string host, MWProtocolType protocolType)
		{
			if ((_host != host) || (_httpPort != DEF_PORT) || (_protocolType != protocolType))
			{
				ContractCachedEndpoint = null;
			}

			_host = host;
			_httpPort = DEF_PORT;
			_protocolType = protocolType;
			Initialize();
		}

		/// <summary>
		/// The Initialize method takes the hostname, http port and protocol type and initializes the channel.
		/// </summary>
		/// <param name="host">
		/// This is the middleware hostname where the Service will schedule its work.
		/// </param>
		/// <param name="httpPort">
		/// This is the http port to be used for communication.
		/// </param>
		/// <param name="protocolType">
		/// This is the protocol type to be used for communication.
		/// </param>
		private void Initialize(string host, int httpPort, MWProtocolType protocolType)
		{
			if ((_host != host) || (_httpPort != httpPort) || (_protocolType != protocolType))
			{
				ContractCachedEndpoint = null;
			}

			_host = host;
			_httpPort = httpPort;
			_protocolType = protocolType;
			Initialize();
		}

		/// <summary>
		/// Initialize -- this is the work and intialization code in the proxy.
		/// </summary>
		protected virtual void Initialize()
		{
			// A proxy whose channel is already set never reinitializes. Close() resets the channel
			// to default so that a later Initialize() can build a new one.
			if (this._channel != null)
				return;

			Logger.LogEntryExit(string.Format("ENTER ProxyBase.Initialize - ClientId: [{0}]", this.ClientId));

			string err;
			ServiceEndpoint endpoint = null;
			EndpointAddress mexAddr;
			EndpointAddress addr;
			// The static host, port and protocol are shared by every instance of this closed type.
			// This lock keeps them consistent while the endpoint and config are chosen.
			lock (typeof(ProxyBase<TChannel>))
			{
				// Resetting a value also clears the cached endpoint, because that endpoint may
				// have been found under the previous settings.
				if (string.IsNullOrEmpty(_host))
				{
					_host = DEF_HOST;
					ContractCachedEndpoint = null;
				}
				if (_httpPort <= 0)
				{
					_httpPort = DEF_PORT;
					ContractCachedEndpoint = null;
				}
				if (string.IsNullOrEmpty(_endpointName))
				{
					err = "ProxyBase Derived class must set a valid endpoint name";
					Logger.LogWarning(err);
					throw new MiddlewareException(err, MiddlewareExceptionType.ExternalException);
				}

				// CustomInitialize runs before the cached endpoint is read, so a derived class can
				// clear or replace it here.
				CustomInitialize(_host, _httpPort, _protocolType);

				endpoint = ContractCachedEndpoint;
				if (endpoint == null)
				{
					ServiceEndpointCollection set;
					mexAddr = null;
					set = null;

					try
					{
						// Build the url to the mex endpoint
						mexAddr = new EndpointAddress(new Uri("http://" + _host + ":" + _httpPort.ToString() + _endpointName + "/mex"));
						set = MetadataResolver.Resolve(typeof(TChannel), mexAddr.Uri, MetadataExchangeClientMode.MetadataExchange);
					}
					catch (Exception ex)
					{
						// Ids 1 to 4 label the four failure points. The same failure repeating
						// within a minute is logged only once.
						LogWarning(string.Format("ProxyBase.Initialize - ClientId: [{0}] --> Proxy failed to connect to Middleware Server configuration endpoint (MEX). This can happen if your Middleware Service is not running, if your Proxy Configuration Settings are wrong, or if there is a network/firewall issue keeping you from reaching Host: [{1}] HttpPort: [{2}] \r\nREASON: {3}", this.ClientId, _host, _httpPort, ex.Message), 1);
						throw new MiddlewareException(string.Format(StringResource.ProxyConnectErrorMex, ProxyBase<TChannel>._host, ProxyBase<TChannel>._httpPort), MiddlewareExceptionType.ExternalException, ex);
					}

					lock (typeof(ProxyBase<TChannel>))
					{
						// The check is repeated because ContractCachedEndpoint may have been set
						// while metadata was being resolved.
						if (ContractCachedEndpoint == null)
						{
							// The first endpoint whose binding scheme matches the protocol wins.
							// With Default, the first endpoint in the metadata is taken whatever
							// its scheme. An empty set, or no match, leaves the cache null.
							foreach (ServiceEndpoint ep in set)
							{
								if (ProxyBase<TChannel>._protocolType == MWProtocolType.Http && ep.Binding.Scheme.ToLowerInvariant() == "http")
								{
									ContractCachedEndpoint = ep;
									break;
								}
								else if (ProxyBase<TChannel>._protocolType == MWProtocolType.Tcp && ep.Binding.Scheme.ToLowerInvariant() == "net.tcp")
								{
									ContractCachedEndpoint = ep;
									break;
								}
								else if (ProxyBase<TChannel>._protocolType == MWProtocolType.Default)
								{
									ContractCachedEndpoint = ep;
									break;
								}
							}
						}
						endpoint = ContractCachedEndpoint;
						// A newly discovered endpoint forces the config items to be reloaded, so
						// that SetClientProperties is applied to this endpoint's binding.
						ContractConfigItems = null;
					}

					if (endpoint == null)
					{
						LogWarning(string.Format("ProxyBase.Initialize - ClientId: [{0}] --> Proxy Initialization couldn't find (or reach) endpoint [{1}]. Or the requested protocol [{2}] isn't supported.", this.ClientId, mexAddr.Uri.ToString(), ProxyBase<TChannel>._protocolType.ToString()), 2);
						throw new MiddlewareException(string.Format(StringResource.ProxyConnectErrorMissingEndpoint, mexAddr.Uri.ToString(), ProxyBase<TChannel>._protocolType.ToString()), 
																															MiddlewareExceptionType.ExternalException);
					}
				}

				// Pull the url out of the proxies endpoint and repoint it at our custom host.
				string uriStr = endpoint.Address.Uri.AbsoluteUri;
				// The service publishes its addresses as localhost. They are rewritten to the host
				// used for MEX so that remote clients reach the right machine.
				if (uriStr.Contains("://localhost"))
				{
					uriStr = uriStr.Replace("://localhost", "://" + _host);
				}

				addr = new EndpointAddress(uriStr);

				// Retrieve the custom configuration options for this proxy
				if (ContractConfigItems == null)
				{
					lock (typeof(ProxyBase<TChannel>))
					{
						if (ContractConfigItems == null)
						{
							ContractConfigItems = ProxyConfig.GetConfigData(_host, _httpPort);
						}
						this.SetClientProperties();
					}
				}

				// Create our actual backend service reference
				this.CreateChannel(addr);

				// if the channel was not created then throw a transport exception
				if (this._channel == null)
				{
					LogWarning(
						string.Format("ProxyBase.Initialize - ClientId: [{0}] --> Proxy failed to connect to Middleware Server service endpoint. This can happen if your Middleware Server is not available or if the service endpoint port/queue is not accessible. The endpoint is [{1}].\r\nREASON: {2}",
						this.ClientId, uriStr, "channel is null"), 3);

					// Clearing both caches makes the next attempt redo MEX discovery and reload
					// the config instead of reusing a failing endpoint.
					ContractConfigItems = null;
					ContractCachedEndpoint = null;

					throw new MiddlewareException(
						string.Format(StringResource.ProxyConnectErrorChannel,	uriStr, "channel is null"),
						MiddlewareExceptionType.ExternalException);
				}

				// open the channel connection
				try
				{
					((IChannel)_channel).Open();
				}
				catch (Exception ex)
				{
					// We can't communicate with the service so re-throw
					string reason = ex.Message;
					if (ex.InnerException != null)
					{
						reason = reason + "\r\n\r\nInner Exception: " + ex.InnerException.Message;
					}
					LogWarning(
						string.Format("ProxyBase.Initialize - ClientId: [{0}] --> Proxy failed to connect to Middleware Server service endpoint. This can happen if your Middleware Server is not available or if the service endpoint port/queue is not accessible. The endpoint is [{1}].\r\nREASON: {2}",
						this.ClientId, uriStr, reason), 4);
					ContractConfigItems = null;
					ContractCachedEndpoint = null;
					// The channel is reset so that the _channel != null guard does not treat this
					// unopened channel as ready on the next Initialize().
					_channel = default(TChannel);
					throw new MiddlewareException(string.Format(StringResource.ProxyConnectErrorChannel,	uriStr, reason), MiddlewareExceptionType.ExternalException, ex);
				}
			}
			Logger.LogEntryExit(string.Format("EXIT ProxyBase.Initialize - ClientId: [{0}]", this.ClientId));
		}

		/// <summary>
		/// This method will allow the derived proxy to do any custom logic prior to the cached endpoint being reviewed/set.
		/// This method is called from within a lock() so it is in a threadsafe block of code.
		/// </summary>
		/// <param name="host">What is being set at using the parent ProxyBase code.</param>
		/// <param name="httpPort">What is being set at using the parent ProxyBase code.</param>
		/// <param name="protocolType">What is being set at using the parent ProxyBase code.</param>
		protected virtual void CustomInitialize(string host, int httpPort, MWProtocolType protocolType) { }

		/// <summary>
		/// This method is called from the Initialize() method in a locked state (i.e. only one thread in this code at any given time).
		/// This method can be used by the derived class to set any client behavior properties via GetConfigItemAsInteger.
		/// By default the maxstringcontentlength is 20 megs, the sendtimeout is 35 seconds, and the receive timeout is 35 seconds.
		/// The settings can be overridden in a derived class.
		/// 
		/// at a minimum, derived class implementations MUST set maxstringcontentlength to at least the MaxMessageSize/Default value.
		/// </summary>
		protected virtual void SetClientProperties()
		{
			// For the max string content length to large enough to handle large xml files.
			int maxMessageSize = this.GetConfigItemAsInteger("MAXMESSAGESIZE", 20, 1, Int32.MaxValue);
			// MAXMESSAGESIZE is read in megabytes and turned into bytes here, so the default of 20
			// gives 20 * 1024 * 1024 = 20971520. The range check allows up to Int32.MaxValue
			// before this multiplication, so any configured value above 2047 overflows the int in
			// the default unchecked context.
			maxMessageSize = maxMessageSize * 1024 * 1024;

			// Exact type comparison is used, so subclasses of these bindings, and custom bindings,
			// keep their own quotas and only receive the timeouts below.
			if (this.ContractCachedEndpoint.Binding.GetType() == typeof(NetMsmqBinding))
			{
				((NetMsmqBinding)this.ContractCachedEndpoint.Binding).ReaderQuotas.MaxStringContentLength = maxMessageSize;
				((NetMsmqBinding)this.ContractCachedEndpoint.Binding).ReaderQuotas.MaxBytesPerRead = maxMessageSize;
				((NetMsmqBinding)this.ContractCachedEndpoint.Binding).MaxReceivedMessageSize = maxMessageSize;
				((NetMsmqBinding)this.ContractCachedEndpoint.Binding).MaxBufferPoolSize = maxMessageSize;
			}
			else if (this.ContractCachedEndpoint.Binding.GetType() == typeof(NetTcpBinding))
			{
				((NetTcpBinding)this.ContractCachedEndpoint.Binding).ReaderQuotas.MaxStringContentLength = maxMessageSize;
				((NetTcpBinding)this.ContractCachedEndpoint.Binding).ReaderQuotas.MaxBytesPerRead = maxMessageSize;
				((NetTcpBinding)this.ContractCachedEndpoint.Binding).MaxReceivedMessageSize = maxMessageSize;
				((NetTcpBinding)this.ContractCachedEndpoint.Binding).ListenBacklog = 500;
				((NetTcpBinding)this.ContractCachedEndpoint.Binding).MaxBufferPoolSize = maxMessageSize;
				((NetTcpBinding)this.ContractCachedEndpoint.Binding).MaxBufferSize = maxMessageSize;
			}
			else if (this.ContractCachedEndpoint.Binding.GetType() == typeof(WSHttpBinding))
			{
				((WSHttpBinding)this.ContractCachedEndpoint.Binding).ReaderQuotas.MaxStringContentLength = maxMessageSize;
				((WSHttpBinding)this.ContractCachedEndpoint.Binding).ReaderQuotas.MaxBytesPerRead = maxMessageSize;
				((WSHttpBinding)this.ContractCachedEndpoint.Binding).MaxReceivedMessageSize = maxMessageSize;
				((WSHttpBinding)this.ContractCachedEndpoint.Binding).MaxBufferPoolSize = maxMessageSize;
			}
			else if (this.ContractCachedEndpoint.Binding.GetType() == typeof(WSDualHttpBinding))
			{
				((WSDualHttpBinding)this.ContractCachedEndpoint.Binding).ReaderQuotas.MaxStringContentLength = maxMessageSize;
				((WSDualHttpBinding)this.ContractCachedEndpoint.Binding).ReaderQuotas.MaxBytesPerRead = maxMessageSize;
				((WSDualHttpBinding)this.ContractCachedEndpoint.Binding).MaxReceivedMessageSize = maxMessageSize;
				((WSDualHttpBinding)this.ContractCachedEndpoint.Binding).MaxBufferPoolSize = maxMessageSize;
			}

			this.ContractCachedEndpoint.Binding.SendTimeout = TimeSpan.FromSeconds(GetConfigItemAsInteger("SENDTIMEOUT", 35, 1, Int32.MaxValue));
			this.ContractCachedEndpoint.Binding.ReceiveTimeout = TimeSpan.FromSeconds(GetConfigItemAsInteger("RECEIVETIMEOUT", 35, 1, Int32.MaxValue));
			// CloseTimeout is fixed at 5 seconds and is not configurable.
			this.ContractCachedEndpoint.Binding.CloseTimeout = TimeSpan.FromSeconds(5);
			// OpenTimeout reuses the SENDTIMEOUT setting. There is no separate open timeout key.
			this.ContractCachedEndpoint.Binding.OpenTimeout = TimeSpan.FromSeconds(GetConfigItemAsInteger("SENDTIMEOUT", 35, 1, Int32.MaxValue));
		}

		/// <summary>
		/// The CreateChannel method takes the service address and creates the ChannelFactory and sets the Channel
		/// to be used in intercommunicating with the backend.
		/// </summary>
		/// <param name="address">
		/// This is the address for the service.
		/// </param>
		protected virtual void CreateChannel(EndpointAddress address)
		{
			Logger.LogEntryExit(string.Format("ENTER ProxyBase.CreateChannel - ClientId: [{0}]", this.ClientId));

			try
			{
				ServiceEndpoint ep = this.ContractCachedEndpoint;

				if (ep != null)
				{
					// The same address is passed to the factory and to CreateChannel. The factory
					// is not kept, so only the channel is closed later.
					this._channel = new ChannelFactory<TChannel>(ep.Binding, address).CreateChannel(address);
				}
				else
				{
					this._channel = default(TChannel);
				}
			}
			catch (Exception ex)
			{
				Logger.LogWarning("Proxy Failed to create Channel Factory.\r\nREASON: " + ex.Message);
				_channel = default(TChannel);
			}
			Logger.LogEntryExit(string.Format("EXIT ProxyBase.CreateChannel - ClientId: [{0}]", this.ClientId));
		}

		#endregion

		#region Public Proxy Registry Value Configuration Methods

		/// <summary>
		/// This is a public static method that will allow the host, http port and protocol type to be defaulted.  If 
		/// host, httpPort or protocol are null then the default values will be utilized.
		/// </summary>
		/// <param name="host">
		/// This is the host to be used as the default endpoint.
		/// </param>
		/// <param name="httpPort">
		/// This is the http port number to be used as the default endpoint.
		/// </param>
		/// <param name="protocol">
		/// This is the protocol type to be used as the default protocol.
		/// </param>
		public static void SetDefaultEndpointConfiguration(string host, int? httpPort, MWProtocolType? protocol)
		{
			// Only when all three arguments are null are manual values cleared, and the registry
			// is used again on the next construction. Any single non-null argument sets all three,
			// with defaults filling the rest.
			if ((host == null) && (httpPort == null) && (protocol == null))
			{
				// In this case we had nulls passed so clear the _regItemsManuallySet
				// so they're reloaded if possible.
				_regItemsManuallySet = false;
				return;
			}
			if (String.IsNullOrEmpty(host))
			{
				host = DEF_HOST;
			}
			// Zero or negative ports fall back to port 80.
			if ((httpPort == null) || (httpPort.HasValue && httpPort.Value <= 0))
			{
				httpPort = DEF_PORT;
			}
			if (protocol == null)
			{
				protocol = DEF_PROTOCOL;
			}

			ProxyBase<TChannel>._lastRegHost = host;
			ProxyBase<TChannel>._lastRegHttpPort = (int)httpPort;
			ProxyBase<TChannel>._lastRegProtocolType = (MWProtocolType)protocol;
			ProxyBase<TChannel>._regItemsManuallySet = true;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// This method allows a caller to get the current connection information used by the proxy.  It returns
		/// the string representation of the uri (ie meta coupling) and the binding name (ie net.tcp).
		/// </summary>
		/// <param name="uri">
		/// This parameter will receive the string representation of the uri.
		/// </param>
		/// <param name="bindName">
		/// This parameter will receive the string representation of the binding name.
		/// </param>
		public void GetEndpointDetails(out string uri, out string bindName)
		{
			Logger.LogEntryExit(string.Format("ENTER ProxyBase.GetEndpointDetails - ClientId: [{0}]", this.ClientId));

			ServiceEndpoint ep = this.ContractCachedEndpoint;

			if (ep != null)
			{
				bindName = ep.Binding.Scheme;
				string uriStr = ep.Address.Uri.AbsoluteUri;
				if (uriStr.Contains("://localhost"))
				{
					uriStr = uriStr.Replace("://localhost", "://" + ProxyBase<TChannel>._host);
				}
				uri = uriStr;
			}
			else
			{
				bindName = "";
				uri = "";
			}
			Logger.LogEntryExit(string.Format("EXIT ProxyBase.GetEndpointDetails - ClientId: [{0}]", this.ClientId));
		}

		/// <summary>
		/// The Close method closes the channel if its not already closed.
		/// </summary>
		protected virtual void Close()
		{
			if (this._channel == null)
				return;

			Logger.LogEntryExit(string.Format("ENTER ProxyBase.Close - ClientId: [{0}]", this.ClientId));
			IChannel channel = (IChannel)_channel;
			// Only opened or opening channels are closed. Channels in other states are just
			// dropped by the reset below.
			if (channel.State == CommunicationState.Opened || channel.State == CommunicationState.Opening)
			{
				((ICommunicationObject)channel).Close();
			}
			_channel = default(TChannel);
			Logger.LogEntryExit(string.Format("EXIT ProxyBase.Close - ClientId: [{0}]", this.ClientId));
		}

		/// <summary>
		/// This public method gets the configured client setting for the specified configItemKey and converts it to an integer
		/// using int.TryParse and checking that it falls into a specified min/max range.  If not then configItemDefault
		/// is returned.
		/// </summary>
		/// <param name="configItemKey">
		/// This is the Configuration Items Key value to look in the ConfigurationItems Keys Collection for.  
		/// </param>
		/// <param name="configItemDefault">
		/// This is the default value to use if the configItemKey value cannot be found in the ConfigurationItems.
		/// </param>
		/// <param name="min">
		/// This is the minimum allowable range for the configured client value.
		/// </param>
		/// <param name="max">
		/// This is the maximum allowable range for the configured client value.
		/// </param>
		/// <returns>
		/// Returns a integer.
		/// </returns>
		public int GetConfigItemAsInteger(string configItemKey, int configItemDefault, int min, int max)
		{
			IDictionary<string, string> items = this.ConfigItems;

			int retVal = configItemDefault;
			if (items.ContainsKey(configItemKey))
			{
				// If TryParse fails, retVal becomes 0. The range check then restores the default
				// only when 0 is below min, which is the case for the callers here that use min 1.
				Int32.TryParse(items[configItemKey], out retVal);
				if ((retVal < min) || (retVal > max))
				{
					retVal = configItemDefault;
				}
			}

			return retVal;
		}

		/// <summary>
		/// This public method gets the configured client setting for the specified configItemKey and returns it as a string.   If not found
		/// then configItemDefault is returned.
		/// </summary>
		/// <param name="configItemKey">
		/// This is the Configuration Items Key value to look in the ConfigurationItems Keys Collection for.  
		/// </param>
		/// <param name="configItemDefault">
		/// This is the default value to use if the configItemKey value cannot be found in the ConfigurationItems.
		/// </param>
		/// <returns>Returns a string.</returns>
		public string GetConfigItemAsString(string configItemKey, string configItemDefault)
		{
			IDictionary<string, string> items = this.ConfigItems;

			string retVal = configItemDefault;
			if (items.ContainsKey(configItemKey))
			{
				retVal = items[configItemKey];
			}

			return retVal;
		}

		/// <summary>
		/// This is the protected method that will Dispose of class internal.
		/// </summary>
		/// <param name="disposing">
		/// Input whether we are disposing of this object.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			// The finalizer passes false and does nothing, so the channel is closed only through
			// an explicit Dispose().
			if (disposing)
			{
				try
				{
					Close();
					_channel = default(TChannel);
				}
				catch (Exception ex)
				{
					// Shouldn't throw exceptions from Dispose()
					Logger.LogWarning("Had trouble closing connection on Dispose - " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Proper Dispose() of object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		/// <summary>
		/// LogWarning with minimal file spam which would be debilitating for logs.
		/// </summary>
		/// <param name="message">
		/// Message to be logged to file(s).
		/// </param>
		/// <param name="logWarningId">
		/// What ID to associate with LogWarning for minimal spamming is kept for only 60 seconds at a time.
		/// </param>
		private static void LogWarning(string message, int logWarningId)
		{
			// Throttling only suppresses a repeat of the same id within one minute of the last
			// logged warning. A different id is always logged and becomes the new id to compare
			// against. So ids 1 and 2 alternating are never suppressed.
			if (_logWarningId == logWarningId && DateTime.Now < _logWarningTime.AddMinutes(1))
			{
				// don't log
			}
			else
			{
				Logger.LogWarning(message);
				// The id and time are only updated when a message is actually written. A steady
				// stream of one id therefore logs about once per minute rather than never.
				_logWarningId = logWarningId;
				_logWarningTime = DateTime.Now;
			}
		}
	} // end of class ProxyBase
} // end of namespace NordaLix.Server.Proxies
