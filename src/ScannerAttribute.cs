namespace CSProxy
{
    /// <summary>
    /// Represents a scanner attribute with ID, type, value and update permission
    /// </summary>
    public class ScannerAttribute
    {
        /// <summary>
        /// Id, Type and Value are the fields passed to the service when reading or writing an
        /// attribute.
        /// </summary>
        private int m_id;
        private string m_type;
        private object m_value;
        private string m_permision;

        /// <summary>
        /// The attribute ID
        /// </summary>
        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// The attribute type
        /// </summary>
        public string Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// The attribute value
        /// </summary>
        public object Value
        {
            // Value is untyped; its real type depends on Type, for example "B" with an integer in
            // this code.
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// The attribute update permission
        /// </summary>
        public string Permision
        {
            get { return m_permision; }
            set { m_permision = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ScannerAttribute() { }

        /// <summary>
        /// Overloaded constructor to construct attribute with ID, Type and value.
        /// </summary>
        public ScannerAttribute(int id, string type, object value)
        {
            // Permision is not set here, so it stays null until a read fills it in.
            Id = id;
            Type = type;
            Value = value;
        }

    }
}
