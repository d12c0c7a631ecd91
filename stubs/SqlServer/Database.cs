// Stand-in for SQL Server: the database of one folder of object scripts, kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServer
{
    /// <summary>
    /// A procedure (P), trigger (TR) or scalar function (FN) and its text as written.
    /// </summary>
    class SqlObject
    {
        public string Name;
        public string Type;
        public string Text;
        public bool Encrypted;
    }

    /// <summary>
    /// An error as SQL Server reports it: number, severity and message.
    /// </summary>
    class SqlError : Exception
    {
        public readonly int Number;
        public readonly byte Class;

        public SqlError(int number, byte severity, string message)
            : base(message)
        {
            Number = number;
            Class = severity;
        }
    }

    class Database
    {
        const string QualifiedName = @"(?:(?:\[[^\]]+\]|[\w@#$]+)\s*\.\s*)?(\[[^\]]+\]|[\w@#$]+)";
        static readonly Regex CreateHeader = new Regex(@"\bCREATE\s+(PROCEDURE|PROC|TRIGGER|FUNCTION)\s+" + QualifiedName, RegexOptions.IgnoreCase);
        static readonly Regex AlterHeader = new Regex(@"^ALTER\s+(PROCEDURE|PROC|TRIGGER|FUNCTION)\s+" + QualifiedName, RegexOptions.IgnoreCase);
        static readonly Regex Leading = new Regex(@"^(?:\s+|--[^\n]*(?:\n|$)|/\*.*?\*/)*", RegexOptions.Singleline);
        static readonly Regex SysObjects = new Regex(@"^\s*SELECT\s+(COUNT\s*\(\s*O\.name\s*\)|O\.name)\s+FROM\s+sysobjects\s+O\s+WHERE\s+O\.type\s*=\s*'(\w+)'\s*;?\s*$", RegexOptions.IgnoreCase);

        public readonly string Name;
        readonly Dictionary<string, SqlObject> _objects = new Dictionary<string, SqlObject>(StringComparer.OrdinalIgnoreCase);
        readonly List<string> _order = new List<string>();

        public Database(string name, string folder)
        {
            Name = name;
            string[] files = Directory.GetFiles(folder, "*.sql");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                string text = File.ReadAllText(file, Encoding.UTF8);
                Match m = CreateHeader.Match(text);
                if (!m.Success)
                    throw new InvalidDataException(file + ": no CREATE PROCEDURE, TRIGGER or FUNCTION header");
                SqlObject obj = new SqlObject();
                obj.Name = Unquote(m.Groups[2].Value);
                obj.Type = TypeOf(m.Groups[1].Value);
                obj.Text = text;
                obj.Encrypted = Regex.IsMatch(text.Substring(0, Regex.Match(text, @"\bAS\b", RegexOptions.IgnoreCase).Index), @"\bWITH\s+ENCRYPTION\b", RegexOptions.IgnoreCase);
                _objects[obj.Name] = obj;
                _order.Add(obj.Name);
            }
        }

        public int Count
        {
            get { return _objects.Count; }
        }

        static string Unquote(string name)
        {
            return name.StartsWith("[") ? name.Substring(1, name.Length - 2) : name;
        }

        static string TypeOf(string keyword)
        {
            keyword = keyword.ToUpperInvariant();
            return keyword.StartsWith("PROC") ? "P" : keyword == "TRIGGER" ? "TR" : "FN";
        }

        /// <summary>
        /// The current text of an object: the transaction's own change first, then the committed one.
        /// </summary>
        string TextOf(SqlObject obj, Dictionary<string, string> pending)
        {
            string text;
            if (pending != null && pending.TryGetValue(obj.Name, out text))
                return text;
            return obj.Text;
        }

        /// <summary>
        /// The sysobjects queries: a count (int) or the names of one type. Null for any other text.
        /// </summary>
        public ResultSet Select(string batch)
        {
            // Only this one sysobjects query is recognized: a count of names or the names of one
            // type. Any other SELECT gives null here, whereas SQL Server would run it.
            Match m = SysObjects.Match(batch);
            if (!m.Success)
                return null;
            List<string> names = new List<string>();
            lock (_objects)
            {
                foreach (string name in _order)
                    if (_objects[name].Type.Equals(m.Groups[2].Value, StringComparison.OrdinalIgnoreCase))
                        names.Add(name);
            }
            if (m.Groups[1].Value.StartsWith("COUNT", StringComparison.OrdinalIgnoreCase))
                return new ResultSet(string.Empty, true, new object[] { names.Count });
            return new ResultSet("name", false, names.ToArray());
        }

        /// <summary>
        /// sp_helptext: the text cut after each line break, one row a line.
        /// </summary>
        public ResultSet HelpText(string objname, Dictionary<string, string> pending)
        {
            SqlObject obj;
            string text;
            lock (_objects)
            {
                if (!_objects.TryGetValue(Unquote(objname), out obj))
                    throw new SqlError(15009, 16, string.Format("The object '{0}' does not exist in database '{1}' or is invalid for this operation.", objname, Name));
                text = TextOf(obj, pending);
            }
            if (obj.Encrypted)
                throw new SqlError(15471, 16, string.Format("The text for object '{0}' is encrypted.", objname));
            List<object> lines = new List<object>();
            int start = 0;
            // Rows are cut only after line feeds. SQL Server's sp_helptext also splits a line
            // longer than 255 characters into several rows, which this stub never does.
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\n')
                {
                    lines.Add(text.Substring(start, i + 1 - start));
                    start = i + 1;
                }
            }
            if (start < text.Length)
                lines.Add(text.Substring(start));
            return new ResultSet("Text", false, lines.ToArray());
        }

        /// <summary>
        /// ALTER PROCEDURE, TRIGGER or FUNCTION: the batch becomes the object's text, in the
        /// transaction's pending changes when one is open.
        /// </summary>
        public bool Alter(string batch, Dictionary<string, string> pending)
        {
            string statement = batch.Substring(Leading.Match(batch).Length);
            Match m = AlterHeader.Match(statement);
            if (!m.Success)
                return false;
            string name = Unquote(m.Groups[2].Value);
            lock (_objects)
            {
                SqlObject obj;
                if (!_objects.TryGetValue(name, out obj))
                    throw new SqlError(208, 16, string.Format("Invalid object name '{0}'.", name));
                if (obj.Type != TypeOf(m.Groups[1].Value))
                    throw new SqlError(2010, 16, string.Format("Cannot perform alter on '{0}' because it is an incompatible object type.", name));
                // Only the text changes here. Encrypted keeps the value read from the loaded
                // script, whereas in SQL Server an ALTER that omits WITH ENCRYPTION leaves the
                // object unencrypted.
                if (pending != null)
                    pending[obj.Name] = batch;
                else
                    obj.Text = batch;
            }
            return true;
        }

        /// <summary>
        /// Commit: the transaction's changes become everyone's.
        /// </summary>
        public void Commit(Dictionary<string, string> pending)
        {
            lock (_objects)
            {
                foreach (KeyValuePair<string, string> change in pending)
                    _objects[change.Key].Text = change.Value;
            }
        }
    }

    /// <summary>
    /// One column of rows: an int column or an nvarchar column.
    /// </summary>
    class ResultSet
    {
        public readonly string Column;
        public readonly bool IsInt;
        public readonly object[] Rows;

        public ResultSet(string column, bool isInt, object[] rows)
        {
            Column = column;
            IsInt = isInt;
            Rows = rows;
        }
    }
}
