/*
 * Holds one decoded barcode as its data string, its Symbology and the Scanner it came from, and
 * turns raw scan output into those values. GetSymbologyName hands the scan string to the shared
 * CoreScannerProxy.Instance XMLProcessor to get a numeric type ID, then GetSymbologyNamebyID maps
 * that ID to a Symbology member. GetBarcodeLable asks the same processor for the label text.
 * Neither static helper stores anything in a CSBarcode, so a caller builds the object afterwards
 * through the three-argument constructor or the property setters.
 */
namespace CSProxy
{
    /// <summary>
    /// Barcode event to be sent to the client.
    /// </summary>
    public class CSBarcode
    {
        /// <summary>
        /// Backing fields for the three properties. The default constructor leaves them as null,
        /// the zero value of Symbology, and null.
        /// </summary>
        private string m_Data;
        private Symbology m_Symbology;
        private Scanner m_ReceivingScanner;

        /// <summary>
        /// The scanned data.
        /// </summary>
        public string Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }
        
        /// <summary>
        /// The scanned symbology.
        /// </summary>
        public Symbology Symbology
        {
            get { return m_Symbology; }
            set { m_Symbology = value; }
        }

        /// <summary>
        /// The barcode receiving scanner.
        /// </summary>
        public Scanner ReceivingScanner
        {
            // Scanner equality compares only ID, so two events whose ReceivingScanner objects
            // differ but share an ID hold equal scanners.
            get { return m_ReceivingScanner; }
            set { m_ReceivingScanner = value; }
        }

        /// <summary>
        /// Overloaded constructor to fill the barcode structure with data, symbology and receiving scanner details.
        /// </summary>
        public CSBarcode(string data, Symbology symbology, Scanner receivingScanner)
        {
            // Each argument is stored exactly as passed. None is checked, so a null data string or
            // a null scanner is kept in the event.
            this.Data = data;
            this.Symbology = symbology;
            this.ReceivingScanner = receivingScanner;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public CSBarcode()
        {
        }

        /// <summary>
        /// Gets the symbology name of the Barcode. 
        /// </summary>
        /// <param name="pscanData">Scanned data</param>
        /// <returns>Symbology name</returns>
        public static Symbology GetSymbologyName(string pscanData)
        {
            // The whole scan string goes to the proxy's XMLProcessor, which returns the numeric
            // symbology type ID. The call uses the shared CoreScannerProxy.Instance and no
            // CSBarcode state, which is why this method can be static.
            int typeID = CoreScannerProxy.Instance.XMLProcessor.ProcessBarcodeSymbology(pscanData);

            // The ID becomes an enum value through the private lookup below. For example, ID 3
            // yields Symbology.CODE_128, while an unlisted ID such as 41 yields Symbology.UNKNOWN
            // rather than an exception.
            Symbology barcodeSymbology = GetSymbologyNamebyID(typeID);

            return barcodeSymbology;
        }

        /// <summary>
        /// Gets the barcode lable portion. 
        /// </summary>
        /// <param name="pscanData">Scanned data</param>
        /// <returns>Barcode Lable</returns>
        public static string GetBarcodeLable(string pscanData)
        {
            // Returns the processor's result directly, with no trimming or checking. The label and
            // the symbology are read from the same scan string in separate calls, so a caller that
            // needs both parses it twice.
            return CoreScannerProxy.Instance.XMLProcessor.ProcessBarcodeLable(pscanData);
        }

        /// <summary>
        /// To get the symbology of the barcode scanned
        /// </summary>
        /// <param name="symbology">Symbology Id</param>
        /// <returns>Symbology name oth eBarcode</returns>
        private static Symbology GetSymbologyNamebyID(int symbology)
        {
            // Maps a numeric type ID to a Symbology member by exact match. The IDs are not
            // contiguous: every ID from 1 to 40 is listed, and after that only 48 to 50, 55, 57,
            // 72 to 75, 80 to 90, 97 to 105, 113, 114, 136 to 139, 144 and 154. Every other value,
            // including 0 and negatives, falls through to the UNKNOWN return at the end.
            switch (symbology)
            {
                case 1:
                    {
                        return Symbology.CODE_39;
                    }
                case 2:
                    {
                        return Symbology.CODABAR;
                    }
                case 3:
                    {
                        return Symbology.CODE_128;
                    }
                case 4:
                    {
                        return Symbology.D2OF5;
                    }
                case 5:
                    {
                        return Symbology.IATA;
                    }
                case 6:
                    {
                        return Symbology.I2OF5;
                    }
                case 7:
                    {
                        return Symbology.CODE93;
                    }
                case 8:
                    {
                        return Symbology.UPCA;
                    }
                case 9:
                    {
                        return Symbology.UPCE0;
                    }
                case 10:
                    {
                        return Symbology.EAN8;
                    }
                case 11:
                    {
                        return Symbology.EAN13;
                    }
                case 12:
                    {
                        return Symbology.CODE11;
                    }
                case 13:
                    {
                        return Symbology.CODE49;
                    }
                case 14:
                    {
                        return Symbology.MSI;
                    }
                case 15:
                    {
                        return Symbology.EAN128;
                    }
                case 16:
                    {
                        return Symbology.UPCE1;
                    }
                case 17:
                    {
                        return Symbology.PDF417;
                    }
                case 18:
                    {
                        return Symbology.CODE16K;
                    }
                case 19:
                    {
                        return Symbology.C39FULL;
                    }
                case 20:
                    {
                        return Symbology.UPCD;
                    }
                case 21:
                    {
                        return Symbology.TRIOPTIC;
                    }
                case 22:
                    {
                        return Symbology.BOOKLAND;
                    }
                case 23:
                    {
                        return Symbology.COUPON;
                    }
                case 24:
                    {
                        return Symbology.NW7;
                    }
                case 25:
                    {
                        return Symbology.ISBT128;
                    }
                case 26:
                    {
                        return Symbology.MICRO_PDF;
                    }
                case 27:
                    {
                        return Symbology.DATAMATRIX;
                    }
                case 28:
                    {
                        return Symbology.QR_CODE;
                    }
                case 29:
                    {
                        return Symbology.MICRO_PDF_CCA;
                    }
                case 30:
                    {
                        return Symbology.POSTNET_US;
                    }
                case 31:
                    {
                        return Symbology.PLANET_CODE;
                    }
                case 32:
                    {
                        return Symbology.CODE_32;
                    }
                case 33:
                    {
                        return Symbology.ISBT128_CON;
                    }
                case 34:
                    {
                        return Symbology.JAPAN_POSTAL;
                    }
                case 35:
                    {
                        return Symbology.AUS_POSTAL;
                    }
                case 36:
                    {
                        return Symbology.DUTCH_POSTAL;
                    }
                case 37:
                    {
                        return Symbology.MAXICODE;
                    }
                case 38:
                    {
                        return Symbology.CANADIN_POSTAL;
                    }
                case 39:
                    {
                        return Symbology.UK_POSTAL;
                    }
                case 40:
                    {
                        return Symbology.MACRO_PDF;
                    }
                // The sequence jumps here from 40 to 48, so IDs 41 to 47 have no case and map to
                // Symbology.UNKNOWN.
                case 48:
                    {
                        return Symbology.RSS14;
                    }
                case 49:
                    {
                        return Symbology.RSS_LIMITET;
                    }
                case 50:
                    {
                        return Symbology.RSS_EXPANDED;
                    }
                case 55:
                    {
                        return Symbology.SCANLET;
                    }
                // Between 56 and 71 only 57 is listed, and its case is the last one in the switch.
                // Case order has no effect on which value is returned.
                case 72:
                    {
                        return Symbology.UPCA_2;
                    }
                case 73:
                    {
                        return Symbology.UPCE0_2;
                    }
                case 74:
                    {
                        return Symbology.EAN8_2;
                    }
                case 75:
                    {
                        return Symbology.EAN13_2;
                    }
                case 80:
                    {
                        return Symbology.UPCE1_2;
                    }
                case 81:
                    {
                        return Symbology.CCA_EAN128;
                    }
                case 82:
                    {
                        return Symbology.CCA_EAN13;
                    }
                case 83:
                    {
                        return Symbology.CCA_EAN8;
                    }
                case 84:
                    {
                        return Symbology.CCA_RSS_EXPANDED;
                    }
                case 85:
                    {
                        return Symbology.CCA_RSS_LIMITED;
                    }
                case 86:
                    {
                        return Symbology.CCA_RSS14;
                    }
                case 87:
                    {
                        return Symbology.CCA_UPCA;
                    }
                case 88:
                    {
                        return Symbology.CCA_UPCE;
                    }
                case 89:
                    {
                        return Symbology.CCC_EAN128;
                    }
                case 90:
                    {
                        return Symbology.TLC39;
                    }
                case 97:
                    {
                        return Symbology.CCB_EAN128;
                    }
                case 98:
                    {
                        return Symbology.CCB_EAN13;
                    }
                case 99:
                    {
                        return Symbology.CCB_EAN8;
                    }
                case 100:
                    {
                        return Symbology.CCB_RSS_EXPANDED;
                    }
                case 101:
                    {
                        return Symbology.CCB_RSS_LIMITED;
                    }
                case 102:
                    {
                        return Symbology.CCB_RSS14;
                    }
                case 103:
                    {
                        return Symbology.CCB_UPCA;
                    }
                case 104:
                    {
                        return Symbology.CCB_UPCE;
                    }
                case 105:
                    {
                        return Symbology.SIGNATURE_CAPTURE;
                    }
                case 113:
                    {
                        return Symbology.MATRIX2OF5;
                    }
                case 114:
                    {
                        return Symbology.CHINESE2OF5;
                    }
                // The _2 variants sit 64 above their base IDs (UPCA 8 becomes UPCA_2 72, UPCE1 16
                // becomes UPCE1_2 80). The _5 variants sit 128 above them (8 becomes 136, 16
                // becomes 144).
                case 136:
                    {
                        return Symbology.UPCA_5;
                    }
                case 137:
                    {
                        return Symbology.UPCE0_5;
                    }
                case 138:
                    {
                        return Symbology.EAN8_5;
                    }
                case 139:
                    {
                        return Symbology.EAN13_5;
                    }
                case 144:
                    {
                        return Symbology.UPCE1_5;
                    }
                case 154:
                    {
                        return Symbology.MACRO_MICRO_PDF;
                    }
                // Case 57 is out of numeric order after 154. C# matches case labels by value, so
                // its position changes nothing, and C# rejects a second case label for 57 anywhere
                // in this switch.
                case 57:
                    {
                        return Symbology.C25;
                    }
            }
            // Reached for any ID without a case, so callers get UNKNOWN rather than an error. For
            // example, a processor result of 200 ends here.
            return Symbology.UNKNOWN;
        }
    }
}
