using System;
using System.Collections;
using System.Collections.Specialized;

namespace Pelrevan.Common.Logging
{
		///<summary>  LogManagers handle all the logging mechanisms available. It gets or allocates instances of the logging mechanisms and assigns a log associated with that logging mechanism to it.
		///	</summary>
		///<remarks> To Use: 
		///			1. Get the instance of the log that you need by calling LogManager.Instance.GetLog(logName). (Generally as a private variable of a class with a name m_Log.)
		///			2. To make a log entry, call Log.LogEntry(ObjectCallingTheMethod, filename, linenumber, messagestring)
		///	NOTE: This is not thread safe! Make sure you lock the created log in the class itself:
		///	Eg::
		///	lock(m_Log) {m_Log.LogEntry(this, "", 1, "Class " + this.toString() +  "created");}
		///	</remarks>
	public class LogManager
	{
		public const string PROPERTY_APPLICATION_NAME = "applicationName";
		public const string PROPERTY_APPLICATION_VERSION = "applicationVersion";
		public const string PROPERTY_INSTANCE_NAME = "instanceName";
		public const string PROPERTY_INSTANCE_VERSION = "instanceVersion";
		public const string PROPERTY_LOGGING_LEVEL = "loggingLevel";
		public const string PROPERTY_LOGGING_METHOD = "loggingMechanism";

		public const  string DEFAULT_APPLICATION_NAME = "app";
		public const  string DEFAULT_APPLICATION_VERSION = "";
		public const  string DEFAULT_INSTANCE_NAME = "";
		public const  string DEFAULT_INSTANCE_VERSION = "";
		/// <summary>
		/// Level 3 is "Info".
		/// </summary>
		public static readonly int    DEFAULT_LOGGING_LEVEL = Log.LOG_LEVEL_INFO;

		public static readonly String DEFAULT_LOGGING_MECHANISM;

		public const String MONITOR_LOG_NAME = "MonitorLog";

		///<summary>An enumeration of the logs that have been fetched.</summary>
		protected ArrayList m_Logs = null;
		protected NameValueCollection _baseProperties;
		
		protected static LogManager _singleton = null;
		private static readonly object _singletonLock = new object();

		static LogManager() 
		{
			// Only typeof is used here, so the shared method's singleton is not created at this
			// point.
			DEFAULT_LOGGING_MECHANISM = typeof(SharedFileLoggingMethod).FullName;
		}

		///<summary> The constructor is protected since this class is a singleton.
		///			Access via LogManager.Instance. 
		///</summary>
		protected LogManager()
		{
			this._baseProperties = new NameValueCollection();

			InitializeManager();
		}

		private void InitializeManager()
		{
			m_Logs = new ArrayList(10);
			
			// Without an explicit applicationName, every run gets a distinct timestamped name, and
			// so a distinct file name.
			this._baseProperties[PROPERTY_APPLICATION_NAME] = DEFAULT_APPLICATION_NAME + DateTime.Now.ToString("yyyyMMdd-HHmmss");
			this._baseProperties[PROPERTY_APPLICATION_VERSION] = DEFAULT_APPLICATION_VERSION;
			this._baseProperties[PROPERTY_INSTANCE_NAME] = DEFAULT_INSTANCE_NAME;
			this._baseProperties[PROPERTY_INSTANCE_VERSION] = DEFAULT_INSTANCE_VERSION;
			this._baseProperties[PROPERTY_LOGGING_LEVEL] = DEFAULT_LOGGING_LEVEL.ToString();
			this._baseProperties[PROPERTY_LOGGING_METHOD] = DEFAULT_LOGGING_MECHANISM;
		}

			///<summary> Retrieve the singleton instance. On the first call Instance will create the 
			///			LogManager instance and lock it down as the singleton. On subsequent
			///			calls Instance will return the singleton instance. 
			///</summary>
			///<returns>The LogManager Instance.</returns>
		public static LogManager Instance
		{
			get	
			{
				// Created lazily, under a lock so that two first callers get the same manager.
				lock (_singletonLock)
				{
					if (_singleton == null)
					{
						_singleton = new LogManager();
					}
				}
				return _singleton;
			}
		}

			///<summary>Get the LogManager singleton instance. If the maanger has not 
			///			been instantiated this property will return null. Call Instance
			///			if you would like the manager to be instantiated for you if it
			///			does not exist.
			///</summary>
			///<returns>The LogManager singleton instance.</returns>
		public static LogManager Singleton
		{
			get
			{
				return _singleton;
			}
		}

			///<summary> Returns an existing Log or makes a new one.
			///			Checks to see if there is already an instance of the log, since
			///			in that case we don't reload the logging methods since we want
			///			everything in the class to log to a particular list of logging methods.
			///</summary>
			///<returns> The log that was just created or found for the log with the passed name.</returns>
		public Log GetLog(string logName)
		{	
			Log newLog = null;
			lock (this)
			{
				// Names are compared exactly, so "Log" and "log" are separate logs. Each name maps
				// to exactly one Log.
				IEnumerator itr = Elements();
				//See if there is already an open log.
				while (itr.MoveNext())
				{
					Log currentLog = (Log) itr.Current;
					if (currentLog.Name.Equals(logName)) 
					{
						newLog = currentLog;
						break;
					}
				}
				//If it does not exist, Create a new log
				if (newLog == null) {
					newLog = new Log(logName, this);
					m_Logs.Add(newLog);
				}
			}
			return newLog;
		}

			///<summary> Returns an enumeration of the logs created thus far.</summary>
		public IEnumerator Elements()
		{
			lock (this)
			{
				return m_Logs.GetEnumerator();
			}
		}

			///<summary>Remove all logging methods from each log and then re-initialized.</summary>
		public void ResetAllLogs()
		{
			lock (this)
			{
				// All methods are removed from every log before any log is reset, so no log is
				// re-initialized while another still holds its old methods.
				IEnumerator itr = Elements();
				while(itr.MoveNext())
				{
					((Log)itr.Current).RemoveAllLoggingMethods();
				}
				itr = Elements();
				while (itr.MoveNext())
				{
					((Log)itr.Current).ResetProperties(this);
				}
			}
		}

			///<summary> Shut down the LogManager.
			///			Shuts down all logging mechanisms known.  Implementation
			///			specific.
			///</summary>
		public void Shutdown()
		{
			lock (this)
			{
				IEnumerator itr = Elements();
				while (itr.MoveNext())
				{
					((Log)itr.Current).Shutdown();
				}
			}
		}

			///<summary>Reset the LogManager.
			///</summary>
		public static void Reset()
		{
			if (_singleton == null)
				return;
			lock (_singleton)
			{
				_singleton.Shutdown();
				// This also discards the log list and every property set since startup, returning
				// them to the defaults.
				_singleton.InitializeManager();
			}
		}
		///<summary>Get the value of a base property by name.  If it
		///			has not been set, null is returned.</summary>
		public virtual string GetBaseProperty(string name)
		{
			return _baseProperties[name];
		}
		
		///<summary>Get the value of a base property for the specified log name.  If the property name set
		///			is not found the log manager looks for a property with the specified
		///			name and no log name, to get a more general base property.  If neither
		///			has been set, null is returned.
		///			
		///			Base properties are retrieved by preprending the logName parameter to 
		///			the name of the property.  For property "logname.basePropertyName".</summary>
		public virtual string GetBaseProperty(Log log, string name)
		{
			return GetBaseProperty(log, name, true);
		}

			///<summary>Get the value of a base property for the specified log name.  If the property name set
			///			is not found the log manager looks for a property with the specified
			///			name and no log name, to get a more general base property.  If neither
			///			has been set, null is returned.
			///			
			///			Base properties are retrieved by preprending the logName parameter to 
			///			the name of the property.  For property "logname.basePropertyName".
			///</summary>
			///<param name="allowNonSpecific"> If false, only the property specific to the log
			///			is returned; when it does not exist, null is returned.
			///</param>
		public virtual string GetBaseProperty(Log log, string name, bool allowNonSpecific)
		{
			// First check the property name that allows the specification of the log name.
			string logProperty = _baseProperties[log.Name + "." + name];
			// The log-specific key "LogName.name" takes precedence over the general "name".
			if (logProperty == null)
			{
				// If that specific property has not been found, see if the property name
				// is set without a log name.

				if (!allowNonSpecific)
					return null;

				logProperty = _baseProperties[name];
			}
			return logProperty;
		}

		///<summary>Set the value of the property.  Will forward these changes to any classes
		///			that are listening.  For ex.: The logging methods check certain 
		///			properties during writing log entries.  When the property changes
		///			this method will notify them next time they have log entries to 
		///			write.</summary>
		public virtual void SetBaseProperty(string name, string propertyValue)
		{
			this._baseProperties[name] = propertyValue;
			// A general property can affect every log, so all of them are flagged.
			int length = m_Logs.Count;
			for (int i = 0; i < length; ++i)
			{
				((Log)m_Logs[i]).NotifyPropertyChanged();
			}
		}

		///<summary>Set the value of the property for a specific log.  Will forward these changes to any classes
		///			that are listening.  For ex.: The logging methods check certain 
		///			properties during writing log entries.  When the property changes
		///			this method will notify them next time they have log entries to 
		///			write.

		///<remarks>The name attribute is preceeded by the name of the log.  For example the property
		/// rolloverOnSize for a log named "MyLog" would be "MyLog.rolloverOnSize".</remarks>
		public virtual void SetBaseProperty(Log log, string name, string propertyValue)
		{
			this._baseProperties[log.Name + "." + name] = propertyValue;
			log.NotifyPropertyChanged();
		}

		///<summary>Set the value of the property for a specific log.  Will forward these changes to any classes
		///			that are listening.  For ex.: The logging methods check certain 
		///			properties during writing log entries.  When the property changes
		///			this method will notify them next time they have log entries to 
		///			write.

		///<remarks>The name attribute is preceeded by the name of the log.  For example the property
		/// rolloverOnSize for a log named "MyLog" would be "MyLog.rolloverOnSize".</remarks>
		public virtual void SetBaseProperty(string logName, string name, string propertyValue)
		{
			this._baseProperties[logName + "." + name] = propertyValue;

			int length = m_Logs.Count;
			for (int i = 0; i < length; ++i)
			{
				if (((Log)m_Logs[i]).Name.Equals(logName))
				{
					((Log)m_Logs[i]).NotifyPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Gets the Enumerator for the base property names.
		/// </summary>
		public virtual IEnumerator BasePropertyNames()
		{
			return this._baseProperties.Keys.GetEnumerator();
		}

			///<summary>Determine if a property has been set.</summary>
		public virtual bool HasBaseProperty(string name)
		{
			// A property that was explicitly set to null counts as unset.
			return this._baseProperties[name] != null;
		}
	}
}
