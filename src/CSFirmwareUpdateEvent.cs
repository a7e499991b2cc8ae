namespace CSProxy
{
    /// <summary>
    /// Firmware update event to be sent to the client.
    /// </summary>
    public class CSFirmwareUpdateEvent
    {
        /// <summary>
        /// EventType and Status are left at their enum defaults, because the constructor does not
        /// set them.
        /// </summary>
        private FirmwareUpdateEventType m_EventType;
        private Scanner m_ReceivingScanner;
        private Status m_Status;
        private int m_MaxRecords;
        private int m_SoftwareComponent;
        private int m_CurrentRecord;
        private int m_Size;

        #region Firmware update event paramaters
        /// <summary>
        /// Contructor of the Firmware Update Event
        /// </summary>
        public CSFirmwareUpdateEvent() 
        {
            // The scanner starts as a placeholder with ID 0, so ReceivingScanner is never null on
            // a freshly built event.
            ReceivingScanner = new Scanner();
            // Progress counters start at zero until the service reports progress.
            m_MaxRecords = 0;
            m_SoftwareComponent = 0;
            m_CurrentRecord = 0;
            m_Size = 0;
        }

        /// <summary>
        /// The Firmware udate event type
        /// </summary>
        public FirmwareUpdateEventType EventType
        {
            get { return m_EventType; }
            set { m_EventType = value; }
        }

        /// <summary>
        /// The scanner from which the event was received.
        /// </summary>
        public Scanner ReceivingScanner
        {
            get { return m_ReceivingScanner; }
            set { m_ReceivingScanner = value; }
        }

        /// <summary>
        /// The status status of the event
        /// </summary>
        public Status Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Number of total records to be updated
        /// </summary>
        public int MaxRecords
        {
            get { return m_MaxRecords; }
            set { m_MaxRecords = value; }
        }

        /// <summary>
        /// Represents the software component
        /// </summary>
        public int SoftwareComponent
        {
            get { return m_SoftwareComponent; }
            set { m_SoftwareComponent = value; }
        }

        /// <summary>
        /// Current record being updated.
        /// </summary>
        public int CurrentRecord
        {
            // Compare CurrentRecord with MaxRecords to get progress; for example 25 of 100 records
            // is 25 percent.
            get { return m_CurrentRecord; }
            set { m_CurrentRecord = value; }
        }

        /// <summary>
        /// Size of the file downloaded so far in bytes
        /// </summary>
        public int Size
        {
            // Size counts bytes received so far, not the total file size.
            get { return m_Size; }
            set { m_Size = value; }
        }
        #endregion
    }
}
