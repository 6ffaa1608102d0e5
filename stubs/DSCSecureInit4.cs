// Stand-in: the outside licence checker, which cannot be had here. It stands for a licence server
// and always refuses: DS5901 never returns 0, whatever keys are given.
using System.Collections.Generic;

namespace torneTec.Common.DSSecureInit
{
    internal class DSCSecureInit4
    {
        private const uint NoLicenseServer = 1;

        public void DS4656(List<string> keys, int mode)
        {
        }

        public void DS9835()
        {
        }

        public uint DS5901()
        {
            return NoLicenseServer;
        }

        public string DS0133()
        {
            return "No license server is reachable";
        }
    }
}
