using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CoreScanner;
using System.IO;
using System.Drawing;

namespace CSProxy
{
    /// <summary>
    /// CoreScannerProxy handles all communication with the CoreScanner server.
    /// It interfaces with the server through the COM interface via CCoreScanner COM object exposed by the CoreScanner server.
    /// All APIs and handling of events are implemented in this class.
    /// </summary>
    public class CoreScannerProxy
    {
        #region constants
        /// <summary>
        /// Total number of different type of scanners.
        /// </summary>
        public const short TOTAL_SCANNER_TYPES = 8;
        /// <summary>
        /// Total number of different type of CoreScanner event types. ex: BARCODE, PNP, IMAGE, VIDEO etc
        /// </summary>
        public const short TOTAL_EVENTS_TYPES = 6;
        /// <summary>
        /// Total number of scanners that can attach to this host.
        /// </summary>
        public const int MAX_NUM_DEVICES = 255;
        #endregion constants
        #region Class Attributes
        /// <summary>
        /// COM(CCoreScanner) object to exchange data with CoreScanner.
        /// </summary>
        private CCoreScannerClass _CoreScanner;
        /// <summary>
        /// CoreScannerProxy instance for singleton implementation.
        /// </summary>
        private static CoreScannerProxy _Instance;
        /// <summary>
        /// XMLProcessor containing the static functions to extract the xml coming along with events from the CoreScanner Server.
        /// </summary>
        private XMLProcessor _XMLProcessor;
        /// <summary>
        /// Tracks the Open state of the CoreScanner Proxy.
        /// </summary>
        private bool _IsOpen = false;
        #endregion Class Attributes
        #region Events
        /// <summary>
        /// Notifies clients when a Scanner is attached or removed.
        /// The event handler gets the scanner that was attached or removed.
        /// </summary> 
        public event PnPEventHandler PnPEvent;
        /// <summary>
        /// Notifies clients when a barcode is scanned in Barcode Mode.
        /// The event handler gets a CSBarcode object containing the Barcode data, type and scanner info.
        /// </summary>
        public event BarcodeEventHandler BarcodeEvent;
        /// <summary>
        /// Notifies clients when an image is scanned in Image Mode.
        /// The event handler gets a CSImage object containing the Image data, type and scanner info.
        /// </summary>
        public event ImageEventHandler ImageEvent;
        /// <summary>
        /// Notifies clients when an video is scanned in Video Mode.
        /// The event handler gets a CSVideo object containing the Video data, type and scanner info.
        /// </summary>
        public event VideoEventHandler VideoEvent;
        /// <summary>
        /// Notifies clients with a FirmwareUpdate event.
        /// The event handler gets a CSFirmwareUpdateEvent object containing the Firmware update event data.
        /// </summary>
        public event FirmwareUpdateEventHandler FirmwareUpdateEvent;
        /// <summary>
        /// Notifies clients with CommadResponse event.
        /// The event handler gets a CSCommadResponseEvent object containing the command response event data.
        /// </summary>
        public event CommandResponseEventHandler CommandResponseEvent;
        /// <summary>
        /// Notifies clients when a IO event is generated for the paired scanners.
        /// </summary>
        public event IOEventHandler IOEvent;
        /// <summary>
        /// Notifies clients with notifications.
        /// The event handler gets a NotificationType and the Scanner.
        /// </summary>
        public event NotificationEventHandler NotificatioEvent;
        /// <summary>
        /// Notify clients of notification 
        /// </summary>
        /// <param name="type">NotificationTypes</param>
        /// <param name="scanner">The scanner object associated with this PnP event.</param>
        protected void OnNotification(NotificationTypes type, Scanner scanner)
        {
            // Raising an event with no subscribers does nothing. The same check guards every On
            // method below.
            if (NotificatioEvent != null)
                NotificatioEvent(type, scanner);
        }
        /// <summary>
        /// Notify clients of CommadResponse event
        /// </summary>
        /// <param name="commandResponse">CSCommadResponseEvent object containing the command response event data.</param>
        protected virtual void OnCommandResponse(CSCommadResponseEvent commandResponse)
        {
            if (CommandResponseEvent != null)
                CommandResponseEvent(commandResponse);
        }
        /// <summary>
        /// Notify clients of IO Event
        /// </summary>
        protected virtual void OnIOEvent()
        {
            if (IOEvent != null)
                IOEvent();
        }
        /// <summary>
        /// Notifies the clients of a PnP event
        /// </summary>
        /// <param name="argument">PnP notify arguments</param>
        /// <param name="pnPState">Attch or Detach</param>
        protected virtual void OnPnP(PnPState pnPState, Scanner s)
        {
            if (PnPEvent != null)
                PnPEvent(pnPState, s);            
        }
        /// <summary>
        /// Notifies the clients of a Barcode event
        /// </summary>
        /// <param name="barcode">CSBarcode object containing the barcode data, type and scanner info.</param>
        protected virtual void OnBarcode(CSBarcode b)
        {
            if (BarcodeEvent != null)
                BarcodeEvent(b);
        }
        /// <summary>
        /// Notifies the clients of an Image event
        /// </summary>
        /// <param name="image">CSImage object containing the image data, type and scanner info.</param>
        protected virtual void OnImage(CSImage image)
        {
            if (ImageEvent != null)
                ImageEvent(image);
        }
        /// <summary>
        /// Notifies the clients of a Video event
        /// </summary>
        /// <param name="video">CSVideo object containing the Video data, type and scanner info.</param>
        protected virtual void OnVideo(CSVideo video)
        {
            if (VideoEvent != null)
                VideoEvent(video);
        }
        /// <summary>
        /// Notifies the clients of a FirmwareUpdate event
        /// </summary>
        /// <param name="firmwareUpdate">CSFirmwareUpdateEvent object containing the Firmware update event data.</param>
        protected virtual void OnFirmwareUpdate(CSFirmwareUpdateEvent firmwareUpdate)
        {
            if (FirmwareUpdateEvent != null)
                FirmwareUpdateEvent(firmwareUpdate);
        }
        #endregion Events
        #region Accessors
        /// <summary>
        /// Creates the scanner service object and the XMLProcessor, and joins the service's events
        /// to their handlers.
        /// </summary>
        private CoreScannerProxy()
        {
            // The server object is created here, so the first read of Instance makes the
            // connection to the COM server.
            _CoreScanner = new CCoreScannerClass();
            _XMLProcessor = new XMLProcessor();
            // The handlers are wired once per instance. Since Instance creates only one object,
            // each server event reaches these handlers once.
            _CoreScanner.PNPEvent += OnPNPEvent;
            _CoreScanner.BarcodeEvent += OnBarcodeEvent;
            _CoreScanner.ImageEvent += OnImageEvent;
            _CoreScanner.VideoEvent += OnVideoEvent;
            _CoreScanner.ScanRMDEvent += OnScanRMDEvent;
            _CoreScanner.CommandResponseEvent += OnCommandResponseEvent;
            _CoreScanner.IOEvent += OnIOEvent;
            _CoreScanner.NotificationEvent += OnNotificationEvent;
        }
        /// <summary>
        /// Singleton implementation
        /// </summary>
        /// <returns>CoreScannerProxy</returns>
        public static CoreScannerProxy Instance
        {
            get
            {
                // The object is created on first use and then reused, so every caller shares one
                // open state and one set of event subscribers.
                if (_Instance == null)
                {
                    _Instance = new CoreScannerProxy();
                }
                return _Instance;
            }
        }
        /// <summary>
        /// Returns the XMLProcessor that reads events coming from CoreScanner Operations.
        /// </summary>
        internal XMLProcessor XMLProcessor
        {
            get
            {
                return _XMLProcessor;
            }
        }
        /// <summary>
        /// Notificaton
        /// </summary>
        /// <param name="notificationType"></param>
        /// <param name="scannerData"></param>
        private void OnNotificationEvent(short notificationType, ref string scannerData)
        {
            NotificationTypes nType = GetNofication(notificationType);
            // The scanner in a notification is read with the image-event parser, so both payloads
            // are expected to share that layout.
            Scanner s = GetScannerFromImageEvent(scannerData);
            OnNotification(nType, s);
        }
        /// <summary>
        /// Notificaton
        /// </summary>
        /// <param name="notificationType"></param>
        /// <returns></returns>
        private NotificationTypes GetNofication(short notificationType) 
        {
            // Codes 1 to 3 are mapped. Any other code, including 0, is reported as BARCODE_MODE.
            NotificationTypes nType = NotificationTypes.BARCODE_MODE;
            switch (notificationType)
            {
                case 1:
                    nType = NotificationTypes.BARCODE_MODE;
                    break;
                case 2:
                    nType = NotificationTypes.IMAGE_MODE;
                    break;
                case 3:
                    nType = NotificationTypes.VIDEO_MODE;
                    break;
            }
            return nType;
        }
        /// <summary>
        /// IOEvent implementation
        /// </summary>
        /// <param name="type"></param>
        /// <param name="data"></param>
        private void OnIOEvent(short type, byte data)
        {
            // The type and data bytes are dropped; clients only learn that an IO event happened.
            OnIOEvent();
        }
        /// <summary>
        /// CommandResponse implementation
        /// </summary>
        /// <param name="status"></param>
        /// <param name="outXML"></param>
        private void OnCommandResponseEvent(short status, ref string outXML)
        {
            CSCommadResponseEvent commandResponse = GetCommandResponse(status, outXML);
            OnCommandResponse(commandResponse);
        }
        /// <summary>
        /// Extracts CommandResponse from the given data
        /// </summary>
        /// <param name="status"></param>
        /// <param name="outXML"></param>
        /// <returns></returns>
        private CSCommadResponseEvent GetCommandResponse(short status, string outXML)
        {
            // Instance is this same object, because the private constructor is only called from
            // Instance, so this is the same processor as _XMLProcessor.
            return Instance.XMLProcessor.ProcessCommadResponseEvent(status, outXML);
        }
        /// <summary>
        /// firmwareUpdate implementation
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="rmdData"></param>
        private void OnScanRMDEvent(short eventType, ref string rmdData)
        {
            CSFirmwareUpdateEvent firmwareUpdate = GetFirmwareUpdateObject(eventType, rmdData);
            OnFirmwareUpdate(firmwareUpdate);
        }
        /// <summary>
        /// extracts firmwareUpdate from data
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="rmdData"></param>
        /// <returns></returns>
        private CSFirmwareUpdateEvent GetFirmwareUpdateObject(short eventType, string rmdData)
        {
            return Instance.XMLProcessor.ProcessFirmwareUpdateEvent(eventType, rmdData);
        }
        /// <summary>
        /// video event implemnetation
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="scanData"></param>
        private void OnVideoEvent(short eventType, int size, ref object videoData, ref string scannerData)
        {
            // This handler does not check eventType, so every video event is turned into a frame.
            Array videoBytes = (Array)videoData;

            // The buffer is sized from size, not from the array. If the array holds more than size
            // bytes, CopyTo throws ArgumentException.
            byte[] data = new byte[size];
            // copy data
            videoBytes.CopyTo(data, 0);

            // Left open for the same reason as in OnImageEvent: Image.FromStream needs its stream
            // for as long as the Image lives.
            System.IO.MemoryStream m = new System.IO.MemoryStream();
            // paint the stream data onto the memory stream to create the image
            m.Write(data, 0, data.Length);

            // create the image
            Image image = Image.FromStream(m);

            // The frame carries no scanner information, because scannerData is not read here.
            CSVideo video = new CSVideo(image, size);

            OnVideo(video);
        }
        /// <summary>
        /// image event implemenetation
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="size"></param>
        /// <param name="imageFormat"></param>
        /// <param name="imageData"></param>
        /// <param name="scannerData"></param>
        private void OnImageEvent(short eventType,int size,short imageFormat,ref object imageData, ref string scannerData)
        {   
            // Only EVENT_RECEIVE_IMAGE is handled; image events of any other type are dropped
            // without notifying clients.
            if (eventType == (short)(Constants.ImageEvents.EVENT_RECEIVE_IMAGE))
            {
                Array imgBytes = (Array)imageData;
                // The copy uses the array's own length, not size; size is only handed on to
                // CSImage.
                long length = imgBytes.LongLength;

                byte[] data = new byte[length];
                // copy data
                imgBytes.CopyTo(data, 0);

                // The stream is not disposed here, because Image.FromStream requires its stream to
                // stay open for as long as the Image is used.
                System.IO.MemoryStream m = new System.IO.MemoryStream();
                // paint the stream data onto the memory stream to create the image
                m.Write(data, 0, data.Length);

                // create the image
                Image image = Image.FromStream(m);

                Scanner scanner = GetScannerFromImageEvent(scannerData);

                // JPEG is also the result for any format code not matched below.
                ImageFormat format = ImageFormat.JPEG;

                switch (imageFormat)
                {
                    case (short)Constants.ImageFormats.IMAGE_FORMAT_JPEG:
                        format = ImageFormat.JPEG;
                        break;
                    case (short)Constants.ImageFormats.IMAGE_FORMAT_BMP:
                        format = ImageFormat.BMP;
                        break;
                    case (short)Constants.ImageFormats.IMAGE_FORMAT_TIFF:
                        format = ImageFormat.TIFF;
                        break;
                }
                // The scanner comes from scannerData, which is parsed the same way as the scanner
                // in a notification.
                CSImage img = new CSImage(image, size, format, scanner);

                OnImage(img);
            }
        }
        /// <summary>
        /// pnp event implementation
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="pnpData"></param>
        private void OnPNPEvent(short eventType, ref string pnpData)
        {
            // The type is passed in for parsing as well as for routing, so the same XML may
            // produce different trees for attach and detach.
            PnPEventScanner evScanner = GetScannersFromEvent(pnpData, eventType);
            SendPnPEventToClients(evScanner, eventType);
        }
        /// <summary>
        /// Event types other than attach and detach are not passed on to clients.
        /// </summary>
        private void SendPnPEventToClients(PnPEventScanner evScanner , short eventType)
        {
            // Attaches and detaches walk the scanner tree in opposite orders. See SendAttaches and
            // SendDettaches.
            if (eventType == (short)Constants.PNP_EVENT.EVENT_DATA_DEVICE_ATTACH)
            {
                SendAttaches(evScanner);                
            }
            else if (eventType == (short)Constants.PNP_EVENT.EVENT_DATA_DEVICE_DETACH)
            {
                SendDettaches(evScanner);                
            }            
        }
        /// <summary>
        /// A node whose state is NO_CHANGE is not reported, but its auxiliary scanners are still
        /// walked. The parent is always raised before its auxiliaries.
        /// </summary>
        private void SendAttaches(PnPEventScanner evScanner)
        {
            //do not send auxScanners in the event. Clients ask if there are any for a scanner.
            if (evScanner.PnpState != PnPState.NO_CHANGE)
            {
                // The asset tracking info is fetched before clients see the attach, and detaches
                // never fetch it.
                evScanner.GetAsserTrackingInfo();//ok to ask for asserTracking result while processing the event at proxy
                OnPnP(evScanner.PnpState, evScanner);
            }
            // Recursion goes one level per auxiliary nesting, so each auxiliary is reported after
            // its own parent.
            foreach (PnPEventScanner pnpScanner in evScanner.PnPAuxiliaryScanners)
            {
                SendAttaches(pnpScanner);
            }                                            
        }
        /// <summary>
        /// Auxiliaries are reported depth first before their parent, the reverse of the attach
        /// order.
        /// </summary>
        private void SendDettaches(PnPEventScanner evScanner)
        {          
            foreach (PnPEventScanner pnpScanner in evScanner.PnPAuxiliaryScanners)
            {
                SendDettaches(pnpScanner);
            }
            //send auxScanners first and the parents last for detaches. clients ask if there are any for a scanner.
            if (evScanner.PnpState != PnPState.NO_CHANGE)
            {                
                OnPnP(evScanner.PnpState, evScanner);
            }
        }
        /// <summary>
        /// barcode event implementation
        /// </summary>
        /// <param name="eventType"></param>
        /// <param name="scanData"></param>
        private void OnBarcodeEvent(short eventType, ref string scanData)
        {
            // Other barcode event types are dropped without notifying clients.
            if (eventType == (short)(Constants.BarCodeEvents.EVENT_RECEIVE_BARCODE))
            {
                Scanner scanner = GetScannerFromBarcodeEvent(scanData);

                // The same scanData is parsed three times: once for the scanner, once for the
                // label and once for the symbology.
                CSBarcode b = new CSBarcode(CSBarcode.GetBarcodeLable(scanData), CSBarcode.GetSymbologyName(scanData), scanner);
                OnBarcode(b);
            }
        }
        /// <summary>
        /// Extracts pnp from the given data
        /// </summary>
        /// <param name="pnpData"></param>
        /// <param name="eventType"></param>
        /// <returns></returns>
        private PnPEventScanner GetScannersFromEvent(string pnpData, short eventType)
        {
            return Instance.XMLProcessor.ProcessPnPXML(pnpData, eventType);
        }
        /// <summary>
        /// extracts scanner from barcode
        /// </summary>
        /// <param name="scanData"></param>
        /// <returns></returns>
        private Scanner GetScannerFromBarcodeEvent(string scanData)
        {
            return Instance.XMLProcessor.ProcessBarcodeXML(scanData);
        }
        /// <summary>
        /// extract scanner from image
        /// </summary>
        /// <param name="scannerData"></param>
        /// <returns></returns>
        private Scanner GetScannerFromImageEvent(string scannerData)
        {
            return Instance.XMLProcessor.ProcessImageXML(scannerData);
        }
        /// <summary>
        /// Gets the value of the scanner attribute. 
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="attributeNumber">Id of the attribute to retrieve.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status GetAttribute(int scannerID, int attributeNumber, bool async, out ScannerAttribute atttibute)
        {
            // Stays -1, reported as S_NOT_OPEN, if the proxy is not open.
            int operationResult = -1;
            // Stays empty when the proxy is not open and on the async path, and in both cases the
            // out attribute is set to null.
            string outXML = string.Empty;
            // check if the scanner is open, else send this particular method call to server for further processing and return appropriate result.
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID.ToString());
                sb.Append("</scannerID><cmdArgs><arg-xml><attrib_list>");
                sb.Append(attributeNumber.ToString());
                sb.Append("</attrib_list></arg-xml></cmdArgs></inArgs>");

                int opCode = (int)Constants.ScannerCommands.GET_ATTRIBUTE;
                string inXML = sb.ToString();

                // The async call returns no reply XML, so on this path the out attribute is always
                // null and only the status is meaningful.
                if (async)
                    _CoreScanner.ExecCommandAsync(opCode, ref inXML, out operationResult);
                else
                    _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }
            // process the out XML and create ScannerAttribute instance and return
            if (outXML != string.Empty)                            
                _XMLProcessor.ProcessGetAttributeXML(outXML, out atttibute);
            else
                atttibute = null;
            // process the Status from the returned value and create necessary enums and return the status
            return GetStatus(operationResult);
        }
        /// <summary>
        /// In addition to setting up the connection to the CoreScanner Server, this function also obtains the scanners attached to the host or hosts that 
        /// this CoreScanner is connected to at the time and returns references to scanner objects that should be used in all further conversations with 
        /// CoreScanner.
        /// </summary>
        /// <param name="arScannerTypes"></param>
        /// <returns></returns>
        public Status Open(short[] arScannerTypes)
        {
            // Stays -1 if the server does not set it, which GetStatus reports as S_NOT_OPEN.
            int operationResult = -1;
            short count = 0;
            // get the count of scanners passed as a filter
            for (int i = 0; i < arScannerTypes.Length; i++)
            {
                // Only entries other than SCANNER_TYPE_NONE are counted, but the whole array is
                // passed on. For example, {t, NONE, NONE} sends three entries with a count of 1. A
                // null array throws before the server is called.
                if (arScannerTypes[i] != (int)(Constants.ScannerTypes.SCANNER_TYPE_NONE))
                {
                    count++;
                }
            }
            // The proxy calls the server even when it is already open, so a repeat Open is judged
            // by the server's own return code.
            _CoreScanner.Open(0, arScannerTypes, count, out operationResult);

            // _IsOpen is set only on code 0. A failed Open leaves it as it was, so an earlier
            // successful Open stays in effect.
            if (operationResult == 0)
                _IsOpen = true;

            return GetStatus(operationResult);
        }
        /// <summary>
        /// This function opens the Corescanner sets the scanner types as a filter and gets the list of scanners. The CoreScanner object then raises events 
        /// if any scanners that match the type are attached or removed.
        /// </summary>
        /// <param name="arScannerTypes">Array of SCANNER_TYPEs, or SCANNER_TYPE_ALL if all possible scanners should be detected.</param>
        /// <param name="connectedScanners">Out parameter, list of scanners found at present.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        public Status OpenAndGetScanners(short[] arScannerTypes, ref List<Scanner> connectedScanners)
        {
            // Open has to succeed first, because RegisterForEvents checks _IsOpen and would
            // otherwise return S_NOT_OPEN without registering anything.
            Status status = Open(arScannerTypes);
            if (status == Status.S_SUCCESS)
            {
                // register all events
                short[] events = new short[]
                { 
                    (short)ScannerEvents.PNP,
                    (short)ScannerEvents.BARCODE,
                    (short)ScannerEvents.IMAGE,
                    (short)ScannerEvents.VIDEO,
                    (short)ScannerEvents.RMD,
                    (short)ScannerEvents.OTHER
                };

                // The status of the event registration is not passed back. Only the GetScanners
                // result below reaches the caller.
                RegisterForEvents(events);
                // Get the scanners for the given open types
                Status getScannerResult = this.GetScanners(ref connectedScanners);
                // After a successful Open, this is the result of listing the scanners, not of the
                // Open itself.
                return getScannerResult;                                     
            }
            return status;
        }
        /// <summary>
        /// Refreshed the list of scanners attached to the system when called. Notifications of changes to the attached scanners can be got 
        /// when you subscribe using the RegisterForEvents API.
        /// </summary>
        /// <param name="connectedScanners">Out paramter, list of scanners that are connected.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        public Status RefreshScanners(ref List<Scanner> connectedScanners)
        {
            // Get the scanners for the given open types
            Status getScannerResult = this.GetScanners(ref connectedScanners);
            return getScannerResult;
        }
        /// <summary>
        /// This function subscribes to the events passed in the array. 
        /// </summary>
        /// <param name="arEvents">Array of values EVENT_TYPE</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        public Status RegisterForEvents(short[] arEvents)
        {
            // Stays -1, reported as S_NOT_OPEN, when the proxy is not open.
            int operationResult = -1;
            if (_IsOpen)
            {
                short count = 0;
                StringBuilder sb = new StringBuilder();
                for(int i = 0; i < arEvents.Length; i++)
                {                                                
                    // NONE entries are skipped, and the count covers only the events actually
                    // listed. For example, {1, NONE, 3} gives a count of 2 and the list "1,3".
                    if (arEvents[i] != (int)(Constants.CSEvents.NONE))
                    {
                        // The comma goes before every entry except the first, so the list never
                        // starts or ends with a separator.
                        if (count == 0)
                        {
                            sb.Append(arEvents[i]);
                        }
                        else
                        { 
                            sb.Append(",");
                            sb.Append(arEvents[i]);
                        }
                        count++;
                    }
                }
                // The count goes in the first arg-int and the comma-separated list in the second,
                // e.g. "<arg-int>2</arg-int><arg-int>1,3</arg-int>". An array of only NONE sends a
                // count of 0 and an empty list.
                StringBuilder argXML = new StringBuilder();
                argXML.Append("<inArgs><cmdArgs><arg-int>");
                argXML.Append(count);
                argXML.Append("</arg-int><arg-int>");
                argXML.Append(sb);
                argXML.Append("</arg-int></cmdArgs></inArgs>");

                int opCode = (int)Constants.ScannerCommands.SET_EVENT;
                string outXML;
                string inXML = argXML.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }
            return GetStatus(operationResult);    
        }
        /// <summary>
        /// This function unsubscribes to the events passed in the array.
        /// </summary> 
        /// <param name="arEvents">Array of values EVENT_TYPE</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        public Status UnRegisterForEvents(short[] arEvents)
        {
            // Builds the same count-then-list arguments as RegisterForEvents but sends them under
            // the UNREGISTER_FOR_EVENTS opcode. Stays -1 when the proxy is not open.
            int operationResult = -1;
            if (_IsOpen)
            {
                short count = 0;
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < arEvents.Length; i++)
                {
                    if (arEvents[i] != (int)(Constants.CSEvents.NONE))
                    {
                        if (count == 0)
                        {
                            sb.Append(arEvents[i]);
                        }
                        else
                        {
                            sb.Append(",");
                            sb.Append(arEvents[i]);
                        }
                        count++;
                    }
                }
                StringBuilder argXML = new StringBuilder();
                argXML.Append("<inArgs><cmdArgs><arg-int>");
                argXML.Append(count);
                argXML.Append("</arg-int><arg-int>");
                argXML.Append(sb);
                argXML.Append("</arg-int></cmdArgs></inArgs>");

                int opCode = (int)ScannerMethods.UNREGISTER_FOR_EVENTS;
                string outXML;
                string inXML = argXML.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }
            return GetStatus(operationResult);
        }
        /// <summary>
        /// This function refreshes the list of scanners attached to the system when called. Notifications of changes to the attached scanners can be got 
        /// when you subscribe using the RegisterForEvents API. 
        /// </summary>
        /// <param name="connectedScanners">Out paramter, list of scanners that are connected.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        public Status GetScanners(ref List<Scanner> connectedScanners)
        {            
            // Unlike most calls here, this one does not check _IsOpen; the server is asked
            // regardless, and its status code decides the result.
            short count = 0;
            // create a string to store output XML 
            string outXML = "";
            int status = -1;
            // Get the device ID's of the devices that are available
            int[] arDeviceIdnet = new int[MAX_NUM_DEVICES];
            // The id buffer holds MAX_NUM_DEVICES (255) entries. The list handed back is built
            // from outXML, not from this array.
            _CoreScanner.GetScanners(out count, arDeviceIdnet, out outXML, out status);
            // The caller's list is replaced with whatever the reply XML yields, whatever the
            // status code.
            connectedScanners = _XMLProcessor.ProcessGetScannerXML(outXML);
            return GetStatus(status);
        }
        /// <summary>
        /// API to close the CoreScanner server connection. This must be called as the final API to end the services and clean up memory and unclaim all scanners.
        /// </summary>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        public Status Close()
        {
            // Close is sent to the server even when the proxy is not open; the server's code
            // reports that case.
            int operationResult = -1;
            _CoreScanner.Close(0, out operationResult);

            // _IsOpen is cleared only on code 0, so after a failed Close the other calls still go
            // to the server.
            if (operationResult == 0)
                _IsOpen = false;

            return GetStatus(operationResult);
        }
        /// <summary>
        /// API to open the keyboard emulation. If enabled, The barcodes scanned in Barcode mode will be emulated as keystrokes on 
        ///  the host.
        ///  Enabling keyboard emulation await guidance from the release notes on correct device selection based on software release type.
        /// </summary>
        /// <param name="enable">true to enable keyboard emulation, false to disable.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        public Status SetKeyboadEmulation(bool enable)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><cmdArgs><arg-bool>");
                // bool.ToString writes "True" or "False", with a capital first letter, into the
                // XML.
                sb.Append(enable.ToString());
                sb.Append("</arg-bool></cmdArgs></inArgs>");

                int opCode = (int)Constants.ScannerCommands.KB_EMULATOR;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);

            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// The API sets the locale to use while doing the keyboard emulation.
        /// Enabling keyboard emulation await guidance from the release notes on correct device selection based on software release type.
        /// </summary>
        /// <param name="kBLocale">KBLocale enum containing the locale to which the locale must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        public Status SetKeyboadEmulationLocale(KBLocale kBLocale)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><cmdArgs><arg-int>");
                // The locale is sent as the enum's integer value.
                sb.Append((int)kBLocale);
                sb.Append("</arg-int></cmdArgs></inArgs>");

                int opCode = (int)Constants.ScannerCommands.KB_EMULATOR_LOCALE;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);

            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// The API gets the current keyboard emulator settings.
        /// </summary>
        /// <param name="kBEmulation">CSKBEmulation out variable that contains the current KB emulator settings.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        public Status GetKeyboardEmulationSettings(ref CSKBEmulation kBEmulation)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs></inArgs>");

                int opCode = (int)Constants.ScannerCommands.KB_EMULATOR_SETTINGS;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
                // The caller's kBEmulation is passed on to be filled only when a reply string came
                // back. Otherwise it stays as the caller passed it in.
                if (outXML != null)
                {
                    XMLProcessor.ProcessKBEmulatorSettings(outXML, ref kBEmulation);
                }
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// The API sets the keyboard emulator settings.
        /// </summary>
        /// <param name="kBEmulation">CSKBEmulation object containing the user defined KBsettings that need to be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        public Status SetKeyboardEmulationSettings(CSKBEmulation kBEmulation)
        {
            // Both settings are always sent, even if enabling fails, so the locale may change
            // while the enable state does not.
            Status enableResult = this.SetKeyboadEmulation(kBEmulation.KBEmulationState);
            Status localResult = this.SetKeyboadEmulationLocale(kBEmulation.KBEmulationLocale);

            // When both calls fail, the enable result is the one returned.
            if (enableResult == Status.S_SUCCESS && localResult == Status.S_SUCCESS)
                return Status.S_SUCCESS;
            
            if(enableResult != Status.S_SUCCESS)
                return enableResult;
            
            if(localResult != Status.S_SUCCESS )
                return localResult;

            return Status.N_NULL;
        }
        /// <summary>
        ///  API to retrieve topology of all discovered device, including virtual composite devices. Topology allows construction o a tree to
        ///  relate auxiliary devices to their virtual composite devices. With this, behaviors to individual device or its virtual
        ///  composite device can be managed programmatically.
        /// </summary>
        /// <param name="lstScanners">List of scanners that are connected with this host.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        public Status GetDeviceTopology(out List<Scanner> lstScanners)
        {
            int operationResult = -1;
            // Stays empty when the proxy is not open, and then lstScanners is null rather than an
            // empty list.
            string outXML = string.Empty;

            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs></inArgs>");

                int opCode = (int)Constants.ScannerCommands.GET_DEVICE_TOPOLOGY;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            if (outXML != string.Empty)
                _XMLProcessor.ProcessGetDeviceTopologyXML(outXML, out lstScanners);
            else
                lstScanners = null;
            
            return GetStatus(operationResult);
        }
        #endregion Accessors
        #region Other API methods
        /// <summary>
        /// Gets the Status enum depending on the error code
        /// </summary>
        /// <param name="status">The status code from the corescanner</param>
        /// <returns>Status enum</returns>
        public static Status GetStatus(int status)
        {
            // Any code not listed here, including the -1 that every method starts with, maps to
            // S_NOT_OPEN. So a call made while the proxy is not open returns S_NOT_OPEN without
            // reaching the server. For example, GetStatus(-1) gives S_NOT_OPEN and GetStatus(107)
            // gives E_INVALID_ARG.
            Status stat = Status.S_NOT_OPEN;
            // all possible status codes. Using hard coded values to make it explicit
            switch (status)
            { 
                   case 0:
                        stat = Status.S_SUCCESS;
                        break;
                    case 10:
                        stat = Status.S_LOCKED;
                        break;
                    case 100:
                        stat = Status.E_INVALID_APPHANDLE;
                        break;
                    case 101:
                        stat = Status.E_COMMLIB_UNAVAILABLE;
                        break;
                    case 102:
                        stat = Status.E_NULL_BUFFER_POINTER;
                        break;
                    case 103:
                        stat = Status.E_INVALID_BUFFER_POINTER;
                        break;
                    case 104:
                        stat = Status.E_INCORRECT_BUFFER_SIZE;
                        break;
                    case 105:
                        stat = Status.E_DUPLICATE_TYPES;
                        break;
                    case 106:
                        stat = Status.E_INCORRECT_NUMBER_OF_TYPES;
                        break;
                    case 107:
                        stat = Status.E_INVALID_ARG;
                        break;
                    case 108:
                        stat = Status.E_INVALID_SCANNERID;
                        break;
                    case 109:
                        stat = Status.E_INCORRECT_NUMBER_OF_EVENTS;
                        break;
                    case 110:
                        stat = Status.E_DUPLICATE_EVENTID;
                        break;
                    case 111:
                        stat = Status.E_INVALID_EVENTID;
                        break;
                    case 112:
                        stat = Status.E_DEVICE_UNAVAILABLE;
                        break;
                    case 113:
                        stat = Status.E_INVALID_OPCODE;
                        break;
                    case 114:
                        stat = Status.E_INVALID_TYPE;
                        break;
                    case 115:
                        stat = Status.E_ASYNC_NOT_SUPPORTED;
                        break;
                    case 116:
                        stat = Status.E_OPCODE_NOT_SUPPORTED;
                        break;
                    case 117:
                        stat = Status.E_OPERATION_FAILED;
                        break;
                    case 118:
                        stat = Status.E_REQUEST_FAILED;
                        break;
                    case 200:
                        stat = Status.E_ALREADY_OPENED;
                        break;
                    case 201:
                        stat = Status.E_ALREADY_CLOSED;
                        break;
                    case 202:
                        stat = Status.E_CLOSED;
                        break;
                    case 300:
                        stat = Status.E_INVALID_INXML;
                        break;
                    case 301:
                        stat = Status.E_XMLREADER_NOT_CREATED;
                        break;
                    case 302:
                        stat = Status.E_XMLREADER_INPUT_NOT_SET;
                        break;
                    case 303:
                        stat = Status.E_XMLREADER_PROPERTY_NOT_SET;
                        break;
                    case 304:
                        stat = Status.E_XMLWRITER_NOT_CREATED;
                        break;
                    case 305:
                        stat = Status.E_XMLWRITER_OUTPUT_NOT_SET;
                        break;
                    case 306:
                        stat = Status.E_XMLWRITER_PROPERTY_NOT_SET;
                        break;
                    case 307:
                        stat = Status.E_XML_ELEMENT_CANT_READ;
                        break;
                    case 308:
                        stat = Status.E_XML_INVALID_ARG;
                        break;
                    case 309:
                        stat = Status.E_XML_WRITE_FAIL;
                        break;
                    case 310:
                        stat = Status.E_XML_INXML_EXCEED_LENGTH;
                        break;
                    case 311:
                        stat = Status.E_XML_EXCEED_BUFFER_LENGTH;
                        break;
                    case 400:
                        stat = Status.E_NULL_POINTER;
                        break;
                    case 401:
                        stat = Status.E_DUPLICATE_CLIENT;
                        break;
                    case 500:
                        stat = Status.E_FW_INVALID_DATFILE;
                        break;
                    case 501:
                        stat = Status.E_FW_UPDATE_FAILED_IN_SCN;
                        break;
                    case 502:
                        stat = Status.E_FW_READ_FAILED_DATFILE;
                        break;
                    case 503:
                        stat = Status.E_FW_UPDATE_INPROGRESS;
                        break;
                    case 504:
                        stat = Status.E_FW_UPDATE_ALREADY_ABORTED;
                        break;
                    case 505:
                        stat = Status.E_FW_UPDATE_ABORTED;
                        break;
                    case 506:
                        stat = Status.E_FW_SCN_DETTACHED;
                        break;
                    case 600:
                        stat = Status.S_FW_SWCOMP_RESIDENT;
                        break;
            }
            return stat;
        }
        /// <summary>
        /// Gets the attributes of the scanner.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="attibuteIDs">Ids of the attribute to retrieve.</param>
        /// <param name="async">Boolean value indicating the asyncronous behavior.</param>
        /// <param name="atttibutes">out paramter with attribnutes array.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status GetAttributes(int scannerID, int[] attibuteIDs, bool async, out ScannerAttribute[] atttibutes)
        {
            int operationResult = -1;
            // Stays empty when the proxy is not open or async is true, and then the out array is
            // null.
            string outXML = string.Empty;
            // with collection
            // check if the scanner is open, else send this particular method call to server for further processing and return appropriate result.
            if (_IsOpen)
            {
                // An empty id array gives an empty attrib_list, which is still sent.
                string attribNuberString = GetAttributeNumbersString(attibuteIDs);
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID.ToString());
                sb.Append("</scannerID><cmdArgs><arg-xml><attrib_list>");
                sb.Append(attribNuberString);
                sb.Append("</attrib_list></arg-xml></cmdArgs></inArgs>");
                int opCode = (int)Constants.ScannerCommands.GET_ATTRIBUTE;
                string inXML = sb.ToString();
                if (async)
                    _CoreScanner.ExecCommandAsync(opCode, ref inXML, out operationResult);
                else
                    _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }
            // process the out XML and create ScannerAttribute instance and return
            if (outXML != string.Empty)
                _XMLProcessor.ProcessGetAttributesXML(outXML, out atttibutes);
            else
                atttibutes = null;
            // process the Status from the returned value and create necessary enums and return the status
            return GetStatus(operationResult);
        }
        /// <summary>
        /// generates the comma separated numbers as a string from the array.
        /// </summary>
        /// <param name="attibuteIDs">Array of attribute ids.</param>
        /// <returns>Comma separated string</returns>
        private string GetAttributeNumbersString(int[] attibuteIDs)
        {
            StringBuilder sb = new StringBuilder();
            foreach (int i in attibuteIDs)
            {
                // The separator goes before every id except the first. For example, {1, 2, 3}
                // gives "1,2,3", and an empty array gives "".
                if (sb.Length != 0)
                    sb.Append(",");

                sb.Append(i);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Sets the attributes to scanner.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="sAttribute">Scanner attribute.</param>
        /// <param name="async">Boolean value indicating the asyncronous behavior.</param>
        /// <param name="persistant">boolean value to indicate persistance</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status SetAttribute(int scannerID, ScannerAttribute sAttribute, bool async,bool persistant)
        {
            int operationResult = -1;
            string outXML = string.Empty;
            // check if the scanner is open, else send this particular method call to server for further processing and return appropriate result.
            if (_IsOpen)
            {                
                // create the command string to send
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID.ToString());
                sb.Append("</scannerID><cmdArgs><arg-xml><attrib_list>");
                // Id, Type and Value are written with their ToString form, so the XML they produce
                // depends on those types.
                sb.Append("<attribute><id>");
                sb.Append(sAttribute.Id);
                sb.Append("</id><datatype>");
                sb.Append(sAttribute.Type);
                sb.Append("</datatype><value>");
                sb.Append(sAttribute.Value);
                sb.Append("</value></attribute>");
                sb.Append("</attrib_list></arg-xml></cmdArgs></inArgs>");
                // OpCode value
                int opCode = (int)Constants.ScannerCommands.SET_ATTRIBUTE;
                // persistant only changes the opcode; the XML body is the same either way.
                if (persistant)
                    opCode = (int)Constants.ScannerCommands.SET_ATTRIBUTE_PERMANENT;
                string inXML = sb.ToString();
                // call the scanner service with given parameters
                if (async)
                    _CoreScanner.ExecCommandAsync(opCode, ref inXML, out operationResult);
                else
                    _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }
            return GetStatus(operationResult);
        }
        /// <summary>
        /// Sets the parameters
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="sAttribute">Scanner attribute.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status SetParameter(int scannerID, ScannerAttribute sAttribute)
        {
            int operationResult = -1;
            string outXML = string.Empty;
            // check if the scanner is open, else send this particular method call to server for further processing and return appropriate result.
            if (_IsOpen)
            {
                // create the command string to send
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID.ToString());
                sb.Append("</scannerID><cmdArgs><arg-xml><attrib_list>");
                sb.Append("<attribute><id>");
                sb.Append(sAttribute.Id);
                sb.Append("</id><datatype>");
                sb.Append(sAttribute.Type);
                sb.Append("</datatype><value>");
                sb.Append(sAttribute.Value);
                sb.Append("</value></attribute>");
                sb.Append("</attrib_list></arg-xml></cmdArgs></inArgs>");
                // OpCode value
                string inXML = sb.ToString();
                // This call is always synchronous, and it takes no persistence choice.
                int opCode = (int)ScannerMethods.DEVICE_SET_PARAMETERS;
                // call the scanner service with given parameters
                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);        
            }
            return GetStatus(operationResult);
        }
        /// <summary>
        /// Sets the group of attributes to scanner.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="sAttributes">Scanner attributes.</param>
        /// <param name="async">Boolean value indicating the asyncronous behavior.</param>
        /// <param name="persistant">boolean value to indicate persistance</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status SetAttributes(int scannerID, ScannerAttribute[] sAttributes, bool async, bool persistant)
        {
            int operationResult = -1;
            string outXML = string.Empty;
            // check if the scanner is open, else send this particular method call to server for further processing and return appropriate result.
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID.ToString());
                sb.Append("</scannerID><cmdArgs><arg-xml><attrib_list>");
                // with collection
                string attribString = GetAttribtesString(sAttributes);
                // Null entries were dropped while building the string. An array of only nulls
                // still sends an empty attrib_list.
                sb.Append(attribString);
                sb.Append("</attrib_list></arg-xml></cmdArgs></inArgs>");
                // OpCode value
                int opCode = (int) Constants.ScannerCommands.SET_ATTRIBUTE;
                // As in SetAttribute, persistant only swaps the opcode.
                if (persistant)
                     opCode = (int)Constants.ScannerCommands.SET_ATTRIBUTE_PERMANENT;
                string inXML = sb.ToString();
                // call the scanner service with given parameters
                if (async)
                    _CoreScanner.ExecCommandAsync(opCode, ref inXML, out operationResult);
                else
                    _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }
            return GetStatus(operationResult);
        }
        /// <summary>
        /// Gets the attribtes set to scanner in the passed array.
        /// </summary>
        /// <param name="sAttributes">Array of Scanner Attributes.</param>
        /// <returns>Attribute string for XML</returns>
        private string GetAttribtesString(ScannerAttribute[] sAttributes)
        {
            // build the input parameters from the array of scanner attributes passed
            StringBuilder sb = new StringBuilder();
            // A null array throws here, while null entries inside it are skipped.
            foreach (ScannerAttribute sAttribute in sAttributes)
            {
                if (sAttribute != null)
                {
                    sb.Append("<attribute><id>");
                    sb.Append(sAttribute.Id);
                    sb.Append("</id><datatype>");
                    sb.Append(sAttribute.Type);
                    sb.Append("</datatype><value>");
                    sb.Append(sAttribute.Value);
                    sb.Append("</value></attribute>");
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Switches the scanners' USB paring mode to any composite mode.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="hostMode">Mode to switch to.</param>
        /// <param name="isSilent">Silently / Foreground switch</param>
        /// <param name="isPermanant">Persist the new switched mode of not.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status SwitchScanner(int scannerID, ScannerHostModes hostMode,bool isSilent, bool isPermanant)
        {
            int operationResult = -1;
            string outXML = string.Empty;
            // check if the scanner is open, else send this particular method call to server for further processing and return appropriate result.
            if (_IsOpen)
            {
                string pairingXML;
                // Each host mode maps to one fixed pairing string, and the string is sent as-is.
                switch (hostMode)
                {
                    case ScannerHostModes.USB_IBMHID:
                        pairingXML = "XUA-45001-1";
                        break;
                    case ScannerHostModes.USB_IBMTT:
                        pairingXML = "XUA-45001-2";
                        break;
                    case ScannerHostModes.USB_HIDKB:
                        pairingXML = "XUA-45001-3";
                        break;
                    case ScannerHostModes.USB_OPOS:
                        pairingXML = "XUA-45001-8";
                        break;
                    case ScannerHostModes.SNAPI_WITH_IMAGING:
                        pairingXML = "XUA-45001-9";
                        break;
                    case ScannerHostModes.SNAPI_WO_IMAGING:
                        pairingXML = "XUA-45001-10";
                        break;
                    // Modes not listed above get the same string as USB_HIDKB.
                    default :
                        pairingXML = "XUA-45001-3";
                        break;
                }

                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID.ToString());
                sb.Append("</scannerID><cmdArgs><arg-string>");
                sb.Append(pairingXML);
                sb.Append("</arg-string><arg-bool>");
                // Written as "True" or "False" by bool.ToString, and the same goes for isPermanant
                // below.
                sb.Append(isSilent.ToString());
                sb.Append("</arg-bool><arg-bool>");
                sb.Append(isPermanant.ToString());
                sb.Append("</arg-bool></cmdArgs></inArgs>");
                int opCode = (int)Constants.ScannerCommands.DEVICE_COMM_SETPARAMS;// opCode
                string inXML = sb.ToString();
                // call the scanner service with given parameters
                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
          
            }
            return GetStatus(operationResult);
        }
        /// <summary>
        /// Reboot Scanner
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status RebootScanner(int scannerID)
        {
            int operationResult = -1;
            string outXML = string.Empty;
            // check if the scanner is open, else send this particular method call to server for further processing and return appropriate result.
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID.ToString());
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.REBOOT_SCANNER;
                string inXML = sb.ToString();
                // call the scanner service with given parameters
                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
          
            }
            return GetStatus(operationResult);
        }
        /// <summary>
        /// Switches the scanner to image mode
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status ImageMode(int scannerID)
        {
            int operationResult = -1;
            string outXML = string.Empty;
            // check if the scanner is open, else send this particular method call to server for further processing and return appropriate result.
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID.ToString());
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.SCAN_IMAGE;
                string inXML = sb.ToString();
                // call the scanner service with given parameters
                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
          
            }
            return GetStatus(operationResult);
        }
        /// <summary>
        /// Switches the scanner to video mode
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status VideoMode(int scannerID)
        {
            int operationResult = -1;
            string outXML = string.Empty;
            // check if the scanner is open, else send this particular method call to server for further processing and return appropriate result.
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID.ToString());
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.LIVE_VIDEO;
                string inXML = sb.ToString();
                // call the scanner service with given parameters
                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
          
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Updates the firmware
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="filePath">Path to the .dat or .rsm file to update</param>
        /// <param name="bulkOption">If the file is an rsm, then this flag indicates the option to use.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status UpdateFirmware(int scannerID, string filePath, bool bulkOption)
        {
            int operationResult = -1;
            string outXML = string.Empty;
            // check if the scanner is open, else send this particular method call to server for further processing and return appropriate result.
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID.ToString());
                sb.Append("</scannerID><cmdArgs><arg-string>");
                // SecurityElement.Escape replaces &, <, >, " and ' with XML entities. For example,
                // "a&b.dat" becomes "a&amp;b.dat", so the path cannot break the inXML.
                sb.Append(System.Security.SecurityElement.Escape(filePath));
                sb.Append("</arg-string><arg-int>");
                // The bulk flag is sent as 2 when set and as 1 when not.
                if (bulkOption)
                    sb.Append("2");
                else
                    sb.Append("1");
                sb.Append("</arg-int></cmdArgs></inArgs>");
                int opCode;
                // Only a case-insensitive ".DAT" suffix selects the DAT opcode. Any other
                // extension, including .rsm, uses FIRMWARE_UPDATE. A null path throws here when
                // the proxy is open.
                if (filePath.EndsWith(".DAT", StringComparison.OrdinalIgnoreCase))
                    opCode=(int)Constants.ScannerCommands.FIRMWARE_UPDATE_FROM_DAT;// opCode 
                else
                    opCode=(int)Constants.ScannerCommands.FIRMWARE_UPDATE;// opCode 
                string inXML = sb.ToString();
                // call the scanner service with given parameters
                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
          
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Gets the version of the core server.
        /// </summary>
        /// <param name="strVersion">out variable to return the version</param>
        /// <returns>int indicating the success or failure of the operation.</returns>
        internal int GetVersion(ref string strVersion)
        {
            // This method returns the raw server code, not a Status. -1 means the proxy was not
            // open.
            int resultCode = -1;

            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs></inArgs>");
                int opCode = (int)Constants.ScannerCommands.GET_VERSION;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out resultCode);

                // strVersion is left untouched when the proxy is not open or the reply is empty.
                if (outXML != string.Empty)
                {
                    strVersion = _XMLProcessor.ProcessGetVersion(outXML);        
                }
            }
            return resultCode;
        }
        /// <summary>
        /// Releases the device.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status ReleaseDevice(int scannerID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.UNCLAIM_DEVICE;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);

            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Claims the device.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status ClaimDevice(int scannerID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID></inArgs>");
                // The id-only commands in this region share one shape: an inXML holding just
                // scannerID, a fixed opcode, and -1 (S_NOT_OPEN) when the proxy is not open.
                int opCode = (int)Constants.ScannerCommands.CLAIM_DEVICE;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);

            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Aborts the macro pdf.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status AbortMacroPDF(int scannerID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.ABORT_MACRO_PDF;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);

            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Aborts the firmware update.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status AbortUpdateFirmware(int scannerID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.FIRMWARE_UPDATE_ABORT;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);

            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Switches AIM off on the device.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status AimOff(int scannerID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.AIM_OFF;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Switches the AIM on on the device.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status AimOn(int scannerID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.AIM_ON;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Switches the on LEDs on the DCP Scanner.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="ledID">ID of the led to be switched on.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status LEDOn(int scannerID, ScannerLED ledID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID><cmdArgs><arg-int>");
                // The LED is sent as the enum's integer value.
                sb.Append((int)ledID);
                sb.Append("</arg-int></cmdArgs></inArgs>");
                int opCode = (int)Constants.ScannerCommands.LED_ON;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Switches off the LEDs on the DCP Scanner.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="ledID">ID of the led to be switched off.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status LEDOff(int scannerID, ScannerLED ledID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID><cmdArgs><arg-int>");
                sb.Append((int)ledID);
                sb.Append("</arg-int></cmdArgs></inArgs>");
                int opCode = (int)Constants.ScannerCommands.LED_OFF;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Pull the scan trigger.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status PullTrigger(int scannerID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.PULL_TRIGGER;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Releases the scan trigger.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status ReleaseTrigger(int scannerID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.RELEASE_TRIGGER;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Disables the decode on the DCP Scanner.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status ScanDisable(int scannerID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.SCAN_DISABLE;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Enables the decode on the DCP Scanner.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status ScanEnable(int scannerID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.SCAN_ENABLE;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Beeps the scanners when needed.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="beepID">Beep ID to use when beeping on the device.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status BeepScanner(int scannerID, int beepID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID><cmdArgs><arg-int>");
                // beepID is sent unchecked; any range check is left to the server.
                sb.Append(beepID);
                sb.Append("</arg-int></cmdArgs></inArgs>");
                int opCode = (int)Constants.ScannerCommands.BEEP_SCANNER;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Gets all the attributes available for the scanner.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="async">Boolean value indicating the asyncronous behavior.</param>
        /// <param name="ids">out paramter array of int ids</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status GetAllAtributes(int scannerID, bool async, out int[] ids)
        {
            int operationResult = -1;
            // Stays empty when the proxy is not open or async is true, and then the out ids are
            // null.
            string outXML = string.Empty;
            // check if the scanner is open, else send this particular method call to server for further processing and return appropriate result.
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID.ToString());
                sb.Append("</scannerID></inArgs>");

                int opCode = (int)Constants.ScannerCommands.GET_ALL_ATTRIBUTE;
                string inXML = sb.ToString();

                if (async)
                    _CoreScanner.ExecCommandAsync(opCode, ref inXML, out operationResult);
                else
                    _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }
            // process the out XML and create  array of int ids and return
            if (outXML != string.Empty)
                _XMLProcessor.ProcessGetAllAttributesXML(outXML, out ids);
            else
                ids = null;
            // process the Status from the returned value and create necessary enums and return the status
            return GetStatus(operationResult);
        }
        /// <summary>
        /// Gets the next attribute available for the scanner for the given attribute
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="attributeID">Attribute id.</param>
        /// <param name="async">Boolean value indicating the asyncronous behavior.</param>
        /// <param name="attribute">out paramter for attribute</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status GetNextAttribute(int scannerID, int attributeID, bool async, out ScannerAttribute attribute)
        {
            int operationResult = -1;
            // Stays empty when the proxy is not open or async is true, and then the out attribute
            // is null.
            string outXML = string.Empty;
            // check if the scanner is open, else send this particular method call to server for further processing and return appropriate result.
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID><cmdArgs><arg-xml><attrib_list>");
                // single attribute
                sb.Append(attributeID);
                // The attribute id goes into attrib_list on its own. The reply names the attribute
                // after it and is parsed the same way as a single GetAttribute reply.
                sb.Append("</attrib_list></arg-xml></cmdArgs></inArgs>");

                int opCode = (int)Constants.ScannerCommands.GET_NEXT_ATTRIBUTE;
                string inXML = sb.ToString();

                if (async)
                    _CoreScanner.ExecCommandAsync(opCode, ref inXML, out operationResult);
                else
                    _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }
            // process the out XML and create ScannerAttribute instance and return
            if (outXML != string.Empty)
                _XMLProcessor.ProcessGetAttributeXML(outXML, out attribute);
            else
                attribute = null;
            // process the Status from the returned value and create necessary enums and return the status
            return GetStatus(operationResult);
        }
        /// <summary>
        /// Clears the PDF macro for the device.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status FlushMacroPDF(int scannerID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.FLUSH_MACRO_PDF;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Sets the serial parameters on the device.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="cSSerialSettings">CSSerialSettings object containing the settings to be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status SetSerialParameters(int scannerID, CSSerialSettings cSSerialSettings)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                // The leading 5 matches the five comma-separated values in the next arg-int, the
                // same count-then-list shape RegisterForEvents uses.
                sb.Append("</scannerID><cmdArgs><arg-int>5</arg-int><arg-int>");
                sb.Append((int)cSSerialSettings.BaudRate);
                sb.Append(",");
                sb.Append((int)cSSerialSettings.DataBit);
                sb.Append(",");
                sb.Append((int)cSSerialSettings.Parity);
                sb.Append(",");
                sb.Append((int)cSSerialSettings.StopBit);
                sb.Append(",");
                // Flow control is written as 1 or 0, so the value string reads
                // "baud,data,parity,stop,flow", each as the enum's integer.
                sb.Append(cSSerialSettings.FlowControl ? "1" : "0");
                sb.Append("</arg-int></cmdArgs></inArgs>");

                int opCode = (int)Constants.ScannerCommands.SET_SERIAL_PARAMS;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            return GetStatus(operationResult);
        }        
        /// <summary>
        /// Launches the new firmware.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status LaunchNewFirmware(int scannerID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.LAUNCH_NEW_FIRMWARE;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Goes to the barcode mode
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status GoToBarcodeMode(int scannerID)
        {
            int operationResult = -1;
            string outXML = string.Empty;
            // check if the scanner is open, else send this particular method call to server for further processing and return appropriate result.
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID.ToString());
                sb.Append("</scannerID></inArgs>");
                int opCode = (int)Constants.ScannerCommands.GO_TO_BARCODE_MODE;
                string inXML = sb.ToString();
                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }
            return GetStatus(operationResult);
        }
        /// <summary>
        /// Sets the scanner action.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="actionID">Action id to set.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status SetAction(int scannerID, int actionID)
        {
            int operationResult = -1;
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID);
                sb.Append("</scannerID><cmdArgs><arg-int>");
                sb.Append(actionID);
                sb.Append("</arg-int></cmdArgs></inArgs>");
                int opCode = (int)Constants.ScannerCommands.SET_ACTION;
                string outXML;
                string inXML = sb.ToString();

                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            return GetStatus(operationResult);
        }
        /// <summary>
        /// Updates the firmware on an aux device through a host pairing scanner.
        /// </summary>
        /// <param name="scannerID">Scanner to which the attribute must be set.</param>
        /// <param name="filePath">Path to the .dat or .rsm file to update</param>
        /// <param name="bulkOption">If the file is an rsm, then this flag indicates the option to use.</param>
        /// <returns>0 if the operation was successful. Other values indicate various error conditions. Refer documentation for details.</returns>
        internal Status UpdateFirmwareTunneled(int scannerID, string filePath, bool bulkOption)
        {
            // Unlike UpdateFirmware, the opcode does not depend on the file extension; the
            // tunneled opcode is always used.
            int operationResult = -1;
            string outXML = string.Empty;
            // check if the scanner is open, else send this particular method call to server for further processing and return appropriate result.
            if (_IsOpen)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("<inArgs><scannerID>");
                sb.Append(scannerID.ToString());
                sb.Append("</scannerID><cmdArgs><arg-string>");
                sb.Append(System.Security.SecurityElement.Escape(filePath));
                sb.Append("</arg-string><arg-int>");
                if (bulkOption)
                    sb.Append("2");
                else
                    sb.Append("1");
                sb.Append("</arg-int></cmdArgs></inArgs>");
                // OpCode value
                int opCode = (int)Constants.ScannerCommands.TUNNELED_FIRMWARE_UPDATE;

                string inXML = sb.ToString();
                // call the scanner service with given parameters
                _CoreScanner.ExecCommand(opCode, ref inXML, out outXML, out operationResult);
            }

            return GetStatus(operationResult);
        }
        #endregion  
    }
}
