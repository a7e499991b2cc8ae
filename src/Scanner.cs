/*
 * Describes one scanner or auxiliary device by its ID and identity strings, and exposes its
 * operations as thin wrappers. Each wrapper passes ID to the shared CoreScannerProxy.Instance and
 * returns the proxy's Status unchanged. ID is the only state the wrappers read, and it holds 0
 * after construction until someone sets it; it alone decides equality and hashing.
 * GetAsserTrackingInfo is the one method that writes back into the object, copying three attribute
 * values into ConfigName, Firmware and DOM. EnableViewFinder and SetImageFormat build fixed
 * ScannerAttribute values and send them to the scanner.
 */
using System;
using System.Collections.Generic;

namespace CSProxy
{
    /// <summary>
    /// This class represents a scanner/auxiliary
    /// </summary>
    public class Scanner
    {
        /// <summary>
        /// Attribute IDs read by GetAsserTrackingInfo. The constant names pair them with
        /// ConfigName, DOM and Firmware, which are the properties their values are copied into.
        /// </summary>
        private const int _ATTR_ID_CONFIG = 0x268;
        private const int _ATTR_ID_DOM = 0x217;
        private const int _ATTR_ID_FW = 0x4e24;
        private int _id;
        private string _serialNumber;
        private string _model;
        private string _scannerType;
        private string _GUID;
        private string _firmware;
        private string _DOM;
        private string _configName;
        private List<Scanner> _auxiliaryScanners;

        /// <summary>
        /// Scanner constructor
        /// </summary>
        public Scanner()
        {
            // The strings start as String.Empty, so a reader meets null only if a setter assigns
            // it. AuxiliaryScanners starts null and must be null-checked before use. The derived
            // PnPEventScanner keeps its own auxiliaries in a separate list property.
            ID = 0;
            SerialNumber = String.Empty;
            Model = String.Empty;
            ScannerType = String.Empty;
            GUID = String.Empty;
            Firmware = String.Empty;
            DOM = String.Empty;
            ConfigName = String.Empty;
            AuxiliaryScanners = null;
        }

        /// <summary>
        /// The scanner ID.
        /// </summary>
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// The scanner serial number.
        /// </summary>
        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        /// <summary>
        /// The scanner model number
        /// </summary>
        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        /// <summary>
        /// The scanner type
        /// </summary>
        public string ScannerType
        {
            get { return _scannerType; }
            set { _scannerType = value; }
        }

        /// <summary>
        /// The scanner GUID
        /// </summary>
        public string GUID
        {
            get { return _GUID; }
            set { _GUID = value; }
        }

        /// <summary>
        /// The scanner firmware
        /// </summary>
        public string Firmware
        {
            get { return _firmware; }
            set { _firmware = value; }
        }

        /// <summary>
        /// The scanners DOM
        /// </summary>
        public string DOM
        {
            get { return _DOM; }
            set { _DOM = value; }
        }

        /// <summary>
        /// The scanner configuration name
        /// </summary>
        public string ConfigName
        {
            get { return _configName; }
            set { _configName = value; }
        }

        /// <summary>
        /// The Auxiliary Scanners attached to the scanner.
        /// </summary>
        public List<Scanner> AuxiliaryScanners
        {
            get { return _auxiliaryScanners; }
            set { _auxiliaryScanners = value; }
        }

        /// <summary>
        /// Overriden equals method
        /// </summary>
        public override bool Equals(object obj)
        {
            // Equality uses only ID, so two instances with different serial numbers but the same
            // ID are equal. The as cast accepts subclasses, so a PnPEventScanner equals a plain
            // Scanner with the same ID. A null or non-Scanner argument returns false.
            Scanner other = obj as Scanner;
            return other != null && this.ID.Equals(other.ID);
        }

        /// <summary>
        /// Overriden hascode method
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes the same single field that Equals compares, so equal scanners land in the
            // same bucket of a Dictionary or HashSet. Changing ID after insertion leaves the entry
            // under its old hash.
            return this.ID.GetHashCode();
        }

        /// <summary>
        /// Get Asser Tracking Attributes from the scanner
        /// </summary>
        internal void GetAsserTrackingInfo()
        {
            ScannerAttribute scannerAttribute;

            // Each of the three reads is synchronous (async false) and independent. A failed
            // status or a null attribute skips only that property, which keeps its earlier value
            // (String.Empty on a fresh object). The out variable is reused across reads, so each
            // branch checks the status before reading it.
            if (GetAttribute(_ATTR_ID_CONFIG, false, out scannerAttribute) == Status.S_SUCCESS)
            {
                if (scannerAttribute != null)
                {
                    ConfigName = scannerAttribute.Value.ToString();
                }
            }
            if (GetAttribute(_ATTR_ID_FW, false, out scannerAttribute) == Status.S_SUCCESS)
            {
                if (scannerAttribute != null)
                {
                    Firmware = scannerAttribute.Value.ToString();
                }
            }
            if (GetAttribute(_ATTR_ID_DOM, false, out scannerAttribute) == Status.S_SUCCESS)
            {
                if (scannerAttribute != null)
                {
                    DOM = scannerAttribute.Value.ToString();
                }
            }
        }

        #region Scanner operations

        public Status GetAttributes(int[] attibuteIDs, bool async, out ScannerAttribute[] atttibutes)
        {
            // This and the operation wrappers below forward this.ID to the proxy singleton and add
            // no checks of their own. Validation, errors and out values all come from
            // CoreScannerProxy.
            return CoreScannerProxy.Instance.GetAttributes(this.ID, attibuteIDs, async, out atttibutes);
        }

        public Status GetAttribute(int attributeID, bool async, out ScannerAttribute atttibute)
        {
            return CoreScannerProxy.Instance.GetAttribute(this.ID, attributeID, async, out atttibute);
        }

        /// <summary>
        /// Set the scanner attribute
        /// </summary>
        /// <param name="attribute">the attribute</param>
        /// <param name="async">Synchronous/Asynchronous</param>
        /// <returns>status</returns>
        public Status SetAttribute(ScannerAttribute attribute, bool async)
        {
            // SetAttribute and StoreAttribute call the same proxy method and differ only in the
            // final flag: false here, true in StoreAttribute. SetAttributes and StoreAttributes
            // follow the same pattern for arrays.
            return CoreScannerProxy.Instance.SetAttribute(this.ID, attribute, async, false);
        }

        public Status StoreAttribute(ScannerAttribute attribute, bool async)
        {
            return CoreScannerProxy.Instance.SetAttribute(this.ID, attribute, async, true);
        }

        public Status SetAttributes(ScannerAttribute[] attributes, bool async)
        {
            return CoreScannerProxy.Instance.SetAttributes(this.ID, attributes, async, false);
        }

        public Status StoreAttributes(ScannerAttribute[] attributes, bool async)
        {
            return CoreScannerProxy.Instance.SetAttributes(this.ID, attributes, async, true);
        }

        public Status SwitchHostMode(ScannerHostModes hostMode, bool isSilent, bool isPermanant)
        {
            return CoreScannerProxy.Instance.SwitchScanner(this.ID, hostMode, isSilent, isPermanant);
        }

        public Status Reboot()
        {
            return CoreScannerProxy.Instance.RebootScanner(this.ID);
        }

        public Status GoToImageMode()
        {
            return CoreScannerProxy.Instance.ImageMode(this.ID);
        }

        public Status GoToVideoMode()
        {
            return CoreScannerProxy.Instance.VideoMode(this.ID);
        }

        public Status UpdateFirmware(string filePath, bool bulkOption)
        {
            return CoreScannerProxy.Instance.UpdateFirmware(this.ID, filePath, bulkOption);
        }

        public Status Release()
        {
            return CoreScannerProxy.Instance.ReleaseDevice(this.ID);
        }

        public Status Claim()
        {
            return CoreScannerProxy.Instance.ClaimDevice(this.ID);
        }

        public Status AbortMacroPDF()
        {
            return CoreScannerProxy.Instance.AbortMacroPDF(this.ID);
        }
        
        public Status AbortUpdateFirmware()
        {
            return CoreScannerProxy.Instance.AbortUpdateFirmware(this.ID);
        }

        public Status AimOff()
        {
            return CoreScannerProxy.Instance.AimOff(this.ID);
        }

        public Status AimOn()
        {
            return CoreScannerProxy.Instance.AimOn(this.ID);
        }

        public Status LEDOn(ScannerLED ledID)
        {
            return CoreScannerProxy.Instance.LEDOn(this.ID, ledID);
        }

        public Status LEDOff(ScannerLED ledID)
        {
            return CoreScannerProxy.Instance.LEDOff(this.ID, ledID);
        }

        public Status PullTrigger()
        {
            return CoreScannerProxy.Instance.PullTrigger(this.ID);
        }

        public Status ReleaseTrigger()
        {
            return CoreScannerProxy.Instance.ReleaseTrigger(this.ID);
        }

        public Status ScanDisable()
        {
            return CoreScannerProxy.Instance.ScanDisable(this.ID);
        }

        public Status ScanEnable()
        {
            return CoreScannerProxy.Instance.ScanEnable(this.ID);
        }

        public Status Beep(int beepID)
        {
            return CoreScannerProxy.Instance.BeepScanner(this.ID, beepID);
        }

        public Status GetAllAtributes(bool async, out int[] ids)
        {
            return CoreScannerProxy.Instance.GetAllAtributes(this.ID, async, out ids);
        }

        public Status GetNextAttribute(int attributeID, bool async, out ScannerAttribute attribute)
        {
            return CoreScannerProxy.Instance.GetNextAttribute(ID, attributeID, async, out attribute);
        }

        public Status EnableViewFinder(bool viewFinder)
        {
            // N_NULL is only a starting value, because both branches overwrite it with the proxy's
            // result. Enabling sends attribute 0x144 with type "B" and value 1, and disabling
            // sends the same attribute with 0. Both go through SetParameters rather than
            // SetAttribute.
            Status status = Status.N_NULL;
            if (viewFinder)
            {
                status = this.SetParameters(new ScannerAttribute(0x144, "B", 1));
            }
            else
            {
                status = this.SetParameters(new ScannerAttribute(0x144, "B", 0));
            }
            return status;
        }

        public Status SetImageFormat(ImageFormat imageFormat) 
        {
            Status status = Status.N_NULL;

            // Each supported format writes attribute 0x130 as type "B", synchronously and through
            // SetAttribute rather than StoreAttribute: JPEG sends 1, BMP 3 and TIFF 4. Any other
            // ImageFormat value hits the default case, contacts no scanner and returns
            // Status.N_NULL.
            switch (imageFormat)
            {
                case ImageFormat.JPEG:
                    status = this.SetAttribute(new ScannerAttribute(0x130, "B", 1), false);
                    break;

                case ImageFormat.BMP:
                    status = this.SetAttribute(new ScannerAttribute(0x130, "B", 3), false);
                    break;

                case ImageFormat.TIFF:
                    status = this.SetAttribute(new ScannerAttribute(0x130, "B", 4), false);
                    break;

                default:
                    break;
            }
            return status;
        }

        public Status FlushMacroPdf()
        {
            return CoreScannerProxy.Instance.FlushMacroPDF(ID);
        }

        public Status SetSerialParameters(CSSerialSettings cSSerialSettings)
        {
            return CoreScannerProxy.Instance.SetSerialParameters(ID, cSSerialSettings);
        }

        public Status LaunchNewFirmware()
        {
            return CoreScannerProxy.Instance.LaunchNewFirmware(ID);
        }

        public Status GoToBarcodeMode()
        {            
            return CoreScannerProxy.Instance.GoToBarcodeMode(ID);
        }

        public Status SetAction(int actionID)
        {            
            return CoreScannerProxy.Instance.SetAction(ID, actionID);
        }

        public Status UpdateFirmwareTunneled(string filePath, bool bulkOption)
        {
            // Takes the same arguments as UpdateFirmware but sends them to the proxy's
            // UpdateFirmwareTunneled method instead.
            return CoreScannerProxy.Instance.UpdateFirmwareTunneled(this.ID, filePath, bulkOption);

        }

        #endregion

        /// <summary>
        /// Used to set parameters in scanner
        /// </summary>
        private Status SetParameters(ScannerAttribute attaribute)
        {
            // This private method is the class's only route to the proxy's SetParameter, and
            // EnableViewFinder is its one caller, so outside code reaches it only through that
            // method.
            return CoreScannerProxy.Instance.SetParameter(ID, attaribute);
        }
    }
}
