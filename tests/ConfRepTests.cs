using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using EllaVanLib.DataBase;
using NUnit.Framework;
using sessioninterfaces.SRSConfigurationReporting;
using sessioninterfaces.SRSConfigurationReporting.TemeoutManagement;

namespace sessioninterfaces.Tests
{
    [TestFixture]
    public class ConfRepTests
    {
        // No SOFTWARE\EllaVan\CR_7.0 or CR key exists here, so every reader falls back to its default.
        [Test]
        public void TimeoutReadersGiveRegistryDefaults()
        {
            TimeoutRegistryReader reader = new TimeoutRegistryReader();
            Assert.AreEqual(600, reader.ConnectionTimeout);
            Assert.AreEqual(1800, reader.OperationTimeout);
            Assert.AreEqual(10000, new TimeoutSqlConnectionRegistryReader().ConnectionTimeout);
        }

        [Test]
        public void FactoryHandsTheOperationTimeoutOn()
        {
            SQLBulkCopyManager manager = DatabaseToolsFactory.GetBulkCopyManager(new SqlConnection(), new TimeoutRegistryReader());
            Assert.AreEqual(1800, manager.OperationTimeout);
            DatabaseOperator dbo = DatabaseToolsFactory.GetDatabaseOperator(EllaVanLib.DataBase.SQLProvider.sProvider, "Data Source=none", new TimeoutRegistryReader());
            Assert.AreEqual(1800, dbo.OperationTimeout);
        }

        // Empty lists are written nowhere and need no server; the object-change overloads always refuse.
        [Test]
        public void WorkflowSkipsEmptyListsAndRefusesObjectChanges()
        {
            ConfRepGeneralWorkflow workflow = new ConfRepGeneralWorkflow("Data Source=none", "object");
            workflow.SaveChangesToDatabase(new List<IConfRepChanges>());
            workflow.SaveSnapshotToDatabase(new List<IConfRepPropertyValue>());
            Assert.Throws<Exception>(() => workflow.SaveChangesToDatabase(new List<IConfRepObjectChanges>()));
            Assert.Throws<Exception>(() => workflow.SaveSnapshotToDatabase(new List<IConfRepObjectValue>()));
        }
    }
}
