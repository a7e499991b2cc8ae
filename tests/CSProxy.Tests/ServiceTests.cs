/*
 * Checks the proxy and Scanner calls against the simulated device from ProxyTest, with each test
 * starting from a freshly attached device and an open proxy. Results are judged three ways: the
 * returned Status, the opcode and input XML that CCoreScannerClass records in LastOpcode and
 * LastInXml for the latest command, and the attribute values held by the simulated device.
 * LastOpcode and LastInXml hold only the latest call, so each check directly follows the call it
 * inspects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreScanner;
using CSProxy;
using Xunit;

namespace CSProxy.Tests
{
    public class ServiceTests : ProxyTest
    {
        [Fact]
        public void OpenListsEveryScannerWithItsAssetInfo_AndCloseListsNone()
        {
            List<Scanner> scanners = null;
            // The fixture has already opened the proxy, and the aux scanner appears in this flat
            // list beside its parent.
            Assert.Equal(Status.S_SUCCESS, Proxy.GetScanners(ref scanners));
            Scanner aux = scanners.Single(s => s.ID == AuxDevice.ID);
            // The asset fields map one to one onto the SimulatedScanner constructor arguments, and
            // ScannerType is taken from the first argument.
            Assert.Equal(new[] { "DS6878", "S100", "PAAACS00", "14Mar19", "CFG-A", "SNAPI" },
                new[] { Scanner.Model, Scanner.SerialNumber, Scanner.Firmware, Scanner.DOM, Scanner.ConfigName, Scanner.ScannerType });
            Assert.Equal("CFG-B", aux.ConfigName);

            Assert.Equal(Status.S_SUCCESS, Proxy.Close());
            Assert.Equal(Status.S_SUCCESS, Proxy.Open(new short[] { (short)ScannerTypes.ALL }));
            // After a close and a reopen, RefreshScanners rebuilds the list and still reports the
            // device's firmware.
            Assert.Equal(Status.S_SUCCESS, Proxy.RefreshScanners(ref scanners));
            Assert.Contains(scanners, s => s.ID == Device.ID && s.Firmware == "PAAACS00");

            Assert.Equal(Status.S_SUCCESS, Proxy.Close());
            // Once the proxy is closed, GetScanners fails and leaves the list empty instead of
            // keeping the earlier entries.
            Assert.NotEqual(Status.S_SUCCESS, Proxy.GetScanners(ref scanners));
            Assert.Empty(scanners);
        }

        [Fact]
        public void AttributesAreReadSetAndStored()
        {
            ScannerAttribute attribute;
            // Attribute 0x268 reads back the config name the device was built with, typed as a
            // string with read-write permission.
            Assert.Equal(Status.S_SUCCESS, Scanner.GetAttribute(0x268, false, out attribute));
            Assert.Equal(new object[] { 0x268, "S", "RW", "CFG-A" }, new[] { attribute.Id, attribute.Type, attribute.Permision, attribute.Value });

            ScannerAttribute[] attributes;
            Assert.Equal(Status.S_SUCCESS, Scanner.GetAttributes(new[] { 0x130, 0x217 }, false, out attributes));
            // Attribute 0x217 returns the date string given to the constructor, and 0x130 starts
            // at "1".
            Assert.Equal(new object[] { "1", "14Mar19" }, attributes.Select(a => a.Value));

            Assert.Equal(Status.S_SUCCESS, Scanner.SetAttribute(new ScannerAttribute(0x130, "B", 3), false));
            // A set is sent with the ATTR_SET opcode, and the value passed as an int reads back as
            // the string "3".
            Assert.Equal((int)ScannerMethods.ATTR_SET, CCoreScannerClass.LastOpcode);
            Scanner.GetAttribute(0x130, false, out attribute);
            Assert.Equal("3", attribute.Value);

            Assert.Equal(Status.S_SUCCESS, Scanner.SetAttributes(new[] { new ScannerAttribute(0x130, "B", 4), new ScannerAttribute(0x268, "S", "CFG-X") }, false));
            // SetAttributes changes both values in one call, and the test checks them directly on
            // the device.
            Assert.Equal(new[] { "4", "CFG-X" }, new[] { Device.Attributes[0x130].Value, Device.Attributes[0x268].Value });

            Assert.Equal(Status.S_SUCCESS, Scanner.StoreAttribute(new ScannerAttribute(0x144, "B", 1), false));
            // Store uses its own ATTR_STORE opcode, but it also changes the value on the device.
            Assert.Equal((int)ScannerMethods.ATTR_STORE, CCoreScannerClass.LastOpcode);
            Assert.Equal(Status.S_SUCCESS, Scanner.StoreAttributes(new[] { new ScannerAttribute(0x130, "B", 1) }, false));
            Assert.Equal((int)ScannerMethods.ATTR_STORE, CCoreScannerClass.LastOpcode);
            // Storing 0x130 as 1 overwrites the 4 written by SetAttributes, so both values read
            // "1".
            Assert.Equal(new[] { "1", "1" }, new[] { Device.Attributes[0x144].Value, Device.Attributes[0x130].Value });

            int[] ids;
            Assert.Equal(Status.S_SUCCESS, Scanner.GetAllAtributes(false, out ids));
            // The full list of ids comes back in ascending order.
            Assert.Equal(new[] { 0x130, 0x144, 0x217, 0x268, 0x4e24 }, ids);

            // GetNextAttribute gives the id that follows 0x130 in that list, which is 0x144 here.
            Assert.Equal(Status.S_SUCCESS, Scanner.GetNextAttribute(0x130, false, out attribute));
            Assert.Equal(0x144, attribute.Id);
        }

        [Fact]
        public void AnUnknownAttributeAnswersAnErrorAndNoAttribute()
        {
            ScannerAttribute attribute;
            // An id the device does not hold fails with E_INVALID_ARG and leaves the out attribute
            // null instead of returning an empty object.
            Assert.Equal(Status.E_INVALID_ARG, Scanner.GetAttribute(0x999, false, out attribute));
            Assert.Null(attribute);
            // Setting an unknown id is rejected in the same way.
            Assert.Equal(Status.E_INVALID_ARG, Scanner.SetAttribute(new ScannerAttribute(0x999, "B", 1), false));
        }

        [Fact]
        public void DeviceTopologyNestsTheAuxScanners()
        {
            SimulatedScanner nestedAux = new SimulatedScanner("SNAPI", "CS4070", "S300", "PAACGS00", "05May21", "CFG-C");
            AuxDevice.AuxScanners.Add(nestedAux);
            // The device is detached and attached again after the nested scanner is added, so the
            // attached tree includes it.
            CCoreScannerClass.Detach(Device.ID);
            CCoreScannerClass.Attach(Device);
            List<Scanner> topology;
            Assert.Equal(Status.S_SUCCESS, Proxy.GetDeviceTopology(out topology));
            Scanner parent = topology.Single(s => s.ID == Device.ID);
            // The topology is hierarchical: the top entry holds only its direct aux scanner, and
            // that aux scanner holds the nested one.
            Assert.Equal(new[] { AuxDevice.ID }, parent.AuxiliaryScanners.Select(s => s.ID));
            Assert.Equal("LI4278", parent.AuxiliaryScanners[0].Model);
            Assert.Equal(new[] { nestedAux.ID }, parent.AuxiliaryScanners[0].AuxiliaryScanners.Select(s => s.ID));
        }

        [Fact]
        public void KeyboardEmulationSettingsComeBackAsSet()
        {
            // Both the enabled flag and the locale must survive a set followed by a get.
            Assert.Equal(Status.S_SUCCESS, Proxy.SetKeyboardEmulationSettings(new CSKBEmulation(true, KBLocale.FRENCH)));
            CSKBEmulation settings = null;
            Assert.Equal(Status.S_SUCCESS, Proxy.GetKeyboardEmulationSettings(ref settings));
            Assert.True(settings.KBEmulationState);
            Assert.Equal(KBLocale.FRENCH, settings.KBEmulationLocale);
        }

        [Fact]
        public void DeviceActionsSendTheirOpcodeAndArguments()
        {
            // Each entry pairs a call with the opcode it must send and an argument fragment
            // expected in the input XML. The LED colours are sent as numbers, RED as 4 and YELLOW
            // as 2.
            var actions = new List<Tuple<Func<Status>, ScannerMethods, string>>
            {
                Tuple.Create<Func<Status>, ScannerMethods, string>(() => Scanner.Beep(5), ScannerMethods.DEVICE_BEEP_CONTROL, "<arg-int>5</arg-int>"),
                Tuple.Create<Func<Status>, ScannerMethods, string>(() => Scanner.LEDOn(ScannerLED.RED), ScannerMethods.DEVICE_LED_ON, "<arg-int>4</arg-int>"),
                Tuple.Create<Func<Status>, ScannerMethods, string>(() => Scanner.LEDOff(ScannerLED.YELLOW), ScannerMethods.DEVICE_LED_OFF, "<arg-int>2</arg-int>"),
                Tuple.Create<Func<Status>, ScannerMethods, string>(Scanner.AimOn, ScannerMethods.AIM_ON, ""),
                Tuple.Create<Func<Status>, ScannerMethods, string>(Scanner.AimOff, ScannerMethods.AIM_OFF, ""),
                Tuple.Create<Func<Status>, ScannerMethods, string>(Scanner.PullTrigger, ScannerMethods.DEVICE_PULL_TRIGGER, ""),
                Tuple.Create<Func<Status>, ScannerMethods, string>(Scanner.ReleaseTrigger, ScannerMethods.DEVICE_RELEASE_TRIGGER, ""),
                Tuple.Create<Func<Status>, ScannerMethods, string>(Scanner.ScanDisable, ScannerMethods.SCAN_DISABLE, ""),
                Tuple.Create<Func<Status>, ScannerMethods, string>(Scanner.ScanEnable, ScannerMethods.SCAN_ENABLE, ""),
                Tuple.Create<Func<Status>, ScannerMethods, string>(Scanner.Claim, ScannerMethods.CLAIM_DEVICE, ""),
                Tuple.Create<Func<Status>, ScannerMethods, string>(Scanner.Release, ScannerMethods.RELEASE_DEVICE, ""),
                Tuple.Create<Func<Status>, ScannerMethods, string>(Scanner.Reboot, ScannerMethods.REBOOT_SCANNER, ""),
                Tuple.Create<Func<Status>, ScannerMethods, string>(() => Scanner.SetAction(7), ScannerMethods.SET_ACTION, "<arg-int>7</arg-int>"),
                Tuple.Create<Func<Status>, ScannerMethods, string>(Scanner.AbortMacroPDF, ScannerMethods.ABORT_MACROPDF, ""),
                Tuple.Create<Func<Status>, ScannerMethods, string>(Scanner.FlushMacroPdf, ScannerMethods.FLUSH_MACROPDF, ""),
            };
            foreach (var action in actions)
            {
                Assert.Equal(Status.S_SUCCESS, action.Item1());
                Assert.Equal((int)action.Item2, CCoreScannerClass.LastOpcode);
                // Every command must name its target scanner by ID in the input XML.
                Assert.Contains("<scannerID>" + Device.ID + "</scannerID>", CCoreScannerClass.LastInXml);
                Assert.Contains(action.Item3, CCoreScannerClass.LastInXml);
            }
        }

        [Fact]
        public void ConfigurationCommandsSendTheirSettings()
        {
            // Each host mode has its own pairing string, which is sent as the first argument.
            var pairingCodes = new Dictionary<ScannerHostModes, string>
            {
                { ScannerHostModes.USB_HIDKB, "XUA-45001-3" }, { ScannerHostModes.USB_IBMHID, "XUA-45001-1" },
                { ScannerHostModes.SNAPI_WITH_IMAGING, "XUA-45001-9" }, { ScannerHostModes.SNAPI_WO_IMAGING, "XUA-45001-10" },
                { ScannerHostModes.USB_IBMTT, "XUA-45001-2" }, { ScannerHostModes.USB_OPOS, "XUA-45001-8" },
            };
            foreach (var mode in pairingCodes)
            {
                Assert.Equal(Status.S_SUCCESS, Scanner.SwitchHostMode(mode.Key, true, false));
                Assert.Equal((int)ScannerMethods.DEVICE_SWITCH_HOST_MODE, CCoreScannerClass.LastOpcode);
                // The two bools follow the pairing string in argument order and are written as
                // True and False.
                Assert.Contains("<arg-string>" + mode.Value + "</arg-string><arg-bool>True</arg-bool><arg-bool>False</arg-bool>", CCoreScannerClass.LastInXml);
            }

            Assert.Equal(Status.S_SUCCESS, Scanner.SetSerialParameters(new CSSerialSettings(BaudRate.BR19200, Parity.EVEN, DataBit.DB7, StopBit.SB2, true)));
            Assert.Equal((int)ScannerMethods.SET_SERIAL_PORT_SETTINGS, CCoreScannerClass.LastOpcode);
            // The five serial settings are joined with commas into one arg-int element, in the
            // order this string shows.
            Assert.Contains("<arg-int>19200,7,2,3,1</arg-int>", CCoreScannerClass.LastInXml);

            Assert.Equal(Status.S_SUCCESS, Scanner.SetImageFormat(ImageFormat.TIFF));
            // SetImageFormat works through attribute 0x130, and TIFF stores the value "4" there.
            Assert.Equal("4", Device.Attributes[0x130].Value);

            Assert.Equal(Status.S_SUCCESS, Scanner.EnableViewFinder(true));
            // The view finder is switched with DEVICE_SET_PARAMETERS, and the setting lands in
            // attribute 0x144 as "1".
            Assert.Equal((int)ScannerMethods.DEVICE_SET_PARAMETERS, CCoreScannerClass.LastOpcode);
            Assert.Equal("1", Device.Attributes[0x144].Value);
        }

        [Fact]
        public void GetStatusMapsEveryServiceCode_AndAnUnknownOneToNotOpen()
        {
            // Every defined status code must map back to itself, except N_NULL, which is left out
            // of the round trip.
            foreach (Status status in Enum.GetValues(typeof(Status)))
            {
                if (status != Status.N_NULL)
                    Assert.Equal(status, CoreScannerProxy.GetStatus((int)status));
            }
            // Codes with no matching Status, such as 1 and 999, fall back to S_NOT_OPEN.
            Assert.Equal(Status.S_NOT_OPEN, CoreScannerProxy.GetStatus(1));
            Assert.Equal(Status.S_NOT_OPEN, CoreScannerProxy.GetStatus(999));
        }

        [Fact]
        public void ACommandBeforeOpenAnswersNotOpen_AndAnUnknownScannerInvalidScannerID()
        {
            // While the proxy is open, an ID that no attached device has fails with
            // E_INVALID_SCANNERID, for both commands and attribute reads.
            Assert.Equal(Status.E_INVALID_SCANNERID, new Scanner { ID = 9999 }.Beep(1));
            ScannerAttribute attribute;
            Assert.Equal(Status.E_INVALID_SCANNERID, new Scanner { ID = 9999 }.GetAttribute(0x130, false, out attribute));

            Proxy.Close();
            // After Close, the not-open check applies even to a known scanner, and the out
            // attribute stays null. Dispose then closes the proxy a second time.
            Assert.Equal(Status.S_NOT_OPEN, Scanner.Beep(1));
            Assert.Equal(Status.S_NOT_OPEN, Scanner.GetAttribute(0x130, false, out attribute));
            Assert.Null(attribute);
        }
    }
}
