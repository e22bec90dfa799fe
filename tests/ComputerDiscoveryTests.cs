using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using NUnit.Framework;
using sessioninterfaces.ComputerCollectionTypes;

namespace sessioninterfaces.Tests
{
    [TestFixture]
    public class ComputerDiscoveryTests
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public;

        static object Call(string method, params object[] args)
        {
            try
            {
                return typeof(ComputerDiscovery).GetMethod(method, Private).Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        static object Make(string nestedType, params object[] args)
        {
            try
            {
                return Activator.CreateInstance(typeof(ComputerDiscovery).GetNestedType(nestedType, BindingFlags.NonPublic), Private, null, args, null);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        class Recorder : TraceListener
        {
            public readonly List<string> Lines = new List<string>();
            public override void Write(string message) { }
            public override void WriteLine(string message) { Lines.Add(message); }
        }

        // A site source asks the directory; when it can't be reached the search is retried on
        // the default naming context, and that failure reaches the caller.
        [Test]
        public void SiteSourceRetriesOnceWithoutDomainWhenDirectoryIsUnreachable()
        {
            Recorder recorder = new Recorder();
            Trace.Listeners.Add(recorder);
            try
            {
                Assert.Catch<Exception>(() => new ADSiteSource(@"NODOMAIN\Default-First-Site", ComputerType.Workstations).GetComputers());
            }
            finally
            {
                Trace.Listeners.Remove(recorder);
            }
            Assert.AreEqual(1, recorder.Lines.Count(l => l.Contains("Failed to get information from LDAP")));
        }

        [Test]
        public void DomainSourceWithoutNameFindsNothing()
        {
            CollectionAssert.IsEmpty(new ADDomainSource(string.Empty, ComputerType.Workstations).GetComputers());
        }

        [Test]
        public void BrowserNameTurnsIntoLdapPathFromLeafToDomain()
        {
            Assert.AreEqual(@"OU=East\#1,OU=Sales,DC=corp,DC=local", Call("ConvertComputerBrowserNameToLDAP", "corp.local/Sales//East#1/", true));
            Assert.AreEqual("CN=East#1,CN=Sales,DC=corp,DC=local", Call("ConvertComputerBrowserNameToLDAP", "corp.local/Sales/East#1", false));
            Assert.Throws<FormatException>(() => Call("ConvertComputerBrowserNameToLDAP", "corp.local/", true));
        }

        [Test]
        public void SubnetFilterMatchesAddressesInsideItsPrefix()
        {
            object subnet = Make("SubnetFilter", "10.1.2.0/23");
            object host = Make("SubnetFilter", "10.1.2.7");
            IPAddress inside = IPAddress.Parse("10.1.3.200");
            IPAddress outside = IPAddress.Parse("10.1.4.1");

            Assert.IsTrue((bool)Call("IsCompatibleWithVLAN", inside, subnet));
            Assert.IsFalse((bool)Call("IsCompatibleWithVLAN", outside, subnet));
            Assert.IsTrue((bool)Call("CheckIPAgainstVLAN", new[] { outside, inside }, subnet));
            Assert.IsFalse((bool)Call("CheckIPAgainstVLAN", new[] { outside, IPAddress.Parse("10.1.2.8") }, host));
            Assert.IsTrue((bool)Call("IsCompatibleWithVLAN", IPAddress.Parse("10.1.2.7"), host));
        }

        [Test]
        public void ComputerEntryResolvesWhatItCanAndNeedsAName()
        {
            object local = Make("ComputerEntry", "localhost", ComputerType.Workstations);
            object unknown = Make("ComputerEntry", "no-such-host.invalid", ComputerType.DomainControllers);
            Type type = local.GetType();

            Assert.IsTrue((bool)type.GetField("Resolved").GetValue(local));
            CollectionAssert.IsNotEmpty((IPAddress[])type.GetField("Addresses").GetValue(local));
            Assert.IsFalse((bool)type.GetField("Resolved").GetValue(unknown));
            Assert.AreEqual("no-such-host.invalid", type.GetField("Name").GetValue(unknown));
            Assert.AreEqual(ComputerType.DomainControllers, type.GetField("Type").GetValue(unknown));
            Assert.Throws<NullReferenceException>(() => Make("ComputerEntry", string.Empty, ComputerType.Workstations));
        }

        [Test]
        public void DiscoveryNamesAreCheckedForTheirMarkers()
        {
            Assert.IsTrue((bool)Call("CheckComputerName", "SRV-DC"));
            Assert.IsTrue((bool)Call("CheckComputerName", "WS-01"));
            Assert.IsFalse((bool)Call("CheckComputerName", "WS02"));
            Assert.IsFalse((bool)Call("CheckComputerName", string.Empty));
            Assert.IsTrue((bool)Call("CheckIsServerType", "SRV-DC"));
            Assert.IsFalse((bool)Call("CheckIsServerType", "WS-01"));
        }

        // Empty names are answered without binding; anything else goes to ntdsapi.dll, which
        // is not here, and that failure is not turned into the InvalidCastException of a bad name.
        [Test]
        public void NameResolverAnswersEmptyNamesAndCallsNtdsapiForOthers()
        {
            using (NtdsNameResolver resolver = new NtdsNameResolver(IntPtr.Zero))
            {
                Assert.AreEqual(string.Empty, resolver.ToCanonicalName(string.Empty));
                Assert.AreEqual(string.Empty, resolver.ToFqdnName(null));
                Assert.AreEqual(string.Empty, resolver.ToNt4AccountName(string.Empty));
                Assert.Throws<DllNotFoundException>(() => resolver.ToFqdnName("corp.local/Sales"));
                Assert.Throws<DllNotFoundException>(() => resolver.ToCanonicalName("OU=Sales,DC=corp,DC=local"));
            }
            Assert.Throws<DllNotFoundException>(() => new NtdsNameResolver("corp.local"));
        }

        // The distinguished name of a container needs a domain before the slash (else the
        // code's own ArgumentException), then a bind.
        [Test]
        public void ContainerDistinguishedNameNeedsDomainThenBinds()
        {
            Assert.Throws<ArgumentException>(() => { string dn = new ADContainerSource("/Servers", ComputerType.Workstations).DistinguishedName; });
            Assert.Throws<DllNotFoundException>(() => new ADContainerSource("corp.local/Servers", ComputerType.Workstations).GetComputers().ToList());
            // A bare domain name is taken as that domain's own canonical name.
            Assert.Throws<DllNotFoundException>(() => ADContainerSource.ToDN("corp.example.com"));
        }

        [Test]
        public void ReleasingAHandleUnbindsIt()
        {
            NtdsNameResolver resolver = new NtdsNameResolver(IntPtr.Zero);
            resolver.SetHandle(new IntPtr(1));
            Assert.AreEqual(new IntPtr(1), resolver.GetHandle());
            Assert.Throws<DllNotFoundException>(() => resolver.Dispose());
        }

        [Test]
        public void TranslatorCallsSecur32()
        {
            Assert.Throws<DllNotFoundException>(() => NameTranslator.Translate(@"CORP\user", ExtendedNameFormat.NameSamCompatible, ExtendedNameFormat.NameFullyQualifiedDN));
        }

        [Test]
        public void EncodedTextDecodesBackAndDiffers()
        {
            foreach (string text in new[] { "Secret-P@ss1", "пароль €", "smile \U0001F600" })
            {
                string encoded = XorStringEncoder.Encode(text);
                Assert.AreNotEqual(text, encoded);
                Assert.AreEqual(text, XorStringEncoder.Decode(encoded));
            }
            Assert.AreEqual(string.Empty, XorStringEncoder.Encode(null));
            Assert.AreEqual(string.Empty, XorStringEncoder.Decode(string.Empty));
        }
    }
}
