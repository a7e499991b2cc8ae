using System.Collections.Generic;

namespace CSProxy
{
    /// <summary>
    /// This class represents the scanners expanded to include plug and play for CoreScanner and barcode apps.
    /// </summary>
    public class PnPEventScanner : Scanner
    {
        private PnPState m_PnpState;
        /// <summary>
        /// This list is kept apart from the base AuxiliaryScanners, so filling one does not fill
        /// the other.
        /// </summary>
        private List<PnPEventScanner> m_PnPAuxiliaryScanners;

        /// <summary>
        /// Scanner constructor
        /// </summary>
        public PnPEventScanner()
        {
            // NO_CHANGE is the starting state until a plug-and-play event sets another one.
            PnpState = PnPState.NO_CHANGE;
            // The list starts empty, never null, unlike the base AuxiliaryScanners; 7 is only its
            // starting capacity.
            PnPAuxiliaryScanners = new List<PnPEventScanner>(7);
        }

        /// <summary>
        /// The plug and play state of the scanner.
        /// </summary>
        public PnPState PnpState
        {
            get { return m_PnpState; }
            set { m_PnpState = value; }
        }

        /// <summary>
        /// The PNP Auxiliary Scanners
        /// </summary>
        public List<PnPEventScanner> PnPAuxiliaryScanners
        {
            get { return m_PnPAuxiliaryScanners; }
            set { m_PnPAuxiliaryScanners = value; }
        }
    }
}
