/*
 * Checks that each event the simulated service raises reaches CSProxy's client events with the
 * right state, data and receiving scanner. Each test adds a handler to a proxy event and then
 * drives either the stub's static device side or a Scanner command. It asserts on what the handler
 * collected and removes the handler in finally. The stub keeps its scanners, IDs and service
 * registrations in static fields, and Proxy, Device, AuxDevice and Scanner come from the shared
 * ProxyTest base. So a test that left a handler attached or a scanner plugged in would change what
 * later tests see.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CoreScanner;
using CSProxy;
using Xunit;

namespace CSProxy.Tests
{
    public class EventTests : ProxyTest
    {
        [Fact]
        public void PnPAttachesParentThenAux_AndDetachesAuxThenParent()
        {
            var events = new List<KeyValuePair<PnPState, Scanner>>();
            PnPEventHandler handler = (state, s) => events.Add(new KeyValuePair<PnPState, Scanner>(state, s));
            Proxy.PnPEvent += handler;
            try
            {
                var parent = new SimulatedScanner("SNAPI", "DS3678", "P1", "FW1", "01Jan21", "CFG-P");
                var aux = new SimulatedScanner("SNAPI", "CR3678", "A1", "FW2", "02Jan21", "CFG-Q");
                parent.AuxScanners.Add(aux);
                CCoreScannerClass.Attach(parent);
                // Attach numbers the parent before its aux through SelfAndAux. The stub sends one
                // PnP XML holding the nested tree, and the proxy must turn it into two events,
                // parent first.
                Assert.Equal(new[] { parent.ID, aux.ID }, events.Select(e => e.Value.ID));
                Assert.All(events, e => Assert.Equal(PnPState.ATTACHED, e.Key));
                // Each value traces back to the constructor arguments, which the stub stores as
                // attributes: configuration name in 0x268, firmware in 0x4e24, DoM in 0x217.
                Assert.Equal(new[] { "CFG-P", "FW1", "01Jan21", "DS3678", "P1" },
                    new[] { events[0].Value.ConfigName, events[0].Value.Firmware, events[0].Value.DOM, events[0].Value.Model, events[0].Value.SerialNumber });
                Assert.Equal("CFG-Q", events[1].Value.ConfigName);

                events.Clear();
                CCoreScannerClass.Detach(parent.ID);
                // Detach sends the same nested tree with event type 1, and here the expected order
                // is reversed: aux first, then parent.
                Assert.Equal(new[] { aux.ID, parent.ID }, events.Select(e => e.Value.ID));
                Assert.All(events, e => Assert.Equal(PnPState.DETACHED, e.Key));
            }
            finally { Proxy.PnPEvent -= handler; }
        }

        [Fact]
        public void BarcodeCarriesLabelSymbologyAndScanner_AndNothingWhileScanningIsDisabled()
        {
            var barcodes = new List<CSBarcode>();
            BarcodeEventHandler handler = barcodes.Add;
            Proxy.BarcodeEvent += handler;
            try
            {
                // The stub sends the label as space-separated hex codes, one per character ('5'
                // becomes 0x35). So Data equal to the plain string shows the proxy decoded them,
                // and code 0x0B must map to EAN13.
                CCoreScannerClass.Decode(Device.ID, 0x0B, "5012345678900");
                CSBarcode barcode = barcodes.Single();
                Assert.Equal("5012345678900", barcode.Data);
                Assert.Equal(Symbology.EAN13, barcode.Symbology);
                Assert.Equal(Device.ID, barcode.ReceivingScanner.ID);
                Assert.Equal("CFG-A", barcode.ReceivingScanner.ConfigName);

                // ScanDisable sets the stub scanner's ScanEnabled to false, and Decode then
                // returns before raising anything. That is why the count stays at one until
                // ScanEnable.
                Scanner.ScanDisable();
                CCoreScannerClass.Decode(Device.ID, 0x0B, "1");
                Assert.Single(barcodes);
                Scanner.ScanEnable();
                CCoreScannerClass.Decode(Device.ID, 0x03, "A-1");
                Assert.Equal("A-1", barcodes.Last().Data);
            }
            finally { Proxy.BarcodeEvent -= handler; }
        }

        [Fact]
        public void ModeCommandsNotifyTheNewMode()
        {
            var notes = new List<KeyValuePair<NotificationTypes, Scanner>>();
            NotificationEventHandler handler = (type, s) => notes.Add(new KeyValuePair<NotificationTypes, Scanner>(type, s));
            Proxy.NotificatioEvent += handler;
            try
            {
                // Each mode command sets the stub's Mode to 2, 3 or 1 and raises NotificationEvent
                // with that number as its type. So the three notes must arrive as image, video,
                // barcode, in call order.
                Assert.Equal(Status.S_SUCCESS, Scanner.GoToImageMode());
                Assert.Equal(Status.S_SUCCESS, Scanner.GoToVideoMode());
                Assert.Equal(Status.S_SUCCESS, Scanner.GoToBarcodeMode());
                Assert.Equal(new[] { NotificationTypes.IMAGE_MODE, NotificationTypes.VIDEO_MODE, NotificationTypes.BARCODE_MODE }, notes.Select(n => n.Key).ToArray());
                // DS6878 is the model of the base class's Device, which Scanner addresses.
                Assert.All(notes, n => Assert.Equal("DS6878", n.Value.Model));
            }
            finally { Proxy.NotificatioEvent -= handler; }
        }

        [Fact]
        public void TriggerInImageModeSendsAnImageInTheSetFormat()
        {
            var images = new List<CSImage>();
            ImageEventHandler handler = images.Add;
            Proxy.ImageEvent += handler;
            try
            {
                // This stores 3 in attribute 0x130. In image mode the stub's Capture reads that
                // value back and saves the blank 64 by 48 picture as BMP, which RawFormat then
                // confirms.
                Scanner.SetImageFormat(ImageFormat.BMP);
                Scanner.GoToImageMode();
                Assert.Equal(Status.S_SUCCESS, Scanner.PullTrigger());
                CSImage image = images.Single();
                Assert.Equal(ImageFormat.BMP, image.Format);
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Bmp, image.Image.RawFormat);
                Assert.Equal(64, image.Image.Width);
                Assert.True(image.Size > 0);
                Assert.Equal(Device.ID, image.ReceivingScanner.ID);
            }
            finally { Proxy.ImageEvent -= handler; }
        }

        [Fact]
        public void TriggerInVideoModeSendsAFrame()
        {
            var frames = new List<CSVideo>();
            VideoEventHandler handler = frames.Add;
            Proxy.VideoEvent += handler;
            try
            {
                // Video mode ignores attribute 0x130 and always sends a JPEG frame of the same 64
                // by 48 picture, hence height 48.
                Scanner.GoToVideoMode();
                Scanner.PullTrigger();
                CSVideo video = frames.Single();
                Assert.Equal(48, video.Frame.Height);
                Assert.True(video.Size > 0);
            }
            finally { Proxy.VideoEvent -= handler; }
        }

        [Fact]
        public void FirmwareUpdateRaisesEachStageInOrder()
        {
            var stages = new List<CSFirmwareUpdateEvent>();
            FirmwareUpdateEventHandler handler = stages.Add;
            Proxy.FirmwareUpdateEvent += handler;
            string file = Path.Combine(Path.GetTempPath(), "csproxy-test-firmware.DAT");
            try
            {
                // 200 bytes in 64-byte records gives (200 + 63) / 64 = 4 records. That yields a
                // session start, a download start, four progress events, a download end, a session
                // end and session info: 9 stages in all.
                File.WriteAllBytes(file, new byte[200]);
                Assert.Equal(Status.S_SUCCESS, Scanner.UpdateFirmware(file, false));
                Assert.Equal((int)ScannerMethods.UPDATE_FIRMWARE_FROM_DAT, CCoreScannerClass.LastOpcode);
                Assert.Equal(new[] { 11, 12, 13, 13, 13, 13, 14, 15, 16 }, stages.Select(s => (int)s.EventType));
                Assert.Equal(4, stages[0].MaxRecords);
                Assert.Equal(new[] { 1, 2, 3, 4 }, stages.Where(s => s.EventType == FirmwareUpdateEventType.SCANNER_UF_DL_PROGRESS).Select(s => s.CurrentRecord));
                // Index 6 is the download end, the one stage that carries the file size.
                Assert.Equal(200, stages[6].Size);
                Assert.Equal(1, stages[1].SoftwareComponent);
                Assert.All(stages, s => Assert.Equal(Status.S_SUCCESS, s.Status));
                Assert.All(stages, s => Assert.Equal("S100", s.ReceivingScanner.SerialNumber));

                stages.Clear();
                // A Scanner built with only the aux ID still works, because the stub finds aux
                // scanners through SelfAndAux. The last stage then names the aux as receiver.
                Assert.Equal(Status.S_SUCCESS, new Scanner { ID = AuxDevice.ID }.UpdateFirmwareTunneled(file, true));
                Assert.Equal((int)ScannerMethods.TUNNELED_FIRMWARE_UPDATE, CCoreScannerClass.LastOpcode);
                Assert.Equal(9, stages.Count);
                Assert.Equal(AuxDevice.ID, stages.Last().ReceivingScanner.ID);

                stages.Clear();
                // A missing file makes the stub return E_FW_READ_FAILED_DATFILE before any stage
                // is raised. The opcode is still recorded, because Execute saves it first.
                Assert.Equal(Status.E_FW_READ_FAILED_DATFILE, Scanner.UpdateFirmware(file + ".missing.dat", false));
                Assert.Equal((int)ScannerMethods.UPDATE_FIRMWARE_FROM_DAT, CCoreScannerClass.LastOpcode);
                Assert.Empty(stages);
                Assert.Equal(Status.S_SUCCESS, Scanner.AbortUpdateFirmware());
                Assert.Equal(Status.S_SUCCESS, Scanner.LaunchNewFirmware());
                Assert.Equal((int)ScannerMethods.START_NEW_FIRMWARE, CCoreScannerClass.LastOpcode);
            }
            finally
            {
                Proxy.FirmwareUpdateEvent -= handler;
                File.Delete(file);
            }
        }

        [Fact]
        public void AsyncCommandsAnswerByCommandResponse()
        {
            var responses = new List<CSCommadResponseEvent>();
            CommandResponseEventHandler handler = responses.Add;
            Proxy.CommandResponseEvent += handler;
            try
            {
                ScannerAttribute attribute;
                ScannerAttribute[] attributes;
                int[] ids;
                // With the async flag the out value stays null. The result arrives instead through
                // CommandResponseEvent, which the stub raises only when the service is open and
                // registered for OTHER events.
                Assert.Equal(Status.S_SUCCESS, Scanner.GetAttribute(0x268, true, out attribute));
                Assert.Null(attribute);
                Scanner.GetAttributes(new[] { 0x217, 0x4e24 }, true, out attributes);
                Scanner.GetAllAtributes(true, out ids);
                Scanner.GetNextAttribute(0x268, true, out attribute);

                // GetAttributes is also expected to report ATTR_GET, so the two single-attribute
                // and multi-attribute requests look alike in the responses.
                Assert.Equal(new[] { ScannerMethods.ATTR_GET, ScannerMethods.ATTR_GET, ScannerMethods.ATTR_GETALL, ScannerMethods.ATTR_GETNEXT }, responses.Select(r => r.Method).ToArray());
                Assert.Equal("CFG-A", ((ScannerAttribute[])responses[0].Output).Single().Value);
                // The values come back in the requested order, 0x217 then 0x4e24, because the stub
                // builds the list by walking the requested IDs.
                Assert.Equal(new object[] { "14Mar19", "PAAACS00" }, ((ScannerAttribute[])responses[1].Output).Select(a => a.Value));
                // The stub gives every scanner five attributes: 0x130, 0x144, 0x217, 0x268 and
                // 0x4e24.
                Assert.Equal(5, ((int[])responses[2].Output).Length);
                // The stub's attribute table is sorted by ID, so the next one after 0x268 is
                // 0x4e24.
                Assert.Equal(0x4e24, ((ScannerAttribute)responses[3].Output).Id);
                Assert.All(responses, r => Assert.Equal(Device.ID, r.ReceivingScanner.ID));

                responses.Clear();
                // 0x999 is not in the table, so the stub returns E_INVALID_ARG. Its answer XML is
                // built before the attribute lookup, so the async path still raises a response,
                // now carrying the failure status.
                Scanner.GetAttribute(0x999, true, out attribute);
                Assert.Equal(Status.E_INVALID_ARG, responses.Single().Status);
            }
            finally { Proxy.CommandResponseEvent -= handler; }
        }

        [Fact]
        public void UnregisteredEventsStopUntilRegisteredAgain()
        {
            int barcodes = 0;
            BarcodeEventHandler handler = b => barcodes++;
            Proxy.BarcodeEvent += handler;
            try
            {
                // The 0 entry is the NONE event, which UnRegisterForEvents skips. Removing BARCODE
                // from the stub's registrations makes Listening leave this service out, so Decode
                // reaches no one.
                Assert.Equal(Status.S_SUCCESS, Proxy.UnRegisterForEvents(new short[] { (short)ScannerEvents.BARCODE, 0 }));
                CCoreScannerClass.Decode(Device.ID, 1, "X");
                Assert.Equal(0, barcodes);
                // NONE is placed first here so that the skip is checked at both ends of the array.
                Assert.Equal(Status.S_SUCCESS, Proxy.RegisterForEvents(new short[] { 0, (short)ScannerEvents.BARCODE }));
                CCoreScannerClass.Decode(Device.ID, 1, "X");
                Assert.Equal(1, barcodes);
            }
            finally { Proxy.BarcodeEvent -= handler; }
        }

        [Fact]
        public void IOEventReachesTheClient()
        {
            int signals = 0;
            IOEventHandler handler = () => signals++;
            Proxy.IOEvent += handler;
            try
            {
                // The stub passes a type and a data byte, but the client's IOEvent handler takes
                // no arguments. Only arrival is counted.
                CCoreScannerClass.RaiseIOEvent(1, 0x20);
                Assert.Equal(1, signals);
            }
            finally { Proxy.IOEvent -= handler; }
        }
    }
}
