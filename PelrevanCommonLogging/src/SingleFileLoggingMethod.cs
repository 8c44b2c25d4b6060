namespace Pelrevan.Common.Logging
{
	/// <summary>
	/// Logging method whose log file is named
	/// based on the properties "logFilePath", "instanceName", and "logFileExtension".
	/// </summary>
	public class SingleFileLoggingMethod: FileLoggingMethod
	{
		/// <summary>
		/// Returns a new instance on every call, unlike SharedFileLoggingMethod. SharedLog is still
		/// true, so the file name ignores the log name.
		/// </summary>
		public static LoggingMethod GetInstance()
		{
			return new SingleFileLoggingMethod();
		}

		protected  override bool SharedLog
		{
			get{return true;}
		}
	}
}
