using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using DsNClibAccess;

namespace torneTec.DMAPort.Internal
{
    public partial class DMAPort : Interfaces.IDMAPort, IDisposable
    {
        #region private member
        private enum PlatformType
        {
            PHS_BUS,
            SCALEXIO,
            NO_TYPE
        }
        private PlatformType platformType;
        private bool bIsSCALEXIO;
        private bool bIsMP;

        private List<string> m_platformIdentifierList;

        private unsafe DsCDTAApplication* Application;
        private unsafe DsCDTAApplConfiguration* applConfig;

        private unsafe IDsClibAccessManagement* m_pClibAccessMng;
        private List<uint> m_ClibPfmAccessIndexMap;
        private unsafe IDsClibAccess** m_ppClibPfmAccess;
        /// <summary>
        /// This maps a platform identifier or submodel name to its local board index. Keys are
        /// case-sensitive under the default comparer.
        /// </summary>
        private Dictionary<string, uint> m_dictPlatformIdentifierIndex;
        private List<int> m_boardProcIndexMap;
        #endregion


        /// <summary>
        /// Constructor of the Dma port class.
        /// </summary>
        /// <remarks>
        /// Checks for a valid license before the instance is initialized.
        /// </remarks>
        public unsafe DMAPort()
        {
            // The check runs before any field is set, so a failed license check throws before the
            // instance is ever initialized. The inner Monitor() performs the one-time setup of the
            // shared checker; the outer one is built through the constructor that does nothing.
            HILAPI.torneTec.Monitor2.Monitor vcMonitor = new HILAPI.torneTec.Monitor2.Monitor(new HILAPI.torneTec.Monitor2.Monitor());
            // This throws DMAPortException with NO_VALID_LICENSE when the checker is missing or
            // reports a nonzero status.
            vcMonitor.CheckMonitor();

            // The instance starts with no platform type and null native pointers. The platform
            // flag starts set and the MP flag starts cleared.
            platformType = PlatformType.NO_TYPE;
            Application = null;
            applConfig = null;
            bIsSCALEXIO = true;
            bIsMP = false;
            // The lookup collections start empty, so GetBoardIndex throws for every identifier
            // until entries are added.
            m_dictPlatformIdentifierIndex = new Dictionary<string, uint>();
            m_platformIdentifierList = new List<string>();
            m_ClibPfmAccessIndexMap = new List<uint>();
            m_boardProcIndexMap = new List<int>();
        }

        /// <summary>
        /// Releases the unmanaged resources of the Dma port class.
        /// </summary>
        private void DestroyUnmanaged()
        {
            this.DisposeUnmanagedResources();
        }

        /// <summary>
        /// Releases the unmanaged resources and suppresses finalization.
        /// </summary>
        private void DestroyUnmanagedAndSuppressFinalize()
        {
            this.DisposeUnmanagedResources();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Close is the same as Dispose and follows the same release path.
        /// </summary>
        public void Close()
        {
            this.Dispose();
        }

        public void DisposeManagedResources()
        {

        }

        /// <summary>
        /// Returns the local board index of a platform identifier or submodel name.
        /// </summary>
        /// <param name="Identifier">Platform Identifier or SubModel name.</param>
        /// <returns>Returns the local board index.</returns>
        public virtual uint GetBoardIndex(string Identifier)
        {
            // An identifier that is not in the map always throws instead of returning a default
            // index. A null identifier makes the dictionary throw ArgumentNullException.
            if (m_dictPlatformIdentifierIndex.ContainsKey(Identifier))
            {
                return m_dictPlatformIdentifierIndex[Identifier];
            }
            else
            {
                // The message carries the requested identifier so the caller can see which name
                // failed.
                throw new DMAPortException("DMAPort::BoardIndex : Failed to find board index to the platform identifier / submodel name - " + Identifier + "\n");
            }

        }

        /// <summary>
        /// Returns the retained error messages.
        /// </summary>
        /// <returns>Returns all the retained messages.</returns>
        public virtual List<string> GetMessages()
        {
            // Callers always get NotImplementedException here.
            throw new NotImplementedException("torneTec.DMAPort.Internal.GetMessages() : Not implemented!");
        }


        #region Dispose Codes

        /// <summary>
        /// Releases the native state of the port and leaves its pointers null, as the constructor
        /// does. A second call finds them null and does nothing.
        /// </summary>
        private unsafe void DisposeUnmanagedResources()
        {
            Application = null;
            applConfig = null;
            m_pClibAccessMng = null;
            m_ppClibPfmAccess = null;
        }

        /// <summary>
        /// This attribute lets corrupted-state exceptions raised while native resources are
        /// released reach handlers in this method.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches release unmanaged resources. The flag only decides whether
            // finalization is suppressed here.
            if (disposing)
            {
                DisposeUnmanagedResources();
                GC.SuppressFinalize(this);
            }
            else
            {
                DisposeUnmanagedResources();
            }
        }

        public void Dispose()
        {
            // Dispose of unmanaged resources.
            this.Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
