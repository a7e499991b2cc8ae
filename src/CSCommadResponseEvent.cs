/*
 * Mutable holder passed to CommandResponseEventHandler that pairs a ScannerMethods value with its
 * Status, a Scanner and an untyped Output.
 */
namespace CSProxy
{
    public class CSCommadResponseEvent
    {
        private Status m_Status;
        private ScannerMethods m_Method;
        private Scanner m_ReceivingScanner;
        private object m_Output;




        /// <summary>
        /// Creates a fresh Scanner so ReceivingScanner starts non-null. Status starts at 0, which
        /// is S_SUCCESS, and Output starts null.
        /// </summary>
        public CSCommadResponseEvent()
        {
            ReceivingScanner = new Scanner();
        }

        public Status Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        public ScannerMethods Method
        {
            get { return m_Method;}
            set { m_Method = value; }
        }


        public Scanner ReceivingScanner
        {
            get { return m_ReceivingScanner; }
            set { m_ReceivingScanner = value; }
        }

        public object Output
        {
            get { return m_Output; }
            set { m_Output = value; }
        }
    }
}
