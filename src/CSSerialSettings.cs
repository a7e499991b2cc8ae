/*
 * Plain settings object that gathers baud rate, parity, data bits, stop bits and a flow-control
 * flag. The five-argument constructor fills every property, while the empty one sets none.
 */
namespace CSProxy
{    
    public class  CSSerialSettings
    {
        private BaudRate m_BaudRate;
        private Parity m_Parity;
        private DataBit m_DataBit;
        private StopBit m_StopBit;
        private bool m_FlowControl;
        /// <summary>
        /// Leaves field defaults: Parity becomes NONE (0) and FlowControl false, but BaudRate,
        /// DataBit and StopBit hold 0, which none of their members name.
        /// </summary>
        public CSSerialSettings() {
        }

        /// <summary>
        /// Assigns through the properties, so each argument is stored unchanged.
        /// </summary>
        public CSSerialSettings(BaudRate baudRate, Parity parity, DataBit dataBit, StopBit stopBit, bool flowControl)
        {
            this.BaudRate = baudRate;
            this.Parity = parity;
            this.DataBit = dataBit;
            this.StopBit = stopBit;
            this.FlowControl = flowControl;
        }

        public BaudRate BaudRate
        {
            get { return m_BaudRate; }
            set { m_BaudRate = value; }
        }

        public Parity Parity
        {
            get { return m_Parity; }
            set { m_Parity = value; }
        }

        public DataBit DataBit
        {
            get { return m_DataBit; }
            set { m_DataBit = value; }
        }

        public StopBit StopBit
        {
            get { return m_StopBit; }
            set { m_StopBit = value; }
        }

        public bool FlowControl
        {
            get { return m_FlowControl; }
            set { m_FlowControl = value; }
        }
    }
}
