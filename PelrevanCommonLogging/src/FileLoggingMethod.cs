/*
 * Writes XML log entries to a file, opening the file on the first write and rolling it over to a
 * timestamped name at a new day, past a size limit, or at startup when the file already exists.
 * Settings come from the LogManager singleton's base properties. The constructor seeds them with
 * defaults only where they are unset, and they are read again whenever the manager flags a change.
 * The nested FileLogDevice owns the stream and locks on itself for open, write, rename and close.
 * Rolled files are purged by age and by count after each open, after each rollover, and once a day
 * from a timer.
 */
using System;
using System.Threading;
using System.IO;
using System.Text;
namespace Pelrevan.Common.Logging
{
	public abstract class FileLoggingMethod: LoggingMethod
	{
		/// <summary>
		/// One day in 100-nanosecond ticks (86,400 seconds times 10,000,000); dividing Ticks by it
		/// gives a whole day number, which the midnight checks compare.
		/// </summary>
		protected const long TICKS_PER_DAY = 864000000000L;

		public const string LOG_FILE_PATH_PROPERTY = "logFilePath";
		public const string LOG_FILE_EXTENSION_PROPERTY = "logFileExtension";
		public const string DEFAULT_LOG_FILE_EXTENSION = "log";
		public const string ROLLOVERONSTARTUP_PROPERTY =  "rolloverOnStartUp";
		public const string ROLLOVERONSIZE_PROPERTY = "rolloverOnSize";
		public const string ROLLOVERONMIDNIGHT_PROPERTY = "rolloverOnMidnight";
		public const string ROLLOVERAGELIMIT_PROPERTY = "rolloverAgeLimit";
		public const string ROLLOVERFILECOUNTLIMIT_PROPERTY = "rolloverFileCountLimit";

		public const string DEFAULT_LOG_FILE_PATH = "c:\\temp\\";
		public const string DEFAULT_ROLLOVERONSTARTUP = "true";
		/// <summary>
		/// A size limit of zero turns size rollover off.
		/// </summary>
		public const long NOROLLOVERONSIZE = 0;
		/// <summary>
		/// Kilobytes: RetrievePropertyValues multiplies by 1024, so the default becomes 16,384,000.
		/// </summary>
		public const long DEFAULT_ROLLOVERONSIZE = 16000;
		public const string DEFAULT_ROLLOVERONMIDNIGHT = "true";
		/// <summary>
		/// For this and the file count limit, only values above zero enable purging.
		/// </summary>
		public const long DEFAULT_ROLLOVERAGELIMIT = 0;
		public const long DEFAULT_ROLLOVERFILECOUNTLIMIT = 0;

		protected bool _rolloverOnMidnight;
		protected long _rolloverSize;
		private long _rolloverAgeLimit;
		private long _rolloverFileLimit;

		protected FileLogDevice _logDevice;
		private System.Threading.Timer twentyFourHourTimer;


		/// <summary>
		/// Each default is written only when the property is absent, so values set before
		/// construction survive; every SetBaseProperty call also flags a change on each existing
		/// log.
		/// </summary>
		public FileLoggingMethod()
		{
			LogManager manager = LogManager.Instance;
			if (!manager.HasBaseProperty(LOG_FILE_PATH_PROPERTY))
				manager.SetBaseProperty(LOG_FILE_PATH_PROPERTY, DEFAULT_LOG_FILE_PATH);
			if (!manager.HasBaseProperty(LOG_FILE_EXTENSION_PROPERTY))
				manager.SetBaseProperty(LOG_FILE_EXTENSION_PROPERTY, DEFAULT_LOG_FILE_EXTENSION);
			if (!manager.HasBaseProperty(ROLLOVERONSIZE_PROPERTY))
				manager.SetBaseProperty(ROLLOVERONSIZE_PROPERTY, DEFAULT_ROLLOVERONSIZE.ToString());
			if (!manager.HasBaseProperty(ROLLOVERONMIDNIGHT_PROPERTY))
				manager.SetBaseProperty(ROLLOVERONMIDNIGHT_PROPERTY, FileLoggingMethod.DEFAULT_ROLLOVERONMIDNIGHT);
			if (!manager.HasBaseProperty(ROLLOVERONSTARTUP_PROPERTY))
				manager.SetBaseProperty(ROLLOVERONSTARTUP_PROPERTY, FileLoggingMethod.DEFAULT_ROLLOVERONSTARTUP);
			if (!manager.HasBaseProperty(ROLLOVERAGELIMIT_PROPERTY))
				manager.SetBaseProperty(ROLLOVERAGELIMIT_PROPERTY, DEFAULT_ROLLOVERAGELIMIT.ToString());
			if (!manager.HasBaseProperty(ROLLOVERFILECOUNTLIMIT_PROPERTY))
				manager.SetBaseProperty(ROLLOVERFILECOUNTLIMIT_PROPERTY, DEFAULT_ROLLOVERFILECOUNTLIMIT.ToString());

			_logDevice = new FileLogDevice(this.SharedLog);
		
			DateTime now = DateTime.Now;
			// (t + D) / D * D drops the time of day and adds a day, so at 13:00 this gives the
			// following 00:00; the timer then fires every 24 hours.
			DateTime nextMidnight = new DateTime((now.Ticks+TICKS_PER_DAY)/TICKS_PER_DAY * TICKS_PER_DAY);
			twentyFourHourTimer = new Timer(new TimerCallback(TwentyFourHourTimerCallback), null, 
				(nextMidnight - now), new System.TimeSpan(1, 0, 0, 0, 0));
		}

		/// <summary>
		/// Closes a device that is still open and stops the daily purge timer.
		/// </summary>
		~FileLoggingMethod()
		{
			if (_logDevice != null && !_logDevice.Disposed)
				_logDevice.CloseLog();
		
			twentyFourHourTimer.Dispose();
		}

			///<summary>Gets the file in use.</summary>
		public string FileName
		{
			get
			{return _logDevice.FileName;}
		}
		
		/// <summary>
		/// The unlocked DeviceClosed test keeps the common path cheap, and DeviceClosedSync
		/// confirms it under the device lock. When startup fails, the entry goes only to stderr.
		/// </summary>
		protected override void WriteToDevice(Log log, string xmlLogEntry)
		{
			if (_logDevice.Disposed)
				return;
			// If the log device is closed, we will have to open it if it is our first time.
			if (_logDevice.DeviceClosed && _logDevice.DeviceClosedSync)
			{
				try
				{
					StartupLogging(log);
				}
				catch (Exception x)
				{
					try
					{
						lock (System.Console.Error)
						{
							// The error and the entry are echoed to stderr so the entry is not
							// lost. The error is not rethrown: OpenForLog writes its first lines
							// on the caller's thread, and the log must still be handed out.
							System.Console.Error.WriteLine(DateTime.Now.ToString() + ": " + x.Message);
							System.Console.Error.WriteLine(xmlLogEntry);
						}
					}
					catch (Exception) {}
					return;
				}
			}
			
			// GetPropertyChanged clears the flag, so the settings are read again once per change,
			// not on every entry.
			if (GetPropertyChanged())
				RetrievePropertyValues(log);

			// The else-if means one entry causes at most one rollover. Rolling over before the
			// write puts the entry in the new file.
			if (ShouldRolloverOnMidnight())
				RollLogOver(log);
			else if (ShouldRolloverOnSize())
				RollLogOver(log);

			try
			{
				_logDevice.WriteLog(xmlLogEntry);
			}
			catch (ObjectDisposedException e)
			{
				System.Console.Error.WriteLine("ObjectDisposedException: " + e.Message);
			}
		}

		protected virtual bool ShouldRolloverOnMidnight()
		{
			// A file opened on day N rolls over for the first entry whose local-time day number is
			// N+1 or later.
			if (this._rolloverOnMidnight)
				return (DateTime.Now.Ticks / TICKS_PER_DAY) > this._logDevice.OpenDay;
			return false;
		}

		protected virtual bool ShouldRolloverOnStartup(Log log, string filename)
		{
			// Boolean.Parse accepts "true" or "false" in any case and throws otherwise. A rollover
			// happens only if the file exists, so each run starts a fresh file.
			return Boolean.Parse(LogManager.Instance.GetBaseProperty(log, ROLLOVERONSTARTUP_PROPERTY)) && System.IO.File.Exists(filename);
		}

		protected virtual bool ShouldRolloverOnSize()
		{
			// FileLength is the counter kept by WriteLog, so the file rolls over only after a
			// write takes it past the limit.
			return (_rolloverSize != FileLoggingMethod.NOROLLOVERONSIZE && _logDevice.FileLength > _rolloverSize);
		}

		protected void RollLogOver(Log log)
		{
			_logDevice.RollLogOver(log);
			// Purges after the new file is open, because PurgeOldLogs builds its search pattern
			// from the current file name.
			PurgeOldLogs();
		}

		protected override void CloseLoggingStream()
		{
			_logDevice.CloseLog();
		}

		protected void RetrievePropertyValues(Log log)
		{
			_rolloverOnMidnight = Boolean.Parse(LogManager.Instance.GetBaseProperty(log, ROLLOVERONMIDNIGHT_PROPERTY));
			// A value that does not parse throws here. From the writer thread, Run prints the
			// exception and drops the entry.
			_rolloverSize = Int64.Parse(LogManager.Instance.GetBaseProperty(log, ROLLOVERONSIZE_PROPERTY)) * 1024;
			_rolloverAgeLimit = Int64.Parse(LogManager.Instance.GetBaseProperty(log, ROLLOVERAGELIMIT_PROPERTY));
			_rolloverFileLimit = Int64.Parse(LogManager.Instance.GetBaseProperty(log, ROLLOVERFILECOUNTLIMIT_PROPERTY));
		}

		protected void StartupLogging(Log log)
		{
			// A directory that cannot be created is reported but does not stop startup; the open
			// that follows then fails.
			String logFileDirectoryName = LogManager.Instance.GetBaseProperty(log, LOG_FILE_PATH_PROPERTY);
			try 
			{
				if (!Directory.Exists(logFileDirectoryName))
					Directory.CreateDirectory(logFileDirectoryName);
			} 
			catch
			{
				try
				{
					lock(Console.Error)
					{
						Console.Error.WriteLine(DateTime.Now.ToString() + ". Unable to create log directory: " + logFileDirectoryName);
					}
				}
				catch {}
			}
	
			RetrievePropertyValues(log);

			// The path property is prepended as is, with no separator added, so it must end in
			// one, as the default does.
			String filename = _logDevice.LogFileName(log);

			// Renamed before opening because OpenLog appends to whatever exists under that name.
			if (ShouldRolloverOnStartup(log, filename))
				_logDevice.RenameLog(log, filename);
			
			// If this throws, the device is left writing to stderr, and the notice and purge below
			// are skipped.
			_logDevice.OpenLog(log, filename);	

			// Goes back through WriteToDevice; the device is now open, so the notice is written
			// straight to the file.
			NotifyDeviceOpened(log);
			
			PurgeOldLogs();
		}
		
		public override string ToString()
		{
			return base.ToString() + " is logging to file " + _logDevice.FileName;
		}

		/// <summary>
		/// Runs on a thread-pool timer thread, so purging happens even when nothing is logged.
		/// </summary>
		private void TwentyFourHourTimerCallback(object stateInfo)
		{
			PurgeOldLogs();
		}

		/// <summary>
		/// Before the first open FileName is empty, and a name with no period gives a negative
		/// index. In both cases a Substring call throws, and the outer catch returns without
		/// deleting anything.
		/// </summary>
		private void PurgeOldLogs()
		{
			try
			{
				String logFileName = this._logDevice.FileName;

				int lastSlashIndex = logFileName.LastIndexOf('\\');
				if (lastSlashIndex < 0)
					lastSlashIndex = logFileName.LastIndexOf('/');
				string filePath = logFileName.Substring(0, lastSlashIndex);
				string logFileNameNoPath = logFileName.Substring(lastSlashIndex + 1);

				// The prefix ends at the first period. For "c:\temp\svc.log" the directory is
				// "c:\temp", the prefix is "svc" and the extension is ".log".
				int firstPeriodIndex = logFileNameNoPath.IndexOf('.');

				string logFileExtension = logFileNameNoPath.Substring(firstPeriodIndex);
				string logFileNamePrefix = logFileNameNoPath.Substring(0, firstPeriodIndex);

				string[] files;
				if (!Directory.Exists(filePath))
					return;
				if (_rolloverAgeLimit > 0)
				{
					try
					{
						// Matches only rolled names: the prefix, the 15-character yyyyMMdd-HHmmss
						// stamp, then the extension. The current file has no stamp and never
						// matches.
						files = Directory.GetFiles(filePath, logFileNamePrefix + "????????-??????" + logFileExtension);
						for (int i = 0; i < files.Length; ++i)
						{
							try
							{
								// Reads the 15 characters just before the extension; index 8 is
								// the dash, which is why the hour starts at 9. A stamp that does
								// not parse is skipped by the inner catch.
								string dateString = files[i].Substring(files[i].Length - (logFileExtension.Length + 15), 15);
								DateTime dtCheck = new DateTime(Convert.ToInt32(dateString.Substring(0, 4)),  // year
									                            Convert.ToInt32(dateString.Substring(4, 2)),  // month
									                            Convert.ToInt32(dateString.Substring(6, 2)),  // day
									                            Convert.ToInt32(dateString.Substring(9, 2)),  // hour
									                            Convert.ToInt32(dateString.Substring(11, 2)),  // minute
									                            Convert.ToInt32(dateString.Substring(13, 2))); // second

								// Days counts whole days only. With a limit of 7, a file stamped 6
								// days 23 hours ago stays.
								if ((DateTime.Now - dtCheck).Days >= _rolloverAgeLimit)
									File.Delete(files[i]);
							}
							catch
							{

							}
						}
					}
					catch
					{}

				}
				if (this._rolloverFileLimit > 0)
				{
					try
					{
						files = Directory.GetFiles(filePath, logFileNamePrefix + "????????-??????" + logFileExtension);
						if (files.Length > this._rolloverFileLimit)
						{
							// The names differ only in their stamps, so the sort puts the oldest
							// first. With a limit of 5 and 8 matches, the first 3 are deleted.
							Array.Sort(files);
							int numToDelete = files.Length - Convert.ToInt32(this._rolloverFileLimit);
							for (int i = 0; i < numToDelete; ++i)
							{
								try
								{
									File.Delete(files[i]);
								}
								catch
								{

								}
							}
						}
					}
					catch
					{}
				}
			}
			catch
			{}
		}
		///<summary>Log Device for writing to a file.</summary>
		protected class FileLogDevice
		{
			/// <summary>
			/// Every member below is read or changed under lock(this), except the flag reads and
			/// FileName.
			/// </summary>
			protected FileStream m_FileStream = null;
			protected TextWriter m_PrintStream = null;
			/// <summary>
			/// The whole day number when the file was opened, compared by ShouldRolloverOnMidnight.
			/// </summary>
			protected long m_LogOpenedDay;
			/// <summary>
			/// Starts at the file's size when it is opened and then grows by each WriteLog.
			/// </summary>
			protected long m_LogFileLength;
			protected bool m_IsLogFileShared;
			/// <summary>
			/// Set only by the finalizer; FileLoggingMethod stops writing once it is true.
			/// </summary>
			protected bool m_IsLogDisposed = false;
			protected String m_LogFileName = "";
			
			public FileLogDevice(bool isShared)
			{
				m_IsLogFileShared = isShared;
			}
			/// <summary>
			/// Marks the device disposed before closing, so WriteToDevice stops writing.
			/// </summary>
			~FileLogDevice()
			{
				m_IsLogDisposed = true;
				this.CloseLog();
			}

				///<summary>Determines if the device is closed.</summary>
			public bool DeviceClosed
			{
				get
				{
					return (m_PrintStream == null);
				}
			}

				///<summary>Syncronizes the DeviceClosed propertty.</summary>
			public bool DeviceClosedSync
			{
				get
				{
					lock(this)
					{
						return (m_PrintStream == null);
					}
				}
			}

			public bool Disposed
			{
				get
				{
					return m_IsLogDisposed;
				}
			}
				///<summary>Gets the number of bytes written to file.</summary>
			public long FileLength
			{
				get
				{return m_LogFileLength;}
			}
				///<summary>Gets the day that the log was opened on.</summary>
			public long OpenDay
			{
				get{return m_LogOpenedDay;}
			}
				///<summary>Gets the filename used.</summary>
			public string FileName
			{
				get{return this.m_LogFileName;}
			}

				///<summary>Constructs the log file name prefix from the log file path and the instance or application name.</summary>
			public string LogFileNamePrefix(Log log)
			{
				StringBuilder fileName = new StringBuilder();
				LogManager manager = LogManager.Instance;
				fileName.Append(manager.GetBaseProperty(log, FileLoggingMethod.LOG_FILE_PATH_PROPERTY));
				string instanceName = null;
				// For a separate (non-shared) log, only the log-specific instanceName is tried
				// first. If that is empty, the general instanceName and then applicationName are
				// used, and the log name is added. With path "c:\temp\", applicationName "svc" and
				// log "Audit", a separate log gives "c:\temp\svcAudit" and a shared one
				// "c:\temp\svc".
				if (!m_IsLogFileShared)
					instanceName = manager.GetBaseProperty(log, "instanceName", false);
				else
					instanceName = manager.GetBaseProperty("instanceName");
				if (instanceName == null || instanceName == "")
				{
					if (!m_IsLogFileShared)
						instanceName = manager.GetBaseProperty("instanceName");
					if (instanceName == null || instanceName == "")
						instanceName = manager.GetBaseProperty("applicationName");
					fileName.Append(instanceName);
					if (!m_IsLogFileShared)
						fileName.Append(log.Name);
				}
				else
				{
					fileName.Append(instanceName);
				}
				return fileName.ToString();
			}

				///<summary>Get the appropriate suffix for the file name.</summary>
			public string LogFileNameSuffix(Log log)
			{
				return "." + LogManager.Instance.GetBaseProperty(log, FileLoggingMethod.LOG_FILE_EXTENSION_PROPERTY);
			}

				///<summary>Get the FileName to be used for LogFile depending on its type.</summary>
			public String LogFileName(Log log)
			{
				return LogFileNamePrefix(log) + LogFileNameSuffix(log);
			}

				///<summary>Writes the specified log entry to the current log file.</summary>
			public void WriteLog(string xmlLogEntry)
			{
				lock(this)
				{
					m_PrintStream.WriteLine(xmlLogEntry);
					m_PrintStream.Flush();
					// Each entry is flushed, so a close loses no buffered text. The count is
					// characters plus two for the line end, which matches bytes only for
					// single-byte text.
					this.m_LogFileLength += xmlLogEntry.Length + 2;
				}
			}
			
				///<summary>Closes the current file, renames it to the NewFileName and opens A new file called LogFileNamePrefix</summary>
			public void RollLogOver(Log log)
			{
				// The file is closed before it is moved, and the whole sequence holds the lock, so
				// a WriteLog waits until the new file is open.
				lock (this)
				{
					this.CloseLog(); 
					this.RenameLog(log, this.m_LogFileName);
					OpenLog(log, LogFileName(log));
				}
			}
			
				///<summary>Open the specified log.  Creates a FileStream and PrintStream for
				///			writing log entries.</summary>
			protected internal void OpenLog(Log log, string filename)
			{
				lock(this)
				{
					try
					{
						this.m_LogFileName = filename;
						// Append creates a missing file or continues an existing one; the length
						// counter starts from its current size.
						this.m_FileStream = new FileStream(filename, FileMode.Append);
						this.m_PrintStream = new StreamWriter(this.m_FileStream);
						m_LogFileLength = m_FileStream.Length;
						this.m_LogOpenedDay = (DateTime.Now.Ticks / FileLoggingMethod.TICKS_PER_DAY);
					}
					catch (System.IO.IOException e)
					{
						DateTime now = DateTime.Now;
						try
						{
							lock(Console.Error)
							{
								Console.Error.WriteLine(now.ToString() + ": Caught IOException: "
									+ e.Message + " trying to open file named " + filename);
							}
						}
						catch{}
						// After a failed open, writes go to stderr. DeviceClosed is now false, so
						// no further open is attempted until the log is closed. The open day and
						// length restart as for an opened file, so the next entries do not roll over.
						this.m_PrintStream = System.Console.Error;
						m_LogFileLength = 0;
						this.m_LogOpenedDay = (DateTime.Now.Ticks / FileLoggingMethod.TICKS_PER_DAY);
						// The error reaches StartupLogging, while later entries go to stderr until
						// the device is closed.
						throw e;
					}
				}
			}

				///<summary>Closes the logs FileStream and PrintStream.  Sets FileStream
				///			reference to null.</summary>
			public void CloseLog()
			{
				lock (this)
				{
					try
					{
						// A second call finds both fields null and does nothing. After a failed
						// open only the print stream is cleared, so Console.Error is never closed.
						if (this.m_FileStream != null)
						{
							this.m_FileStream.Close();
							this.m_FileStream = null;
						}
						this.m_PrintStream = null;
					}
					catch (Exception e)
					{
						DateTime now = DateTime.Now;
						lock(Console.Error)
						{
							try{System.Console.Error.WriteLine(now.ToString() + ": Caught Exception: " + e.Message + " trying to close log file");}
							catch {}
						}
					}
				}
			}

				///<summary>Renames the log specified to the format FileNamePrefix + TimeStamp + FileNameSuffix</summary>
			protected internal void RenameLog(Log log, string filename)
			{
				lock (this)
				{
					// Uses the same yyyyMMdd-HHmmss stamp that PurgeOldLogs matches. Two renames
					// in the same second give the same name; the move then fails, is reported, and
					// the old file stays to be opened again.
					String newFileName = LogFileNamePrefix(log) + DateTime.Now.ToString(LoggingMethod.m_DateTimeFormat) + LogFileNameSuffix(log);
					FileInfo oldLog = new FileInfo(filename);
					FileInfo newLog = new FileInfo(newFileName);

					try
					{
						oldLog.MoveTo(newLog.FullName);
					}
					catch (Exception e)
					{
						DateTime now = DateTime.Now;
						try
						{
							lock(Console.Error)
							{
								Console.Error.WriteLine(now.ToString() + ": Failed to rename file " + filename + " to " + newFileName + ": " + e.Message);
							}
						}
						catch {}
					}
				}
			}
		}
	}
}
