/*
 * Turns XML strings returned by the scanner service into the proxy's objects: scanners,
 * attributes, plug-and-play events, firmware-update events, keyboard-emulation settings and
 * command responses. Each public method parses its input with XDocument.Parse into the shared
 * m_XMLDoc field. It then walks a fixed element path, mostly outArgs/arg-xml/..., and copies
 * element text into a new or passed object. Private helpers recurse through nested scanner
 * elements to build auxiliary-scanner trees, or fill one kind of firmware or command packet.
 * Malformed XML throws from Parse, and a missing required element throws a NullReferenceException
 * when its Value is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace CSProxy
{
    internal class XMLProcessor
    {
        /// <summary>
        /// Holds the last document parsed by any method, and every public method and firmware
        /// filler overwrites it. FillGetPacket walks this field directly, so its contents only mean
        /// something within the call that set it.
        /// </summary>
        private XDocument m_XMLDoc;

        /// <summary>
        /// Expects a document whose root is scanners, with one child element per scanner, and
        /// returns one Scanner per child in document order. An empty root gives an empty list. A
        /// missing scanners root, a child node that is not an element, or a child without scannerID
        /// throws rather than being skipped. Nested aux scanners are not read here;
        /// ProcessGetDeviceTopologyXML handles those.
        /// </summary>
        internal List<Scanner> ProcessGetScannerXML(string OutXML)
        {
            List<Scanner> scannerList = new List<Scanner>();
            m_XMLDoc = XDocument.Parse(OutXML);

            // Populate first level scanners
            XElement xEl_scanners =  m_XMLDoc.Element("scanners");
            foreach (XElement xEl_scanner in xEl_scanners.Nodes())
            {
                Scanner scanner = new Scanner();
                // ScannerType comes from whichever attribute is written first on the element, not
                // from a named one. An element with no attributes throws a NullReferenceException
                // here.
                scanner.ScannerType = xEl_scanner.FirstAttribute.Value;
                int scannerID = 0;
                // scannerID must be present, but a non-numeric value does not throw: TryParse sets
                // scannerID to 0, so <scannerID>x</scannerID> yields ID 0.
                Int32.TryParse(xEl_scanner.Element("scannerID").Value, out scannerID);
                scanner.ID = scannerID;

                // GUID, serialnumber, modelnumber, firmware and DoM are optional. When one is
                // absent, the matching property keeps whatever value a new Scanner starts with.
                if ( xEl_scanner.Element("GUID") != null)
                {
                    scanner.GUID = xEl_scanner.Element("GUID").Value;
                }

                if( xEl_scanner.Element("serialnumber") != null)
                {
                    scanner.SerialNumber = xEl_scanner.Element("serialnumber").Value;
                }

                if ( xEl_scanner.Element("modelnumber") != null)
                {
                    scanner.Model = xEl_scanner.Element("modelnumber").Value;
                }

                if( xEl_scanner.Element("firmware") != null)
                {
                    scanner.Firmware = xEl_scanner.Element("firmware").Value;
                }

                if( xEl_scanner.Element("DoM") != null)
                {
                    scanner.DOM = xEl_scanner.Element("DoM").Value;
                }

                // Runs only after ID, type and every optional identity field present have been
                // copied, so it sees the full identity read from this element.
                scanner.GetAsserTrackingInfo();

                scannerList.Add(scanner);
            }

            return scannerList;
        }

        /// <summary>
        /// Fills one ScannerAttribute from the response, or sets it to null when the input is null.
        /// Every attribute element at any depth overwrites the same object, so with several
        /// attributes the last one wins. With none, the caller gets a new, unfilled
        /// ScannerAttribute. Each visited attribute needs id, datatype, value and permission
        /// children, or reading it throws.
        /// </summary>
        internal void ProcessGetAttributeXML(string OutXML, out ScannerAttribute atttibute)
        {
            if (OutXML != null)
            {
                // MDRE attributes data is returned with &#x3 prefix. In future, the method may support more than just MDRE attributes. Hence - doing this check at a generic level.
                OutXML = OutXML.Replace("&#x3;", "");

                // The Replace above must run before Parse: &#x3; refers to character U+0003, which
                // XML 1.0 forbids, so XDocument.Parse would throw an XmlException if it stayed in
                // the text.
                atttibute = new ScannerAttribute();
                m_XMLDoc = XDocument.Parse(OutXML);

                foreach (var xEl_Attribute in m_XMLDoc.Descendants("attribute"))
                {
                    int attributeID = 0;
                    // A non-numeric id becomes 0 instead of throwing.
                    Int32.TryParse(xEl_Attribute.Element("id").Value, out attributeID);
                    atttibute.Id = attributeID;
                    atttibute.Type = xEl_Attribute.Element("datatype").Value;
                    atttibute.Value = xEl_Attribute.Element("value").Value;
                    atttibute.Permision = xEl_Attribute.Element("permission").Value;
                }
            }
            else
            {
                atttibute = null;
            }
        }

        /// <summary>
        /// Builds the PnPEventScanner for a plug-and-play event from outArgs/arg-xml/scanners. Each
        /// top-level scanner element falls into one of three cases, depending on whether it has
        /// nested scanner and pnp children. A fresh object replaces s each time a case matches, so
        /// only the last matching element is returned, and null comes back when none matches. An
        /// element with pnp but no nested scanner matches no case and is skipped.
        /// </summary>
        internal PnPEventScanner ProcessPnPXML(string ppnpData, short eventType)
        {
            PnPEventScanner s = null;
            m_XMLDoc = XDocument.Parse(ppnpData);

            // Get scanners
            XElement xel_Scanners = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("scanners");
            // Populate event scanner
            foreach (XElement xEl_Scanner in xel_Scanners.Elements("scanner"))
            {
                // No nested scanners and no pnp: the lone scanner gets <pnp>1</pnp> added, so
                // PopulateEventScanner gives it the event's state instead of throwing for the
                // missing pnp.
                if (xEl_Scanner.Element("scanner") == null && xEl_Scanner.Element("pnp") == null)
                {
                    s = new PnPEventScanner();
                    AddPnPElements(xEl_Scanner);
                    PopulateEventScanner(s, xEl_Scanner, eventType);
                }
                else if (xEl_Scanner.Element("scanner") != null && xEl_Scanner.Element("pnp") == null)
                {
                    // Nested scanners but no pnp: pnp=1 is added to this element and, recursively,
                    // to every nested scanner before the tree is read, because
                    // PopulateEventScanner requires a pnp child on each scanner it visits.
                    s = new PnPEventScanner();
                    AddPnPElements(xEl_Scanner);
                    PopulateEventScannerWithAux(s, xEl_Scanner, eventType);
                }
                else if (xEl_Scanner.Element("scanner") != null && xEl_Scanner.Element("pnp") != null)
                {
                    // pnp already present: nothing is added, so each nested scanner must carry its
                    // own pnp element, or PopulateEventScanner throws when it reaches one without
                    // it.
                    s = new PnPEventScanner();
                    PopulateEventScannerWithAux(s, xEl_Scanner, eventType);
                }
            }

            // Return the object
            return s;
        }

        /// <summary>
        /// CoreScanner PNP event XML does not contain <pnp> elements to indicate scanner(s) that is/are NOT affected by PNP state change. Add those.
        /// </summary>
        /// <param name="xEl_scanner">Parent scanner element</param>
        private void AddPnPElements(XElement xEl_scanner)
        {
            // Reporting Primary scanner (auxiliary are not affected). Add <pnp> element to the primary scanner.
            xEl_scanner.Add(new XElement("pnp", 1));

            // Indicate aux scanners that are NOT affecetd by PNP state change.
            if (xEl_scanner.Elements("scanner") != null)
            {
                // Recursion adds <pnp>1</pnp> to nested scanners at any depth. The new element is
                // appended after existing children, and Element("pnp") later returns the first pnp
                // child, so an element that already had one keeps its own value.
                foreach (XElement xEl in xEl_scanner.Elements("scanner"))
                {
                    AddPnPElements(xEl);
                }
            }
        }

        /// <summary>
        /// Fills s from this element, then appends one PnPEventScanner to s.PnPAuxiliaryScanners
        /// per direct nested scanner and recurses, so the object tree mirrors the XML nesting. The
        /// list must already exist, since this method never creates it.
        /// </summary>
        private void PopulateEventScannerWithAux(PnPEventScanner s, XElement xEl_scanner, short eventType)
        {
            // Populate primary scanner
            PopulateEventScanner(s, xEl_scanner, eventType);
            if (xEl_scanner.Elements("scanner") != null)
            {
                // auxScannerCounter is the index of the object just added, which holds only if
                // PnPAuxiliaryScanners is empty on entry. For the second child, Add places the
                // object at index 1 and the counter reads 1 before incrementing.
                int auxScannerCounter = 0;
                foreach (XElement xEl_aux_scanner in xEl_scanner.Elements("scanner"))
                {
                    PnPEventScanner auxScanner = new PnPEventScanner();
                    s.PnPAuxiliaryScanners.Add(auxScanner);
                    PopulateEventScannerWithAux(s.PnPAuxiliaryScanners[auxScannerCounter++], xEl_aux_scanner, eventType);
                }
            }
        }

        /// <summary>
        /// Unlike PopulateScanners, every field here is required: a scanner without scannerID,
        /// serialnumber, GUID, modelnumber or pnp throws a NullReferenceException. Firmware and DoM
        /// are not read for PnP events, and a non-numeric scannerID still becomes 0.
        /// </summary>
        private void PopulateEventScanner(PnPEventScanner s, XElement xEl_scanner, short eventType)
        {
            s.ScannerType = xEl_scanner.FirstAttribute.Value;
            int scannerID = 0;
            Int32.TryParse(xEl_scanner.Element("scannerID").Value, out scannerID);
            s.ID = scannerID;
            s.SerialNumber = xEl_scanner.Element("serialnumber").Value;
            
            s.GUID = xEl_scanner.Element("GUID").Value;
            s.Model = xEl_scanner.Element("modelnumber").Value;

            // Only the exact text 0 gets NO_CHANGE. Any other pnp text, including the 1 added by
            // AddPnPElements, takes the event's state. For eventType 2 and pnp 1, PnpState becomes
            // (PnPState)2, and the cast does not check that eventType names a defined member.
            if (xEl_scanner.Element("pnp").Value.Equals("0"))
            {
                s.PnpState = PnPState.NO_CHANGE;
            }
            else
            {
                s.PnpState = (PnPState)eventType;
            }
        }

        /// <summary>
        /// Decodes the label text of every datalabel element and joins the results in document
        /// order. Each label holds space-separated hex numbers, one per character. Convert.ToInt32
        /// with base 16 accepts an optional 0x prefix, so 0x41 0x42 decodes to AB. A token that is
        /// not valid hex throws a FormatException, and a document without datalabel gives an empty
        /// string.
        /// </summary>
        internal string ProcessBarcodeLable(string pscanData)
        {
            m_XMLDoc = XDocument.Parse(pscanData);
            string strData = "";
            foreach (var xEl_scandata in m_XMLDoc.Descendants("datalabel"))
            {
                string labelData = xEl_scandata.Value;
                var barArray = labelData.Split(' ');
                foreach (var rawBar in barArray)
                {
                    // An empty token, which Split produces for a leading, doubled or trailing
                    // space, stops decoding of the current label only. For example, 41  42 yields
                    // A, and the next datalabel is still decoded.
                    if ((rawBar == null) || ("" == rawBar))
                    {
                        break;
                    }
                    // The int is narrowed to char, so each token gives one UTF-16 code unit.
                    // Values above 0xFFFF keep only their low 16 bits unless the build turns on
                    // overflow checking.
                    strData += (char)Convert.ToInt32(rawBar, 16);
                }
            }
            return strData;
        }

        /// <summary>
        /// Returns the numeric symbology code from the datatype element. When there are several,
        /// the last one decides, and because TryParse writes 0 on failure, a non-numeric last value
        /// gives 0 even if an earlier one parsed. No datatype element also gives 0.
        /// </summary>
        internal int ProcessBarcodeSymbology(string pscanData)
        {
            int type = 0;


            m_XMLDoc = XDocument.Parse(pscanData);

            foreach (var xEl_scandata in m_XMLDoc.Descendants("datatype"))
            {
                Int32.TryParse(xEl_scandata.Value, out type);
            }
           
            return type;

        }

        /// <summary>
        /// Reads every attribute under outArgs/arg-xml/response/attrib_list into an array in
        /// document order, or sets the output to null for null input. The array is sized from the
        /// attribute elements, but the loop walks all child nodes of attrib_list, so that list must
        /// hold nothing else. An extra element would run past the array end, and a text or comment
        /// node would fail the XElement cast.
        /// </summary>
        internal void ProcessGetAttributesXML(string outXML, out ScannerAttribute[] atttibutes)
        {
            
            if (outXML != null)
            { 
           
            m_XMLDoc = XDocument.Parse(outXML);
            int count = 0;
            int size = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("response").Element("attrib_list").Elements("attribute").Count();
            atttibutes = new ScannerAttribute[size];

            foreach (XElement xEl_Attribute in m_XMLDoc.Element("outArgs").Element("arg-xml").Element("response").Element("attrib_list").Nodes())
            {
                atttibutes[count] = new ScannerAttribute();
                int attributeID = 0;
                // A non-numeric id is stored as 0.
                Int32.TryParse(xEl_Attribute.Element("id").Value, out attributeID);
                atttibutes[count].Id = attributeID;              
                atttibutes[count].Type = xEl_Attribute.Element("datatype").Value;
                atttibutes[count].Value = xEl_Attribute.Element("value").Value;
                atttibutes[count].Permision = xEl_Attribute.Element("permission").Value;
                count++;
            }
            }
            else
            {
                atttibutes = null;
            }
        }

        /// <summary>
        /// Returns the text of outArgs/arg-xml/arg-string unchanged; a missing element on that path
        /// throws.
        /// </summary>
        internal string ProcessGetVersion(string outXML)
        {
            m_XMLDoc = XDocument.Parse(outXML);
            return m_XMLDoc.Element("outArgs").Element("arg-xml").Element("arg-string").Value;
        }

        /// <summary>
        /// Collects attribute IDs from a get-all response, where each attribute element holds just
        /// a number. The array is sized by attribute elements anywhere in the document but filled
        /// from the direct children of attrib_list, so the two counts must match. Null input sets
        /// ids to null.
        /// </summary>
        internal void ProcessGetAllAttributesXML(string outXML, out int[] ids)
        {
            if (outXML != null)
            {

                m_XMLDoc = XDocument.Parse(outXML);
                int size = m_XMLDoc.Descendants("attribute").Count();
                ids = new int[size];
                int count = 0;
                foreach (XElement xEl_Attribute in m_XMLDoc.Element("outArgs").Element("arg-xml").Element("response").Element("attrib_list").Nodes())
                {
                    int id = 0;
                    // Value is the element's full text, so <attribute>533</attribute> gives 533,
                    // and text that is not a number gives 0.
                    Int32.TryParse(xEl_Attribute.Value, out id);
                    ids[count] = id;
                    count++;
                }
            }
            else
            {
                ids = null;
            }
            
        }

        /// <summary>
        /// Builds the connected-scanner tree from outArgs/arg-xml/scanners. Each top-level child
        /// becomes one Scanner, and PopulateScanners recurses into its nested scanner elements to
        /// fill AuxiliaryScanners. Unlike ProcessGetScannerXML, GetAsserTrackingInfo is not called
        /// here.
        /// </summary>
        internal void ProcessGetDeviceTopologyXML(string outXML, out List<Scanner> lstScanners)
        {
            lstScanners = new List<Scanner>();
            m_XMLDoc = XDocument.Parse(outXML);
         
            foreach (XElement xEl_Scanner in m_XMLDoc.Element("outArgs").Element("arg-xml").Element("scanners").Nodes())
            {
                Scanner scnNewScanner = new Scanner();
                PopulateScanners(xEl_Scanner, scnNewScanner);
                lstScanners.Add(scnNewScanner);                
            }
        }

        /// <summary>
        /// Copies the identity fields of one scanner element with the same rules as
        /// ProcessGetScannerXML: the first attribute gives the type, scannerID is required and
        /// becomes 0 when non-numeric, and the other fields are optional.
        /// </summary>
        private static void PopulateScanners(XElement xEl_scanner, Scanner scnNewScanner )
        {
            scnNewScanner.ScannerType = xEl_scanner.FirstAttribute.Value;
            int scannerID = 0;
            Int32.TryParse(xEl_scanner.Element("scannerID").Value, out scannerID);
            scnNewScanner.ID = scannerID;
            
            
            if( xEl_scanner.Element("GUID") != null)
            {
                scnNewScanner.GUID = xEl_scanner.Element("GUID").Value;
            }

            if( xEl_scanner.Element("serialnumber")!= null)
            {
                scnNewScanner.SerialNumber = xEl_scanner.Element("serialnumber").Value;
            }

            if( xEl_scanner.Element("modelnumber") != null)
            {
                scnNewScanner.Model = xEl_scanner.Element("modelnumber").Value;
            }

            if( xEl_scanner.Element("firmware") != null)
            {
                scnNewScanner.Firmware = xEl_scanner.Element("firmware").Value;
            }

            if( xEl_scanner.Element("DoM") != null)
            {
                scnNewScanner.DOM = xEl_scanner.Element("DoM").Value;
            }
           

            // Populate auxiliary scanners


            if ( xEl_scanner.Elements("scanner") != null)
            {
                // Elements returns an empty sequence rather than null, so this block always runs.
                // A scanner without nested ones still gets a new, empty AuxiliaryScanners list,
                // and any list set earlier is replaced.
                scnNewScanner.AuxiliaryScanners = new List<Scanner>();
                // scannerCounter is the index of the Scanner just added, which lines up because
                // the list was created empty just above.
                int scannerCounter = 0;
                // Only direct children are taken here; each one is populated recursively, so
                // deeper aux scanners sit under their own parent.
                foreach (XElement xEl_aux_scanner in xEl_scanner.Elements("scanner"))
                {
                    Scanner auxScanner = new Scanner();
                    scnNewScanner.AuxiliaryScanners.Add(auxScanner);
                    PopulateScanners(xEl_aux_scanner, scnNewScanner.AuxiliaryScanners[scannerCounter++]);
                }
            }

        }

        /// <summary>
        /// Reads the scanner identity from an image event: the ID sits under outArgs, while model,
        /// serial and GUID sit directly under arg-xml, and all four are required. ScannerType is
        /// set to SNAPI whatever the XML contains. GetAsserTrackingInfo runs once the fields are
        /// set.
        /// </summary>
        internal Scanner ProcessImageXML(string pScannerData)
        {
            Scanner scnScanner = new Scanner();
            m_XMLDoc = XDocument.Parse(pScannerData);
            int scannerID;
            Int32.TryParse(m_XMLDoc.Element("outArgs").Element("scannerID").Value, out scannerID);
            scnScanner.ID = scannerID;
            scnScanner.Model = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("modelnumber").Value;
            scnScanner.SerialNumber = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("serialnumber").Value;
            scnScanner.GUID = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("GUID").Value;
            scnScanner.ScannerType = "SNAPI";
            scnScanner.GetAsserTrackingInfo(); 
            return scnScanner;
        }

        /// <summary>
        /// Same as ProcessImageXML, except the identity sits in arg-xml/scandata and ScannerType is
        /// left unset. The label and symbology are not read here; ProcessBarcodeLable and
        /// ProcessBarcodeSymbology parse those separately.
        /// </summary>
        internal Scanner ProcessBarcodeXML(string pscanData)
        {
            Scanner scnScanner = new Scanner();
            m_XMLDoc = XDocument.Parse(pscanData);

            // Get the scanner ID
            int scannerID;
            Int32.TryParse(m_XMLDoc.Element("outArgs").Element("scannerID").Value, out scannerID);
            scnScanner.ID = scannerID;

            scnScanner.Model = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("scandata").Element("modelnumber").Value;
            scnScanner.SerialNumber = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("scandata").Element("serialnumber").Value;
            scnScanner.GUID = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("scandata").Element("GUID").Value;

            scnScanner.GetAsserTrackingInfo();
           
            return scnScanner;
        }

        /// <summary>
        /// Replaces kBEmulation with a new CSKBEmulation built from the KeyEnumState and
        /// KeyEnumLocale elements. The caller's reference is swapped rather than the old object
        /// edited.
        /// </summary>
        internal void ProcessKBEmulatorSettings(string outXML, ref CSKBEmulation kBEmulation)
        {
            m_XMLDoc = XDocument.Parse(outXML);
            bool asActive = false;
            // Only the exact text 1 turns emulation on; 0, true or any other text leaves it off.
            if(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("KeyEnumState").Value.Equals("1"))
            {
                asActive = true;
            }

            // Unlike the TryParse calls elsewhere, Convert.ToInt32 throws a FormatException on
            // non-numeric locale text. The cast to KBLocale accepts any integer, whether or not it
            // is a defined member.
            KBLocale kbLocale = (KBLocale)Convert.ToInt32(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("KeyEnumLocale").Value);
            kBEmulation = new CSKBEmulation(asActive, kbLocale);
        }

        /// <summary>
        /// Maps the raw event code to a FirmwareUpdateEventType and hands the XML to the filler for
        /// that event. Each filler reads a differently named section under arg-xml. An event code
        /// that matches no case returns an event with default fields and leaves prmdData unparsed.
        /// </summary>
        internal CSFirmwareUpdateEvent ProcessFirmwareUpdateEvent(short eventType, string prmdData)
        {
            CSFirmwareUpdateEvent fwEvent = new CSFirmwareUpdateEvent();
            switch (eventType)
            {
                case (short)FirmwareUpdateEventType.SCANNER_UF_DL_END:
                    fwEvent.EventType = FirmwareUpdateEventType.SCANNER_UF_DL_END;
                    FillDlEndPacket(prmdData, ref fwEvent);
                    break;

                case (short)FirmwareUpdateEventType.SCANNER_UF_DL_PROGRESS:
                    fwEvent.EventType = FirmwareUpdateEventType.SCANNER_UF_DL_PROGRESS;
                    FillDlProgressPacket(prmdData, ref fwEvent);
                    break;

                case (short)FirmwareUpdateEventType.SCANNER_UF_DL_START:
                    fwEvent.EventType = FirmwareUpdateEventType.SCANNER_UF_DL_START;
                    FillDlStartPacket(prmdData, ref fwEvent);
                    break;

                case (short)FirmwareUpdateEventType.SCANNER_UF_SESS_END:
                    fwEvent.EventType = FirmwareUpdateEventType.SCANNER_UF_SESS_END;
                    FillSesEndtPacket(prmdData, ref fwEvent);
                    break;

                case (short)FirmwareUpdateEventType.SCANNER_UF_SESS_START:
                    fwEvent.EventType = FirmwareUpdateEventType.SCANNER_UF_SESS_START;
                    FillSesStartPacket(prmdData, ref fwEvent);
                    break;

                case (short)FirmwareUpdateEventType.SCANNER_UF_STATUS:
                    fwEvent.EventType = FirmwareUpdateEventType.SCANNER_UF_STATUS;
                    FillStatusPacket(prmdData, ref fwEvent);
                    break;
            }

            return fwEvent;
        }

        /// <summary>
        /// Status events carry their data in sess_info. The whole block, status included, is
        /// skipped when scannerID is not an integer, so the event keeps the scanner and status it
        /// was created with.
        /// </summary>
        private void FillStatusPacket(string prmdData, ref CSFirmwareUpdateEvent fwEvent)
        {
            m_XMLDoc = XDocument.Parse(prmdData);
            int scannerID;
           
            bool isSucceded = Int32.TryParse(m_XMLDoc.Element("outArgs").Element("scannerID").Value, out scannerID);
            if(isSucceded)
            {
                fwEvent.ReceivingScanner.ID = scannerID;
                fwEvent.ReceivingScanner.Model = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("sess_info").Element("modelnumber").Value;
                fwEvent.ReceivingScanner.SerialNumber = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("sess_info").Element("serialnumber").Value;
                fwEvent.ReceivingScanner.GUID = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("sess_info").Element("GUID").Value;
                // CoreScannerProxy.GetStatus turns the numeric status into the proxy's status
                // value; non-numeric status text throws a FormatException first.
                fwEvent.Status = CoreScannerProxy.GetStatus(Convert.ToInt32(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("sess_info").Element("status").Value));            
            
            }
        }

        /// <summary>
        /// Session start data lives in sess_start, and maxcount becomes MaxRecords. As in every
        /// filler here, a non-integer scannerID skips all fields.
        /// </summary>
        private void FillSesStartPacket(string prmdData, ref CSFirmwareUpdateEvent fwEvent)
        {
            m_XMLDoc = XDocument.Parse(prmdData);
            int scannerID;

            bool isSucceded = Int32.TryParse(m_XMLDoc.Element("outArgs").Element("scannerID").Value, out scannerID);
            if (isSucceded)
            {
                fwEvent.ReceivingScanner.ID = scannerID;
                fwEvent.ReceivingScanner.Model = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("sess_start").Element("modelnumber").Value;
                fwEvent.ReceivingScanner.SerialNumber = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("sess_start").Element("serialnumber").Value;
                fwEvent.ReceivingScanner.GUID = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("sess_start").Element("GUID").Value;
                fwEvent.MaxRecords = Convert.ToInt32(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("sess_start").Element("maxcount").Value);
                fwEvent.Status = CoreScannerProxy.GetStatus(Convert.ToInt32(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("sess_start").Element("status").Value)); 
            }
        }

        /// <summary>
        /// Session end data lives in sess_end and carries only identity and status.
        /// </summary>
        private void FillSesEndtPacket(string prmdData, ref CSFirmwareUpdateEvent fwEvent)
        {
            m_XMLDoc = XDocument.Parse(prmdData);
            int scannerID;

            bool isSucceded = Int32.TryParse(m_XMLDoc.Element("outArgs").Element("scannerID").Value, out scannerID);
            if (isSucceded)
            {
                fwEvent.ReceivingScanner.ID = scannerID;
                fwEvent.ReceivingScanner.Model = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("sess_end").Element("modelnumber").Value;
                fwEvent.ReceivingScanner.SerialNumber = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("sess_end").Element("serialnumber").Value;
                fwEvent.ReceivingScanner.GUID = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("sess_end").Element("GUID").Value;
                fwEvent.Status = CoreScannerProxy.GetStatus(Convert.ToInt32(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("sess_end").Element("status").Value)); 
            }
        }

        /// <summary>
        /// Download start data lives in dl_start and adds software_component as SoftwareComponent.
        /// </summary>
        private void FillDlStartPacket(string prmdData, ref CSFirmwareUpdateEvent fwEvent)
        {
            m_XMLDoc = XDocument.Parse(prmdData);
            int scannerID;

            bool isSucceded = Int32.TryParse(m_XMLDoc.Element("outArgs").Element("scannerID").Value, out scannerID);
            if (isSucceded)
            {
                fwEvent.ReceivingScanner.ID = scannerID;
                fwEvent.ReceivingScanner.Model = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_start").Element("modelnumber").Value;
                fwEvent.ReceivingScanner.SerialNumber = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_start").Element("serialnumber").Value;
                fwEvent.ReceivingScanner.GUID = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_start").Element("GUID").Value;
                fwEvent.SoftwareComponent = Convert.ToInt32(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_start").Element("software_component").Value);
                fwEvent.Status = CoreScannerProxy.GetStatus(Convert.ToInt32(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_start").Element("status").Value)); 
            }
        }

        /// <summary>
        /// Download progress data lives in dl_progress, and progress is stored as CurrentRecord.
        /// </summary>
        private void FillDlProgressPacket(string prmdData, ref CSFirmwareUpdateEvent fwEvent)
        {
            m_XMLDoc = XDocument.Parse(prmdData);
            int scannerID;

            bool isSucceded = Int32.TryParse(m_XMLDoc.Element("outArgs").Element("scannerID").Value, out scannerID);
            if (isSucceded)
            {
                fwEvent.ReceivingScanner.ID = scannerID;
                fwEvent.ReceivingScanner.Model = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_progress").Element("modelnumber").Value;
                fwEvent.ReceivingScanner.SerialNumber = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_progress").Element("serialnumber").Value;
                fwEvent.ReceivingScanner.GUID = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_progress").Element("GUID").Value;
                fwEvent.SoftwareComponent = Convert.ToInt32(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_progress").Element("software_component").Value);
                fwEvent.CurrentRecord = Convert.ToInt32(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_progress").Element("progress").Value);
                fwEvent.Status = CoreScannerProxy.GetStatus(Convert.ToInt32(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_progress").Element("status").Value)); 
            }
        }

        /// <summary>
        /// Download end data lives in dl_end, and size becomes Size. software_component, size and
        /// status go through Convert.ToInt32, so non-numeric text throws.
        /// </summary>
        private void FillDlEndPacket(string prmdData, ref CSFirmwareUpdateEvent fwEvent)
        {
            m_XMLDoc = XDocument.Parse(prmdData);
            int scannerID;

            bool isSucceded = Int32.TryParse(m_XMLDoc.Element("outArgs").Element("scannerID").Value, out scannerID);
            if (isSucceded)
            {
                fwEvent.ReceivingScanner.ID = scannerID;
                fwEvent.ReceivingScanner.Model = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_end").Element("modelnumber").Value;
                fwEvent.ReceivingScanner.SerialNumber = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_end").Element("serialnumber").Value;
                fwEvent.ReceivingScanner.GUID = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_end").Element("GUID").Value;
                fwEvent.SoftwareComponent = Convert.ToInt32(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_end").Element("software_component").Value);
                fwEvent.Size = Convert.ToInt32(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_end").Element("size").Value);
                fwEvent.Status = CoreScannerProxy.GetStatus(Convert.ToInt32(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("dl_end").Element("status").Value));             
            }
        }

        /// <summary>
        /// Status comes from the status parameter, not the XML, so it is set even when scannerID or
        /// opcode fail to parse. The receiving scanner's identity is filled only when scannerID
        /// parses. The opcode in response decides how the attribute list becomes Output; an
        /// unparsable or unlisted opcode leaves Method and Output unset.
        /// </summary>
        internal CSCommadResponseEvent ProcessCommadResponseEvent(short status, string prspData)
        {
            CSCommadResponseEvent commandResponse = new CSCommadResponseEvent();
            commandResponse.Status = CoreScannerProxy.GetStatus(status);

            m_XMLDoc = XDocument.Parse(prspData);

            int scannerID;
            bool isSucceded = Int32.TryParse(m_XMLDoc.Element("outArgs").Element("scannerID").Value, out scannerID);
            if (isSucceded)
            {
                commandResponse.ReceivingScanner.ID = scannerID;
                commandResponse.ReceivingScanner.Model = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("modelnumber").Value;
                commandResponse.ReceivingScanner.SerialNumber = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("serialnumber").Value;
                commandResponse.ReceivingScanner.GUID = m_XMLDoc.Element("outArgs").Element("arg-xml").Element("GUID").Value;
            }

            int opcode;
            if (Int32.TryParse(m_XMLDoc.Element("outArgs").Element("arg-xml").Element("response").Element("opcode").Value, out opcode))
            {
                switch (opcode)
                {
                    case (int)ScannerMethods.ATTR_GETALL:
                        commandResponse.Method = ScannerMethods.ATTR_GETALL;
                        // The array size counts attribute elements anywhere in the document, while
                        // FillGetAllPacket walks only the child nodes of attrib_list.
                        int numberOfAttributes = m_XMLDoc.Descendants("attribute").Count();
                        FillGetAllPacket(ref commandResponse, m_XMLDoc.Element("outArgs")
                                                                      .Element("arg-xml")
                                                                      .Element("response")
                                                                      .Element("attrib_list")
                                                                      .Nodes(),
                                                                       numberOfAttributes);
                        break;

                    case (int)ScannerMethods.ATTR_GET:
                        commandResponse.Method = ScannerMethods.ATTR_GET;
                        // Only direct attribute children of attrib_list are counted here. This
                        // matches the nodes FillGetPacket walks as long as attrib_list holds no
                        // other children.
                        numberOfAttributes = m_XMLDoc.Element("outArgs")
                                                     .Element("arg-xml")
                                                     .Element("response")
                                                     .Element("attrib_list")
                                                     .Elements("attribute")
                                                     .Count();

                        FillGetPacket(ref commandResponse, m_XMLDoc.Element("outArgs")
                                                                      .Element("arg-xml")
                                                                      .Element("response")
                                                                      .Element("attrib_list")
                                                                      .Nodes(),
                                                                       numberOfAttributes);
                        break;

                    case (int)ScannerMethods.ATTR_GETNEXT:
                        commandResponse.Method = ScannerMethods.ATTR_GETNEXT;
                        // GETNEXT produces a single ScannerAttribute as Output, not an array.
                        FillGetNextPacket(ref commandResponse, m_XMLDoc.Descendants("attribute"));
                        break;

                }
            }

            return commandResponse;
        }

        /// <summary>
        /// Every attribute element is read into the same object, so the last one decides. With
        /// none, Output is a new, unfilled ScannerAttribute.
        /// </summary>
        private void FillGetNextPacket(ref CSCommadResponseEvent commandResponse, IEnumerable<XElement> iEnumerable)
        {
             ScannerAttribute attribute = new ScannerAttribute();
             foreach (XElement xEl_Attribute in iEnumerable)
             {
                 int attributeID = 0;
                 Int32.TryParse(xEl_Attribute.Element("id").Value, out attributeID);
                 attribute.Id = attributeID;
                 attribute.Type = xEl_Attribute.Element("datatype").Value;
                 attribute.Value = xEl_Attribute.Element("value").Value;
                 attribute.Permision = xEl_Attribute.Element("permission").Value;
             }
             commandResponse.Output = attribute;
        }

        /// <summary>
        /// Walks attrib_list in m_XMLDoc, so it must run while that field still holds the response
        /// ProcessCommadResponseEvent just parsed. Each child must be an element with id, datatype,
        /// value and permission. The array is sized by the caller's count, and a non-numeric id
        /// becomes 0.
        /// </summary>
        private void FillGetPacket(ref CSCommadResponseEvent commandResponse, IEnumerable<XNode> iEnumerable, int numberOfAttributes)
        {
            int count = 0;
            ScannerAttribute[] atttibutes = new ScannerAttribute[numberOfAttributes];

            foreach (XElement xEl_Attribute in m_XMLDoc.Element("outArgs").Element("arg-xml").Element("response").Element("attrib_list").Nodes())
            {
                atttibutes[count] = new ScannerAttribute();
                int attributeID = 0;
                Int32.TryParse(xEl_Attribute.Element("id").Value, out attributeID);
                atttibutes[count].Id = attributeID;
                atttibutes[count].Type = xEl_Attribute.Element("datatype").Value;
                atttibutes[count].Value = xEl_Attribute.Element("value").Value;
                atttibutes[count].Permision = xEl_Attribute.Element("permission").Value;
                count++;
            }

            commandResponse.Output = atttibutes;
        }

        /// <summary>
        /// Each node is cast to XElement and its whole text parsed as an ID, so
        /// &lt;attribute&gt;533&lt;/attribute&gt; stores 533 and text that is not a number stores
        /// 0. More nodes than size throws an IndexOutOfRangeException, and fewer leave trailing
        /// zeros.
        /// </summary>
        private void FillGetAllPacket(ref CSCommadResponseEvent commandResponse, IEnumerable<XNode> iEnumerable, int size)
        {
            int[] ids = new int[size];
            int count = 0;
            foreach (XElement xEl_Attribute in iEnumerable)
            {
                int id = 0;
                Int32.TryParse(xEl_Attribute.Value, out id);
                ids[count++] = id;
            }
            commandResponse.Output = ids;

        }
    }
}
