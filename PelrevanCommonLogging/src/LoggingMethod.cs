using System;
using System.Threading;
using System.Collections;
using System.Security;


namespace Pelrevan.Common.Logging
{
	/// <summary>
	/// Base for every output method. Entries are queued by callers and written to the device on a
	/// single background LogWriter thread, which is created on the first OpenForLog.
	/// </summary>
	public abstract class LoggingMethod
	{
		static protected string m_TimeFormat = "HH:mm:ss.fff";
		static protected string m_StandardDateFormat = "yyyy-MM-dd";
		static protected string m_DateTimeFormat = "yyyyMMdd-HHmmss";

		/// <summary>
		/// Indexed directly by LogEntry.LogLevel, so valid levels are 0 to 7, 3 is "Info" and 7 is
		/// AlwaysLog's level. Any other level throws in WriteLogEntry; the writer thread prints that
		/// exception to Console.Error and drops the entry.
		/// </summary>
		static protected string[] m_LogLevel = new string[]	{"Trace", "Detail", "Instrument Message",
																"Info",	"Warning",	"Error",
																"Critical Error", "Always"};

		protected LogWriter m_LogWriter = null;

		/// <summary>
		/// Set by the manager whenever a property changes, and read and cleared by
		/// GetPropertyChanged, so the settings are reloaded at most once per change.
		/// </summary>
		protected bool IsManagerPropertyChanged = false;

		protected ArrayList m_Logs = null;

		protected abstract bool SharedLog {get;}

		///<summary>Log Entry<summary>
		protected class LogEntry
		{
			protected string m_Source;
			protected Log m_Log;
			protected string m_Thread;
			protected int m_LogLevel;
			protected string m_LogString;
			protected string m_LogMessageIdentifier;
			protected DateTime m_LogDate;

			public LogEntry(Log log, string thread, string source, int logLevel, DateTime logDate, string logString)
			{
				this.m_Source = source;
				m_Log = log;
				m_Thread = thread;
				m_LogLevel = logLevel;
				m_LogDate = logDate;
				m_LogString = logString;
			}

			public string Source {get{return m_Source;}}
			public Log Log {get{return m_Log;}}
			public string ThreadName {get{return m_Thread;}}
			public int LogLevel {get{return m_LogLevel;}}
			public string LogString {get{return m_LogString;}}
			public DateTime LogDate {get{return m_LogDate;}}
		}

		///<summary>A LogWriter spawns a thread that periodically checks a queue 
		///of LogEntry's and logs each one to the appropriate Log's device.</summary>
		protected class LogWriter
		{
			/// <summary>
			/// Consumer half of the queue. Producers enqueue and pulse under the queue's SyncRoot,
			/// and Run waits on that same SyncRoot.
			/// </summary>
			private LoggingMethod m_LoggingMethodInstance;
			protected Queue m_Queue;
			protected bool m_Cancelled;
			private Thread m_Thread;
			private bool m_IsLogDisposed;

			public LogWriter(LoggingMethod enclosingInstance)
			{
				m_LoggingMethodInstance = enclosingInstance;
				m_Queue = new Queue();
				m_Thread = new Thread(new ThreadStart(Run));
				m_Thread.IsBackground = true;
				
				// We can't call m_Thread.Start() in the constructor, because
				// we extend the class, and we won't be fully initialized until
				// this class and the derived classes are constructed.  (?)
				// So we expect a call to Start after construction, then it is 
				// thread safe afterwards...
			}
			
			/// <summary>
			/// Only sets flags. After this, Cancel skips its pulse and Join and Purge return at
			/// once.
			/// </summary>
			~LogWriter()
			{
				this.m_Cancelled = true;
				m_IsLogDisposed = true;
			}
				///<summary>Log a string to the specified device.</summary>
				///<remarks>Will actually just queue the message.</remarks>
			public void LogString(Log log, DateTime dateTime, string thread, string source, int loggingLevel, string logString)
			{
				AddEntry(new LoggingMethod.LogEntry(log, thread, source, loggingLevel, dateTime, logString));
			}

				///<summary>Add a log message to be processed later.</summary>
			private void AddEntry(LogEntry entry)
			{
				// The Pulse must happen under the same lock that Run waits on. Otherwise an entry
				// added between Run's empty check and its Wait would not wake the thread.
				lock (m_Queue.SyncRoot)
				{
					m_Queue.Enqueue(entry);
					Monitor.Pulse(m_Queue.SyncRoot);
				}
			}
				///<summary> Check the queue and process any LogEntry's found.</summary>
				///<remarks> Writes any exceptions found to Console.Error, but continues to 
				///			process log entries.
				///</remarks>
			public void Run()
			{
				LogEntry entry;
				try
				{
					// A failure while writing one entry is reported and skipped. Only an exception
					// outside the per-entry handler ends the thread.
					while (!m_Cancelled)
					{
						if (m_Queue.Count == 0)
							try
							{
								lock (m_Queue.SyncRoot)
								{
									// Rechecked under the lock so that a Cancel or an entry added
									// just before this point does not leave the thread waiting with
									// no further pulse coming.
									if (!m_Cancelled && m_Queue.Count == 0)
										Monitor.Wait(m_Queue.SyncRoot);
								}
							}
							catch
							{
							}
						if (!m_Cancelled)
						while(m_Queue.Count > 0)
						{
							entry = null;
							try
							{
								lock (m_Queue.SyncRoot)
								{
									entry = (LogEntry)m_Queue.Dequeue();
								}
								m_LoggingMethodInstance.WriteLogEntry(entry);
							}
							catch (Exception ex)
							{
								try
								{
									lock(System.Console.Error)
									{
										if (entry != null)
											Console.Error.WriteLine("Exception while processing log queue entry: " +
												entry.LogString + ". Exception: " + ex.ToString());
										else
											Console.Error.WriteLine("Exception while processing log queue in " +
												this.GetType().FullName + ": " + ex.ToString());
									}
								}
								catch { } // Just completely blow off any errors logging the exception.
							}
						}
					}
				}
				catch (ThreadAbortException)
				{
				}
				catch (Exception ex)
				{
					try
					{
						lock(System.Console.Error)
						{
							System.Console.Error.WriteLine("Exception occurred in LogWriter.  Thread aborting.  Exception: " + ex);
						}
					}
					catch { }
				}
			}
				///<summary>Stops processing log entries on the queue.</summary>
			public void Cancel()
			{
				// The flag is set before the pulse so that the woken thread sees it and leaves the
				// loop without draining the queue. Whatever is left is for Purge.
				this.m_Cancelled = true;
				if (m_IsLogDisposed)
					return;
				lock (m_Queue.SyncRoot)
				{
					Monitor.Pulse(m_Queue.SyncRoot);
				}
			}

				///<summary>Gets the Thread's Priority.</summary>
			public ThreadPriority Priority
			{
				set{m_Thread.Priority = value;}
				get{return m_Thread.Priority;}
			}
	
				///<summary>Start the LogWriters thread.</summary>
			public virtual void Start()
			{
				m_Thread.Start();
			}

				///<summary>Wait while processing.</summary>
				///<remarks>Block the thread for which this methods is called from 
				///			proceeding until the LogWriter thread has finished.  </remarks>
			public void Join()
			{
				if (m_IsLogDisposed || !m_Thread.IsAlive)
					return;
				else
					m_Thread.Join();
			}

			public void Purge()
			{
				// Drains on the caller's thread while holding the queue lock. Run it only after
				// Join, so that entries are not written twice and are not written out of order.
				if (m_IsLogDisposed)
					return;
				lock (m_Queue.SyncRoot)
				{
					while(m_Queue.Count > 0)
						m_LoggingMethodInstance.WriteLogEntry((LogEntry)m_Queue.Dequeue());
				}
			}
		
				///<summary>Gets the number of pending log entries.</summary>
			public int Count
			{
				get
				{return m_Queue.Count;}
			}
		}
		
		public LoggingMethod()
		{
			m_Logs = new ArrayList(10);
		}

			///<summary>Gets the name of this logging method.</summary>
		public string Name
		{
			get {return GetType().FullName;}
		}

		internal void ManagerPropertyChanged()
		{
			IsManagerPropertyChanged = true;
		}

		/// <summary>
		/// Reads and clears the flag in one call. The caller must reload the properties whenever
		/// this returns true, because the change is not reported again.
		/// </summary>
		protected bool GetPropertyChanged()
		{
			bool val = IsManagerPropertyChanged;
			IsManagerPropertyChanged = false;
			return val;
		}

		internal static LoggingMethod GetLoggingMethodFromString(string methodName)
		{
            Type type;
            // Type.GetType searches only the calling assembly and mscorlib unless the name is
            // assembly-qualified.
            type = Type.GetType(methodName);
            
            if(type == null)
            {
                throw new System.ArgumentException("Could not locate a class named " + methodName);
            }
          
			else if (!typeof(LoggingMethod).IsAssignableFrom(type))
			{
				throw new ArgumentException("Logging method Class " + methodName + " is not a legal subclass of LoggingMethod!");
			}
			else
			{
				// GetInstance must be a public static method with no parameters. For a static
				// method the target passed to Invoke is ignored.
				return (LoggingMethod)(type.GetMethod("GetInstance", new Type[]{})
					?? throw new ArgumentException("Logging mechanism must have a public class called GetInstance that takes 0 arguments")).Invoke(type, new Object[]{});
			}
		}

		internal virtual void LogString(Log log, string thread, string source, int loggingLevel, string logString)
		{
			lock (this)
			{
				m_LogWriter.LogString(log, DateTime.Now, thread, source, loggingLevel, logString);
			}
		}
		
		internal virtual void LogString(Log log, DateTime dateTime, string thread, string source, int loggingLevel, string logString)
		{
			lock (this)
			{
				m_LogWriter.LogString(log, dateTime, thread, source, loggingLevel, logString);
			}
		}

		internal virtual void LogLoggingLevelChange(Log log, int loggingLevel)
		{
			// Level 3 is "Info" in m_LogLevel.
			LogString(log, Thread.CurrentThread.Name, GetType().ToString(), Log.LOG_LEVEL_INFO, "Log " + log.Name + " is logging at level " + loggingLevel);
		}
		
		protected virtual void NotifyLogClosed(Log log)
		{
			// Written synchronously, bypassing the queue, so that this line lands before
			// CloseLoggingStream runs.
			WriteLogEntry(new LogEntry(log, Thread.CurrentThread.Name, GetType().ToString(), Log.LOG_LEVEL_INFO, DateTime.Now, "Log " + log.Name + " closed"));
		}
		
		protected virtual void NotifyLogOpened(Log log)
		{
			LogManager manager = LogManager.Instance;

			String applicationName = manager.GetBaseProperty(log, "applicationName");
			String applicationVersion = manager.GetBaseProperty(log, "applicationVersion");
			String instanceName = manager.GetBaseProperty(log, "instanceName");
			String instanceVersion = manager.GetBaseProperty(log, "instanceVersion");

			WriteLogEntry(new LogEntry(log, Thread.CurrentThread.Name, GetType().ToString(), Log.LOG_LEVEL_INFO, DateTime.Now, "Log " + log.Name + " opened for " +
				applicationName + " version " + applicationVersion + ".  Instance name = " + instanceName + ", Instance version = " + instanceVersion));
			
			WriteLogEntry(new LogEntry(log, Thread.CurrentThread.Name, GetType().ToString(), Log.LOG_LEVEL_INFO, DateTime.Now, "Log " + log.Name +
				" is logging at level " + log.LoggingLevel));
		}

		protected virtual void NotifyDeviceOpened(Log log)
		{
			LogManager manager = LogManager.Instance;
			
			String applicationName = manager.GetBaseProperty(log, "applicationName");
			String applicationVersion = manager.GetBaseProperty(log, "applicationVersion");
			String instanceName = manager.GetBaseProperty(log, "instanceName");
			String instanceVersion = manager.GetBaseProperty(log, "instanceVersion");

			WriteLogEntry(new LogEntry(log, Thread.CurrentThread.Name, GetType().ToString(), Log.LOG_LEVEL_INFO, DateTime.Now, "Logging device for " + log.Name + " opened for " +
				applicationName + " version " + applicationVersion + ".  Instance name = " + instanceName + ", Instance version = " + instanceVersion));
		}
		
		internal virtual void OpenForLog(Log log)
		{
			lock (this)
			{
				// The writer thread is created and started lazily, and only once per instance.
				// Start is called after construction so that the thread never sees a half-built
				// object.
				if (m_LogWriter == null)
				{
					m_LogWriter = new LogWriter(this);
					// We are putting Lowest priority here, so the LogWriter
					// Thread will not compete with our application threads
					// for cpu resources.
					m_LogWriter.Priority = ThreadPriority.Lowest;
					m_LogWriter.Start();
				}
				// Opening the same log twice is a no-op, so the "opened" lines are written once.
				if (m_Logs.Contains(log))
					return;
				m_Logs.Add(log);
				
				NotifyLogOpened(log);
			}
		}
		
		internal virtual void CloseForLog(Log log)
		{
			lock (this)
			{
				if (!m_Logs.Contains(log))
					return;
				m_Logs.Remove(log);
				// The last log has closed. The order here matters. Cancel stops the thread, Join
				// waits for any write in progress, and Purge writes what remains. Only then are
				// the closing line written and the stream closed.
				if (m_Logs.Count <= 0)
				{
					// We should have received CloseForLog calls for
					// all the logs opened on this LoggingMethod instance.
					// Close up the LogWriter thread and wait for it
					// to finish writing to the log stream.
					m_LogWriter.Cancel();
					m_LogWriter.Join();
					m_LogWriter.Purge();
					m_LogWriter = null;
					NotifyLogClosed(log);

					CloseLoggingStream();
				}
				else
					NotifyLogClosed(log);
			}
		}
		
			///<summary>Closes all streams.</summary>
			///<remarks>Closes all streams that this logging method controls, independant
			///			of which logs are using the device if it is shared.</remarks>
		internal virtual void Shutdown()
		{
			// Unlike CloseForLog, this does not Join or Purge, so entries still queued may never
			// be written. m_Logs is nulled, so a later OpenForLog or CloseForLog on this instance
			// throws. There is no writer before the first OpenForLog or after the last CloseForLog.
			m_Logs.Clear();
			m_Logs = null;
			if (m_LogWriter != null)
				m_LogWriter.Cancel();
			m_LogWriter = null;
			CloseLoggingStream();
		}
			///<summary>Returns a string representation of the class.</summary>
		public override string ToString()
		{
			return Name;
		}
		
		protected abstract void CloseLoggingStream();

		protected virtual void WriteLogEntry(LogEntry entry)
		{
			string source = entry.Source;
			DateTime dt = entry.LogDate;

			// Produces, for example: <LogMessage time="2024-05-01 13:04:05.123" source="S"
			// logname="L" thread="T" severity="Info"><![CDATA[text]]></LogMessage>. The names are
			// escaped, and a "]]>" inside the text is split across two CDATA sections.
			string xmlLogEntry = "<LogMessage time=\"" + dt.ToString(m_StandardDateFormat) + " " + dt.ToString(m_TimeFormat) + "\" source=\"" +
				SecurityElement.Escape(source) + "\" logname=\"" + SecurityElement.Escape(entry.Log.Name) + "\" thread=\"" + SecurityElement.Escape(entry.ThreadName) + "\" severity=\"" + m_LogLevel[entry.LogLevel] +
				"\"><![CDATA[" + entry.LogString?.Replace("]]>", "]]]]><![CDATA[>") + "]]></LogMessage>";

			WriteToDevice(entry.Log, xmlLogEntry);
		}
		protected abstract void WriteToDevice(Log log, string xmlLogEntry);
	}

}
