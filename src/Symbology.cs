namespace CSProxy
{
    /// <summary>
    /// Values are scanner codes. From 0x30 upward, the existing comments give each code minus 0x2A;
    /// for example, 0x30 - 0x2A = 6.
    /// </summary>
    public enum Symbology
    {
        CODE_39 = 0x01,
        CODABAR = 0x02,
        CODE_128 = 0x03,
        D2OF5 = 0x04,
        IATA = 0x05,
        I2OF5 = 0x06,
        CODE93 = 0x07,
        UPCA = 0x08,
        UPCE0 = 0x09,
        EAN8 = 0x0A,
        EAN13 = 0x0B,
        CODE11 = 0x0C,
        CODE49 = 0x0D,
        MSI = 0x0E,
        EAN128 = 0x0F,
        UPCE1 = 0x10,
        PDF417 = 0x11,
        CODE16K = 0x12,
        C39FULL = 0x13,
        UPCD = 0x14,
        TRIOPTIC = 0x15,
        BOOKLAND = 0x16,
        COUPON = 0x17,
        NW7 = 0x18,
        ISBT128 = 0x19,
        MICRO_PDF = 0x1A,
        DATAMATRIX = 0x1B,
        QR_CODE = 0x1C,
        MICRO_PDF_CCA = 0x1D,
        POSTNET_US = 0x1E,
        PLANET_CODE = 0x1F,
        CODE_32 = 0x20,
        ISBT128_CON = 0x21,
        JAPAN_POSTAL = 0x22,
        AUS_POSTAL = 0x23,
        DUTCH_POSTAL = 0x24,
        MAXICODE = 0x25,
        CANADIN_POSTAL = 0x26,
        UK_POSTAL = 0x27,
        MACRO_PDF = 0x28,
        /// <summary>
        /// 0x29 through 0x2F are not listed at this point. MICRO_QR_CODE (0x2C) and AZTEC (0x2D)
        /// are defined at the end of the list.
        /// </summary>
        RSS14 = 0x30,// 0x30 - 0x2A = 6 (RSS14)
        RSS_LIMITET = 0x31,// 0x31 - 0x2A = 7 (RSS LIMITET)
        RSS_EXPANDED = 0x32,// 0x32 - 0x2A = 8 (RSS EXPANDED)
        SCANLET = 0x37, // 0x37 - 0x2A = 13 (SCANLET)
        UPCA_2 = 0x48, // 0x48 - 0x2A = 30 (UPCA 2 DIGIT EXTENTION)
        UPCE0_2 = 0x49,// 0x49 - 0x2A = 31 (UPCE0 2 DIGIT EXTENTION)
        EAN8_2 = 0x4A, // 0x4A - 0x2A = 32 (EAN8 2 DIGIT EXTENTION)
        EAN13_2 = 0x4B, // 0x4B - 0x2A = 33 (EAN13 2 DIGIT EXTENTION)
        UPCE1_2 = 0x50, // 0x50 - 0x2A = 38 ( UPCE1 2 DIGIT EXTENTION)
        CCA_EAN128 = 0x51,// 0x51 - 0x2A = 39 (EAN128 CONSOLIDATED CODE A)
        CCA_EAN13 = 0x52,// 0x52 - 0x2A = 40 (EAN13 CONSOLIDATED CODE A)
        CCA_EAN8 = 0x53,// 0x53 - 0x2A = 41 (EAN8 CONSOLIDATED CODE A)
        CCA_RSS_EXPANDED = 0x54,// 0x54 - 0x2A = 42 (RSS EXP CONSOLIDATED CODE A)
        CCA_RSS_LIMITED = 0x55,// 0x55 - 0x2A = 43 (RSS LTD CONSOLIDATED CODE A)
        CCA_RSS14 = 0x56,// 0x56 - 0x2A = 44 (RSS14 CONSOLIDATED CODE A)
        CCA_UPCA = 0x57,// 0x57 - 0x2A = 45 (UPCA CONSOLIDATED CODE A)
        CCA_UPCE = 0x58,// 0x58 - 0x2A = 46 (UPCE CONSOLIDATED CODE A)
        CCC_EAN128 = 0x59,// 0x59 - 0x2A = 47 (EAN128 CONSOLIDATED CODE C)
        TLC39 = 0x5A, // 0x5A - 0x2A = 48 (TLC39)
        CCB_EAN128 = 0x61,// 0x61 - 0x2A = 55 (EAN128 CONSOLIDATED CODE B)
        CCB_EAN13 = 0x62, // 0x62 - 0x2A = 56 (EAN13 CONSOLIDATED CODE B)
        CCB_EAN8 = 0x63, // 0x63 - 0x2A = 57 (EAN8 CONSOLIDATED CODE B)
        CCB_RSS_EXPANDED = 0x64,// 0x64 - 0x2A = 58 (RSS EXP CONSOLIDATED CODE B)
        CCB_RSS_LIMITED = 0x65,// 0x65 - 0x2A = 59 (RSS LTD CONSOLIDATED CODE B)
        CCB_RSS14 = 0x66, // 0x66 - 0x2A = 60 ( RSS14 CONSOLIDATED CODE B)
        CCB_UPCA = 0x67, // 0x67 - 0x2A = 61 ( UPCA CONSOLIDATED CODE B)
        CCB_UPCE = 0x68, // 0x68 - 0x2A = 62 ( UPCE CONSOLIDATED CODE B)
        /// <summary>
        /// Has no offset comment, unlike the codes around it.
        /// </summary>
        SIGNATURE_CAPTURE = 0x69,
        MATRIX2OF5 = 0x71, // 0x71 - 0x2A = 71 (MATRIX 2 OF 5)
        CHINESE2OF5 = 0x72, // 0x72 - 0x2A = 72 (CHINESE 2 OF 5)
        UPCA_5 = 0x88, // 0x88 - 0x2A = 94 (UPCA 5 DIGIT EXTENTION)
        UPCE0_5 = 0x89,// 0x89 - 0x2A = 95 (UPCE0 5 DIGIT EXTENTION)
        EAN8_5 = 0x8A, // 0x8A - 0x2A = 96 (EAN8 5 DIGIT EXTENTION)
        EAN13_5 = 0x8B,// 0x8B - 0x2A = 97 (EAN13 5 DIGIT EXTENTION)
        UPCE1_5 = 0x90, // 0x90 - 0x2A = 102 (UPCE1 5 DIGIT EXTENTION)
        MACRO_MICRO_PDF = 0x9A, // 0x9A - 0x2A = 112 (Macro Micro PDF)
        /// <summary>
        /// Listed out of numeric order; 0x39 falls between SCANLET (0x37) and UPCA_2 (0x48).
        /// </summary>
        C25 = 0x39,
        MICRO_QR_CODE = 0x2C,
        AZTEC = 0x2D,
        /// <summary>
        /// At -1, this matches no code in the list.
        /// </summary>
        UNKNOWN = -1,
    }
}
