// STAND-IN for the scanner service and its COM class CoreScanner.CCoreScannerClass, which cannot
// be had here. It drives no device: it holds simulated scanners in memory, answers the library's
// commands in the XML shapes that CSProxy's XMLProcessor reads, and raises the service's events.
// The device side (Attach, Detach, Decode, RaiseIOEvent) is static, for the tests and the example.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CoreScanner
{
    public delegate void ScannerXmlEventHandler(short eventType, ref string xml);
    public delegate void ScannerImageEventHandler(short eventType, int size, short imageFormat, ref object imageData, ref string scannerData);
    public delegate void ScannerVideoEventHandler(short eventType, int size, ref object videoData, ref string scannerData);
    public delegate void ScannerIOEventHandler(short type, byte data);

    /// <summary>
    /// One row of a simulated scanner's attribute table.
    /// </summary>
    public class SimulatedAttribute
    {
        public int Id;
        public string DataType;
        public string Permission;
        public string Value;
    }

    /// <summary>
    /// A simulated scanner: its identity, its auxiliary scanners and its attribute table.
    /// </summary>
    public class SimulatedScanner
    {
        public int ID;
        public string Type;
        public string Model;
        public string SerialNumber;
        public string GUID = Guid.NewGuid().ToString("N").ToUpper();
        public List<SimulatedScanner> AuxScanners = new List<SimulatedScanner>();
        public SortedDictionary<int, SimulatedAttribute> Attributes = new SortedDictionary<int, SimulatedAttribute>();
        internal bool ScanEnabled = true;
        /// <summary>
        /// 1 barcode, 2 image, 3 video: the codes of the notification that reports a mode change.
        /// </summary>
        internal short Mode = 1;

        public SimulatedScanner(string type, string model, string serialNumber, string firmware, string dom, string configName)
        {
            Type = type;
            Model = model;
            SerialNumber = serialNumber;
            AddAttribute(0x130, "B", "RW", "1");        // image format: 1 JPEG, 3 BMP, 4 TIFF
            AddAttribute(0x144, "B", "RW", "0");        // view finder
            AddAttribute(0x217, "S", "R", dom);
            AddAttribute(0x268, "S", "RW", configName);
            AddAttribute(0x4e24, "S", "R", firmware);
        }

        private void AddAttribute(int id, string dataType, string permission, string value)
        {
            Attributes[id] = new SimulatedAttribute { Id = id, DataType = dataType, Permission = permission, Value = value };
        }

        internal IEnumerable<SimulatedScanner> SelfAndAux()
        {
            return new[] { this }.Concat(AuxScanners.SelectMany(a => a.SelfAndAux()));
        }
    }

    public class CCoreScannerClass
    {
        private const int S_SUCCESS = 0, E_INVALID_ARG = 107, E_INVALID_SCANNERID = 108, E_INVALID_OPCODE = 113,
            E_CLOSED = 202, E_FW_READ_FAILED_DATFILE = 502;
        // Event types, as ScannerEvents names them.
        private const int BARCODE = 1, IMAGE = 2, VIDEO = 4, RMD = 8, PNP = 16, OTHER = 32;
        // The bytes of firmware file that one progress event stands for.
        private const int FIRMWARE_RECORD_SIZE = 64;
        // Commands that only need a known scanner.
        private static readonly int[] s_DeviceCommands = { 1500, 1501, 2000, 2001, 2002, 2003, 2005, 2009, 2010, 2012, 2018, 2019, 5014, 6000, 6101, 6200 };

        private static readonly List<CCoreScannerClass> s_Services = new List<CCoreScannerClass>();
        private static readonly List<SimulatedScanner> s_Scanners = new List<SimulatedScanner>();
        private static int s_NextID = 1;

        private bool m_Open;
        private readonly HashSet<int> m_Events = new HashSet<int>();
        private bool m_KeyboardEmulation;
        private int m_KeyboardLocale;

        public event ScannerXmlEventHandler PNPEvent;
        public event ScannerXmlEventHandler BarcodeEvent;
        public event ScannerImageEventHandler ImageEvent;
        public event ScannerVideoEventHandler VideoEvent;
        public event ScannerXmlEventHandler ScanRMDEvent;
        public event ScannerXmlEventHandler CommandResponseEvent;
        public event ScannerIOEventHandler IOEvent;
        public event ScannerXmlEventHandler NotificationEvent;

        /// <summary>
        /// The opcode and in-XML of the last command, so that a test can read what was sent.
        /// </summary>
        public static int LastOpcode { get; private set; }
        public static string LastInXml { get; private set; }

        public CCoreScannerClass()
        {
            s_Services.Add(this);
        }

        #region Device side

        /// <summary>
        /// Attaches a scanner with its aux scanners, gives each an ID, and raises the attach event.
        /// </summary>
        public static void Attach(SimulatedScanner scanner)
        {
            foreach (SimulatedScanner s in scanner.SelfAndAux())
                s.ID = s_NextID++;
            s_Scanners.Add(scanner);
            RaisePnP(0, scanner);
        }

        /// <summary>
        /// Detaches a scanner with its aux scanners, and raises the detach event.
        /// </summary>
        public static void Detach(int scannerID)
        {
            SimulatedScanner scanner = Find(scannerID);
            if (scanner == null)
                return;
            s_Scanners.Remove(scanner);
            foreach (SimulatedScanner s in AllScanners())
                s.AuxScanners.Remove(scanner);
            RaisePnP(1, scanner);
        }

        /// <summary>
        /// Makes a scanner decode a label of the given symbology code, unless its scanning is disabled.
        /// </summary>
        public static void Decode(int scannerID, int symbology, string label)
        {
            SimulatedScanner s = Find(scannerID);
            if (s == null || !s.ScanEnabled)
                return;
            string xml = OutArgs(s.ID, new XElement("scandata", Identity(s),
                new XElement("datatype", symbology),
                new XElement("datalabel", string.Join(" ", label.Select(c => "0x" + ((int)c).ToString("X2")))))).ToString();
            foreach (CCoreScannerClass service in Listening(BARCODE))
                if (service.BarcodeEvent != null)
                    service.BarcodeEvent(1, ref xml);
        }

        public static void RaiseIOEvent(short type, byte data)
        {
            foreach (CCoreScannerClass service in Listening(OTHER))
                if (service.IOEvent != null)
                    service.IOEvent(type, data);
        }

        private static void RaisePnP(short eventType, SimulatedScanner scanner)
        {
            string xml = new XElement("outArgs", new XElement("arg-xml", new XElement("scanners", ScannerElement(scanner, true)))).ToString();
            foreach (CCoreScannerClass service in Listening(PNP))
                if (service.PNPEvent != null)
                    service.PNPEvent(eventType, ref xml);
        }

        #endregion

        #region Service interface

        public void Open(int appHandle, short[] scannerTypes, short numberOfTypes, out int status)
        {
            m_Open = true;
            status = S_SUCCESS;
        }

        public void Close(int appHandle, out int status)
        {
            m_Open = false;
            status = S_SUCCESS;
        }

        public void GetScanners(out short numberOfScanners, int[] scannerIDList, out string outXML, out int status)
        {
            List<SimulatedScanner> scanners = m_Open ? AllScanners().ToList() : new List<SimulatedScanner>();
            numberOfScanners = (short)scanners.Count;
            for (int i = 0; i < scanners.Count && i < scannerIDList.Length; i++)
                scannerIDList[i] = scanners[i].ID;
            outXML = new XElement("scanners", scanners.Select(s => ScannerElement(s, false))).ToString();
            status = m_Open ? S_SUCCESS : E_CLOSED;
        }

        public void ExecCommand(int opcode, ref string inXML, out string outXML, out int status)
        {
            XElement answer;
            status = Execute(opcode, inXML, out answer);
            outXML = status == S_SUCCESS && answer != null ? answer.ToString() : string.Empty;
        }

        /// <summary>
        /// Does the work of ExecCommand, and answers by the command response event.
        /// </summary>
        public void ExecCommandAsync(int opcode, ref string inXML, out int status)
        {
            XElement answer;
            status = Execute(opcode, inXML, out answer);
            string outXML = answer == null ? null : answer.ToString();
            if (outXML != null && m_Open && m_Events.Contains(OTHER) && CommandResponseEvent != null)
                CommandResponseEvent((short)status, ref outXML);
        }

        #endregion

        private int Execute(int opcode, string inXML, out XElement answer)
        {
            LastOpcode = opcode;
            LastInXml = inXML;
            answer = null;
            if (!m_Open)
                return E_CLOSED;

            XElement inArgs = XElement.Parse(inXML);
            List<XElement> args = inArgs.Element("cmdArgs") == null ? new List<XElement>() : inArgs.Element("cmdArgs").Elements().ToList();
            switch (opcode)
            {
                case 1001: // register for events
                case 1002: // unregister for events
                    foreach (string e in args[1].Value.Split(','))
                    {
                        if (opcode == 1001)
                            m_Events.Add(int.Parse(e));
                        else
                            m_Events.Remove(int.Parse(e));
                    }
                    return S_SUCCESS;
                case 5006: // device topology
                    answer = new XElement("outArgs", new XElement("arg-xml", new XElement("scanners", s_Scanners.Select(s => ScannerElement(s, true)))));
                    return S_SUCCESS;
                case 6300: // keyboard emulation enable
                    m_KeyboardEmulation = bool.Parse(args[0].Value);
                    return S_SUCCESS;
                case 6301: // keyboard emulation locale
                    m_KeyboardLocale = int.Parse(args[0].Value);
                    return S_SUCCESS;
                case 6302: // keyboard emulation settings
                    answer = new XElement("outArgs", new XElement("arg-xml",
                        new XElement("KeyEnumState", m_KeyboardEmulation ? 1 : 0),
                        new XElement("KeyEnumLocale", m_KeyboardLocale)));
                    return S_SUCCESS;
            }

            int scannerID;
            int.TryParse((string)inArgs.Element("scannerID"), out scannerID);
            SimulatedScanner scanner = Find(scannerID);
            XElement attribList = new XElement("attrib_list");
            answer = OutArgs(scannerID, Identity(scanner), new XElement("response", new XElement("opcode", opcode), attribList));
            if (scanner == null)
                return E_INVALID_SCANNERID;

            XElement argXml = args.FirstOrDefault(a => a.Name == "arg-xml");
            switch (opcode)
            {
                case 5000: // get all attributes
                    attribList.Add(scanner.Attributes.Keys.Select(id => new XElement("attribute", id)));
                    return S_SUCCESS;
                case 5001: // get attributes
                    List<SimulatedAttribute> found = new List<SimulatedAttribute>();
                    foreach (string id in argXml.Element("attrib_list").Value.Split(','))
                    {
                        SimulatedAttribute attribute;
                        if (!scanner.Attributes.TryGetValue(int.Parse(id), out attribute))
                            return E_INVALID_ARG;
                        found.Add(attribute);
                    }
                    attribList.Add(found.Select(AttributeElement));
                    return S_SUCCESS;
                case 5002: // get next attribute
                    int after = int.Parse(argXml.Element("attrib_list").Value);
                    SimulatedAttribute next = scanner.Attributes.Values.FirstOrDefault(a => a.Id > after);
                    if (next == null)
                        return E_INVALID_ARG;
                    attribList.Add(AttributeElement(next));
                    return S_SUCCESS;
                case 2016: // set parameters
                case 5004: // set attributes
                case 5005: // store attributes
                    List<XElement> values = argXml.Descendants("attribute").ToList();
                    if (values.Any(v => !scanner.Attributes.ContainsKey((int)v.Element("id"))))
                        return E_INVALID_ARG;
                    foreach (XElement v in values)
                        scanner.Attributes[(int)v.Element("id")].Value = (string)v.Element("value");
                    return S_SUCCESS;
                case 2013: // scan disable
                case 2014: // scan enable
                    scanner.ScanEnabled = opcode == 2014;
                    return S_SUCCESS;
                case 3500: // barcode mode
                case 3000: // image mode
                case 4000: // video mode
                    scanner.Mode = (short)(opcode == 3500 ? 1 : opcode == 3000 ? 2 : 3);
                    string xml = OutArgs(scanner.ID, Identity(scanner)).ToString();
                    if (m_Events.Contains(OTHER) && NotificationEvent != null)
                        NotificationEvent(scanner.Mode, ref xml);
                    return S_SUCCESS;
                case 2011: // pull trigger
                    Capture(scanner);
                    return S_SUCCESS;
                case 5016: // firmware update from a .DAT file
                case 5017: // firmware update from a plug-in
                case 5018: // tunneled firmware update
                    return UpdateFirmware(scanner, args[0].Value);
            }
            return s_DeviceCommands.Contains(opcode) ? S_SUCCESS : E_INVALID_OPCODE;
        }

        /// <summary>
        /// In image mode draws a blank picture in the format that attribute 0x130 holds, in video
        /// mode a JPEG frame, and raises the image or video event with it.
        /// </summary>
        private void Capture(SimulatedScanner scanner)
        {
            if (scanner.Mode == 1)
                return;
            short format = scanner.Mode == 2 ? short.Parse(scanner.Attributes[0x130].Value) : (short)1;
            object data;
            using (Bitmap picture = new Bitmap(64, 48))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(picture))
                    graphics.Clear(Color.White);
                picture.Save(stream, format == 3 ? ImageFormat.Bmp : format == 4 ? ImageFormat.Tiff : ImageFormat.Jpeg);
                data = stream.ToArray();
            }
            int size = ((byte[])data).Length;
            string xml = OutArgs(scanner.ID, Identity(scanner)).ToString();
            if (scanner.Mode == 2 && m_Events.Contains(IMAGE) && ImageEvent != null)
                ImageEvent(1, size, format, ref data, ref xml);
            else if (scanner.Mode == 3 && m_Events.Contains(VIDEO) && VideoEvent != null)
                VideoEvent(1, size, ref data, ref xml);
        }

        /// <summary>
        /// Reads the firmware file and raises the session's stages in order through the RMD event.
        /// </summary>
        private int UpdateFirmware(SimulatedScanner scanner, string path)
        {
            if (!File.Exists(path))
                return E_FW_READ_FAILED_DATFILE;
            int size = File.ReadAllBytes(path).Length;
            int records = (size + FIRMWARE_RECORD_SIZE - 1) / FIRMWARE_RECORD_SIZE;
            XElement component = new XElement("software_component", 1);
            RaiseRMD(11, scanner, "sess_start", new XElement("maxcount", records));
            RaiseRMD(12, scanner, "dl_start", component);
            for (int record = 1; record <= records; record++)
                RaiseRMD(13, scanner, "dl_progress", component, new XElement("progress", record));
            RaiseRMD(14, scanner, "dl_end", component, new XElement("size", size));
            RaiseRMD(15, scanner, "sess_end");
            RaiseRMD(16, scanner, "sess_info");
            return S_SUCCESS;
        }

        private void RaiseRMD(short eventType, SimulatedScanner scanner, string stage, params XElement[] fields)
        {
            string xml = OutArgs(scanner.ID, new XElement(stage, Identity(scanner), fields, new XElement("status", S_SUCCESS))).ToString();
            if (m_Events.Contains(RMD) && ScanRMDEvent != null)
                ScanRMDEvent(eventType, ref xml);
        }

        private static IEnumerable<CCoreScannerClass> Listening(int eventType)
        {
            return s_Services.Where(s => s.m_Open && s.m_Events.Contains(eventType)).ToList();
        }

        private static IEnumerable<SimulatedScanner> AllScanners()
        {
            return s_Scanners.SelectMany(s => s.SelfAndAux()).ToList();
        }

        private static SimulatedScanner Find(int scannerID)
        {
            return AllScanners().FirstOrDefault(s => s.ID == scannerID);
        }

        private static XElement OutArgs(int scannerID, params object[] argXml)
        {
            return new XElement("outArgs", new XElement("scannerID", scannerID), new XElement("arg-xml", argXml));
        }

        private static XElement[] Identity(SimulatedScanner s)
        {
            return new[]
            {
                new XElement("modelnumber", s == null ? "" : s.Model),
                new XElement("serialnumber", s == null ? "" : s.SerialNumber),
                new XElement("GUID", s == null ? "" : s.GUID)
            };
        }

        private static XElement ScannerElement(SimulatedScanner s, bool withAux)
        {
            return new XElement("scanner", new XAttribute("type", s.Type),
                new XElement("scannerID", s.ID), Identity(s),
                new XElement("DoM", s.Attributes[0x217].Value),
                new XElement("firmware", s.Attributes[0x4e24].Value),
                withAux ? s.AuxScanners.Select(a => ScannerElement(a, true)) : null);
        }

        private static XElement AttributeElement(SimulatedAttribute a)
        {
            return new XElement("attribute", new XElement("id", a.Id), new XElement("datatype", a.DataType),
                new XElement("permission", a.Permission), new XElement("value", a.Value));
        }
    }
}
