// 替代程序：ZxrdCtrlAcc.exe —— 出品方的 Access 转换程序（原程序不在仓库中，也没有可下载的版本）。
// ValriNo.ReadAcc 运行  ZxrdCtrlAcc.exe "<数据库>" "<XML文件>"，等 XML 文件出现后按 XPath 读取。
// 本程序通过 Debian 的 mdbtools（mdb-schema、mdb-prop、mdb-export）读取 .mdb/.accdb，只写出 ReadAcc 读取的内容：
//   sydalin/table[@name]/fields/field  name datatype datatype0 position isnull length numpre default description
//   sydalin/table/keys/key             name column primary unique nulls clustered sort
//   sydalin/table/datas/data           每列一个属性（属性名为列名）
//   sydalin/foreign_key                pktbl pkcol pkeyname fktbl fkcol fkeyname ordinal uprule delrule
//   sydalin/querys/query               name type def
// 取值沿用 OLE DB 架构行集（COLUMNS、INDEXES、FOREIGN_KEYS）的写法：datatype0 为 DATA_TYPE 代码，datatype 为 Access 类型名
// （如 Text），布尔值为 True/False；查询的 type 为 DAO 的 QueryDef.Type，def 按 MSysQueries 拼成 Access 的 SQL 文本。
namespace ZxrdCtrlAcc
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;

    internal class Program
    {
        // 日期按中文 Windows 上 DateTime.ToString() 的样子输出
        private const string DateFormat = "%Y/%-m/%-d %-H:%M:%S";

        // Access 类型名 → OLE DB 的 DATA_TYPE、NUMERIC_PRECISION
        private static readonly Dictionary<string, string[]> Types = new Dictionary<string, string[]>
        {
            { "Boolean", new[] { "11", "" } }, { "Byte", new[] { "17", "3" } }, { "Integer", new[] { "2", "5" } },
            { "Long Integer", new[] { "3", "10" } }, { "Currency", new[] { "6", "19" } }, { "Single", new[] { "4", "7" } },
            { "Double", new[] { "5", "15" } }, { "DateTime", new[] { "7", "" } }, { "Binary", new[] { "128", "" } },
            { "Text", new[] { "130", "" } }, { "OLE", new[] { "128", "" } }, { "Memo/Hyperlink", new[] { "130", "" } },
            { "Replication ID", new[] { "72", "" } }, { "Numeric", new[] { "131", "" } }
        };

        // MSysQueries 的查询种类 → DAO QueryDef.Type
        private static readonly int[] DaoTypes = { 0, 0, 80, 64, 48, 32, 16, 96, 112, 128 };

        private static readonly string[] ParamTypes = { "Value", "Bit", "Byte", "Short", "Long", "Currency", "IEEESingle",
            "IEEEDouble", "DateTime", "Binary", "Text", "LongBinary", "Memo", "", "", "Guid", "Decimal" };

        private static readonly string[] JoinTypes = { " INNER JOIN ", " INNER JOIN ", " LEFT JOIN ", " RIGHT JOIN " };

        private static string dbFile;

        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("用法: ZxrdCtrlAcc.exe <数据库> <XML文件>");
                return 1;
            }
            dbFile = LocalPath(args[0]);
            string xmlFile = LocalPath(args[1]);
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("sydalin");
            doc.AppendChild(root);

            // 索引：mdb-schema 的 mysql 写法给出索引名（主键除外）、唯一、降序；外键用的隐藏索引不列出
            Dictionary<string, List<string[]>> keys = new Dictionary<string, List<string[]>>();
            foreach (string line in Mdb("schema", "--indexes", "--no-relations", dbFile, "mysql").Split('\n'))
            {
                Match m = Regex.Match(line, @"^ALTER TABLE `((?:[^`]|``)+)` ADD (PRIMARY KEY|(UNIQUE )?INDEX `((?:[^`]|``)+)`) \((.*)\);$");
                if (!m.Success)
                {
                    continue;
                }
                string tableName = m.Groups[1].Value.Replace("``", "`");
                bool primary = m.Groups[2].Value == "PRIMARY KEY";
                // mdbtools 不给出主键索引的名称；Access 设计视图建立的主键索引名为 PrimaryKey
                string indexName = primary ? "PrimaryKey" : m.Groups[4].Value.Replace("``", "`");
                if (!keys.ContainsKey(tableName))
                {
                    keys[tableName] = new List<string[]>();
                }
                foreach (Match c in Regex.Matches(m.Groups[5].Value, @"`((?:[^`]|``)+)`( DESC)?"))
                {
                    // name column primary unique nulls(1=不允许空) clustered(Jet 总是 False) sort(1=升序 2=降序)
                    keys[tableName].Add(new[] { indexName, c.Groups[1].Value.Replace("``", "`"), primary ? "True" : "False",
                        primary || m.Groups[3].Success ? "True" : "False", primary ? "1" : "0", "False", c.Groups[2].Success ? "2" : "1" });
                }
            }

            // 表和字段：mdb-schema 的 Access 写法给出字段名、类型、长度和 NOT NULL
            List<KeyValuePair<string, List<string[]>>> tables = new List<KeyValuePair<string, List<string[]>>>();
            foreach (string line in Mdb("schema", "--no-default-values", "--not-null", dbFile, "access").Split('\n'))
            {
                Match t = Regex.Match(line, @"^CREATE TABLE \[(.+)\]$");
                Match f = Regex.Match(line, @"^\t\[(.+)\]\t\t\t(.+?)(?: \((\d+)(?:, (\d+))?\))?( NOT NULL)?,? ?$");
                if (t.Success)
                {
                    tables.Add(new KeyValuePair<string, List<string[]>>(t.Groups[1].Value, new List<string[]>()));
                }
                else if (f.Success && tables.Count > 0)
                {
                    tables[tables.Count - 1].Value.Add(new[] { f.Groups[1].Value, f.Groups[2].Value, f.Groups[3].Value,
                        f.Groups[4].Value, f.Groups[5].Success ? "False" : "True" });
                }
            }
            foreach (KeyValuePair<string, List<string[]>> table in tables)
            {
                XmlElement tableNode = Add(root, "table", "name", table.Key);
                Dictionary<string, Dictionary<string, string>> props = Props(table.Key);
                XmlElement fields = Add(tableNode, "fields");
                for (int i = 0; i < table.Value.Count; i++)
                {
                    string[] col = table.Value[i];
                    string[] type = Types.ContainsKey(col[1]) ? Types[col[1]] : new[] { "", "" };
                    Dictionary<string, string> p = props.ContainsKey(col[0]) ? props[col[0]] : new Dictionary<string, string>();
                    string length = (col[1] == "Text" || col[1] == "Binary") ? col[2] : ((col[1] == "Memo/Hyperlink" || col[1] == "OLE") ? "0" : "");
                    string numpre = (col[1] == "Numeric" && col[3] != "") ? Math.Max(int.Parse(col[2]), int.Parse(col[3])).ToString() : type[1];
                    Add(fields, "field", "name", col[0], "datatype", col[1], "datatype0", type[0], "position", (i + 1).ToString(),
                        "isnull", col[4], "length", length, "numpre", numpre,
                        "default", p.ContainsKey("DefaultValue") ? p["DefaultValue"] : "",
                        "description", p.ContainsKey("Description") ? p["Description"] : "");
                }
                XmlElement keysNode = Add(tableNode, "keys");
                // 主键排在前面，按列查找键时先找到主键
                foreach (string[] k in (keys.ContainsKey(table.Key) ? keys[table.Key] : new List<string[]>()).OrderBy(k => k[2] == "True" ? 0 : 1))
                {
                    Add(keysNode, "key", "name", k[0], "column", k[1], "primary", k[2], "unique", k[3], "nulls", k[4], "clustered", k[5], "sort", k[6]);
                }
                XmlElement datas = Add(tableNode, "datas");
                List<List<string>> rows = Csv(Mdb("export", "-b", "strip", "-D", DateFormat, "-T", DateFormat, dbFile, table.Key));
                foreach (List<string> row in rows.Skip(1))
                {
                    XmlElement data = Add(datas, "data");
                    for (int j = 0; j < row.Count && j < rows[0].Count; j++)
                    {
                        string value = row[j];
                        if (j < table.Value.Count && table.Value[j][1] == "Boolean")
                        {
                            value = (value == "1" || value.ToUpper() == "TRUE") ? "True" : "False";
                        }
                        data.SetAttribute(XmlConvert.EncodeLocalName(rows[0][j]), Clean(value));
                    }
                }
            }

            // 外键：MSysRelationships 中实施参照完整性的关系（grbit 0x2 = 不实施，0x100 级联更新，0x1000 级联删除）
            List<List<string>> rels = Csv(Mdb("export", dbFile, "MSysRelationships"));
            foreach (List<string> r in rels.Skip(1))
            {
                Func<string, string> v = name => r[rels[0].IndexOf(name)];
                long grbit = long.Parse(v("grbit"));
                if ((grbit & 2) != 0)
                {
                    continue;
                }
                string[] pk = (keys.ContainsKey(v("szReferencedObject")) ? keys[v("szReferencedObject")] : new List<string[]>())
                    .FirstOrDefault(k => k[1] == v("szReferencedColumn") && k[3] == "True");
                Add(root, "foreign_key", "pktbl", v("szReferencedObject"), "pkcol", v("szReferencedColumn"), "pkeyname", pk == null ? "" : pk[0],
                    "fktbl", v("szObject"), "fkcol", v("szColumn"), "fkeyname", v("szRelationship"), "ordinal", (int.Parse(v("icolumn")) + 1).ToString(),
                    "uprule", (grbit & 0x100) != 0 ? "CASCADE" : "NO ACTION", "delrule", (grbit & 0x1000) != 0 ? "CASCADE" : "NO ACTION");
            }

            // 查询：名称取自 MSysObjects（Type 5，~ 开头的是窗体/报表内部查询），内容取自 MSysQueries
            XmlElement querys = Add(root, "querys");
            List<List<string>> objs = Csv(Mdb("export", "-b", "strip", dbFile, "MSysObjects"));
            List<List<string>> qrows = Csv(Mdb("export", "-b", "strip", dbFile, "MSysQueries"));
            foreach (List<string> o in objs.Skip(1))
            {
                if (o[objs[0].IndexOf("Type")] != "5" || o[objs[0].IndexOf("Name")].StartsWith("~"))
                {
                    continue;
                }
                List<Row> rows = qrows.Skip(1).Where(q => q[qrows[0].IndexOf("ObjectId")] == o[objs[0].IndexOf("Id")])
                    .Select(q => new Row(qrows[0], q)).ToList();
                Row typeRow = rows.FirstOrDefault(q => q.Attr == 1) ?? new Row(null, null);
                Add(querys, "query", "name", o[objs[0].IndexOf("Name")], "type", DaoTypes[typeRow.Flag < DaoTypes.Length ? typeRow.Flag : 0].ToString(),
                    "def", Sql(rows, typeRow));
            }

            // 先写临时文件再改名，ReadAcc 看到文件时内容已完整
            string tmp = xmlFile + ".tmp";
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(tmp, settings))
            {
                doc.Save(writer);
            }
            File.Delete(xmlFile);
            File.Move(tmp, xmlFile);
            return 0;
        }

        // MSysQueries 的一行：Attribute 1 种类，2 参数，3 标志，4 外部库，5 表，6 列，7 连接，8 WHERE，9 GROUP BY，10 HAVING，11 ORDER BY
        private class Row
        {
            public int Attr, Flag;
            public string Name1 = "", Name2 = "", Expr = "";

            public Row(List<string> head, List<string> row)
            {
                if (row == null)
                {
                    return;
                }
                int.TryParse(row[head.IndexOf("Attribute")], out this.Attr);
                int.TryParse(row[head.IndexOf("Flag")], out this.Flag);
                this.Name1 = row[head.IndexOf("Name1")];
                this.Name2 = row[head.IndexOf("Name2")];
                this.Expr = row[head.IndexOf("Expression")].TrimEnd('\0');
            }
        }

        // 按 Access 的格式拼出查询的 SQL
        private static string Sql(List<Row> rows, Row typeRow)
        {
            int kind = typeRow.Flag;
            if (kind == 7 || kind == 8)
            {
                return typeRow.Expr;
            }
            Row flagRow = rows.FirstOrDefault(r => r.Attr == 3) ?? new Row(null, null);
            int flag = flagRow.Flag;
            List<Row> cols = rows.Where(r => r.Attr == 6).ToList();
            StringBuilder s = new StringBuilder();
            List<Row> pars = rows.Where(r => r.Attr == 2).ToList();
            if (pars.Count > 0)
            {
                s.Append("PARAMETERS " + string.Join(", ", pars.Select(r => Quote(r.Name1) + " " + (r.Flag < ParamTypes.Length ? ParamTypes[r.Flag] : ""))) + ";\r\n");
            }
            if (kind == 9)
            {
                List<Row> parts = rows.Where(r => r.Attr == 5).ToList();
                s.Append(string.Join("\r\nUNION " + ((flag & 2) != 0 ? "" : "ALL "), parts.Select(r => r.Expr.Trim())));
                return s.Append(Clause(rows, 11, "ORDER BY", 0) + ";").ToString();
            }
            string pred = ((flag & 2) != 0 ? " DISTINCT" : ((flag & 8) != 0 ? " DISTINCTROW" : ""))
                + ((flag & 16) != 0 ? " TOP " + flagRow.Name1 + ((flag & 32) != 0 ? " PERCENT" : "") : "");
            string from = From(rows);
            switch (kind)
            {
                case 3:
                    s.Append("INSERT INTO " + Quote(typeRow.Name1));
                    if (cols.Any(c => c.Name2 != ""))
                    {
                        s.Append(" ( " + string.Join(", ", cols.Select(c => c.Name2)) + " )");
                    }
                    if (from == "")
                    {
                        return s.Append("\r\nVALUES (" + string.Join(", ", cols.Select(c => c.Expr)) + ");").ToString();
                    }
                    s.Append("\r\nSELECT" + pred + SelectList(cols, flag));
                    break;
                case 4:
                    s.Append("UPDATE " + from + "\r\nSET " + string.Join(", ", cols.Select(c => c.Name2 + " = " + c.Expr)));
                    from = "";
                    break;
                case 5:
                    s.Append("DELETE" + pred + SelectList(cols, flag));
                    break;
                case 6:
                    s.Append("TRANSFORM " + SelectList(cols.Where(c => c.Flag == 0).ToList(), 0).Trim());
                    s.Append("\r\nSELECT" + pred + SelectList(cols.Where(c => c.Flag == 2).ToList(), flag));
                    break;
                default:
                    s.Append("SELECT" + pred + SelectList(cols, flag) + (kind == 2 ? " INTO " + Quote(typeRow.Name1) : ""));
                    break;
            }
            if (from != "")
            {
                Row remote = rows.FirstOrDefault(r => r.Attr == 4);
                s.Append("\r\nFROM " + from + (remote == null ? "" : " IN '" + remote.Name1 + "'" + (remote.Expr != "" ? " [" + remote.Expr + "]" : "")));
            }
            s.Append(Clause(rows, 8, "WHERE", -1) + Clause(rows, 9, "GROUP BY", kind == 6 ? 1 : -1) + Clause(rows, 10, "HAVING", -1) + Clause(rows, 11, "ORDER BY", -1));
            if (kind == 6)
            {
                s.Append("\r\nPIVOT " + string.Join(", ", cols.Where(c => c.Flag == 1).Select(c => c.Expr)));
            }
            if ((flag & 4) != 0)
            {
                s.Append("\r\nWITH OWNERACCESS OPTION");
            }
            return s.Append(";").ToString();
        }

        // 列表：表达式 [AS 别名]，标志 0x1 表示再加 *
        private static string SelectList(List<Row> cols, int flag)
        {
            List<string> list = cols.Select(c => c.Expr + (c.Name1 != "" ? " AS " + Quote(c.Name1) : "")).ToList();
            if ((flag & 1) != 0)
            {
                list.Add("*");
            }
            return " " + string.Join(", ", list);
        }

        // WHERE、GROUP BY、HAVING、ORDER BY 子句（skipFlag：交叉表的 GROUP BY 不含列标题）
        private static string Clause(List<Row> rows, int attr, string word, int skipFlag)
        {
            List<string> list = rows.Where(r => r.Attr == attr && r.Flag != skipFlag)
                .Select(r => r.Expr + (attr == 11 && r.Name1 == "D" ? " DESC" : "")).ToList();
            return list.Count == 0 ? "" : "\r\n" + word + " " + string.Join(", ", list);
        }

        // FROM 子句：每个表一个来源，连接把两个来源合成一个（同一对表的多个条件用 AND 连接）
        private static string From(List<Row> rows)
        {
            List<KeyValuePair<List<string>, string>> src = rows.Where(r => r.Attr == 5).Select(r => new KeyValuePair<List<string>, string>(
                new List<string> { r.Name2 != "" ? r.Name2 : r.Name1 },
                (r.Expr != "" ? "[" + r.Expr + "]." : "") + Quote(r.Name1) + (r.Name2 != "" ? " AS " + Quote(r.Name2) : ""))).ToList();
            List<Row> joins = rows.Where(r => r.Attr == 7).ToList();
            while (joins.Count > 0)
            {
                Row j = joins[0];
                List<Row> same = joins.Where(r => r.Name1 == j.Name1 && r.Name2 == j.Name2).ToList();
                joins.RemoveAll(same.Contains);
                string on = same.Count == 1 ? j.Expr : "(" + string.Join(") AND (", same.Select(r => r.Expr)) + ")";
                KeyValuePair<List<string>, string> a = src.FirstOrDefault(x => x.Key.Contains(j.Name1));
                KeyValuePair<List<string>, string> b = src.FirstOrDefault(x => x.Key.Contains(j.Name2));
                if (a.Key == null || b.Key == null || a.Key == b.Key)
                {
                    continue;
                }
                src.Remove(a);
                src.Remove(b);
                src.Add(new KeyValuePair<List<string>, string>(a.Key.Concat(b.Key).ToList(),
                    (a.Key.Count > 1 ? "(" + a.Value + ")" : a.Value) + JoinTypes[j.Flag < 4 ? j.Flag : 0]
                    + (b.Key.Count > 1 ? "(" + b.Value + ")" : b.Value) + " ON " + on));
            }
            return string.Join(", ", src.Select(x => x.Value));
        }

        // 名称含字母、数字、下划线以外的字符时加方括号
        private static string Quote(string name)
        {
            return (name.StartsWith("[") || name.All(ch => char.IsLetterOrDigit(ch) || ch == '_')) ? name : "[" + name + "]";
        }

        // mdb-prop：每个对象一段，"name: 列名" 后跟 "\t属性: 值"
        private static Dictionary<string, Dictionary<string, string>> Props(string table)
        {
            Dictionary<string, Dictionary<string, string>> props = new Dictionary<string, Dictionary<string, string>>();
            Dictionary<string, string> current = null;
            foreach (string line in Mdb("prop", dbFile, table).Split('\n'))
            {
                int i = line.IndexOf(": ");
                if (line.StartsWith("name: "))
                {
                    current = new Dictionary<string, string>();
                    props[line.Substring(6)] = current;
                }
                else if (line.StartsWith("\t") && current != null && i > 0)
                {
                    current[line.Substring(1, i - 1)] = line.Substring(i + 2);
                }
            }
            return props;
        }

        // 运行 mdbtools 的一个命令，返回标准输出（UTF-8）
        private static string Mdb(string tool, params string[] args)
        {
            Process process = new Process();
            process.StartInfo.FileName = "mdb-" + tool;
            process.StartInfo.Arguments = string.Join(" ", args.Select(a => "\"" + a.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""));
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.StandardOutputEncoding = new UTF8Encoding(false);
            process.StartInfo.EnvironmentVariables["LC_ALL"] = "C.UTF-8";
            process.Start();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        // mdb-export 的 CSV：逗号分隔，文本加双引号，引号内的引号重写两次，值内可有换行
        private static List<List<string>> Csv(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quoted)
                {
                    if (ch != '"')
                    {
                        cell.Append(ch);
                    }
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else if (ch == '"')
                {
                    quoted = true;
                }
                else if (ch == ',' || ch == '\n')
                {
                    row.Add(cell.ToString());
                    cell.Clear();
                    if (ch == '\n')
                    {
                        rows.Add(row);
                        row = new List<string>();
                    }
                }
                else
                {
                    cell.Append(ch);
                }
            }
            if (cell.Length > 0 || row.Count > 0)
            {
                row.Add(cell.ToString());
                rows.Add(row);
            }
            return rows;
        }

        // 去掉 XML 中不允许的控制字符
        private static string Clean(string value)
        {
            return Regex.Replace(value ?? "", @"[\x00-\x08\x0B\x0C\x0E-\x1F\uFFFE\uFFFF]", "");
        }

        private static XmlElement Add(XmlElement parent, string name, params string[] attributes)
        {
            XmlElement node = parent.OwnerDocument.CreateElement(name);
            for (int i = 0; i + 1 < attributes.Length; i += 2)
            {
                node.SetAttribute(attributes[i], Clean(attributes[i + 1]));
            }
            parent.AppendChild(node);
            return node;
        }

        // Windows 写法的路径（\）在 Linux 上换成 /，mdbtools 不认 \
        private static string LocalPath(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }
    }
}
