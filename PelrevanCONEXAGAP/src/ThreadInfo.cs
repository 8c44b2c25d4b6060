/*
 * Groups one thread reference and three strings in public fields, with no behavior of its own.
 */
using System.Threading;

namespace Pelrevan.CONEXAGAP
{
    public class ThreadInfo
    {
        public Thread m_threadForCycle;
        public string m_targetValue;
        public string m_listBoxStatusValue;
        public string m_currentLoopValue;
    }
}
