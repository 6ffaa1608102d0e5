/*
 * Runs code in a separate AppDomain to test module teardown and exceptions that cross domains.
 * Recorder derives from MarshalByRefObject, so the child domain calls back into the single
 * instance the test holds; the test hands it over through SetData, and AddHandlers reads it back
 * inside the child. One test registers two handlers with ModuleUninitializer and checks that they
 * run, in reverse order, only when the domain unloads. The other checks that
 * OpenMPWithMultipleAppdomainsException reaches the caller intact.
 */
using System;
using System.Collections.Generic;
using b;
using Xunit;

public class RuntimeTests
{
    public class Recorder : MarshalByRefObject
    {
        public readonly List<string> Calls = new List<string>();
        public void Add(string call) { Calls.Add(call); }
    }

    private static AppDomain NewDomain()
    {
        // Reusing the current setup lets the child domain load the same assemblies as the test.
        return AppDomain.CreateDomain("test", null, AppDomain.CurrentDomain.SetupInformation);
    }

    private static void AddHandlers()
    {
        // This runs inside the child domain through DoCallBack, so the recorder comes from that
        // domain's data slot and not from a captured variable.
        Recorder recorder = (Recorder)AppDomain.CurrentDomain.GetData("recorder");
        ModuleUninitializer._ModuleUninitializer.AddHandler((s, e) => recorder.Add("first"));
        ModuleUninitializer._ModuleUninitializer.AddHandler((s, e) => recorder.Add("second"));
    }

    private static void Throw()
    {
        throw new OpenMPWithMultipleAppdomainsException();
    }

    [Fact]
    public void HandlersRunLastAddedFirstWhenTheDomainUnloads()
    {
        Recorder recorder = new Recorder();
        AppDomain domain = NewDomain();
        domain.SetData("recorder", recorder);
        domain.DoCallBack(AddHandlers);
        // Registration alone calls nothing; the handlers wait for the unload.
        Assert.Empty(recorder.Calls);

        AppDomain.Unload(domain);

        Assert.Equal(new[] { "second", "first" }, recorder.Calls);
    }

    [Fact]
    public void OpenMPWithMultipleAppdomainsExceptionCrossesAppDomains()
    {
        AppDomain domain = NewDomain();
        try
        {
            // DoCallBack rethrows the child's exception in this domain, which needs the exception
            // type to serialize across the boundary.
            Assert.Throws<OpenMPWithMultipleAppdomainsException>(() => domain.DoCallBack(Throw));
        }
        finally
        {
            // Unloading in finally keeps a failed assertion from leaving the domain loaded.
            AppDomain.Unload(domain);
        }
    }
}
