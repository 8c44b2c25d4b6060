namespace Pelrevan.Common.Logging
{
	///<summary>Logs entries to a shared file across LogManagers. This is a singleton class and 
	///			should not be instatiated or subclassed.</summary>
	public class SharedFileLoggingMethod: FileLoggingMethod
	{
			///<summary>Returns the single shared instance of this class.  Called by the static 
			///			LoggingMethod.GetLoggingMethodFromString method.
			///</summary>
		public static LoggingMethod GetInstance()
		{
			// Every caller gets the same instance, so all logs share one writer thread and one
			// file.
			return _singleton;
		}

		protected override bool SharedLog
		{
			get{return true;}
		}

		/// <summary>
		/// Built when this type is initialized. Its constructor reaches LogManager.Instance and
		/// fills in the file defaults.
		/// </summary>
		protected static SharedFileLoggingMethod _singleton = new SharedFileLoggingMethod();

	}
}
