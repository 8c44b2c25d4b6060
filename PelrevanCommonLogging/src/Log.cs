using System;
using System.Threading;
using System.Collections;

namespace Pelrevan.Common.Logging
{
	/// <summary>Logging level constants and implementation of logging methods
	///  for a particular log.  System code should not need to use anthing in
	///  the <code><see cref="Log">Log</see></code> class directly; instead the
	///  code should use the <code><see cref="LogManager">LogManager</see></code>
	///  class to get a log and then use the log through the log manager.  The
	///  manager will take care of directing log commands to the log.
	/// </summary>
	public class Log
	{
		/// <summary>Constant for the log level at which logging is
		///  deactivated.
		/// </summary>  
		public const int LOG_LEVEL_DEACTIVATE = 7;
		/// <summary>Constant for the CRITICAL_ERROR logging level.
		/// </summary>
		public const int LOG_LEVEL_CRITICAL_ERROR = 6;
		/// <summary>Constant for the ERROR logging level.
		/// </summary>
		public const int LOG_LEVEL_ERROR = 5;
		/// <summary>Constant for the WARNING logging level.
		/// </summary>
		public const int LOG_LEVEL_WARNING = 4;
		/// <summary>Constant for the INFO logging level.
		/// </summary>
		public const int LOG_LEVEL_INFO = 3;
		/// <summary>Constant for the Equipment Mesage logging level.
		/// </summary>
		public const int LOG_LEVEL_EQUIPMENT_MESSAGE = 2;
		/// <summary>Constant for the DETAIL logging level.
		/// </summary>
		public const int LOG_LEVEL_DETAIL = 1;
		/// <summary>Constant for the TRACE logging level.
		/// </summary>
		public const int LOG_LEVEL_TRACE = 0;

		/// <summary>The name of this log.  It is a required entry in the
		///  logging configuration information.
		/// </summary>
		protected string m_LogName;
		/// <summary>The current logging level.
		/// </summary>
		protected int m_CurrentLoggingLevel;
		/// <summary>Vector of <code><see cref="LoggingMethod">LoggingMethod
		///  </see></code>
		///  items this log will send log messages to.
		/// </summary>
		protected ArrayList m_LoggingMethods;
		/// <summary>The date/time this log last went from closed to open.
		/// </summary>
		protected DateTime	m_DateOpened;
		/// <summary>Set once the log has been shut down.
		/// </summary>
		private bool m_IsLogClosed;

		
		/// <summary>Constructor that builds a Log instance from a log name
		///  and the log hierarchy.  This is the constructor external code
		///  probably should never call.
		/// </summary>
		/// <param name="name">The name of this log.
		/// </param>
		internal Log( string name )
		{
			m_LoggingMethods = new ArrayList ( 1 );
			m_DateOpened = DateTime.Now;
			m_LogName = name;
			ResetProperties ( LogManager.Instance );
		}
		internal Log( string name, LogManager manager )
		{
			m_LoggingMethods = new ArrayList ( 1 );
			m_DateOpened = DateTime.Now;
			m_LogName = name;
			ResetProperties ( manager );
		}

		// When we create a new Log file we do not want
		// to notify the old log and generate yet another
		// log file.
		internal Log( string name, LogManager manager, bool generateFile )
		{
			m_LoggingMethods = new ArrayList ( 1 );
			m_DateOpened = DateTime.Now;
			m_LogName = name;
			ResetPropertiesToGenerateNewLogFile ( manager );
		}
		/// <summary>Notification from the log manager that the LogManager's 
		///  properties have been reset.
		/// </summary>
		internal void NotifyPropertyChanged()
		{
			// Unlike ResetProperties, a bad or missing value here is not caught; Int32.Parse
			// throws, and the setter throws on a number outside 0 to 7.
			LoggingLevel = Int32.Parse ( LogManager.Instance.GetBaseProperty ( this,
				"loggingLevel" ) );
			// Each method hears about the new configuration after the level has been applied.
			for ( int i = 0; i < m_LoggingMethods.Count; i ++ )
				((LoggingMethod)m_LoggingMethods[i]).ManagerPropertyChanged();
		}

		/// <summary>Property get method for <code><see cref="m_DateOpened">
		///  m_DateOpened</see></code>.
		/// </summary>
		public DateTime DateOpened
		{
			get
			{
				return m_DateOpened;
			}
		}

		/// <summary>Property get method for <code><see cref="m_LoggingMethods">
		///  m_LoggingMethods</see></code>.
		/// </summary>
		public ArrayList LoggingMethods
		{
			get
			{
				return m_LoggingMethods;
			}
		}

		/// <summary>Property get method for <code><see cref="m_LogName">
		///  m_LogName</see></code>.
		/// </summary>
		public string Name
		{
			get
			{
				return m_LogName;
			}
		}

		/// <summary>Gets <code>true</code> if this log is open, otherwise
		///  <code>false</code>, based upon whether the logging level is
		///  currently <code>LOG_LEVEL_DEACTIVATE</code>.
		/// </summary>
		public bool Open
		{
			get
			{
				// Open depends only on the level, not on Shutdown; a shut-down log still reports
				// Open when its level is active.
				return (m_CurrentLoggingLevel != LOG_LEVEL_DEACTIVATE);
			}
		}

		/// <summary>
		///  Gets/Sets the <code><see cref="m_CurrentLoggingLevel">m_CurrentLoggingLevel
		///  </see></code>.  When it is set to <code>LOG_LEVEL_DEACTIVATE</code> all of this
		///  log's logging methods are closed; otherwise, the logging methods are opened (if
		///  already deactivated) and told about a change in the log entry.
		/// </summary>
		public int LoggingLevel
		{
			get
			{
				return m_CurrentLoggingLevel;
			}
			set
			{
				lock ( this )
				{
					// value toggles between LOG_LEVEL_DEACTIVATE and
					// real logging level...need to deactivate or activate
					// the logging methods appropriately.
					if ( value == m_CurrentLoggingLevel )
						return;

					// Only 0 through 7 are accepted; the equality check above returns first, so
					// setting the current value again never throws, even if it came from
					// configuration.
					if ( value > LOG_LEVEL_DEACTIVATE ||
						value < LOG_LEVEL_TRACE )
					{
						throw new System.ArgumentException (
							"Logging level must be from " + LOG_LEVEL_TRACE +
							" to " + LOG_LEVEL_DEACTIVATE );
					}

					// Moving into DEACTIVATE closes every logging method for this log, but only on
					// the change from an active level, so methods are never closed twice.
					if ( value == LOG_LEVEL_DEACTIVATE )
					{
						// tell all logging methods to close for this log
						if ( m_CurrentLoggingLevel != LOG_LEVEL_DEACTIVATE )
						{
							foreach( LoggingMethod method in m_LoggingMethods )
								method.CloseForLog ( this );
						}
					}
					else if ( m_CurrentLoggingLevel == LOG_LEVEL_DEACTIVATE )
					{
						// tell all logging methods to open for this log
						foreach( LoggingMethod method in m_LoggingMethods )
							method.OpenForLog ( this );
						// The open time is reset only on the change from deactivated to active, so
						// DateOpened marks the most recent reopening.
						m_DateOpened = DateTime.Now;
					}

					// Level-change notices go out only when both the old and new levels are
					// active; a change into or out of DEACTIVATE is reported through CloseForLog
					// or OpenForLog instead.
					if ( value != LOG_LEVEL_DEACTIVATE &&
						m_CurrentLoggingLevel != LOG_LEVEL_DEACTIVATE )
					{
						foreach( LoggingMethod method in m_LoggingMethods )
							method.LogLoggingLevelChange ( this, value );
					}
					
					// The new level is stored last, because the checks above compare against the
					// old value to decide which transition this is.
					m_CurrentLoggingLevel = value;
				}
			}
		}

		/// <summary>Resets the state of the log from the logging configuration
		///  information.  This method is really only called by the log manager
		///  when loading the log four a file.
		/// </summary>
		/// <param name="manager">The log manager object that is broadcasting
		///  the update method.
		/// </param>
		internal void ResetProperties( LogManager manager )
		{
			string levelStr = manager.GetBaseProperty ( this,
				"loggingLevel" );
			try
			{
				// A missing or non-numeric setting falls back to LogManager.DEFAULT_LOGGING_LEVEL
				// below. The field is written directly, bypassing the setter's range check and
				// open/close handling.
				m_CurrentLoggingLevel = Int32.Parse ( levelStr );
			}
			catch ( Exception )
			{
                try
                {
                    // Locking Console.Error keeps the lines of this message together when other
                    // threads write to standard error. Any failure while reporting is swallowed so
                    // that a bad setting cannot stop construction.
                    lock (System.Console.Error)
                    {
						System.Console.Error.WriteLine ( "loggingLevel" +
							" is missing or has an invalid value: " + levelStr );
					}
				}
				catch {}
				m_CurrentLoggingLevel = LogManager.DEFAULT_LOGGING_LEVEL;
			}

			System.Console.Out.WriteLine ( "Initializing log named " + m_LogName +
				" at logging level " + m_CurrentLoggingLevel );
			// Existing methods are closed and dropped before the configured set is added again, so
			// a reset never keeps stale or duplicate methods.
			RemoveAllLoggingMethods();

			char[]		chArr = {';'};
			string		methodNames = manager.GetBaseProperty ( this,
				"loggingMechanism" );
			// The mechanism list is separated by semicolons. An empty entry, such as one left by a
			// trailing ';', is still passed on as an empty name.
			string[]	tokens = methodNames.Split ( chArr );

			for ( int i = 0; i < tokens.Length; i ++ )
			{
				// need trim to remove any whitespace characters
				AddLoggingMethod ( tokens[i].Trim() );
			}
		}


		// When we create a new log file, we do not 
		// want to create another file, thereby
		// recursively creating an infinite # of logs
		internal void ResetPropertiesToGenerateNewLogFile( LogManager manager )
		{
			string levelStr = manager.GetBaseProperty ( this,
				"loggingLevel" );
			try
			{
				m_CurrentLoggingLevel = Int32.Parse ( levelStr );
			}
			catch ( Exception )
			{
                try
                {
                    lock ( System.Console.Error )
                    {
                        System.Console.Error.WriteLine ( "loggingLevel" +
						    " is missing or has an invalid value: " + levelStr );
                    }
				}
				catch( Exception ) {}
				m_CurrentLoggingLevel = LogManager.DEFAULT_LOGGING_LEVEL;
			}
            System.Console.Out.WriteLine("Initializing log named " + m_LogName +
                " at logging level " + m_CurrentLoggingLevel);
			String methodNames = manager.GetBaseProperty ( this, "loggingMechanism" );
			// This is the same parsing as ResetProperties, but without first removing existing
			// methods, and each name goes through AddLogMethodToGenerateNewLogFile.
			string[] tokens = methodNames.Split ( new char[] {';'});

			for ( int i = 0; i < tokens.Length; i ++ )
			{
				// need trim to remove any whitespace characters
				AddLogMethodToGenerateNewLogFile ( tokens[i].Trim() );
			}
		}

		/// <summary>Adds a logging method a given name to this log.  It takes
		///  the logging method from the list of all loggin methods the log
		///  manager knows about.
		/// </summary>
		/// <param name="loggingMechanismName">The name of the logging method
		///  to add to this log.
		/// </param>
		public LoggingMethod AddLogMethodToGenerateNewLogFile( string loggingMechanismName )
		{
			lock( this )
			{
				System.Console.Out.WriteLine ( "  Adding log method " + loggingMechanismName +
					" to log " + this.Name );

				LoggingMethod method;

				// A name this log already holds is refused and null is returned, so each mechanism
				// appears at most once per log.
				if ( GetLoggingMechanism ( loggingMechanismName ) != null )
				{
                    try
                    {
                        lock (System.Console.Error)
                        {
                            System.Console.Error.WriteLine("Error: Tried to open an already open logging method: " +
                                loggingMechanismName);
                            System.Console.Error.WriteLine(
                                "Ignoring the call to re-open the logging method");
                        }
					}
					catch {}
					
					return null;
				}

				try
				{
					// A name that cannot be turned into a method is reported on standard error and
					// null is returned; a bad entry never stops the other mechanisms from being
					// added.
					method = LoggingMethod.GetLoggingMethodFromString ( loggingMechanismName ); 
				}
				catch ( Exception e )
				{
                    try
                    {
                        lock (System.Console.Error)
                        {
                            System.Console.Error.WriteLine("Exception caught: " +
                                e.Message);
                            System.Console.Error.WriteLine("Unable to open logging method " +
                                loggingMechanismName + " for log " + this.Name);
                        }
                    }
					catch {}
					return null;
				}
				// The method is opened for this log before it is added, so LogString only ever
				// reaches opened methods.
				method.OpenForLog ( this );
				m_LoggingMethods.Add ( method );
				return method;
			}
		}
		public LoggingMethod AddLoggingMethod ( string loggingMechanismName )
		{
			lock ( this )
			{
				LoggingMethod method = null;
				System.Console.Out.WriteLine ( "  Adding log method " + loggingMechanismName +
					" to log " + this.Name );

				// A duplicate name is rejected the same way as in
				// AddLogMethodToGenerateNewLogFile: the rejection is reported and null is
				// returned.
				if ( GetLoggingMechanism ( loggingMechanismName ) != null )
				{
                    try
                    {
                        lock (System.Console.Error)
                        {
                            System.Console.Error.WriteLine("Error: Tried to open an already open logging method: " +
                                loggingMechanismName);
                            System.Console.Error.WriteLine(
                                "Ignoring the call to re-open the logging method");
                        }
                    }
					catch ( Exception ) {}
					
					return null;
				}

				try
				{
					method = LoggingMethod.GetLoggingMethodFromString ( loggingMechanismName ); 
				}
				catch ( Exception e )
				{
                    try
                    {
                        lock (System.Console.Error) {
                            System.Console.Error.WriteLine("Exception caught: " +
                                e.Message);
                            System.Console.Error.WriteLine("Unable to open logging method " +
                                loggingMechanismName + " for log " + this.Name);
                        }
                    }
					catch ( Exception ) {}
					return null;
				}
				// Open first, then add; if OpenForLog throws, the method is never put in the list.
				method.OpenForLog ( this );
				m_LoggingMethods.Add ( method );
				return method;
			}
		}

		/// <summary>The deconstructor method of this log; it will close the
		///  log (if it's open) and then close all logging methods associated
		///  with this log.
		/// </summary>
		~Log()
		{
			// This only runs while the level is not DEACTIVATE; when deactivated, the methods were
			// already closed by the LoggingLevel setter.
			if ( Open )
				RemoveAllLoggingMethods();
		}

		/// <summary>Returns a logging method given its name, if the log already
		///  has the logging method.  It does not ask the log manager for it;
		///  just checks if this log has the logging method already.
		/// </summary>
		/// <param name="loggingMechanismName">The name of the logging method
		///  to get.
		/// </param>
		/// <returns>The <code><see cref="LoggingMethod">LoggingMethod</see>
		///  </code> object with the given name, as long as this log already
		///  has that logging method.
		/// </returns>
		public LoggingMethod GetLoggingMechanism ( string loggingMechanismName )
		{
			lock ( this )
			{
				foreach( LoggingMethod method in m_LoggingMethods )
				{
					// Names are matched with ordinal, case-sensitive Equals.
					if ( method.Name.Equals ( loggingMechanismName ) )
						return method;
				}
			}
			return null;
		}

		/// <summary>Sends the given log string to all appropriate logging
		///  methods for this log.
		/// </summary>
		/// <param name="thread">The name of the thread this log string was
		///  generated from.
		/// </param>
		/// <param name="source">The name of the class this log string was
		///  generated from.
		/// </param>
		/// <param name="loggingLevel">The constant level of this log string.
		/// </param>
		/// <param name="logString">The string to log.
		/// </param>
		/// <param name="dateTime">The time this log string was generated.
		/// </param>
		public void LogString( string thread, string source, int loggingLevel,
			string logString, DateTime dateTime )
		{
			lock ( this )
			{
				// Once Shutdown has run, every call returns here, including AlwaysLog.
				if ( m_IsLogClosed )
					return;

				// ignore this log call if we're not allowed to log messages
				// at this logging level
				if ( loggingLevel < m_CurrentLoggingLevel )
					return;
				
				// just tell all logging methods to process this log entry
				foreach( LoggingMethod method in m_LoggingMethods )
				{
					// A failure in one method is reported and skipped so that the other methods
					// still receive the entry.
					try
					{
						method.LogString ( this, dateTime, thread, source, loggingLevel, logString );
					}
					catch
					{
                        try
                        {
                            lock (System.Console.Error)
                            {
                                System.Console.Error.WriteLine("Failed to write log entry to " + method.Name);
                            }
                        }
						catch {}
					}
				}
			}
		}
		/// <summary>Sends the given log string to all appropriate logging
		///  methods for this log.
		/// </summary>
		/// <param name="source">What class the message is coming from.
		/// </param>
		/// <param name="logString">The string to log.
		/// </param>
		/// <param name="loggingLevel">The constant level of this log string.
		/// </param>
		private void LogString ( string source, string logString,
			int loggingLevel )
		{
			if ( source == null )
			{
				// A null source is logged as an empty string. The thread name may be null for
				// threads that were never named.
				LogString ( Thread.CurrentThread.Name, "", loggingLevel,
					logString, DateTime.Now );
			}
			else
			{
				LogString ( Thread.CurrentThread.Name, source, loggingLevel,
					logString, DateTime.Now );
			}
		}

		/// <summary>Removes all logging methods from this log, closing
		///  them first.
		/// </summary>
		public void RemoveAllLoggingMethods()
		{
			lock ( this )
			{
				// close the logging method and remove it from our collection
				foreach( LoggingMethod method in m_LoggingMethods )
					method.CloseForLog ( this );
				// Every method is closed before the list is cleared, all under the same lock, so
				// LogString never sees a half-emptied list.
				ArrayList list = m_LoggingMethods;
				list.RemoveRange ( 0, list.Count );
			}
		}

		/// <summary>External method to log a message at the CRITICAL_ERROR level
		/// </summary>
		/// <param name="source">What class the message is coming from.
		/// </param>
		/// <param name="message">The message to log.
		/// </param>
		public void CriticalError ( string source, string message )
		{
			LogString ( source, message, LOG_LEVEL_CRITICAL_ERROR );
		}
		/// <summary>External method to log a message at the DETAIL level
		/// </summary>
		/// <param name="source">What class the message is coming from.
		/// </param>
		/// <param name="message">The message to log.
		/// </param>
		public void Detail ( string source, string message )
		{
			LogString ( source, message, LOG_LEVEL_DETAIL );
		}
		/// <summary>External method to log a message at the ERROR level
		/// </summary>
		/// <param name="source">What class the message is coming from.
		/// </param>
		/// <param name="message">The message to log.
		/// </param>
		public void Error ( string source, string message )
		{
			LogString ( source, message, LOG_LEVEL_ERROR );
		}
		/// <summary>External method to log a message at the INFO level
		/// </summary>
		/// <param name="source">What class the message is coming from.
		/// </param>
		/// <param name="message">The message to log.
		/// </param>
		public void Info ( string source, string message )
		{
			LogString ( source, message, LOG_LEVEL_INFO );
		}
		/// <summary>External method to log a message at the EQUIPMENT_MESSAGE level.
		/// </summary>
		/// <param name="source">What class the message is coming from.
		/// </param>
		/// <param name="message">The message to log.
		/// </param>
		/// <param name="messageID">
		///  The CVI440 message ID
		/// </param>
		public void EquipmentMessage ( string source, string message, string messageID )
		{
			// Only the level is used; messageID is not passed to the logging methods.
			LogString ( source, message, LOG_LEVEL_EQUIPMENT_MESSAGE );
		}
		/// <summary>External method to log a message at the TRACE level.
		/// </summary>
		/// <param name="source">What class the message is coming from.
		/// </param>
		/// <param name="message">The message to log.
		/// </param>
		public void Trace ( string source, string message )
		{
			LogString ( source, message, LOG_LEVEL_TRACE );
		}
		/// <summary>External method to log a message at the WARNING level.
		/// </summary>
		/// <param name="source">What class the message is coming from.
		/// </param>
		/// <param name="message">The message to log.
		/// </param>
		public void Warning ( string source, string message )
		{
			LogString ( source, message, LOG_LEVEL_WARNING );
		}
		/// <summary>External method to log a message at the LOG_LEVEL_DEACTIVATE level;
		/// that is, always log this message.
		/// </summary>
		/// <param name="source">What class the message is coming from.
		/// </param>
		/// <param name="message">The message to log.
		/// </param>
		public void AlwaysLog ( string source, string message )
		{
			// Level 7 is the top of the range, so the check in LogString (loggingLevel < current
			// level) never filters this out, even when the log is deactivated, as long as it has
			// not been shut down.
			LogString ( source, message, LOG_LEVEL_DEACTIVATE );
		}
		/// <summary>Flushes and closes all logging methods; after calling this method, the
		///  Log can no longer log anything.
		/// </summary>
		public void Shutdown()
		{
			// This check makes a repeated Shutdown do nothing. The flag is set before the methods
			// are removed, so a LogString call that gets the lock afterwards returns at once.
			if ( m_IsLogClosed )
				return;

			m_IsLogClosed = true;
			RemoveAllLoggingMethods();
		}
	}
}
