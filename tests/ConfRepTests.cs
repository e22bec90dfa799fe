using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using Microsoft.Win32;
using NUnit.Framework;
using sessioninterfaces.SRSConfigurationReporting;
using sessioninterfaces.SRSConfigurationReporting.TemeoutManagement;

namespace sessioninterfaces.Tests
{
    [TestFixture]
    public class ConfRepTests
    {
        const string SettingsKey = @"SOFTWARE\EllaVan\CR_7.0";
        // Nothing listens on port 1 of the loopback address, so the connection is refused at once.
        const string Unreachable = "Data Source=127.0.0.1,1;Connect Timeout=1";

        // Writes the values under HKLM\SOFTWARE\EllaVan\CR_7.0 (the key the readers look at first),
        // runs the action and removes the values, and the keys if it made them.
        static void WithSettings(Dictionary<string, string> values, Action action)
        {
            RegistryKey vendor = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\EllaVan");
            if (vendor != null) vendor.Close();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SettingsKey))
                foreach (KeyValuePair<string, string> v in values)
                    key.SetValue(v.Key, v.Value);
            try { action(); }
            finally
            {
                if (vendor == null)
                    Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\EllaVan");
                else
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SettingsKey, true))
                        foreach (string name in values.Keys)
                            key.DeleteValue(name, false);
            }
        }

        class LineParser : SnapshotParser
        {
            public LineParser() : base("corp.local", DateTime.MinValue) { }

            // One line "guid;property;value" is one property value of the session being read.
            public override List<IConfRepPropertyValue> GetParsedObjectList(string s)
            {
                string[] p = s.Split(';');
                return new List<IConfRepPropertyValue> { new ConfRepPropertyValue(sessionDt, "user", p[1], p[1], p[0], p[2]) };
            }
        }

        class FileProcessor : SnapshotProcessor
        {
            public FileProcessor(int batch, ConfRepGeneralWorkflow writer) : base(batch, writer, new LineParser()) { }
            protected override StreamReader GetStream(string fileName) { return new StreamReader(fileName); }
            protected override void CloseStream() { stream.Dispose(); }
        }

        // The workflow with its database write replaced by a record of each batch it is handed.
        class BatchRecorder : ConfRepGeneralWorkflow
        {
            public List<List<IConfRepPropertyValue>> Batches = new List<List<IConfRepPropertyValue>>();
            public BatchRecorder() : base(Unreachable, "object") { }
            public override void SaveSnapshotToDatabase(List<IConfRepPropertyValue> ObjectsList)
            {
                Batches.Add(new List<IConfRepPropertyValue>(ObjectsList));
            }
        }

        // Batches of two values, then the rest; an empty file writes nothing.
        [Test]
        public void SnapshotFileIsParsedAndWrittenInBatchesUnderTheDateOfItsName()
        {
            string dir = Path.Combine(Path.GetTempPath(), "snapshot-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "2026-03-04-05-06-07_adcr.snapshot");
                File.WriteAllLines(file, new[] { "g1;name;a", "g1;path;x/a", "g2;name;b" });
                string empty = Path.Combine(dir, "2026-03-05-05-06-07_adcr.snapshot");
                File.WriteAllText(empty, string.Empty);
                BatchRecorder writer = new BatchRecorder();

                new FileProcessor(2, writer).SnapshotToDatabase(file);
                new FileProcessor(2, writer).SnapshotToDatabase(empty);

                Assert.AreEqual(2, writer.Batches.Count);
                Assert.AreEqual(new[] { "a", "x/a" }, writer.Batches[0].ConvertAll(v => v.Value));
                Assert.AreEqual("g2", writer.Batches[1][0].ObjectGUID);
                Assert.AreEqual(new DateTime(2026, 3, 4, 5, 6, 7), writer.Batches[1][0].Session.SessionDate);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // Numbers set in the settings are used; a missing or non-numeric one gives the default.
        [Test]
        public void TimeoutsComeFromTheSettingsWithDefaultsForBadValues()
        {
            Assert.AreEqual(600, new TimeoutRegistryReader().ConnectionTimeout);
            Assert.AreEqual(10000, new TimeoutSqlConnectionRegistryReader().ConnectionTimeout);
            WithSettings(new Dictionary<string, string>
            {
                { "DBConnectionTimeout", "soon" },
                { "DBOperationTimeout", "90" },
                { "SQLUserInstanceConnectionTimeout", "later" },
            }, () =>
            {
                TimeoutRegistryReader reader = new TimeoutRegistryReader();
                Assert.AreEqual(600, reader.ConnectionTimeout);
                Assert.AreEqual(90, reader.OperationTimeout);
                Assert.AreEqual(10000, new TimeoutSqlConnectionRegistryReader().ConnectionTimeout);
                Assert.AreEqual(90, DatabaseToolsFactory.GetBulkCopyManager(new SqlConnection(), reader).OperationTimeout);
                Assert.AreEqual(90, DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, Unreachable, reader).OperationTimeout);
            });
        }

        // Empty lists are written nowhere; the object-change overloads always refuse; with no
        // database to reach the zero-session readers give their fallbacks and the SQL client refuses the rest.
        [Test]
        public void WithoutADatabaseTheWorkflowGivesItsFallbacksOrThrows()
        {
            ConfRepGeneralWorkflow workflow = new ConfRepGeneralWorkflow(Unreachable, "object");
            workflow.SaveChangesToDatabase(new List<IConfRepChanges>());
            workflow.SaveSnapshotToDatabase(new List<IConfRepPropertyValue>());
            Assert.Throws<Exception>(() => workflow.SaveChangesToDatabase(new List<IConfRepObjectChanges>()));
            Assert.Throws<Exception>(() => workflow.SaveSnapshotToDatabase(new List<IConfRepObjectValue>()));

            Assert.AreEqual(-1, workflow.GetZeroSessionId("object", 1));
            Assert.AreEqual(DateTime.MinValue, workflow.GetZeroSessionFullDateTime());
            Assert.Throws<InvalidOperationException>(() => workflow.IfZeroSessionExists());
            Assert.Throws<InvalidOperationException>(() => workflow.SaveSnapshotToDatabase(new List<IConfRepPropertyValue> { new ConfRepPropertyValue() }));
        }

        // Each failed try waits the setting's milliseconds; the third failure is thrown.
        [Test]
        public void UnreachableServerIsTriedThreeTimesThenThrows()
        {
            WithSettings(new Dictionary<string, string> { { "SQLUserInstanceConnectionTimeout", "200" } }, () =>
            {
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                Assert.Throws<SqlException>(() => new TimeoutOpenSqlConnection(new SqlConnection(Unreachable)).Open());
                Assert.GreaterOrEqual(watch.ElapsedMilliseconds, 400);
            });
        }
    }
}
