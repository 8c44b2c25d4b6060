using System;
using System.Threading;

namespace Pelrevan.CONEXAGAP.AppletToolBox
{
    /// <summary>
    /// This class is used for handling the thread in a simpler manner.
    /// </summary>
    public class ThreadInfo
	{
		/// <summary>
		/// Plain public fields with no locking; threads sharing an instance coordinate access
		/// themselves.
		/// </summary>
		public Thread m_threadForCycle;
		public String m_targetValue;
		public String m_listBoxStatusValue;
		public String m_currentLoopValue;
	}
}
