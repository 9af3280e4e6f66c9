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
            // Inputs larger than 1,000,000 bytes skip parsing and formatting entirely, so the
            // caller gets the exact text back.
            if (pFileSize > 1000000)
            {
                return tSql;
            }
            string sqlCode = tSql;
            // Parser and generator both use the 120 dialect, so the regenerated script follows
            // that grammar version.
            TSql120Parser sqlParser = new TSql120Parser(false);
            IList<ParseError> ParseErrors;
            // Parse errors are collected but never checked; a script with syntax errors still goes
            // on to the generator.
            TSqlFragment sqlFragment = sqlParser.Parse(new StringReader(sqlCode), out ParseErrors);
            SqlScriptGeneratorOptions sqlScriptGeneratorOptions = new SqlScriptGeneratorOptions();
            sqlScriptGeneratorOptions.KeywordCasing = KeywordCasing.Uppercase;
            sqlScriptGeneratorOptions.IncludeSemicolons = true;
            sqlScriptGeneratorOptions.NewLineBeforeFromClause = true;
            sqlScriptGeneratorOptions.NewLineBeforeOrderByClause = true;
            sqlScriptGeneratorOptions.NewLineBeforeWhereClause = true;
            sqlScriptGeneratorOptions.AlignClauseBodies = false;
            Sql120ScriptGenerator sqlScriptGenerator = new Sql120ScriptGenerator(sqlScriptGeneratorOptions);
            string sTsql;
            sqlScriptGenerator.GenerateScript(sqlFragment, out sTsql);

            return sTsql;
        }

    }
}
