using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using Microsoft.SqlServer.TransactSql.ScriptDom;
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

        // Runs the workflow's snapshot write against the recording provider; gives the
        // procedures called after AddSession, with the object id each one carried.
        static List<string> SaveSnapshot(params string[] values)
        {
            string provider = EllaVanLib.DataBase.SQLProvider.sProvider;
            EllaVanLib.DataBase.SQLProvider.sProvider = "Recording";
            RecordingDbFactory.Calls.Clear();
            try
            {
                List<IConfRepPropertyValue> list = new List<IConfRepPropertyValue>();
                foreach (string v in values)
                {
                    string[] p = v.Split('.');
                    list.Add(new ConfRepPropertyValue(DateTime.Today, "user", p[1], p[1], p[0], p[0] + p[1]));
                }
                new ConfRepGeneralWorkflow("Data Source=nowhere", "object").SaveSnapshotToDatabase(list);
                return RecordingDbFactory.Calls.GetRange(1, RecordingDbFactory.Calls.Count - 1)
                    .ConvertAll(c => c.Key + " " + c.Value["@ObjectId"]);
            }
            finally
            {
                EllaVanLib.DataBase.SQLProvider.sProvider = provider;
            }
        }

        // Each object is written once and every one of its values is written under its id,
        // the last value included.
        [Test]
        public void SnapshotWritesEveryObjectWithAllItsValues()
        {
            List<string> calls = SaveSnapshot("A.name", "A.mail", "B.name", "B.mail");
            Assert.AreEqual(6, calls.Count);
            string a = calls[0].Split(' ')[1], b = calls[3].Split(' ')[1];
            Assert.AreEqual(new[] { "AddObjectReturnGuid " + a, "AddProperty " + a, "AddProperty " + a,
                "AddObjectReturnGuid " + b, "AddProperty " + b, "AddProperty " + b }, calls);
            Assert.AreNotEqual(a, b);
            Assert.AreEqual("Bmail", RecordingDbFactory.Calls[6].Value["@ObjectPropValue"]);
            Assert.AreEqual("B", RecordingDbFactory.Calls[4].Value["@ObjectGUID"]);

            calls = SaveSnapshot("C.name");
            Assert.AreEqual(2, calls.Count);
            Assert.AreEqual("AddProperty " + calls[0].Split(' ')[1], calls[1]);
        }

        // Each operator call sends only its own parameters, also after a session list or a
        // failed property write; the failure reaches the caller; a bulk removal names its session.
        [Test]
        public void OperatorCallsLeaveNoParametersBehind()
        {
            DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator("Recording", "Data Source=nowhere", new TimeoutRegistryReader());
            RecordingDbFactory.Calls.Clear();
            dbo.GetAvailableSessions("object");
            dbo.GetZeroSessionId("object");
            dbo.GetAvailableSessions("object", 7);
            dbo.GetZeroSessionId("object");
            Assert.IsFalse(RecordingDbFactory.Calls[3].Value.ContainsKey("@ProductCode"));

            RecordingDbFactory.FailOn = "AddProperty";
            try
            {
                Assert.Throws<InvalidOperationException>(() => dbo.AddProperty(new ConfRepPropertyValue(DateTime.Today, "user", "mail", "mail", "A", "a@b"), 1));
            }
            finally
            {
                RecordingDbFactory.FailOn = null;
            }
            dbo.GetZeroSessionId("object");

            dbo.BulkRemoveObjects("acl", 7);
            StringAssert.Contains("sessionID = @sessionID", RecordingDbFactory.Calls[5].Key);
            Assert.AreEqual(7, RecordingDbFactory.Calls[5].Value["@sessionID"]);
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

        static TSqlFragment ParseWithoutErrors(string script)
        {
            IList<ParseError> errors;
            TSqlFragment tree = new TSql150Parser(true).Parse(new StringReader(script), out errors);
            Assert.IsEmpty(errors, script);
            return tree;
        }

        // Each script parses as T-SQL, and so does the text that CreateTables hands to EXEC.
        [Test]
        public void QueriesParseAsTSql()
        {
            string[] scripts = { ConfRepQuery.CreateTables, ConfRepQuery.DeleteTables, ConfRepQuery.RemoveSession, ConfRepQuery.GetObject,
                ConfRepQuery.GetObjectProperties, ConfRepQuery.AddOrUpdatePropertyValue, ConfRepQuery.AddOrUpdateObject };
            List<string> execTexts = new List<string>();
            foreach (string script in scripts)
                foreach (TSqlParserToken token in ParseWithoutErrors(script).ScriptTokenStream)
                    if (token.TokenType == TSqlTokenType.AsciiStringLiteral && token.Text.Length > 200)
                        execTexts.Add(token.Text.Substring(1, token.Text.Length - 2).Replace("''", "'"));
            Assert.AreEqual(2, execTexts.Count);
            foreach (string text in execTexts)
                ParseWithoutErrors(text);
        }
    }
}
