/*
 * Checks for a license in two stages. The parameterless constructor creates a single static
 * DSCSecureInit4 checker and registers a key list with it through DS4656. CheckMonitor later
 * queries that shared checker under a lock and throws DMAPortException with NO_VALID_LICENSE when
 * DS5901 returns nonzero or when no checker exists. The copy constructor does nothing, so the
 * parameterless constructor must run before CheckMonitor can pass.
 */
using System;
using System.Collections.Generic;
using torneTec.Common.DSSecureInit;

namespace HILAPI.torneTec.Monitor2
{
    class Monitor
    {
        private static DSCSecureInit4 monitorChecker;
        public Monitor(Monitor mon)
        {

        }
        public Monitor()
        {
            // Only the first instance to get here sets up the checker, and later instances reuse
            // the static one.
            if (null == monitorChecker)
            {
                try
                {
                    monitorChecker = new DSCSecureInit4();
                    List<String> keyList = new List<string>();

                    keyList.Add("LICENSE_KEY_PLACEHOLDER");
                    monitorChecker.DS4656(keyList, 0);
                }
                catch (System.SystemException e)
                {
                    String s0 = e.Message;
                    throw new global::torneTec.DMAPort.DMAPortException("No valid license found", (uint)global::torneTec.DMAPort.Internal.DMAPortErrorCodes.NO_VALID_LICENSE);
                }
            }
        }

        /// <summary>
        /// Checks whether a valid license is available to access DMAPort.
        /// </summary>
        /// <exception cref="global::torneTec.DMAPort.DMAPortException">Thrown if no valid license is available.</exception>
        public void CheckMonitor()
        {
            string errMsg = "No valid license found";
            if (null != monitorChecker)
            {
                // Locking on the shared checker serializes the DS9835, DS5901 and DS0133 sequence
                // across all instances.
                lock (monitorChecker)
                {
                    monitorChecker.DS9835();
                    uint chk = monitorChecker.DS5901();

                    // Zero from DS5901 passes, and every other value fails the check.
                    if (0 != chk)
                    {
                        string s = monitorChecker.DS0133();
                        throw new global::torneTec.DMAPort.DMAPortException(errMsg, (uint)global::torneTec.DMAPort.Internal.DMAPortErrorCodes.NO_VALID_LICENSE);
                    }
                }
            }
            else
            {
                // Reached when no checker was ever created, for example when no parameterless
                // Monitor has been constructed.
                throw new global::torneTec.DMAPort.DMAPortException(errMsg, (uint)global::torneTec.DMAPort.Internal.DMAPortErrorCodes.NO_VALID_LICENSE);
            }
        }
    }
}
