/*
 * Runs CSProxy from start to finish against the simulated service. It plugs in a cradle that
 * carries an aux scanner, plus an imager, then opens the proxy and prints every scanner it lists.
 * It subscribes to barcode and PnP events and then drives a decode, a read-write-read of attribute
 * 0x130 and a beep. Last, it unplugs the cradle and closes the proxy.
 */
using System;
using System.Collections.Generic;
using CoreScanner;
using CSProxy;

namespace Example
{
    /// <summary>
    /// Uses CSProxy as a client does, against the stand-in scanner service in stubs/CoreScanner.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // The stand-in's device side plugs in two scanners; the cradle carries an aux scanner.
            SimulatedScanner cradle = new SimulatedScanner("SNAPI", "CR0078", "C1001", "CAACAS00", "12Jun19", "CRADLE");
            cradle.AuxScanners.Add(new SimulatedScanner("SNAPI", "LI4278", "L2002", "PAABLS00", "03Mar20", "LINEAR"));
            SimulatedScanner imager = new SimulatedScanner("SNAPI", "DS4608", "D3003", "PAAFGS00", "21Sep21", "IMAGER");
            CCoreScannerClass.Attach(cradle);
            CCoreScannerClass.Attach(imager);

            CoreScannerProxy proxy = CoreScannerProxy.Instance;
            List<Scanner> scanners = null;
            Console.WriteLine("Open: {0}", proxy.OpenAndGetScanners(new short[] { (short)ScannerTypes.ALL }, ref scanners));
            foreach (Scanner s in scanners)
            {
                Console.WriteLine("Scanner {0}: model {1}, serial {2}, firmware {3}, DoM {4}, config {5}",
                    s.ID, s.Model, s.SerialNumber, s.Firmware, s.DOM, s.ConfigName);
            }

            proxy.BarcodeEvent += b => Console.WriteLine("Barcode: {0} ({1}) from scanner {2}", b.Data, b.Symbology, b.ReceivingScanner.ID);
            proxy.PnPEvent += (state, s) => Console.WriteLine("PnP: scanner {0} ({1}) {2}", s.ID, s.Model, state);

            CCoreScannerClass.Decode(imager.ID, (int)Symbology.EAN13, "5012345678900");

            Scanner scanner = scanners.Find(s => s.ID == imager.ID);
            ScannerAttribute attribute;
            scanner.GetAttribute(0x130, false, out attribute);
            Console.WriteLine("Attribute 0x130: {0}", attribute.Value);
            Console.WriteLine("Set 0x130 to 3: {0}", scanner.SetAttribute(new ScannerAttribute(0x130, "B", 3), false));
            scanner.GetAttribute(0x130, false, out attribute);
            Console.WriteLine("Attribute 0x130: {0}", attribute.Value);
            Console.WriteLine("Beep: {0}", scanner.Beep(1));

            // Detaching the cradle also takes its aux scanner, so the PnP handler prints a detach
            // line for both.
            CCoreScannerClass.Detach(cradle.ID);
            Console.WriteLine("Close: {0}", proxy.Close());
        }
    }
}
