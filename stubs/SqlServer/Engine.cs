// Part of the stand-in for Microsoft SQL Server: turns the T-SQL that FileReview sends into SQLite
// and runs it in the data file. Schemas and stored procedures are kept in the tables sys_schemas
// and sys_procedures; a schema's table is the SQLite table "schema.table".
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

record ResultSet(string[] Names, char[] Kinds, List<object[]> Rows);
record Result(List<ResultSet> Sets, int Affected);

static class Engine
{
    const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
    static SqliteConnection db;

    public static void Open(string file)
    {
        db = new SqliteConnection("Data Source=" + file);
        db.Open();
        Query("create table if not exists sys_schemas (name text primary key collate nocase);" +
              "create table if not exists sys_procedures (name text primary key collate nocase, definition text)", new());
    }

    // Runs one batch. CREATE SCHEMA and CREATE PROCEDURE are recorded, the rest runs in SQLite.
    public static Result Run(string sql, Dictionary<string, object> args)
    {
        lock (db)
        {
            // Removes every -- up to the line's end, even inside a quoted string, where SQL Server
            // keeps it as text.
            sql = Regex.Replace(sql, @"--[^\n]*", "");
            var m = Regex.Match(sql, @"^\s*create\s+schema\s+(\w+)\s*;?\s*$", Options);
            if (m.Success)
                return Query("insert into sys_schemas (name) values (@name)", new() { ["@name"] = m.Groups[1].Value });
            m = Regex.Match(sql, @"^\s*create\s+proc(?:edure)?\s+(\S+)", Options);
            if (m.Success)
                return Query("insert into sys_procedures (name, definition) values (@name, @definition)", new() { ["@name"] = m.Groups[1].Value, ["@definition"] = sql });
            return Query(Translate(sql), args);
        }
    }

    // Runs a stored procedure's body, after AS, with the parameters it is called with.
    public static Result Call(string name, Dictionary<string, object> args)
    {
        lock (db)
        {
            var found = Query("select definition from sys_procedures where name = @name", new() { ["@name"] = name }).Sets[0].Rows;
            if (found.Count == 0)
                throw new Exception($"Could not find stored procedure '{name}'.");
            // The parameters declared before AS are never checked: the body runs with whatever
            // names the call passes, where SQL Server rejects a name the procedure does not
            // declare.
            string body = Regex.Match((string)found[0][0], @"^\s*create\s+proc(?:edure)?\s+\S+.*?\bas\b(.*)$", Options).Groups[1].Value;
            return Query(Translate(body), args);
        }
    }

    // Only the T-SQL of the install script and the program's statements.
    static string Translate(string sql)
    {
        sql = Regex.Replace(sql, @"\bint\s+identity\s*\(\s*\d+\s*,\s*\d+\s*\)", "integer", Options);
        sql = Regex.Replace(sql, @"\(\s*max\s*\)", "", Options);
        sql = Regex.Replace(sql, @"\bgetdate\s*\(\s*\)", "datetime('now', 'localtime')", Options);
        // TOP is rewritten only where select top begins the whole batch; SQL Server accepts it in
        // any select.
        sql = Regex.Replace(sql, @"^\s*select\s+top\s+(\d+)\s(.*?);?\s*$", "select $2 limit $1", Options);
        sql = Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.TABLES\b",
            "(select substr(name, 1, instr(name, '.') - 1) as TABLE_SCHEMA, substr(name, instr(name, '.') + 1) as TABLE_NAME" +
            " from sqlite_master where type = 'table' and name like '%.%')", Options);
        foreach (var schema in Query("select name from sys_schemas", new()).Sets[0].Rows)
            sql = Regex.Replace(sql, $@"\b{schema[0]}\.(\w+)\b", $"[{schema[0]}.$1]", Options);
        return sql;
    }

    static Result Query(string sql, Dictionary<string, object> args)
    {
        using var cmd = db.CreateCommand();
        cmd.CommandText = sql;
        foreach (var a in args)
            cmd.Parameters.AddWithValue(a.Key, a.Value ?? DBNull.Value);
        using var reader = cmd.ExecuteReader();
        var sets = new List<ResultSet>();
        do
        {
            if (reader.FieldCount == 0)
                continue;
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            var names = new string[reader.FieldCount];
            var kinds = new char[reader.FieldCount];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = reader.GetName(i);
                string type = reader.GetDataTypeName(i).ToLowerInvariant();
                kinds[i] = type.Contains("date") ? 'd' : type.Contains("int") || type.Contains("bit") ? 'i' : 's';
                foreach (var row in rows)
                    row[i] = row[i] is DBNull ? null : kinds[i] switch
                    {
                        'd' => DateTime.Parse((string)row[i], CultureInfo.InvariantCulture),
                        'i' => Convert.ToInt64(row[i]),
                        _ => Convert.ToString(row[i], CultureInfo.InvariantCulture),
                    };
            }
            sets.Add(new ResultSet(names, kinds, rows));
        } while (reader.NextResult());
        return new Result(sets, reader.RecordsAffected);
    }
}
