/*
 * Contract for scanning a network interface for modules, with a completion event and the detected
 * list.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;


namespace Fortress.Pronect
{
    public interface IDiscovery
    {
        event EventHandler ScanComplete;
        IEnumerable<HmsModule> DetectedModules { get; }
        void Start(NetworkInterface networkInterface);
    }
}
