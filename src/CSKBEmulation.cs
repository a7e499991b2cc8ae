namespace CSProxy
{
    /// <summary>
    /// KB emulation event to be sent to the client.
    /// </summary>
    public class CSKBEmulation
    {
        /// <summary>
        /// The default constructor leaves the state false and the locale at its enum default.
        /// </summary>
        private bool m_KBEmulationState;
        private KBLocale m_KBEmulationLocale;

        /// <summary>
        /// Denotes whether KB Emulation is enabled/disabled (false -  Disabled,  true - Enabled)
        /// </summary>
        public bool KBEmulationState
        {
            get { return m_KBEmulationState; }
            set { m_KBEmulationState = value; }
        }

        /// <summary>
        /// Denotes the KB locale in the KB Emulation feature.
        /// </summary>
        public KBLocale KBEmulationLocale
        {
            // Read the locale together with KBEmulationState, because it only matters while
            // emulation is on.
            get { return m_KBEmulationLocale; }
            set { m_KBEmulationLocale = value; }
        }

        /// <summary>
        /// Overloaded constructor to fill the KB emulation state and locale.
        /// </summary>
        /// <param name="kbEmulationState">KB emulation state</param>
        /// <param name="kBEmulationLocale">KB emulation locale</param>
        public CSKBEmulation(bool kbEmulationState, KBLocale kBEmulationLocale)
        {
            // True means enabled and false means disabled; the locale is kept even when emulation
            // is disabled.
            this.KBEmulationState = kbEmulationState;
            this.KBEmulationLocale = kBEmulationLocale;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public CSKBEmulation()
        {
        }
    }
}
