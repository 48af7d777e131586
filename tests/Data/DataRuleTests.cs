/*
 * Checks the SQL strings that QueryBuilder builds, and what DataRow answers for an unknown column.
 */
using System.Collections.Generic;
using Shared.Database;
using Xunit;

public class DataRuleTests
{
    [Fact]
    public void QueriesAreBuiltWithDefaultsAndWithoutATrailingSeparator()
    {
        // A default of NULL adds no DEFAULT clause. A text default is single-quoted with its inner
        // quote doubled, so it's becomes 'it''s'.
        Assert.Equal("CREATE TABLE Skin(Id INTEGER PRIMARY KEY NOT NULL, Name TEXT DEFAULT 'it''s');",
            QueryBuilder.CreateTableQuery("Skin", new List<string> { "INTEGER PRIMARY KEY NOT NULL", "TEXT" }, new List<string> { "Id", "Name" }, new List<string> { "NULL", "it's" }));
        // The last name's parameter is @Flags, as GetInsertAttriList gives it.
        Assert.Equal("insert or ignore into Skin(Id, Name, Coin) VALUES (@Id_2, @Name_2, @Flags_2);",
            QueryBuilder.InsertDataQuery("Skin", new List<string> { "Id", "Name", "Coin" }, 2));
        // A NULL value becomes the column name as an @ parameter; any other value is inlined as
        // given.
        Assert.Equal(new List<string> { "@Id", "5" }, QueryBuilder.GetInsertAttriList(new List<string> { "Id", "Coin" }, new List<string> { "NULL", "5" }));
        // In a data row, null becomes NULL and true becomes 1.
        Assert.Equal(new List<string> { "7", "NULL", "1", "2.5" }, QueryBuilder.CreateDataList(new List<List<object>> { new List<object> { 7, null, true, 2.5f } })[0]);
        Assert.Matches("^;<HT>[0-9a-f]{64}<HT>$", QueryBuilder.QueryAddHash("BEGIN;"));
    }

    [Fact]
    public void ADataRowAnswersAMissingColumnWithABlankObject()
    {
        var row = new DataRow { ["Id"] = 3 };

        Assert.Equal(3, row["Id"]);
        // A missing key gives a plain new object rather than null or an exception; Get with a
        // fallback returns the fallback instead.
        Assert.Equal(typeof(object), row["Missing"].GetType());
        Assert.Equal(5, row.Get("Missing", 5));
    }
}
