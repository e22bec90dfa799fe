/*
 * Holds the T-SQL text sent to SQL Server for snapshot storage; nothing here opens a connection or
 * runs a command. CreateTables builds six tables, a split function and a change view, and
 * DeleteTables drops the function and the tables. The remaining members insert, read and remove
 * snapshot rows keyed by snapshot ID, object type ID, object GUID and property. Callers must bind
 * the named parameters each text uses, such as @ssid, @ot, @dn, @prop and @value. The tables carry
 * no keys, so rows link only through matching integer IDs and GUID strings in these queries.
 */
using System;
using System.Data.SqlClient;

namespace sessioninterfaces.SRSConfigurationReporting
{
    /// <summary>
    /// Every member is a string: two public fields and getter-only properties that return fixed SQL
    /// text.
    /// </summary>
    public static class ConfRepQuery
    {

        /// <summary>
        /// Returns every snapshot ID with no filter and no ORDER BY, so row order is left to the
        /// server.
        /// </summary>
        public static string SelectSessionID = "SELECT [ID] FROM [dbo].[SRSConfigurationReporting_SnapshotId]";
        /// <summary>
        /// Finds snapshot rows stamped exactly at that fixed date. Inserts that rely on the
        /// column's GETDATE() default never produce it, so a row turns up only if one was written
        /// with that stamp explicitly.
        /// </summary>
        public static string ZeroSessionID = "SELECT [ID] FROM [dbo].[SRSConfigurationReporting_SnapshotId] WHERE [dateTimeStamp] = '1800-01-01'";

        /// <summary>
        /// Builds the whole schema in one batch: six tables, a table-valued split function and the
        /// GetChangesView view. Each table CREATE sits behind an IF NOT EXISTS probe of sysobjects
        /// with IsUserTable. A rerun therefore skips tables already present instead of failing, and
        /// it equally leaves an existing table untouched even if its columns differ. The function
        /// and view are wrapped in exec(...) because CREATE FUNCTION and CREATE VIEW must otherwise
        /// open their own batch, which would not allow an IF guard in front of them. None of the
        /// tables declares a key or constraint.
        /// </summary>
        public static string CreateTables
        {
            // SnapshotId, ObjectTypes and ObjectProperties number their rows with IDENTITY(1,1),
            // and the other three tables store those numbers in SnapshotID, ObjectTypeId and
            // PropertyID. The view picks the first snapshot by the literal SnapshotId = 1, which
            // matches the first row IDENTITY(1,1) hands out in a new or truncated table.
            // ObjectGUID and Value are varchar(256), so a value must fit in 256 characters. Value
            // is the only nullable column of the properties table, and the view treats NULL and ''
            // alike when choosing After and Deleted.
            get
            {
                // Pairs each snapshot property with its previous value using LAG over PARTITION BY
                // ObjectGUID, PropertyID ordered by SnapshotId, with '' when there is no earlier
                // row. ChangeRecord keeps snapshot 1 plus rows whose value differs from the
                // previous one, excluding GUID 'GLOBAL'. A NULL on either side makes != unknown,
                // so such rows fail that filter. Example: one property over snapshots 1, 2 and 3
                // holds 'a', 'b' and ''. Before is then '', 'a', 'b'. Mode is Added/Modified
                // twice, then Deleted. After for snapshot 3 falls back to Before, 'b'. The right
                // and full join branches add rows lacking a change record, and UNION drops
                // repeats.
                return "IF NOT EXISTS (SELECT [id] FROM [sysobjects] WHERE [id] = OBJECT_ID(N'[dbo].[SRSConfigurationReporting_SnapshotID]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) "
                       + "CREATE TABLE [dbo].[SRSConfigurationReporting_SnapshotId] ("
                            + "[ID] [int] IDENTITY(1,1) NOT NULL, "
                            + "[DateTimeStamp] [datetime] NOT NULL DEFAULT GETDATE()"
                       + "); "
                    + "IF NOT EXISTS (SELECT [id] FROM [sysobjects] WHERE [id] = OBJECT_ID(N'[dbo].[SRSConfigurationReporting_SnapshotProperties]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) "
                        + "CREATE TABLE [dbo].[SRSConfigurationReporting_SnapshotProperties] ("
                            + "[SnapshotID] [int] NOT NULL, "
                            + "[ObjectTypeId] [int] NOT NULL, "
                            + "[PropertyID] [int] NOT NULL, "
                            + "[ObjectGUID] [varchar](256) NOT NULL, "
                            + "[Value] [varchar](256) NULL "
                        + "); "
                    + "IF NOT EXISTS (SELECT [id] FROM [sysobjects] WHERE [id] = OBJECT_ID(N'[dbo].[SRSConfigurationReporting_ObjectTypes]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) "
                    + "CREATE TABLE [dbo].[SRSConfigurationReporting_ObjectTypes] ( "
                            + "[ID] [int] IDENTITY(1,1) NOT NULL, "
                            + "[Type] [varchar](256) NULL "
                        + "); "
                    + "IF NOT EXISTS (SELECT [id] FROM [sysobjects] WHERE [id] = OBJECT_ID(N'[dbo].[SRSConfigurationReporting_ObjectProperties]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) "
                    + "CREATE TABLE [dbo].[SRSConfigurationReporting_ObjectProperties] ( "
                            + "[ID] [int] IDENTITY(1,1) NOT NULL, "
                            + "[Name] [varchar](256) NULL"
                        + "); "
                    + "IF NOT EXISTS (SELECT [id] FROM [sysobjects] WHERE [id] = OBJECT_ID(N'[dbo].[SRSConfigurationReporting_ObjectACLEntries]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) "
                    + "CREATE TABLE [dbo].[SRSConfigurationReporting_ObjectACLEntries] ( "
                            + "[SnapshotID] [int] NOT NULL, "
                            + "[ObjectTypeID] [int] NOT NULL, "
                            + "[AclType] [varchar](32) NOT NULL, "
                            + "[ObjectGUID] [varchar](256) NOT NULL, "
                            + "[SID] [varchar](256) NOT NULL, "
                            + "[Type] [int] NOT NULL, "
                            + "[PropertyFlagValue] [int] NULL, "
                            + "[Calculated] [bit] NULL "
                        + "); "
                        + "IF NOT EXISTS (SELECT [id] FROM [sysobjects] WHERE [id] = OBJECT_ID(N'[dbo].[SRSConfigurationReporting_ObjectAceNameLookup]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) "
                        + "CREATE TABLE [dbo].[SRSConfigurationReporting_ObjectAceNameLookup] ( "
                        + "[SnapshotID] [int] NOT NULL, "
                        + "[ObjectTypeID] [int] NOT NULL, "
                        + "[ObjectGUID] [varchar](256) NOT NULL, "
                        + "[Name] [varchar](256) NOT NULL, "
                        + "[SID] [varchar](256) NOT NULL, "
                        + "[Type] [int] NOT NULL"
                        + "); "
                    + "	IF NOT EXISTS (SELECT * FROM dbo.sysobjects where id = object_id('[dbo].[fn_SRSConfigurationReporting_SplitNParam]') and OBJECTPROPERTY(id, 'IsTableFunction') = 1) "
                    + "	exec('CREATE function [dbo].[fn_SRSConfigurationReporting_SplitNParam] (@DataString varchar(4096), @ArrayDelimiter varchar(9)) "
                    + "	returns @SplittedItems table (Param varchar(512))"
                    + "	begin "
                    + "   if CHARINDEX(@ArrayDelimiter, @DataString) = 0 and len(@DataString) > 0"
                    + "   begin"
                    + "       insert into @SplittedItems values (@DataString)"
                    + "   end"
                    + "   else"
                    + "   begin"
                    + "       declare @pos int"
                    + "       while CHARINDEX(@ArrayDelimiter, @DataString) > 0"
                    + "       begin"
                    + "           set @pos = CHARINDEX(@ArrayDelimiter, @DataString)"
                    + "           insert into @SplittedItems values (SUBSTRING(@DataString, 1, @pos - 1))"
                    + "           set @DataString = SUBSTRING(@DataString, @pos + LEN(@ArrayDelimiter), LEN(@DataString))"
                    + "       end"
                    + "       if len(@DataString) > 0 insert into @SplittedItems values (@DataString)"
                    + "   end"
                    + "   return"
                    + "	end');"
                    + "	IF NOT EXISTS (SELECT * FROM dbo.sysobjects where id = object_id('[dbo].[SRSConfigurationReporting_GetChangesView]'))"
                    + "	EXEC ('CREATE VIEW [dbo].[SRSConfigurationReporting_GetChangesView] AS "
                    + "		WITH RelationsCTE (ObjectGUID, PropertyID, SnapshotId, ObjectTypeId, Value) AS"
                    + "		(	"
                    + "			SELECT ObjectGUID, PropertyID, SnapshotId, ObjectTypeId, Value"
                    + "			FROM dbo.SRSConfigurationReporting_SnapshotProperties S"
                    + "		),LAG_CTE (ObjectGUID,PropertyID,SnapshotId,ObjectTypeId,Value,PrevValue) AS"
                    + "		("
                    + "			SELECT ObjectGUID, PropertyID, SnapshotId,ObjectTypeId,Value"
                    + "			  ,LAG(Value,1,'''') OVER (PARTITION BY ObjectGUID, PropertyID ORDER BY ObjectGUID,PropertyID,SnapshotId)"
                    + "			FROM RelationsCTE"
                    + "		)"
                    + "		select top 100 percent Sp.SnapshotId, Sp.ObjectTypeID, P.[Name], Sp.ObjectGUID,(CASE WHEN Sp.Value IS NULL or Sp.Value = '''' THEN ChangeRecord.PrevValue ELSE Sp.Value END) as [After], ChangeRecord.PrevValue as [Before],"
                    + "			(CASE"
                    + "			WHEN ChangeRecord.PrevValue != Sp.Value or (Sp.Value IS NOT NULL and ChangeRecord.PrevValue IS NULL) THEN"
                    + "				(CASE"
                    + "				WHEN Sp.Value = '''' or Sp.Value IS NULL THEN ''Deleted''"
                    + "				ELSE ''Added/Modified'' END) "
                    + "			WHEN (((Sp.Value IS NULL or SP.Value = '''') and (ChangeRecord.PrevValue IS NULL or ChangeRecord.PrevValue = '''')) and ChangeRecord.PrevValue = Sp.Value) THEN ''NotChanged'' END)"
                    + "			as Mode "
                    + "			from"
                    + "		(select SnapshotId,ObjectTypeId,PropertyId,ObjectGUID,Value,PrevValue from LAG_CTE where ObjectGUID <> ''GLOBAL'' and SnapshotId =1"
                    + "		UNION ALL "
                    + "		select SnapshotId,ObjectTypeId,PropertyId,ObjectGUID,Value,PrevValue from LAG_CTE where ObjectGUID <> ''GLOBAL'' and PrevValue != Value) ChangeRecord "
                    + "			inner join dbo.SRSConfigurationReporting_SnapshotProperties as Sp"
                    + "			on ChangeRecord.ObjectGUID = Sp.ObjectGUID and ChangeRecord.PropertyId = Sp.PropertyID and ChangeRecord.SnapshotId = Sp.SnapshotId"
                    + "			left join dbo.SRSConfigurationReporting_ObjectProperties P"
                    + "			on P.ID = SP.PropertyID"
                    + "			group by Sp.SnapshotId, Sp.ObjectTypeID, P.Name, Sp.ObjectGUID, ChangeRecord.PrevValue, Sp.Value"
                    + "			UNION"
                    + "		select Sp.SnapshotId, Sp.ObjectTypeID, P.[Name], Sp.ObjectGUID, (CASE WHEN Sp.Value IS NULL or Sp.Value = '''' THEN ChangeRecord.PrevValue ELSE Sp.Value END) as [After],"
                    + "			ChangeRecord.PrevValue as [Before],"
                    + "			(CASE"
                    + "			WHEN ChangeRecord.PrevValue != Sp.Value or (Sp.Value IS NOT NULL and ChangeRecord.PrevValue IS NULL or Sp.Value IS NULL AND ChangeRecord.PrevValue IS NOT NULL) THEN"
                    + "				(CASE"
                    + "				WHEN Sp.Value = '''' or Sp.Value IS NULL THEN ''Deleted''"
                    + "				ELSE ''Added/Modified'' END) "
                    + "			WHEN (((Sp.Value IS NULL or SP.Value = '''') and (ChangeRecord.PrevValue IS NULL or ChangeRecord.PrevValue = '''')) and ChangeRecord.PrevValue = Sp.Value) THEN ''NotChanged'' END)"
                    + "			as Mode "
                    + "			from"
                    + "		(select SnapshotId,ObjectTypeId,PropertyId,ObjectGUID,Value,PrevValue from LAG_CTE where ObjectGUID <> ''GLOBAL'' and SnapshotId =1"
                    + "		UNION ALL "
                    + "		select SnapshotId,ObjectTypeId,PropertyId,ObjectGUID,Value,PrevValue from LAG_CTE where ObjectGUID <> ''GLOBAL'' and PrevValue != Value) ChangeRecord "
                    + "					right join dbo.SRSConfigurationReporting_SnapshotProperties as Sp"
                    + "						on ChangeRecord.ObjectGUID = Sp.ObjectGUID and ChangeRecord.PropertyID = Sp.PropertyID and ChangeRecord.SnapshotId = Sp.SnapshotId"
                    + "					left join dbo.SRSConfigurationReporting_ObjectProperties P"
                    + "					on P.ID = SP.PropertyID "
                    + "			group by Sp.SnapshotId, Sp.ObjectTypeID, P.Name, Sp.ObjectGUID, ChangeRecord.PrevValue, Sp.Value"
                    + "		UNION"
                    + "		select Sp.SnapshotId, Sp.ObjectTypeID, P.[Name], Sp.ObjectGUID, (CASE WHEN Sp.Value IS NULL or Sp.Value = '''' THEN ChangeRecord.PrevValue ELSE Sp.Value END) as [After],"
                    + "			ChangeRecord.PrevValue as [Before],"
                    + "			(CASE"
                    + "			WHEN ChangeRecord.PrevValue != Sp.Value or (ChangeRecord.Value IS NOT NULL and Sp.Value IS NULL or Sp.Value IS NOT NULL AND ChangeRecord.Value IS NULL) THEN"
                    + "				(CASE"
                    + "				WHEN Sp.Value = '''' or Sp.Value IS NULL THEN ''Deleted''"
                    + "				ELSE ''Added/Modified'' END) "
                    + "			WHEN (((Sp.Value IS NULL or SP.Value = '''') and (ChangeRecord.PrevValue IS NULL or ChangeRecord.PrevValue = '''')) and ChangeRecord.PrevValue = Sp.Value) THEN ''NotChanged'' END)"
                    + "			as Mode "
                    + "			from"
                    + "		(select SnapshotId,ObjectTypeId,PropertyId,ObjectGUID,Value,PrevValue from LAG_CTE where ObjectGUID <> ''GLOBAL'' and SnapshotId =1"
                    + "		UNION ALL "
                    + "		select SnapshotId,ObjectTypeId,PropertyId,ObjectGUID,Value,PrevValue from LAG_CTE where ObjectGUID <> ''GLOBAL'' and PrevValue != Value) ChangeRecord "
                    + "			full join dbo.SRSConfigurationReporting_SnapshotProperties as Sp"
                    + "			on ChangeRecord.ObjectGUID = Sp.ObjectGUID and ChangeRecord.PropertyID = Sp.PropertyID and ChangeRecord.SnapshotId = Sp.SnapshotId"
                    + "			left join dbo.SRSConfigurationReporting_ObjectProperties P"
                    + "			on P.ID = SP.PropertyID "
                    + "			group by Sp.SnapshotId, Sp.ObjectTypeID, P.Name, Sp.ObjectGUID, ChangeRecord.PrevValue, Sp.Value"
                    + "		'); ";

            }
        }

        /// <summary>
        /// Drops the split function and the six tables, each behind its own IF EXISTS probe, so the
        /// script still runs when some of them are already gone. GetChangesView is not in the list,
        /// and CreateTables skips the view while it exists, so a changed view definition takes
        /// effect only after the view is removed separately.
        /// </summary>
        public static string DeleteTables
        {
            get 
            { 
                return "	IF EXISTS (SELECT *  FROM dbo.sysobjects where id = object_id('[dbo].[fn_SRSConfigurationReporting_SplitNParam]'))"
                    + "	Drop function [dbo].[fn_SRSConfigurationReporting_SplitNParam]"
                    + "	IF EXISTS (SELECT [id] FROM [sysobjects] WHERE [id] = OBJECT_ID(N'[dbo].[SRSConfigurationReporting_SnapshotId]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) "
                    + "	DROP TABLE [dbo].[SRSConfigurationReporting_SnapshotId]"
                    + "	IF EXISTS (SELECT [id] FROM [sysobjects] WHERE [id] = OBJECT_ID(N'[dbo].[SRSConfigurationReporting_SnapshotProperties]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) "
                    + "	DROP TABLE [dbo].[SRSConfigurationReporting_SnapshotProperties]"
                    + "	IF EXISTS (SELECT [id] FROM [sysobjects] WHERE [id] = OBJECT_ID(N'[dbo].[SRSConfigurationReporting_ObjectTypes]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) "
                    + "	DROP TABLE [dbo].[SRSConfigurationReporting_ObjectTypes] "
                    + "	IF EXISTS (SELECT [id] FROM [sysobjects] WHERE [id] = OBJECT_ID(N'[dbo].[SRSConfigurationReporting_ObjectProperties]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) "
                    + "	DROP TABLE [dbo].[SRSConfigurationReporting_ObjectProperties] "
                    + "	IF EXISTS (SELECT [id] FROM [sysobjects] WHERE [id] = OBJECT_ID(N'[dbo].[SRSConfigurationReporting_ObjectACLEntries]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) "
                    + "	DROP TABLE [dbo].[SRSConfigurationReporting_ObjectACLEntries] "
                    + "	IF EXISTS (SELECT [id] FROM [sysobjects] WHERE [id] = OBJECT_ID(N'[dbo].[SRSConfigurationReporting_ObjectAceNameLookup]') AND OBJECTPROPERTY(id, N'IsUserTable') = 1) "
                    + "	DROP TABLE [dbo].[SRSConfigurationReporting_ObjectAceNameLookup] ";
            }
        }


        /// <summary>
        /// Lists every snapshot with its ID and DateTimeStamp. There is no ORDER BY, so callers
        /// that need chronological order must sort the rows themselves.
        /// </summary>
        public static string GetSessions
        {
            get
            {
                return "SELECT" +
                        "    sp.ID," +
                        "    sp.DateTimeStamp" +
                        "	FROM" +
                        "    dbo.SRSConfigurationReporting_SnapshotId sp;"; 
            }

        }

        public static string AddSession
        {
            get 
            {
                return "INSERT INTO dbo.SRSConfigurationReporting_SnapshotId(DateTimeStamp) " +
                       "OUTPUT INSERTED.ID " +
                       "VALUES(@DateTimeStamp);";
            }

        }


        public static string RemoveSession
        {
            get
            {
                return "IF OBJECT_ID('dbo.SRSConfigurationReporting_SnapshotId') > 0 " +
                       "    DELETE FROM dbo.SRSConfigurationReporting_SnapshotId " +
                       "	WHERE dbo.SRSConfigurationReporting_SnapshotId.ID = @ssid "
                       + "BEGIN "
                       + "      DELETE "
                       + "      FROM [dbo].[SRSConfigurationReporting_SnapshotProperties] "
                       + "      WHERE "
                       + "        [dbo].[SRSConfigurationReporting_SnapshotProperties].[SnapshotID] = @ssid "
                       + "      DELETE "
                       + "      FROM [dbo].[SRSConfigurationReporting_ObjectAceNameLookup] "
                       + "      WHERE "
                       + "        [dbo].[SRSConfigurationReporting_ObjectAceNameLookup].[SnapshotID] = @ssid "
                       + "      DELETE "
                       + "      FROM [dbo].[SRSConfigurationReporting_ObjectACLEntries] "
                       + "      WHERE "
                       + "        [dbo].[SRSConfigurationReporting_ObjectACLEntries].[SnapshotID] = @ssid "
                       +"END";
            }
        }

        public static string GetObject
        {
            get
            {
                return "select sp.ID " +
                        "from dbo.SRSConfigurationReporting_SnapshotProperties osp " +
                        "	inner join dbo.SRSConfigurationReporting_SnapshotId sp on " +
                        "		sp.ID = osp.SnapshotID " +
                        "	inner join dbo.SRSConfigurationReporting_ObjectTypes ot on " +
                        "		ot.ID = osp.ObjectTypeId " +
                        "	inner join dbo.SRSConfigurationReporting_ObjectProperties op on " +
                        "		op.ID = osp.PropertyID " +
                        "where op.Name ='Distinguished-Name' AND osp.Value = @dn " +
                        "group by sp.ID";
            }
        }


        /// <summary>
        /// Joins every stored property row to its type name, property name and snapshot timestamp
        /// with no filter, so the result grows with every snapshot taken. The inner joins leave out
        /// any row whose ObjectTypeId, PropertyID or SnapshotId has no match in the lookup tables.
        /// </summary>
        public static string GetObjectProperties
        {
            get
            {
                return "SELECT " +
                "osp.SnapshotId, " +
                "osp.ObjectTypeId, " +
                "ot.Type, " +
                "osp.ObjectGUID, " +
                "osp.PropertyID, " +
                "op.Name, " +
                "osp.Value, " +
                "ss.DateTimeStamp " +
                "FROM " +
                "dbo.SRSConfigurationReporting_SnapshotProperties osp " +
                "INNER JOIN dbo.SRSConfigurationReporting_ObjectTypes ot ON " +
                "osp.ObjectTypeId = ot.ID " +
                "INNER JOIN dbo.SRSConfigurationReporting_ObjectProperties op ON " +
                "osp.PropertyID = op.ID " +
                "INNER JOIN dbo.SRSConfigurationReporting_SnapshotId ss on " +
                "osp.SnapshotId = ss.ID;";
            }
        }

        public static string GetObjectTypeByID 
        {
            get
            {
                return "SELECT [ot].[type] " +
                    "FROM dbo.SRSConfigurationReporting_SnapshotProperties osp " +
                    "LEFT JOIN dbo.SRSConfigurationReporting_ObjectTypes ot on osp.ObjectTypeId = ot.ID " +
                    "WHERE " +
                    "osp.SnapshotId = @ssid " +
                    "AND osp.objectGUID = @dn " +
                    "AND osp.objectTypeId = @ot";
            }
       }

       public static string GetObjectGuidByID 
        { 
            get
            {
                return "SELECT osp.objectGUID " +
                    "FROM dbo.SRSConfigurationReporting_SnapshotProperties osp " +
                    "INNER JOIN dbo.SRSConfigurationReporting_ObjectProperties op on osp.PropertyId = op.ID " +
                    "WHERE " +
                    "osp.SnapshotId = @ssid " +
                    "AND op.Name = 'Distinguished-Name' " +
                    "AND osp.Value = @dn " +
                    "AND osp.objectTypeId = @ot";
            }
      }

       public static string GetPropertyNameByID
       {
           get
           {
               return "SELECT op.[Name] " +
                       "FROM dbo.SRSConfigurationReporting_SnapshotProperties osp " +
                       "INNER JOIN dbo.SRSConfigurationReporting_ObjectProperties op on osp.PropertyId = op.ID " +
                       "WHERE " +
                       "osp.PropertyID = @prop " +
                       "	and osp.SnapshotId = @ssid " +
                       "	and osp.objectTypeId = @ot " +
                       "	and osp.objectGUID = @dn";
           }
       }



       public static string RemovePropertyValue
        { 
            get
            {
                return "DELETE osp " +
                    "FROM dbo.SRSConfigurationReporting_SnapshotProperties osp " +
		            "	INNER JOIN dbo.SRSConfigurationReporting_ObjectProperties op on osp.PropertyID = op.ID "+
	                "WHERE " +
		            "   op.Name = @prop " +
                    "   AND osp.SnapshotId = @ssid " +
		            "	AND osp.ObjectTypeID = @ot " +
		            "	AND osp.ObjectGUID = @dn " +
		            "	AND osp.Value = @value " +
                    "	AND @prop not like '%ACEFLAG%' " +
                    "	AND @prop not like '%ACETYPE%' ";
            }
       }

       public static string AddOrUpdatePropertyValue
       {
           get
           {
               return @"IF NOT EXISTS (
                            SELECT
                               op.Name
                            FROM
                                dbo.SRSConfigurationReporting_SnapshotProperties osp
	                        INNER JOIN dbo.SRSConfigurationReporting_ObjectProperties op on osp.PropertyId = op.ID
                            WHERE
		                        op.Name = @prop
		                        AND osp.SnapshotId = @ssid
		                        AND osp.ObjectTypeID = @ot
		                        AND osp.ObjectGUID = @dn
		                        AND osp.Value = @value)
                        IF NOT EXISTS (
		                        SELECT
                                    op.Name
                                FROM
                                    dbo.SRSConfigurationReporting_SnapshotProperties osp
	                            INNER JOIN dbo.SRSConfigurationReporting_ObjectProperties op on osp.PropertyId = op.ID
                                WHERE
			                        op.Name = @prop
			                        AND osp.SnapshotId = @ssid
			                        AND osp.ObjectTypeID = @ot
			                        AND osp.ObjectGUID = @dn
			                        AND osp.Value LIKE 'valuewasdeleted|%')
					    INSERT INTO dbo.SRSConfigurationReporting_SnapshotProperties (dbo.SRSConfigurationReporting_SnapshotProperties.[SnapshotID],dbo.SRSConfigurationReporting_SnapshotProperties.[ObjectTypeID],
					            dbo.SRSConfigurationReporting_SnapshotProperties.[PropertyID],dbo.SRSConfigurationReporting_SnapshotProperties.[ObjectGUID],dbo.SRSConfigurationReporting_SnapshotProperties.[Value])
			            SELECT @ssid, @ot, (SELECT ID from SRSConfigurationReporting_ObjectProperties WHERE Name = @prop), @dn, @value
						ELSE
				            UPDATE dbo.SRSConfigurationReporting_SnapshotProperties
				            SET [Value] = @value
                            FROM
					            dbo.SRSConfigurationReporting_SnapshotProperties
					            INNER JOIN dbo.SRSConfigurationReporting_ObjectProperties op ON op.ID = dbo.SRSConfigurationReporting_SnapshotProperties.PropertyID
                            WHERE
					            op.[Name] = @prop
					            and dbo.SRSConfigurationReporting_SnapshotProperties.SnapshotID = @ssid
					            and dbo.SRSConfigurationReporting_SnapshotProperties.ObjectTypeID = @ot
					            and dbo.SRSConfigurationReporting_SnapshotProperties.ObjectGUID = @dn";
           }
               
       }

       /// <summary>
       /// Empties all six tables rather than removing one object; the split function and the view
       /// stay in place. TRUNCATE TABLE, unlike DELETE, resets IDENTITY seeds and needs ALTER
       /// permission on each table. After this, the next snapshot, type and property rows get ID 1
       /// again, which is the ID the change view treats as the first snapshot.
       /// </summary>
       public static string RemoveObject
       {
           get
           {
               return
                   "TRUNCATE TABLE [dbo].[SRSConfigurationReporting_ObjectAceNameLookup];" +
                   "TRUNCATE TABLE [dbo].[SRSConfigurationReporting_ObjectACLEntries];" +
                   "TRUNCATE TABLE [dbo].[SRSConfigurationReporting_SnapshotProperties];" +
                   "TRUNCATE TABLE [dbo].[SRSConfigurationReporting_SnapshotId];" +
                   "TRUNCATE TABLE [dbo].[SRSConfigurationReporting_ObjectTypes];" +
                   "TRUNCATE TABLE [dbo].[SRSConfigurationReporting_ObjectProperties];";
                       
                       //Using TRUNCATE TABLE for just because its faster than DELETE
           }
       }

       public static string AddOrUpdateObject
       {
           get
           {
               return @"IF NOT EXISTS (SELECT *  FROM dbo.SRSConfigurationReporting_SnapshotProperties osp
					                    INNER JOIN dbo.SRSConfigurationReporting_ObjectTypes ot ON osp.ObjectTypeID = ot.ID
					                    INNER JOIN dbo.SRSConfigurationReporting_ObjectProperties op ON op.ID = osp.PropertyID
					                    INNER JOIN dbo.SRSConfigurationReporting_SnapshotId ss on ss.ID = osp.SnapshotID
	                                WHERE
		                                ot.[ID] = @ot
		                                AND op.[Name] = @prop
		                                AND osp.[SnapshotID] = @ssid
		                                AND osp.[ObjectTypeID] = @ot
		                                AND osp.[ObjectGUID] = @dn
		                                AND osp.[Value] = @value)
                        BEGIN
                            INSERT INTO  dbo.SRSConfigurationReporting_SnapshotProperties(
                                dbo.SRSConfigurationReporting_SnapshotProperties.[SnapshotID],
                                dbo.SRSConfigurationReporting_SnapshotProperties.[ObjectTypeID],
                                dbo.SRSConfigurationReporting_SnapshotProperties.[PropertyID],
                                dbo.SRSConfigurationReporting_SnapshotProperties.[ObjectGUID],
                                dbo.SRSConfigurationReporting_SnapshotProperties.[Value]
	                            )
                            SELECT
		                        @ssid,
		                        @ot,
		                        (SELECT ID from SRSConfigurationReporting_ObjectProperties WHERE Name = @prop),
		                        @dn,
		                        @value
                        END
				";
           }

       }




        
    }
}
