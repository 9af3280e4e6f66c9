/*
 * Reformats T-SQL text by parsing it and regenerating it with uppercase keywords, semicolons, and
 * FROM, WHERE and ORDER BY on new lines; oversized or unparsable input comes back unchanged.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Collections.Generic;
using System.IO;

namespace FileReview
{
    class Reformat
    {
        public Reformat()
        {
        }

        // Reformat a SQL file
        public string ReformatSql(string tSql, long pFileSize)
        {
            // The limit uses the caller's pFileSize, not tSql's length: a size of 1000000 is still
            // reformatted, while 1000001 skips parsing.
            if (pFileSize > 1000000)
            {
                return tSql;
            }
            // Passing false turns off quoted-identifier mode, so double-quoted text parses as
            // string literals.
            TSql120Parser sqlParser = new TSql120Parser(false);
            IList<ParseError> ParseErrors;
            // A script with syntax errors comes back as it is, since the generator would drop or
            // truncate it.
            TSqlFragment sqlFragment = sqlParser.Parse(new StringReader(tSql), out ParseErrors);
            if (ParseErrors.Count > 0)
            {
                return tSql;
            }
            SqlScriptGeneratorOptions sqlScriptGeneratorOptions = new SqlScriptGeneratorOptions();
            sqlScriptGeneratorOptions.KeywordCasing = KeywordCasing.Uppercase;
            sqlScriptGeneratorOptions.IncludeSemicolons = true;
            sqlScriptGeneratorOptions.NewLineBeforeFromClause = true;
            sqlScriptGeneratorOptions.NewLineBeforeOrderByClause = true;
            sqlScriptGeneratorOptions.NewLineBeforeWhereClause = true;
            sqlScriptGeneratorOptions.AlignClauseBodies = false;
            Sql120ScriptGenerator sqlScriptGenerator = new Sql120ScriptGenerator(sqlScriptGeneratorOptions);
            string sTsql;
            // The output is rebuilt from the parse tree, so the input's spacing and line breaks do
            // not carry over.
            sqlScriptGenerator.GenerateScript(sqlFragment, out sTsql);

            return sTsql;
        }

    }
}
