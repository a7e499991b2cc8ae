/*
 * Builds the per-test fixture: a simulated scanner with one aux scanner is attached to
 * CCoreScannerClass, the shared proxy is opened for all scanner types, and Dispose detaches the
 * device and closes the proxy.
 */
using System;
using System.Collections.Generic;
using CoreScanner;
using CSProxy;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CSProxy.Tests
{
    /// <summary>
    /// Each test gets a freshly attached scanner with one aux scanner, and an open proxy that is
    /// registered for every event.
    /// </summary>
    public abstract class ProxyTest : IDisposable
    {
        /// <summary>
        /// Every test uses the same singleton proxy, which is why parallel test runs are disabled
        /// for the assembly.
        /// </summary>
        protected readonly CoreScannerProxy Proxy = CoreScannerProxy.Instance;
        protected readonly SimulatedScanner Device;
        protected readonly SimulatedScanner AuxDevice;
        protected readonly Scanner Scanner;

        protected ProxyTest()
        {
            Device = new SimulatedScanner("SNAPI", "DS6878", "S100", "PAAACS00", "14Mar19", "CFG-A");
            AuxDevice = new SimulatedScanner("SNAPI", "LI4278", "S200", "PAABLS00", "02Feb20", "CFG-B");
            // The aux scanner is added before Attach so that it is part of the device when it is
            // attached.
            Device.AuxScanners.Add(AuxDevice);
            CCoreScannerClass.Attach(Device);
            List<Scanner> scanners = null;
            Assert.Equal(Status.S_SUCCESS, Proxy.OpenAndGetScanners(new short[] { (short)ScannerTypes.ALL }, ref scanners));
            Scanner = scanners.Find(s => s.ID == Device.ID);
        }

        public void Dispose()
        {
            CCoreScannerClass.Detach(Device.ID);
            Proxy.Close();
        }
    }
}
