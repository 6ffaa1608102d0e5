/*
 * Runs registered cleanup handlers when the AppDomain unloads or the process exits. The static
 * constructor creates the lock and then the single instance, whose constructor subscribes
 * SingletonDomainUnload to both events. AddHandler pushes handlers onto the inherited Stack under
 * the lock. The unload callback then enumerates that stack under the same lock, so handlers run
 * most-recently-added first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Collections;
using System.Threading;

namespace b
{
    internal class ModuleUninitializer : Stack
    {
        private static object @lock;

        internal static ModuleUninitializer _ModuleUninitializer;

        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            // Marks the following try/finally as a constrained execution region, so the finally
            // that releases the lock is prepared in advance.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                // lockTaken records whether the lock was really taken, so Exit is called only
                // in that case.
                Monitor.Enter(@lock, ref lockTaken);
                // Prepares the delegate now, so invoking it during shutdown does not first need to
                // compile it.
                RuntimeHelpers.PrepareDelegate(handler);
                base.Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }

        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler handler = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }

        [SecurityCritical, PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref lockTaken);
                IEnumerator enumerator = GetEnumerator();
                try
                {
                    // Enumerating does not pop, so every handler stays on the stack after it runs.
                    while (enumerator.MoveNext())
                    {
                        ((EventHandler)enumerator.Current).Invoke(source, arguments);
                    }
                }
                finally
                {
                    // The enumerator is disposed only if it implements IDisposable.
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(@lock);
                }
            }
        }

        [SecurityCritical]
        static ModuleUninitializer()
        {
            // The lock is assigned before the instance exists, so any AddHandler call through
            // _ModuleUninitializer finds a lock to take.
            @lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }
    }
}
