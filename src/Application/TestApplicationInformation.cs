/*
 * NUnit tests of ApplicationInformation. They build it from the test assembly, from hand-made
 * AssemblyName values, and from a temporary directory holding a service pack file, and they check
 * the static company and product name lookups. TearDown runs after each test, so a service pack
 * file written by one test cannot change the version another test sees.
 */
using System;
using System.IO;
using System.Reflection;
using NUnit.Framework;

namespace AlraLio.Utility.Application
{
    /// <summary>
    /// Unit test for ApplicationInformation class
    /// </summary>
    [TestFixture]
    public class TestApplicationInformation
    {
        /// <summary>
        /// Deletes ServicePackNumber.txt from the working directory and from the temporary
        /// directory that TestServicePack writes it to; File.Delete does nothing if the file is
        /// absent.
        /// </summary>
        [TearDown]
        public void TearDown()
        {
            File.Delete(ApplicationInformation.SERVICE_PACK_NUMBER_FILE);
            File.Delete(Path.Combine(Path.GetTempPath(), ApplicationInformation.SERVICE_PACK_NUMBER_FILE));
        }

        /// <summary>
        /// Only non-null is asserted, since the test assembly's own name and version are not fixed
        /// here.
        /// </summary>
        [Test]
        public void TestGetType()
        {
            ApplicationInformation info = new ApplicationInformation(GetType());
            Assert.IsNotNull(info.ApplicationName);
            Assert.IsNotNull(info.ApplicationVersion);
        }

        [Test]
        public void TestIntelliTraxInName()
        {
            AssemblyName name = new AssemblyName();
            name.Version = new Version(1,5,30,0);
            name.Name = "IntelliTrax_Name";
            IApplicationInformation info;

            // This constructor looks for the service pack file beside the startup executable, so
            // the exact version below holds only when no such file is there.
            info = new ApplicationInformation(name);

            // The name loses its case-insensitive match of the stripped word, leaving _Name. The
            // version is the four-part Version string.
            Assert.AreEqual("_Name", info.ApplicationName);
            Assert.AreEqual("1.5.30.0", info.ApplicationVersion);
        }

        [Test]
        public void TestServicePack()
        {
            string dir = System.IO.Path.GetTempPath();
            // The using block closes the writer, so the text is on disk before the constructor
            // reads it.
            using (StreamWriter stream = File.CreateText(Path.Combine(dir, ApplicationInformation.SERVICE_PACK_NUMBER_FILE)))
            {
                // Write adds no newline, so the file holds exactly SP3 and the version ends
                // without a line break.
                stream.Write("SP3");
            }
            AssemblyName name = new AssemblyName();
            name.Version = new Version(1,5,30,0);
            name.Name = "Name";
            // The directory constructor makes the lookup use the temporary directory instead of
            // the startup path.
            IApplicationInformation info = new ApplicationInformation(dir,name);

            Assert.AreEqual("Name", info.ApplicationName);
            Assert.AreEqual("1.5.30.0 SP3", info.ApplicationVersion);
        }

        /// <summary>
        /// isDensityOnly changes only the Belrero EasyTrax name; Belrero ZONECONTROL is left out
        /// because it throws.
        /// </summary>
        [Test]
        public void TestGetProductName()
        {
            // Without the flag, all three application types have names, so ZONECONTROL is checked
            // only in this branch.
            Assert.AreEqual("IntelliTrax", ApplicationInformation.GetProductName(false, EApplicationType.INTELLITRAX, false));
            Assert.AreEqual("IntelliTrax", ApplicationInformation.GetProductName(false, EApplicationType.INTELLITRAX, true));
            Assert.AreEqual("EasyTrax", ApplicationInformation.GetProductName(false, EApplicationType.EASYTRAX, false));
            Assert.AreEqual("EasyTrax", ApplicationInformation.GetProductName(false, EApplicationType.EASYTRAX, true));
            Assert.AreEqual("eXact InkKeyControl", ApplicationInformation.GetProductName(false, EApplicationType.ZONECONTROL, false));
            Assert.AreEqual("eXact InkKeyControl", ApplicationInformation.GetProductName(false, EApplicationType.ZONECONTROL, true));

            Assert.AreEqual("COLOR+", ApplicationInformation.GetProductName(true, EApplicationType.INTELLITRAX, false));
            Assert.AreEqual("COLOR+", ApplicationInformation.GetProductName(true, EApplicationType.INTELLITRAX, true));
            // With the flag, EASYTRAX picks between two names by isDensityOnly: false gives the SE
            // form and true gives the LE form.
            Assert.AreEqual("PDC-SE", ApplicationInformation.GetProductName(true, EApplicationType.EASYTRAX, false));
            Assert.AreEqual("PDC-LE", ApplicationInformation.GetProductName(true, EApplicationType.EASYTRAX, true));
        }

        [Test]
        public void TestGetCompanyName()
        {
            Assert.AreEqual("Belrero", ApplicationInformation.GetCompanyName(true));
            Assert.AreEqual("X-Rite", ApplicationInformation.GetCompanyName(false));
        }
    }
}
