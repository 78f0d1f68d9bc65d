/*
 * Builds a fixed set of named, typed DataTables that collect tab-separated result rows, plus a
 * list of column mappings used to rename and retype those columns into target fields. The
 * constructor creates every table, adds three shared columns to each, and then fills the mapping
 * list. ReceiveTabbedData adds rows by looking columns up under their original names. For that
 * reason, all rows must arrive before PopulateStandardColumns or RenameEvidenceReferenceColumns
 * renames the evidence column, and before ConvertTablesForRelativity renames and retypes the
 * mapped columns. Folder paths are merged into a node tree through addToTree, and TreeToTable
 * writes that tree out as parent-linked rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Windows.Forms;

namespace MileNix
{
    /// <summary>
    /// Owns all the state for one evidence item: the tables, the mappings and the node-id counter
    /// shared by every addToTree call. No member takes a lock, and the tables and counter are plain
    /// shared fields, so every method works on the same instance state.
    /// </summary>
    class DataStorageClass
    {
        /// <summary>
        /// Keyed by the exact names registered in BuildDataTables, some with spaces, such as
        /// "Forensic View Tree". ReceiveTabbedData, TreeToTable, PopulateStandardColumns and
        /// ConvertTablesForRelativity all look tables up by these strings. The dictionary uses the
        /// default comparer, which is case-sensitive, so a caller's table name must match character
        /// for character.
        /// </summary>
        public Dictionary<String, System.Data.DataTable> DataTables;
        /// <summary>
        /// Null until BuildMappings runs in the constructor. Each entry ties one original column of
        /// one table, by name and type keyword, to a RelativityFieldName and a target field type
        /// such as "Yes No". ConvertTablesForRelativity applies an entry only where its
        /// OriginalTableName equals a DataTables key exactly.
        /// </summary>
        public List<MappingClass> Mappings;

        /// <summary>
        /// The name under which BuildDataTables adds the evidence column to every table and under
        /// which ReceiveTabbedData writes to it. After PopulateStandardColumns or
        /// RenameEvidenceReferenceColumns runs, the column carries the spaced name below, and a
        /// lookup by this name no longer finds it.
        /// </summary>
        public const string EvidenceReferenceColumnName = "EvidenceReference";
        /// <summary>
        /// The spaced name the evidence column takes after either rename. PopulateStandardColumns
        /// writes every value through this name once it has renamed the column.
        /// </summary>
        public const string EvidenceReferenceColumnName_Relativity = "Evidence Reference";

        /// <summary>
        /// Added as a string column to every table. Within this class it is only written when a
        /// caller lists it as a header in the field line passed to ReceiveTabbedData; otherwise its
        /// cells stay null.
        /// </summary>
        public const string TagColumnName = "Investigation Tags";
        /// <summary>
        /// Identifier column added to every table. PopulateStandardColumns overwrites it with a
        /// fresh 32-digit hex GUID on every row of every table except EvidenceInformation, whose
        /// value is left as received.
        /// </summary>
        public const string IdentifierColumnName = "Name";

        /// <summary>
        /// Public root that callers pass into addToTree and TreeToTable. This class never assigns
        /// it, so it stays null until it is set from outside, and the root's own id is whatever its
        /// creator gave it, not a value from currentnodeid.
        /// </summary>
        public TreeEntry RootTreeEntry;
        /// <summary>
        /// The next id to hand to a new tree node. It starts at 1 and only rises through the
        /// post-increments in addToTree, so ids are unique within one instance and follow creation
        /// order across every path ever added.
        /// </summary>
        private int currentnodeid;

        /// <summary>
        /// Creates the table dictionary before BuildDataTables fills it, because BuildDataTables
        /// calls Add on this field directly and would fail on null. Calling BuildDataTables a
        /// second time on the same instance would throw, because Dictionary.Add rejects keys that
        /// already exist.
        /// </summary>
        public DataStorageClass()
        {

            DataTables = new Dictionary<String, System.Data.DataTable>();
            currentnodeid = 1;

            // Tables are built first, then mappings. BuildMappings does not read DataTables, but
            // both must finish before any row is received or any conversion runs.
            BuildDataTables();
            BuildMappings();


        }


        public void addToTree(ref TreeEntry root, string path, bool EndPartOfPathisFolder)
        {
            // Split path to directories.  current node is the leftmost one, and the remainder is assigned to "rest"
            string[] parts = path.Split(new char[] { '\\' });
            // A single segment means this is the last part of the path, so it takes the caller's
            // folder flag. An empty path also lands here as one empty segment, and it adds a child
            // with an empty name if none exists yet.
            if (parts.Count() == 1)
            {
                // A leaf is encountered and its value does not exists yet: Creates new node, and stores mapped word/path value in node.
                if (root.Children.FindAll(x => x.Name.ToLower() == parts[0].ToLower()).Count == 0)
                {
                    // The flag is applied only when the node is created. If a child with this name
                    // already exists, its isFolder value is left as it was, even when this call
                    // passes a different flag.
                    root.Children.Add(new TreeEntry(parts[0], currentnodeid++, EndPartOfPathisFolder));
                }

            }
            else
            {
                // Path: Directories (or right branch)

                // Check if node to the left begining path exists
                if (root.Children.FindAll(x => x.Name.ToLower() == parts[0].ToLower()).Count == 0)
                {
                    // An intermediate segment is always created as a folder, whatever the caller's
                    // flag, because at least one more segment sits below it.
                    root.Children.Add(new TreeEntry(parts[0], currentnodeid++, true));
                }

                // Traverse subtree and process next part of the path
                string rest = path.Substring(parts[0].Length + 1);
                // The remainder is the original path after the first segment and its separator, so
                // any further backslashes, including a trailing one, are passed on; a trailing
                // backslash ends in an empty last segment. The child is looked up again rather
                // than kept from the Add above, so one lookup serves both the new and the existing
                // case. [0] takes the first match, and this method never adds a second name that
                // differs only by case.
                TreeEntry nextentry = root.Children.FindAll(x => x.Name.ToLower() == parts[0].ToLower())[0];
                // One call per segment, so recursion depth equals the number of segments in the
                // path.
                addToTree(ref nextentry, rest, EndPartOfPathisFolder);
            }
        }


        /// <summary>
        /// Flattens the tree into "Forensic View Tree" rows in depth-first preorder: the root
        /// first, with ParentNodeID -1, then each child before its own children. Rows link to their
        /// parent only through ParentNodeID, so a reader rebuilds the hierarchy from ids. Rows are
        /// appended and never cleared, so a second call adds a second copy of every node. Call it
        /// before PopulateStandardColumns if the tree rows should get the evidence reference and a
        /// GUID Name, because that method stamps only rows that already exist.
        /// </summary>
        public void TreeToTable(ref TreeEntry root)
        {

            // The table key must match the name registered in BuildDataTables exactly; the
            // dictionary indexer throws KeyNotFoundException for any other string.
            System.Data.DataRow newrow = DataTables["Forensic View Tree"].NewRow();

            newrow["NodeID"] = root.id;
            // -1 marks the root row. Ids from addToTree start at 1 and only increase, so -1 never
            // collides with a node id assigned there.
            newrow["ParentNodeID"] = -1;
            newrow["NodeName"] = root.Name;
            newrow["isFolder"] = root.isFolder;
            // HasChildren comes from the live child count at the moment of writing, so it reflects
            // the tree as it stood when this call ran.
            if (root.Children.Count > 0)
                newrow["HasChildren"] = true;
            else
                newrow["HasChildren"] = false;

            DataTables["Forensic View Tree"].Rows.Add(newrow);

            // This loop walks the root's direct children, and RecurseTreeNodesToTable handles
            // everything below them; the root row differs from the others only in its -1 parent.
            for (int i = 0; i < root.Children.Count; i++)
            {
                TreeEntry current = root.Children[i];
                RecurseTreeNodesToTable(ref current, root.id);
            }

            Logger.log("Done building tree nodes for sql");
        }

        //Checks for special characters and escapes them
        //https://stackoverflow.com/questions/2467603/how-do-you-escape-square-brackets-in-a-folder-name/2467646#2467646
        static string EscapeSpecialCharacters(string Name)
        {
            // The builder's capacity starts at the input length and grows as escapes make the
            // output longer. A null Name throws at Name.Length before any work is done.
            StringBuilder sb = new StringBuilder(Name.Length);
            for (int i = 0; i < Name.Length; i++)
            {
                char c = Name[i];
                switch (c)
                {
                    // Each of these four characters is wrapped in its own brackets, the form a
                    // bracketed LIKE pattern uses to make a wildcard or a bracket literal.
                    // Example: "a[1]%" becomes "a[[]1[]][%]".
                    case '%':
                    case '*':
                    case '[':
                    case ']':
                        sb.Append("[" + c.ToString() + "]");
                        break;
                    // A single quote is doubled, the escape for a quote inside a single-quoted
                    // literal, so "it's" becomes "it''s".
                    case '\'':
                        sb.Append("''");
                        break;
                    // Every other character, including '?' and '_', passes through unchanged.
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Writes one row for currentNode with parentid as its parent, then recurses into each
        /// child, passing its own id down as the parent. This produces the preorder sequence
        /// TreeToTable relies on. Each tree level uses one stack frame, so recursion depth equals
        /// tree depth.
        /// </summary>
        public void RecurseTreeNodesToTable(ref TreeEntry currentNode, int parentid)
        {
            System.Data.DataRow newrow = DataTables["Forensic View Tree"].NewRow();


            //SQL
            newrow["NodeID"] = currentNode.id;
            newrow["ParentNodeID"] = parentid;
            newrow["NodeName"] = currentNode.Name;
            newrow["isFolder"] = currentNode.isFolder;
            if (currentNode.Children.Count > 0)
                newrow["HasChildren"] = true;
            else
                newrow["HasChildren"] = false;


            DataTables["Forensic View Tree"].Rows.Add(newrow);



            // Children are visited in list order, which is the order addToTree created them, so
            // sibling rows appear in insertion order.
            for (int i = 0; i < currentNode.Children.Count; i++)
            {
                TreeEntry current = currentNode.Children[i];
                RecurseTreeNodesToTable(ref current, currentNode.id);
            }
        }

        /// <summary>
        /// Stamps every row of every table with the given evidence reference and gives each row but
        /// the summary's (identified by its evidence reference) a fresh identifier. This must run
        /// after all rows are received, because it renames the column that ReceiveTabbedData writes to.
        /// </summary>
        public void PopulateStandardColumns(string EvidenceReference)
        {
            // The same evidence reference goes to every table, including the summary table and the
            // tree table.
            foreach (string t in DataTables.Keys)
            {
                // The column is renamed before any value is written, so the writes below use the
                // spaced name. If RenameEvidenceReferenceColumns or an earlier call of this method
                // has already renamed it, the lookup by the old name returns null and setting
                // ColumnName throws at the first table.
                System.Data.DataTable currtable = DataTables[t];

                //rename evidence reference column to Relativity format
                currtable.Columns[EvidenceReferenceColumnName].ColumnName = EvidenceReferenceColumnName_Relativity;

                // Only rows that exist at this point are stamped; rows added later get neither the
                // reference nor a GUID.
                for (int i = 0; i < currtable.Rows.Count; i++)
                {
                    // This overwrites the reference ReceiveTabbedData stored from the evidence
                    // details, so the argument passed here is the value that remains.
                    currtable.Rows[i][EvidenceReferenceColumnName_Relativity] = EvidenceReference;

                    //Set identifier = guid if not summary table
                    if (t != "EvidenceInformation")
                    {
                        // Guid.ToString() gives 36 characters that include four hyphens, and
                        // removing them leaves 32 hex digits. A new GUID is made for each row on
                        // each call, so calling again replaces identifiers instead of keeping them
                        // stable.
                        currtable.Rows[i][IdentifierColumnName] = System.Guid.NewGuid().ToString().Replace("-", "");
                    }


                }
            }
        }

        /// <summary>
        /// Reshapes each table to its target field names and types using Mappings. When a column
        /// needs a type change, its values are rebuilt into a temporary typed column, the original
        /// is dropped, and the temporary column takes the RelativityFieldName. When only the name
        /// differs, the column is renamed in place. Columns with no mapping are untouched. Run this
        /// once, after all rows are received, because afterwards the columns carry new names and
        /// types that neither ReceiveTabbedData's header check nor the mappings' original names
        /// describe.
        /// </summary>
        public void ConvertTablesForRelativity()
        {
            foreach (string thistable in DataTables.Keys)
            {


                // FindAll compares table names with ==, so a mapping is applied only when its
                // OriginalTableName is character for character a key of DataTables.
                foreach (MappingClass m in Mappings.FindAll(x => x.OriginalTableName == thistable))
                {

                    // Taken before anything changes, and consulted only on the rename-only branch
                    // below.
                    bool DoesColumnExist = DataTables[thistable].Columns.Contains(m.RelativityFieldName);

                    // Both this check and GetNewColumnType throw for a type pair they do not list.
                    // Nothing here catches that, so the whole conversion stops at that mapping,
                    // with earlier tables and mappings already changed.
                    bool ColumnNeedsConversion = this.ColumnNeedsConversion(m.OriginalColumnType, m.RelativityColumnType);

                    if (ColumnNeedsConversion)
                    {

                        //converting data
                        string NewColumnType = GetNewColumnType(m.OriginalColumnType, m.RelativityColumnType);

                        // The prefix keeps the temporary name from clashing with the target name
                        // while the original column still exists. For a mapping whose two names
                        // are equal, such as isEncrypted, both columns would otherwise have the
                        // same name.
                        string tempColumnName = "TEMP_" + m.RelativityFieldName;

                        // Every non-null keyword GetNewColumnType returns has a case here, so on
                        // this branch the temporary column is always created with the target CLR
                        // type.
                        switch (NewColumnType)
                        {
                            case "string":
                                DataTables[thistable].Columns.Add(tempColumnName, typeof(string));
                                break;
                            case "long":
                                DataTables[thistable].Columns.Add(tempColumnName, typeof(long));
                                break;
                            case "int":
                                DataTables[thistable].Columns.Add(tempColumnName, typeof(int));
                                break;
                            case "bool":
                                DataTables[thistable].Columns.Add(tempColumnName, typeof(bool));
                                break;
                            case "DateTime":
                                DataTables[thistable].Columns.Add(tempColumnName, typeof(DateTime));
                                break;
                            case "decimal":
                                DataTables[thistable].Columns.Add(tempColumnName, typeof(Decimal));
                                break;
                            default:
                                break;
                        }


                        // Per-row problems come back as messages instead of exceptions, so one bad
                        // value only leaves its cell null in the new column. Afterwards the
                        // original is removed before the temporary column is renamed, which frees
                        // the target name even when it equals the original. The rebuilt column was
                        // appended, so it ends up last in the column order.
                        List<string> ConversionMessages = ConvertAllRows(DataTables[thistable], m.OriginalColumnType, NewColumnType, m.OriginalColumnName, tempColumnName);

                        //remove original column
                        DataTables[thistable].Columns.Remove(m.OriginalColumnName);

                        //rename new column
                        DataTables[thistable].Columns[tempColumnName].ColumnName = m.RelativityFieldName;

                        //log out issues
                        foreach (string Message in ConversionMessages)
                            Logger.log(Message);




                    }
                    else
                    {
                        //just column name match up - no conversion
                        if (!DoesColumnExist)
                        {

                            // Reached when the type already fits. If the target name equals the
                            // original, DoesColumnExist is true and nothing happens; otherwise the
                            // column is renamed, as Created becomes RegFileCreatedOn in
                            // CFRegistryFiles. If neither name exists, the lookup returns null and
                            // the rename throws.
                            DataTables[thistable].Columns[m.OriginalColumnName].ColumnName = m.RelativityFieldName;
                        }

                    }
                }
            }

        }

        /// <summary>
        /// Fills DestinationColumnName from SourceColumnName row by row, choosing the conversion
        /// from the pair of type keywords. It collects one message for each row that fails or whose
        /// pair has no branch. The destination column must already exist with the destination type.
        /// A row that fails or has no branch keeps the new column's default of DBNull.
        /// </summary>
        List<string> ConvertAllRows(System.Data.DataTable t, string SourceType, string DestinationType, string SourceColumnName, string DestinationColumnName)
        {
            List<string> messages = new List<string>();

            // Each row has its own try, so an exception stops only that row and the loop continues
            // with the next one.
            for (int i = 0; i < t.Rows.Count; i++)
            {
                DataRow row = t.Rows[i];

                Object val = row[SourceColumnName];

                //converting!
                try
                {
                    // Checked first, so every typed branch below can cast or parse without meeting
                    // an empty cell; a null source always yields a null destination.
                    if (row[SourceColumnName] == null || row[SourceColumnName] == DBNull.Value)
                    {
                        row[DestinationColumnName] = DBNull.Value;
                    }
                    else if (SourceType == "int" && DestinationType == "string")
                    {
                        row[DestinationColumnName] = row[SourceColumnName].ToString();
                    }
                    else if (SourceType == "long" && DestinationType == "string")
                    {
                        row[DestinationColumnName] = row[SourceColumnName].ToString();
                    }
                    else if (SourceType == "long" && DestinationType == "int")
                    {
                        // Convert.ToInt32 throws OverflowException for values outside the int
                        // range, such as 3000000000. That row is then logged and left null.
                        row[DestinationColumnName] = Convert.ToInt32(row[SourceColumnName]);
                    }
                    else if (SourceType == "DateTime" && DestinationType == "string")
                    {
                        // The cast needs the cell to hold a DateTime, which a DateTime-typed
                        // column guarantees. In a custom format, '/' stands for the current
                        // culture's date separator and ':' for its time separator, so the exact
                        // text follows the thread culture.
                        row[DestinationColumnName] = ((DateTime)row[SourceColumnName]).ToString("yyyy/MM/dd HH:mm:ss");
                    }
                    else if (SourceType == "bool" && DestinationType == "string")
                    {
                        row[DestinationColumnName] = row[SourceColumnName].ToString();
                    }
                    else if (SourceType == "string" && DestinationType == "long")
                    {
                        // Blank or whitespace text becomes DBNull instead of failing. Otherwise
                        // long.Parse reads the text with the current culture, so "12345" gives
                        // 12345, while "12a" throws and is logged for that row.
                        if (string.IsNullOrWhiteSpace(row[SourceColumnName].ToString()))
                            row[DestinationColumnName] = DBNull.Value;
                        else
                            row[DestinationColumnName] = long.Parse(row[SourceColumnName].ToString());
                    }
                    else if (SourceType == "string" && DestinationType == "DateTime")
                    {
                        // Only the exact pattern yyyy-MM-dd HH:mm:ss with 24-hour time is
                        // accepted, read with the invariant culture. A value with a 'T' separator,
                        // fractional seconds or a zone fails and is logged.
                        if (string.IsNullOrWhiteSpace(row[SourceColumnName].ToString()))
                            row[DestinationColumnName] = DBNull.Value;
                        else
                            row[DestinationColumnName] = DateTime.ParseExact(row[SourceColumnName].ToString(), "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else if (SourceType == "string" && DestinationType == "decimal")
                    {
                        // Decimal.Parse uses the current culture, so the decimal separator it
                        // expects depends on the thread culture, as it does for long.Parse above.
                        if (string.IsNullOrWhiteSpace(row[SourceColumnName].ToString()))
                            row[DestinationColumnName] = DBNull.Value;
                        else
                            row[DestinationColumnName] = Decimal.Parse(row[SourceColumnName].ToString());
                    }
                    else if (SourceType == "int" && DestinationType == "decimal")
                    {
                        // The (int) unbox needs the cell to hold a boxed Int32, which an int-typed
                        // column guarantees; a cell holding any other type would throw
                        // InvalidCastException and be logged.
                        row[DestinationColumnName] = Convert.ToDecimal((int)row[SourceColumnName]);
                    }
                    else if (SourceType == "long" && DestinationType == "decimal")
                    {
                        row[DestinationColumnName] = Convert.ToDecimal((long)row[SourceColumnName]);
                    }
                    else if (SourceType == "string" && DestinationType == "bool")
                    {
                        // Boolean.Parse accepts "True" or "False" in any case, with surrounding
                        // whitespace. Text such as "1" or "yes" throws and is logged for that row.
                        if (string.IsNullOrWhiteSpace(row[SourceColumnName].ToString()))
                            row[DestinationColumnName] = DBNull.Value;
                        else
                            row[DestinationColumnName] = Boolean.Parse(row[SourceColumnName].ToString());
                    }
                    else if (SourceType == "int" && DestinationType == "bool")
                    {
                        // Any value of 1 or more becomes true and everything else becomes false,
                        // so 2 gives true while 0 and -1 give false.
                        if ((int)row[SourceColumnName] >= 1)
                            row[DestinationColumnName] = true;
                        else
                            row[DestinationColumnName] = false;
                    }
                    else if (SourceType == "long" && DestinationType == "bool")
                    {
                        // Same threshold for long cells: 5 gives true, and 0 or any negative value
                        // gives false.
                        if ((long)row[SourceColumnName] >= 1)
                            row[DestinationColumnName] = true;
                        else
                            row[DestinationColumnName] = false;
                    }
                    else
                    {
                        // A type pair with no branch above lands here once for each row whose
                        // source cell is not null, and leaves the destination null. The text says
                        // ALL ROWS because the pair, not the value, decides this path, so every
                        // such row of the column repeats it.
                        messages.Add("Table " + t.TableName + " - ALL ROWS - No Mapping between " + SourceType + " and " + DestinationType + " (" + SourceColumnName + " -> " + DestinationColumnName + ")");
                    }
                }
                catch (Exception exc)
                {
                    // exc.Message carries the parser's reason, such as a format or overflow error,
                    // while the row index and column names locate the failing cell.
                    messages.Add("Table " + t.TableName + " Row " + i.ToString() + " (0 based): Error converting " + SourceType + " to " + DestinationType + " (" + SourceColumnName + " -> " + DestinationColumnName + ") - Error: " + exc.Message);
                }
            }

            // The caller logs these only after the column swap has finished.
            return messages;

        }

        /// <summary>
        /// Returns the type keyword for the temporary column that will hold a converted value, or
        /// null where the column already fits. The choice depends on the original type keyword and
        /// the target field type. All 35 pairs of the five original types (string, int, long,
        /// DateTime, bool) and the seven target types are listed; anything else, including a
        /// different letter case, throws. Checked pair by pair, it returns null exactly where
        /// ColumnNeedsConversion returns false, so the two lists must be edited together. Example:
        /// int with "Yes No" gives bool.
        /// </summary>
        public string GetNewColumnType(string OriginalColumnType, string RelativityColumnType)
        {
            // For the two text targets, a string source needs no change and every other source
            // becomes its string form. For Whole Number, string and long both narrow to int, and
            // DateTime and bool give long. Every source gives decimal for Decimal, and Single
            // Choice is stored as text.
            if (OriginalColumnType == "string" && RelativityColumnType == "Fixed Length Text") { return null; }
            else if (OriginalColumnType == "int" && RelativityColumnType == "Fixed Length Text") { return "string"; }
            else if (OriginalColumnType == "long" && RelativityColumnType == "Fixed Length Text") { return "string"; }
            else if (OriginalColumnType == "DateTime" && RelativityColumnType == "Fixed Length Text") { return "string"; }
            else if (OriginalColumnType == "bool" && RelativityColumnType == "Fixed Length Text") { return "string"; }
            else if (OriginalColumnType == "string" && RelativityColumnType == "Long Text") { return null; }
            else if (OriginalColumnType == "int" && RelativityColumnType == "Long Text") { return "string"; }
            else if (OriginalColumnType == "long" && RelativityColumnType == "Long Text") { return "string"; }
            else if (OriginalColumnType == "DateTime" && RelativityColumnType == "Long Text") { return "string"; }
            else if (OriginalColumnType == "bool" && RelativityColumnType == "Long Text") { return "string"; }
            else if (OriginalColumnType == "string" && RelativityColumnType == "Whole Number") { return "int"; }
            else if (OriginalColumnType == "int" && RelativityColumnType == "Whole Number") { return null; }
            else if (OriginalColumnType == "long" && RelativityColumnType == "Whole Number") { return "int"; }
            else if (OriginalColumnType == "DateTime" && RelativityColumnType == "Whole Number") { return "long"; }
            else if (OriginalColumnType == "bool" && RelativityColumnType == "Whole Number") { return "long"; }
            else if (OriginalColumnType == "string" && RelativityColumnType == "Yes No") { return "bool"; }
            else if (OriginalColumnType == "int" && RelativityColumnType == "Yes No") { return "bool"; }
            else if (OriginalColumnType == "long" && RelativityColumnType == "Yes No") { return "bool"; }
            else if (OriginalColumnType == "DateTime" && RelativityColumnType == "Yes No") { return "bool"; }
            else if (OriginalColumnType == "bool" && RelativityColumnType == "Yes No") { return null; }
            else if (OriginalColumnType == "string" && RelativityColumnType == "DateTime") { return "DateTime"; }
            else if (OriginalColumnType == "int" && RelativityColumnType == "DateTime") { return "DateTime"; }
            else if (OriginalColumnType == "long" && RelativityColumnType == "DateTime") { return "DateTime"; }
            else if (OriginalColumnType == "DateTime" && RelativityColumnType == "DateTime") { return null; }
            else if (OriginalColumnType == "bool" && RelativityColumnType == "DateTime") { return "DateTime"; }
            else if (OriginalColumnType == "string" && RelativityColumnType == "Decimal") { return "decimal"; }
            else if (OriginalColumnType == "int" && RelativityColumnType == "Decimal") { return "decimal"; }
            else if (OriginalColumnType == "long" && RelativityColumnType == "Decimal") { return "decimal"; }
            else if (OriginalColumnType == "DateTime" && RelativityColumnType == "Decimal") { return "decimal"; }
            else if (OriginalColumnType == "bool" && RelativityColumnType == "Decimal") { return "decimal"; }
            else if (OriginalColumnType == "string" && RelativityColumnType == "Single Choice") { return null; }
            else if (OriginalColumnType == "int" && RelativityColumnType == "Single Choice") { return "string"; }
            else if (OriginalColumnType == "long" && RelativityColumnType == "Single Choice") { return "string"; }
            else if (OriginalColumnType == "DateTime" && RelativityColumnType == "Single Choice") { return "string"; }
            else if (OriginalColumnType == "bool" && RelativityColumnType == "Single Choice") { return "string"; }
            else
                throw new Exception("Error in GetNewColumnType - No new type for " + OriginalColumnType + " to " + RelativityColumnType);



        }

        /// <summary>
        /// Decides whether a mapped column needs its values rebuilt into a new type, using the same
        /// pairs as GetNewColumnType. Six pairs return false: string with "Fixed Length Text",
        /// "Long Text" or "Single Choice", int with "Whole Number", bool with "Yes No", and
        /// DateTime with DateTime. The other 29 listed pairs return true. Any other pair throws,
        /// and ConvertTablesForRelativity does not catch that.
        /// </summary>
        public bool ColumnNeedsConversion(string OriginalColumnType, string RelativityColumnType)
        {
            // Comparisons use ==, which is ordinal and case-sensitive, so "String" or "Yes/No"
            // falls through to the throw.
            if (OriginalColumnType == "string" && RelativityColumnType == "Fixed Length Text") { return false; }
            else if (OriginalColumnType == "int" && RelativityColumnType == "Fixed Length Text") { return true; }
            else if (OriginalColumnType == "long" && RelativityColumnType == "Fixed Length Text") { return true; }
            else if (OriginalColumnType == "DateTime" && RelativityColumnType == "Fixed Length Text") { return true; }
            else if (OriginalColumnType == "bool" && RelativityColumnType == "Fixed Length Text") { return true; }
            else if (OriginalColumnType == "string" && RelativityColumnType == "Long Text") { return false; }
            else if (OriginalColumnType == "int" && RelativityColumnType == "Long Text") { return true; }
            else if (OriginalColumnType == "long" && RelativityColumnType == "Long Text") { return true; }
            else if (OriginalColumnType == "DateTime" && RelativityColumnType == "Long Text") { return true; }
            else if (OriginalColumnType == "bool" && RelativityColumnType == "Long Text") { return true; }
            else if (OriginalColumnType == "string" && RelativityColumnType == "Whole Number") { return true; }
            else if (OriginalColumnType == "int" && RelativityColumnType == "Whole Number") { return false; }
            else if (OriginalColumnType == "long" && RelativityColumnType == "Whole Number") { return true; }
            else if (OriginalColumnType == "DateTime" && RelativityColumnType == "Whole Number") { return true; }
            else if (OriginalColumnType == "bool" && RelativityColumnType == "Whole Number") { return true; }
            else if (OriginalColumnType == "string" && RelativityColumnType == "Yes No") { return true; }
            else if (OriginalColumnType == "int" && RelativityColumnType == "Yes No") { return true; }
            else if (OriginalColumnType == "long" && RelativityColumnType == "Yes No") { return true; }
            else if (OriginalColumnType == "DateTime" && RelativityColumnType == "Yes No") { return true; }
            else if (OriginalColumnType == "bool" && RelativityColumnType == "Yes No") { return false; }
            else if (OriginalColumnType == "string" && RelativityColumnType == "DateTime") { return true; }
            else if (OriginalColumnType == "int" && RelativityColumnType == "DateTime") { return true; }
            else if (OriginalColumnType == "long" && RelativityColumnType == "DateTime") { return true; }
            else if (OriginalColumnType == "DateTime" && RelativityColumnType == "DateTime") { return false; }
            else if (OriginalColumnType == "bool" && RelativityColumnType == "DateTime") { return true; }
            else if (OriginalColumnType == "string" && RelativityColumnType == "Decimal") { return true; }
            else if (OriginalColumnType == "int" && RelativityColumnType == "Decimal") { return true; }
            else if (OriginalColumnType == "long" && RelativityColumnType == "Decimal") { return true; }
            else if (OriginalColumnType == "DateTime" && RelativityColumnType == "Decimal") { return true; }
            else if (OriginalColumnType == "bool" && RelativityColumnType == "Decimal") { return true; }
            else if (OriginalColumnType == "string" && RelativityColumnType == "Single Choice") { return false; }
            else if (OriginalColumnType == "int" && RelativityColumnType == "Single Choice") { return true; }
            else if (OriginalColumnType == "long" && RelativityColumnType == "Single Choice") { return true; }
            else if (OriginalColumnType == "DateTime" && RelativityColumnType == "Single Choice") { return true; }
            else if (OriginalColumnType == "bool" && RelativityColumnType == "Single Choice") { return true; }
            else
                throw new Exception("Error in ColumnNeedsConversion check - Conversion between " + OriginalColumnType + " and " + RelativityColumnType + " not mapped");


        }


        /// <summary>
        /// Creates 19 tables, adds their typed columns, registers each under its name and then adds
        /// the three shared columns to all of them. The column types here decide what
        /// ReceiveTabbedData must supply: text assigned without a type tag is converted by the
        /// DataRow to the column's type, and the assignment throws if that fails. The mapping
        /// entries name these types as OriginalColumnType, so changing a column's type here means
        /// changing that keyword too.
        /// </summary>
        public void BuildDataTables()
        {
            // The variable numbers do not follow registration order; the comment above each column
            // block and the DataTables.Add calls below tie each variable to its table name.
            System.Data.DataTable Table1 = new System.Data.DataTable();
            System.Data.DataTable Table2 = new System.Data.DataTable();
            System.Data.DataTable Table3 = new System.Data.DataTable();
            System.Data.DataTable Table4 = new System.Data.DataTable();
            System.Data.DataTable Table5 = new System.Data.DataTable();
            System.Data.DataTable Table6 = new System.Data.DataTable();
            System.Data.DataTable Table7 = new System.Data.DataTable();
            System.Data.DataTable Table9 = new System.Data.DataTable();
            System.Data.DataTable Table10 = new System.Data.DataTable();
            System.Data.DataTable Table11 = new System.Data.DataTable();
            System.Data.DataTable Table12 = new System.Data.DataTable();
            System.Data.DataTable Table13 = new System.Data.DataTable();
            System.Data.DataTable Table14 = new System.Data.DataTable();
            System.Data.DataTable Table15 = new System.Data.DataTable();
            System.Data.DataTable Table16 = new System.Data.DataTable();
            System.Data.DataTable Table17 = new System.Data.DataTable();
            System.Data.DataTable Table18 = new System.Data.DataTable();
            System.Data.DataTable Table19 = new System.Data.DataTable();
            System.Data.DataTable Table20 = new System.Data.DataTable();

            //CFDevicesDisksVolumes
            Table3.Columns.Add("AcquisitionMD5Hash", typeof(string));
            Table3.Columns.Add("CaseNumber", typeof(string));
            Table3.Columns.Add("Description", typeof(string));
            Table3.Columns.Add("DeviceEvidenceNumber", typeof(string));
            Table3.Columns.Add("DeviceGUID", typeof(string));
            Table3.Columns.Add("DiskGUID", typeof(string));
            // An int column whose mapping targets "Whole Number", so it keeps both its type and
            // its name through conversion.
            Table3.Columns.Add("DriveTypeInt", typeof(int));
            Table3.Columns.Add("DriveTypeString", typeof(string));
            Table3.Columns.Add("EncaseName", typeof(string));
            Table3.Columns.Add("EntryGUID", typeof(string));
            Table3.Columns.Add("ExaminerName", typeof(string));
            Table3.Columns.Add("FilePath", typeof(string));
            Table3.Columns.Add("FileSystem", typeof(string));
            Table3.Columns.Add("FileSystemString", typeof(string));
            Table3.Columns.Add("FindLinkDriveFromVol", typeof(string));
            // A long column mapped to "Fixed Length Text", so conversion rebuilds it as strings,
            // and 4096 becomes "4096".
            Table3.Columns.Add("FreeClusters", typeof(long));
            Table3.Columns.Add("FullPath", typeof(string));
            Table3.Columns.Add("GPTDiskSignature", typeof(string));
            Table3.Columns.Add("GPTVolumes", typeof(string));
            // Flag columns like this are ints when received and become bool during conversion,
            // where any value of 1 or more reads as true.
            Table3.Columns.Add("isEncrypted", typeof(int));
            Table3.Columns.Add("IsPhysical", typeof(int));
            Table3.Columns.Add("isVolumeEDStandard", typeof(int));
            Table3.Columns.Add("IsZeroStart", typeof(int));
            Table3.Columns.Add("ItemType", typeof(string));
            Table3.Columns.Add("Label", typeof(string));
            // DateTime columns are filled from a "date" type tag; an untagged value goes through
            // the DataRow's own conversion from text instead.
            Table3.Columns.Add("MaxDate", typeof(DateTime));
            Table3.Columns.Add("MBRDiskSignature", typeof(string));
            Table3.Columns.Add("MinDate", typeof(DateTime));
            Table3.Columns.Add("Model", typeof(string));
            Table3.Columns.Add("Notes", typeof(string));
            Table3.Columns.Add("ParentGUID", typeof(string));
            // A long column mapped to "Decimal"; Convert.ToDecimal represents every long exactly.
            Table3.Columns.Add("PartitionOffsetBytes", typeof(long));
            Table3.Columns.Add("ProfileDir", typeof(string));
            Table3.Columns.Add("RecycleBinCount", typeof(int));
            Table3.Columns.Add("RecycleBins", typeof(string));
            Table3.Columns.Add("SerialNumber", typeof(string));
            Table3.Columns.Add("SerialNumberHex", typeof(string));
            Table3.Columns.Add("TotalActiveFiles", typeof(long));
            Table3.Columns.Add("TotalActiveSize", typeof(long));
            Table3.Columns.Add("TotalCapacity", typeof(long));
            Table3.Columns.Add("TotalCapacityGB", typeof(int));
            Table3.Columns.Add("TotalDeviceDisks", typeof(int));
            Table3.Columns.Add("TotalDeviceOther", typeof(int));
            Table3.Columns.Add("TotalDeviceVolumes", typeof(int));
            Table3.Columns.Add("TotalDiskEDVolumes", typeof(int));
            Table3.Columns.Add("TotalDiskVolumes", typeof(int));
            Table3.Columns.Add("TotalDiskVolumesEncrypted", typeof(int));
            Table3.Columns.Add("UnallocatedSpace", typeof(long));
            Table3.Columns.Add("USBSerialNumber", typeof(string));
            Table3.Columns.Add("VerificationMD5Hash", typeof(string));
            Table3.Columns.Add("VolumeGUID", typeof(string));
            Table3.Columns.Add("VolumeName", typeof(string));
            Table3.Columns.Add("VolumeNameRecycle", typeof(string));
            Table3.Columns.Add("VolumeSummary", typeof(string));
            // Received as text even though its name suggests a date. Its mapping targets DateTime,
            // so conversion parses it with the exact pattern yyyy-MM-dd HH:mm:ss and logs any row
            // in another form.
            Table3.Columns.Add("WinCSCDirCreated", typeof(string));
            Table3.Columns.Add("WinDir", typeof(string));
            Table3.Columns.Add("WinDirCreated", typeof(DateTime));
            Table3.Columns.Add("WinDirManual", typeof(string));

            //CFED
            Table11.Columns.Add("Extension", typeof(string));
            Table11.Columns.Add("FileName", typeof(string));
            Table11.Columns.Add("FullPath", typeof(string));
            // Received as int under the name IsHidden; its mapping converts it to bool and gives
            // it the name isHidden.
            Table11.Columns.Add("IsHidden", typeof(int));
            Table11.Columns.Add("IsLink", typeof(int));
            Table11.Columns.Add("MaxDate", typeof(DateTime));
            Table11.Columns.Add("CreatedDate", typeof(DateTime));
            Table11.Columns.Add("MaxLogicalSize", typeof(long));
            Table11.Columns.Add("VolumeSerialNumber", typeof(string));
            // An int flag here, unlike the Boolean isFolder column of the tree table; each has its
            // own mapping entry with its own type keyword.
            Table11.Columns.Add("isFolder", typeof(int));
            Table11.Columns.Add("isSpecial", typeof(int));
            Table11.Columns.Add("isED", typeof(int));

            //CFLinkFiles
            Table12.Columns.Add("DataFlags", typeof(int));
            Table12.Columns.Add("DriveType", typeof(string));
            Table12.Columns.Add("FileFlags", typeof(int));
            Table12.Columns.Add("FullPath", typeof(string));
            Table12.Columns.Add("HashValue", typeof(string));
            Table12.Columns.Add("IsTargetFolder", typeof(int));
            Table12.Columns.Add("LinkedPath", typeof(string));
            Table12.Columns.Add("Opened", typeof(DateTime));
            Table12.Columns.Add("TargetAccessed", typeof(DateTime));
            Table12.Columns.Add("TargetCreated", typeof(DateTime));
            Table12.Columns.Add("TargetExtension", typeof(string));
            // A long byte count whose mapping targets "Long Text", so the converted column holds
            // its digits as a string.
            Table12.Columns.Add("TargetLogicalSize", typeof(long));
            Table12.Columns.Add("TargetName", typeof(string));
            Table12.Columns.Add("TargetPath", typeof(string));
            Table12.Columns.Add("TargetWritten", typeof(DateTime));
            Table12.Columns.Add("VolumeLabel", typeof(string));
            Table12.Columns.Add("VolumeNumber", typeof(int));
            Table12.Columns.Add("VolumeSerial", typeof(string));

            //CFMountedDevices
            Table6.Columns.Add("Data", typeof(string));
            Table6.Columns.Add("DiskSignature", typeof(string));
            Table6.Columns.Add("Drive", typeof(string));
            Table6.Columns.Add("Friendly", typeof(string));
            Table6.Columns.Add("GPT", typeof(string));
            Table6.Columns.Add("MountedDevice", typeof(string));
            // Kept as text even though it holds an offset, and its mapping also leaves it as text.
            Table6.Columns.Add("Offset", typeof(string));
            Table6.Columns.Add("USBSTOR", typeof(string));

            //CFRecycleBins
            Table9.Columns.Add("EncaseVolumeGuid", typeof(string));
            Table9.Columns.Add("RecycleBinActiveFile", typeof(int));
            Table9.Columns.Add("RecycleBinFolderAccessed", typeof(DateTime));
            Table9.Columns.Add("RecycleBinFolderCreated", typeof(DateTime));
            Table9.Columns.Add("RecycleBinFolderWritten", typeof(DateTime));
            Table9.Columns.Add("RecycleBinLastWritten", typeof(DateTime));
            Table9.Columns.Add("RecycleBinPath", typeof(string));
            Table9.Columns.Add("RecycleBinSSID", typeof(string));
            Table9.Columns.Add("VolumeName", typeof(string));
            Table9.Columns.Add("VolumeSerialNumber", typeof(string));
            Table9.Columns.Add("VolumeSerialNumberHex", typeof(string));
            // Spelled without spaces here, while CFSids and CFUserProfiles use "User ID Clean".
            // ReceiveTabbedData needs the exact header for each table.
            Table9.Columns.Add("UserIDClean", typeof(string));


            //CFRegistryArtefacts
            Table4.Columns.Add("ArtefactType", typeof(string));
            Table4.Columns.Add("RegistryPath", typeof(string));
            Table4.Columns.Add("RegistryType", typeof(string));
            Table4.Columns.Add("Value", typeof(string));

            //CFRegistryFiles
            Table2.Columns.Add("Created", typeof(DateTime));
            Table2.Columns.Add("FullPath", typeof(string));
            Table2.Columns.Add("Modified", typeof(DateTime));
            Table2.Columns.Add("RegistryType", typeof(string));

            //CFSids
            Table7.Columns.Add("EncaseVolumeGuid", typeof(string));
            Table7.Columns.Add("ProfileImagePath", typeof(string));
            Table7.Columns.Add("SidFromBinary", typeof(string));
            Table7.Columns.Add("SidFromFolder", typeof(string));
            Table7.Columns.Add("VolumeName", typeof(string));
            Table7.Columns.Add("VolumeSerialNumber", typeof(string));
            Table7.Columns.Add("VolumeSerialNumberHex", typeof(string));
            Table7.Columns.Add("User ID Clean", typeof(string));
            Table7.Columns.Add("User ID", typeof(string));
            // An int flag that conversion turns into a bool column named "Is Missing Profile",
            // changing both its name and its type.
            Table7.Columns.Add("isMissingProfile", typeof(int));

            //CFUserProfiles
            Table5.Columns.Add("EncaseVolumeGuid", typeof(string));
            Table5.Columns.Add("NTUserCreated", typeof(DateTime));
            Table5.Columns.Add("NTUserEncaseGuid", typeof(string));
            Table5.Columns.Add("NTUserMD5", typeof(string));
            Table5.Columns.Add("NTUserPath", typeof(string));
            Table5.Columns.Add("NTUserWritten", typeof(DateTime));
            Table5.Columns.Add("ProfileEDFileCount", typeof(int));
            Table5.Columns.Add("ProfileEDFileSize", typeof(long));
            Table5.Columns.Add("ProfileEDMaxDate", typeof(DateTime));
            Table5.Columns.Add("ProfileEDMinDate", typeof(DateTime));
            Table5.Columns.Add("ProfileFolderCreated", typeof(DateTime));
            Table5.Columns.Add("ProfileFolderWritten", typeof(DateTime));
            Table5.Columns.Add("ProfileOutlookFileCount", typeof(int));
            Table5.Columns.Add("ProfileOutlookFileSize", typeof(long));
            Table5.Columns.Add("ProfileSummary", typeof(string));
            Table5.Columns.Add("UserProfileName", typeof(string));
            Table5.Columns.Add("UserProfilePath", typeof(string));
            Table5.Columns.Add("VolumeName", typeof(string));
            Table5.Columns.Add("VolumeSerialNumber", typeof(string));
            // Another int flag that ends up as bool under the same name.
            Table5.Columns.Add("NTUserIsDeleted", typeof(int));
            Table5.Columns.Add("DocumentsFolderCreated", typeof(DateTime));
            Table5.Columns.Add("ContactsFolderCreated", typeof(DateTime));
            Table5.Columns.Add("DesktopFolderCreated", typeof(DateTime));
            Table5.Columns.Add("VolumeSerialNumberHex", typeof(string));
            Table5.Columns.Add("User ID Clean", typeof(string));

            //CFWipingTraces
            Table10.Columns.Add("FullPath", typeof(string));
            // A long here, while the LogicalSize column of "Forensic View Wiping" is declared as a
            // string, so the two tables take different paths through the conversion tables.
            Table10.Columns.Add("LogicalSize", typeof(long));
            Table10.Columns.Add("Modified", typeof(DateTime));

            //EvidenceInformation
            Table1.Columns.Add("CustodianFirstName", typeof(string));
            Table1.Columns.Add("CustodianLastName", typeof(string));
            Table1.Columns.Add("CustodianReference", typeof(string));
            Table1.Columns.Add("DataDate", typeof(DateTime));
            Table1.Columns.Add("DateAcquired", typeof(DateTime));
            Table1.Columns.Add("MissingDevices", typeof(int));
            Table1.Columns.Add("MissingFiles", typeof(int));
            Table1.Columns.Add("MissingFileMB", typeof(int));
            Table1.Columns.Add("OutlookIntegrity", typeof(int));
            Table1.Columns.Add("ProfileIntegrity", typeof(int));
            Table1.Columns.Add("RedFlags", typeof(int));
            Table1.Columns.Add("WipingTraces", typeof(int));
            Table1.Columns.Add("SystemIntegrity", typeof(int));

            //RedFlags
            Table14.Columns.Add("AdditionalInformation", typeof(string));
            Table14.Columns.Add("DateFlagRaised", typeof(DateTime));
            Table14.Columns.Add("Description", typeof(string));
            // Already Boolean. ReceiveTabbedData has no bool type tag: an untagged or
            // "string"-tagged value is converted by the DataRow from text such as "True", while
            // any other tag leaves the cell null.
            Table14.Columns.Add("Ignored", typeof(Boolean));
            Table14.Columns.Add("RedFlagName", typeof(string));
            Table14.Columns.Add("RedFlagType", typeof(string));
            Table14.Columns.Add("Severity", typeof(int));

            //ForensicViewWiping
            Table15.Columns.Add("FullPath", typeof(string));
            Table15.Columns.Add("LogicalSize", typeof(string));
            Table15.Columns.Add("Modified", typeof(DateTime));
            Table15.Columns.Add("Extension", typeof(string));
            // Column names here may contain spaces, so headers sent to ReceiveTabbedData must
            // include them exactly, as in "File Name".
            Table15.Columns.Add("File Name", typeof(string));

            //Forensic View Opened
            Table18.Columns.Add("Possible Last Accessed Date", typeof(DateTime));
            Table18.Columns.Add("Drive Type", typeof(string));
            // An int size. A value sent with the int tag must fit in Int32; if parsing fails, the
            // cell stays null but the row is still added.
            Table18.Columns.Add("File Size", typeof(int));
            Table18.Columns.Add("Filename", typeof(string));
            Table18.Columns.Add("File Path", typeof(string));
            Table18.Columns.Add("Is Folder", typeof(Boolean));
            Table18.Columns.Add("Extension", typeof(string));
            Table18.Columns.Add("Drive Name", typeof(string));
            Table18.Columns.Add("Source LNK Path", typeof(string));
            Table18.Columns.Add("Volume Label", typeof(string));

            //Forensic View User Activity
            Table16.Columns.Add("Artifact Type", typeof(string));
            Table16.Columns.Add("Source Path", typeof(string));
            Table16.Columns.Add("User Activity Source", typeof(string));
            Table16.Columns.Add("Artifact Value", typeof(string));

            //ForensicViewFileList
            Table17.Columns.Add("Extension", typeof(string));
            Table17.Columns.Add("Filename", typeof(string));
            Table17.Columns.Add("Full Path", typeof(string));
            Table17.Columns.Add("Max Date", typeof(DateTime));
            // Like the other int columns, a value beyond Int32 fails to parse when tagged int, and
            // throws through the DataRow conversion when untagged.
            Table17.Columns.Add("File Size MB", typeof(int));
            Table17.Columns.Add("Created Date", typeof(DateTime));

            //ForensicViewStructuralIntegrity
            Table20.Columns.Add("Path", typeof(string));
            Table20.Columns.Add("ItemName", typeof(string));
            Table20.Columns.Add("Friendly", typeof(string));
            Table20.Columns.Add("Type", typeof(string));
            Table20.Columns.Add("Format", typeof(string));
            Table20.Columns.Add("Date", typeof(DateTime));
            // Characters such as parentheses and '/' are allowed in DataColumn names, so "Size
            // (MB)" and "S/N" work as header names just as written.
            Table20.Columns.Add("Size (MB)", typeof(int));
            Table20.Columns.Add("Active Docs", typeof(int));
            Table20.Columns.Add("Active Docs (MB)", typeof(int));
            Table20.Columns.Add("ED Docs", typeof(int));
            Table20.Columns.Add("ED Docs (MB)", typeof(int));
            Table20.Columns.Add("Min ED Date", typeof(DateTime));
            Table20.Columns.Add("Max ED Date", typeof(DateTime));
            Table20.Columns.Add("S/N", typeof(string));
            Table20.Columns.Add("Description", typeof(string));

            //ForensicViewAtRisk
            Table19.Columns.Add("Extension", typeof(string));
            Table19.Columns.Add("Filename", typeof(string));
            Table19.Columns.Add("Full Path", typeof(string));
            Table19.Columns.Add("Max Date", typeof(DateTime));
            Table19.Columns.Add("Max File Size MB", typeof(int));
            Table19.Columns.Add("Created Date", typeof(DateTime));

            //ForensicViewTree
            Table13.Columns.Add("NodeID", typeof(int));
            Table13.Columns.Add("ParentNodeID", typeof(int));
            Table13.Columns.Add("NodeName", typeof(string));
            Table13.Columns.Add("HasChildren", typeof(Boolean));
            Table13.Columns.Add("isFolder", typeof(Boolean));

            // These keys, several with spaces, are the only table names ReceiveTabbedData accepts;
            // any other name is logged and rejected with false.
            DataTables.Add("EvidenceInformation", Table1);
            DataTables.Add("RedFlags", Table14);
            DataTables.Add("CFRegistryFiles", Table2);
            DataTables.Add("CFRegistryArtefacts", Table4);
            DataTables.Add("CFDevicesDisksVolumes", Table3);
            DataTables.Add("CFRecycleBins", Table9);
            DataTables.Add("CFUserProfiles", Table5);
            DataTables.Add("CFMountedDevices", Table6);
            DataTables.Add("CFSids", Table7);
            DataTables.Add("CFWipingTraces", Table10);
            DataTables.Add("CFED", Table11);
            DataTables.Add("CFLinkFiles", Table12);
            DataTables.Add("Forensic View Wiping", Table15);
            DataTables.Add("Forensic View User Activity", Table16);
            DataTables.Add("Forensic View File List", Table17);
            DataTables.Add("Forensic View At Risk", Table19);
            DataTables.Add("Forensic View Opened", Table18);
            DataTables.Add("Forensic View Structural Integrity", Table20);
            DataTables.Add("Forensic View Tree", Table13);

            //populate code and tag columns
            foreach (KeyValuePair<string, DataTable> currtable in DataTables)
            {
                // Added after every table is registered, so each of the 19 tables gets these three
                // columns once, and they sit last until conversion appends rebuilt columns after
                // them.
                currtable.Value.Columns.Add(EvidenceReferenceColumnName, typeof(string));
                currtable.Value.Columns.Add(TagColumnName, typeof(string));
                currtable.Value.Columns.Add(IdentifierColumnName, typeof(string));

            }
        }

        /// <summary>
        /// Replaces Mappings with a new list of fixed entries, one per original column to carry
        /// over, grouped by table. ConvertTablesForRelativity reads OriginalTableName,
        /// OriginalColumnName, RelativityFieldName and both type fields; no method here reads
        /// RelativityObjectName. Columns with no entry, such as the three shared columns, keep
        /// their names and types.
        /// </summary>
        public void BuildMappings()
        {
            //CFDevicesDisksVolumes
            Mappings = new List<MappingClass>();
            // string to "Fixed Length Text" is one of the six pairs that need no conversion, and
            // both names are equal, so this entry leaves the table unchanged.
            Mappings.Add(new MappingClass() { OriginalColumnName = "AcquisitionMD5Hash", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "AcquisitionMD5Hash", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "CaseNumber", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "CaseNumber", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            // "Long Text" behaves like "Fixed Length Text" in the type tables: a string source
            // passes through, and other sources become strings.
            Mappings.Add(new MappingClass() { OriginalColumnName = "Description", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "Description", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "DeviceEvidenceNumber", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "DeviceEvidenceNumber", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "DeviceGUID", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "DeviceGUID", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "DiskGUID", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "DiskGUID", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            // int to "Whole Number" needs no conversion, and the names match, so nothing changes.
            Mappings.Add(new MappingClass() { OriginalColumnName = "DriveTypeInt", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "DriveTypeInt", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "DriveTypeString", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "DriveTypeString", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "EncaseName", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "EncaseName", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "EntryGUID", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "EntryGUID", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ExaminerName", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "ExaminerName", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "FilePath", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "FilePath", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "FileSystem", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "FileSystem", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "FileSystemString", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "FileSystemString", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "FindLinkDriveFromVol", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "FindLinkDriveFromVol", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            // long to "Fixed Length Text" rebuilds the column as strings: 4096 becomes "4096", and
            // a null cell stays null.
            Mappings.Add(new MappingClass() { OriginalColumnName = "FreeClusters", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "FreeClusters", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "long", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "FullPath", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "FullPath", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "GPTDiskSignature", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "GPTDiskSignature", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "GPTVolumes", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "GPTVolumes", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            // int to "Yes No" rebuilds the column as bool through TEMP_isEncrypted: 1 gives true
            // and 0 gives false.
            Mappings.Add(new MappingClass() { OriginalColumnName = "isEncrypted", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "isEncrypted", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "int", RelativityColumnType = "Yes No" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "IsPhysical", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "IsPhysical", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "int", RelativityColumnType = "Yes No" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "isVolumeEDStandard", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "isVolumeEDStandard", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "int", RelativityColumnType = "Yes No" });
            // The target name differs from the original only by case. The conversion swap drops
            // IsZeroStart and renames the temporary column, so the table ends up with isZeroStart.
            Mappings.Add(new MappingClass() { OriginalColumnName = "IsZeroStart", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "isZeroStart", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "int", RelativityColumnType = "Yes No" });
            // string to "Single Choice" needs no conversion, so the values stay as received text.
            Mappings.Add(new MappingClass() { OriginalColumnName = "ItemType", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "ItemType", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Single Choice" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "Label", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "Label", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            // DateTime to DateTime needs no conversion, and the names are equal, so this entry
            // leaves the column alone.
            Mappings.Add(new MappingClass() { OriginalColumnName = "MaxDate", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "MaxDate", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "MBRDiskSignature", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "MBRDiskSignature", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "MinDate", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "MinDate", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "Model", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "Model", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "Notes", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "Notes", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ParentGUID", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "ParentGUID", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            // long to "Decimal" goes through Convert.ToDecimal, so 1048576 stays 1048576, stored
            // as a decimal.
            Mappings.Add(new MappingClass() { OriginalColumnName = "PartitionOffsetBytes", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "PartitionOffsetBytes", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "long", RelativityColumnType = "Decimal" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ProfileDir", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "ProfileDir", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "RecycleBinCount", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "RecycleBinCount", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "RecycleBins", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "RecycleBins", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "SerialNumber", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "SerialNumber", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "SerialNumberHex", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "SerialNumberHex", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            // long to "Whole Number" narrows to int with Convert.ToInt32. A count above 2147483647
            // overflows, is logged for its row and leaves that cell null.
            Mappings.Add(new MappingClass() { OriginalColumnName = "TotalActiveFiles", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "TotalActiveFiles", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "long", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TotalActiveSize", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "TotalActiveSize", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "long", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TotalCapacity", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "TotalCapacity", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "long", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TotalCapacityGB", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "TotalCapacityGB", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TotalDeviceDisks", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "TotalDeviceDisks", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TotalDeviceOther", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "TotalDeviceOther", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TotalDeviceVolumes", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "TotalDeviceVolumes", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TotalDiskEDVolumes", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "TotalDiskEDVolumes", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TotalDiskVolumes", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "TotalDiskVolumes", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TotalDiskVolumesEncrypted", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "TotalDiskVolumesEncrypted", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "UnallocatedSpace", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "UnallocatedSpace", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "long", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "USBSerialNumber", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "USBSerialNumber", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VerificationMD5Hash", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "VerificationMD5Hash", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeGUID", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "VolumeGUID", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeName", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "VolumeName", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeNameRecycle", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "VolumeNameRecycle", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeSummary", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "VolumeSummary", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            // The original column is text, so this entry drives the string-to-DateTime branch with
            // its exact yyyy-MM-dd HH:mm:ss pattern; blank cells become null.
            Mappings.Add(new MappingClass() { OriginalColumnName = "WinCSCDirCreated", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "WinCSCDirCreated", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "WinDir", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "WinDir", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "WinDirCreated", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "WinDirCreated", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "WinDirManual", OriginalTableName = "CFDevicesDisksVolumes", RelativityFieldName = "WinDirManual", RelativityObjectName = "CFDevicesDisksVolumes", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });

            //CFED
            Mappings.Add(new MappingClass() { OriginalColumnName = "Extension", OriginalTableName = "CFED", RelativityFieldName = "Extension", RelativityObjectName = "CFED", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "FileName", OriginalTableName = "CFED", RelativityFieldName = "FileName", RelativityObjectName = "CFED", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "FullPath", OriginalTableName = "CFED", RelativityFieldName = "FullPath", RelativityObjectName = "CFED", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            // Both the type and the letter case of the name change: IsHidden becomes a bool column
            // named isHidden.
            Mappings.Add(new MappingClass() { OriginalColumnName = "IsHidden", OriginalTableName = "CFED", RelativityFieldName = "isHidden", RelativityObjectName = "CFED", OriginalColumnType = "int", RelativityColumnType = "Yes No" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "IsLink", OriginalTableName = "CFED", RelativityFieldName = "isLink", RelativityObjectName = "CFED", OriginalColumnType = "int", RelativityColumnType = "Yes No" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "MaxDate", OriginalTableName = "CFED", RelativityFieldName = "MaxDate", RelativityObjectName = "CFED", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            // long to "Fixed Length Text": sizes end up as digit strings.
            Mappings.Add(new MappingClass() { OriginalColumnName = "MaxLogicalSize", OriginalTableName = "CFED", RelativityFieldName = "MaxLogicalSize", RelativityObjectName = "CFED", OriginalColumnType = "long", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "isFolder", OriginalTableName = "CFED", RelativityFieldName = "isFolder", RelativityObjectName = "CFED", OriginalColumnType = "int", RelativityColumnType = "Yes No" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "isSpecial", OriginalTableName = "CFED", RelativityFieldName = "isSpecial", RelativityObjectName = "CFED", OriginalColumnType = "int", RelativityColumnType = "Yes No" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "isED", OriginalTableName = "CFED", RelativityFieldName = "isED", RelativityObjectName = "CFED", OriginalColumnType = "int", RelativityColumnType = "Yes No" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "CreatedDate", OriginalTableName = "CFED", RelativityFieldName = "CreatedDate", RelativityObjectName = "CFED", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeSerialNumber", OriginalTableName = "CFED", RelativityFieldName = "VolumeSerialNumber", RelativityObjectName = "CFED", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });

            //CFLinkFiles
            Mappings.Add(new MappingClass() { OriginalColumnName = "DataFlags", OriginalTableName = "CFLinkFiles", RelativityFieldName = "DataFlags", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "DriveType", OriginalTableName = "CFLinkFiles", RelativityFieldName = "DriveType", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "FileFlags", OriginalTableName = "CFLinkFiles", RelativityFieldName = "FileFlags", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "FullPath", OriginalTableName = "CFLinkFiles", RelativityFieldName = "FullPath", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "HashValue", OriginalTableName = "CFLinkFiles", RelativityFieldName = "HashValue", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "IsTargetFolder", OriginalTableName = "CFLinkFiles", RelativityFieldName = "IsTargetFolder", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "int", RelativityColumnType = "Yes No" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "LinkedPath", OriginalTableName = "CFLinkFiles", RelativityFieldName = "LinkedPath", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "Opened", OriginalTableName = "CFLinkFiles", RelativityFieldName = "Opened", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TargetAccessed", OriginalTableName = "CFLinkFiles", RelativityFieldName = "TargetAccessed", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TargetCreated", OriginalTableName = "CFLinkFiles", RelativityFieldName = "TargetCreated", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TargetExtension", OriginalTableName = "CFLinkFiles", RelativityFieldName = "TargetExtension", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            // long to "Long Text" also produces digit strings, the same as the fixed-length case.
            Mappings.Add(new MappingClass() { OriginalColumnName = "TargetLogicalSize", OriginalTableName = "CFLinkFiles", RelativityFieldName = "TargetLogicalSize", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "long", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TargetName", OriginalTableName = "CFLinkFiles", RelativityFieldName = "TargetName", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TargetPath", OriginalTableName = "CFLinkFiles", RelativityFieldName = "TargetPath", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "TargetWritten", OriginalTableName = "CFLinkFiles", RelativityFieldName = "TargetWritten", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeLabel", OriginalTableName = "CFLinkFiles", RelativityFieldName = "VolumeLabel", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeNumber", OriginalTableName = "CFLinkFiles", RelativityFieldName = "VolumeNumber", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeSerial", OriginalTableName = "CFLinkFiles", RelativityFieldName = "VolumeSerial", RelativityObjectName = "CFLinkFiles", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });

            //CFMountedDevices
            Mappings.Add(new MappingClass() { OriginalColumnName = "Data", OriginalTableName = "CFMountedDevices", RelativityFieldName = "Data", RelativityObjectName = "CFMountedDevices", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "DiskSignature", OriginalTableName = "CFMountedDevices", RelativityFieldName = "DiskSignature", RelativityObjectName = "CFMountedDevices", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "Drive", OriginalTableName = "CFMountedDevices", RelativityFieldName = "Drive", RelativityObjectName = "CFMountedDevices", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "Friendly", OriginalTableName = "CFMountedDevices", RelativityFieldName = "Friendly", RelativityObjectName = "CFMountedDevices", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "GPT", OriginalTableName = "CFMountedDevices", RelativityFieldName = "GPT", RelativityObjectName = "CFMountedDevices", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "MountedDevice", OriginalTableName = "CFMountedDevices", RelativityFieldName = "MountedDevice", RelativityObjectName = "CFMountedDevices", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "Offset", OriginalTableName = "CFMountedDevices", RelativityFieldName = "Offset", RelativityObjectName = "CFMountedDevices", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "USBSTOR", OriginalTableName = "CFMountedDevices", RelativityFieldName = "USBSTOR", RelativityObjectName = "CFMountedDevices", OriginalColumnType = "string", RelativityColumnType = "Long Text" });

            //CFRecycleBins
            Mappings.Add(new MappingClass() { OriginalColumnName = "EncaseVolumeGuid", OriginalTableName = "CFRecycleBins", RelativityFieldName = "EncaseVolumeGuid", RelativityObjectName = "CFRecycleBins", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "RecycleBinActiveFile", OriginalTableName = "CFRecycleBins", RelativityFieldName = "RecycleBinActiveFile", RelativityObjectName = "CFRecycleBins", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "RecycleBinFolderAccessed", OriginalTableName = "CFRecycleBins", RelativityFieldName = "RecycleBinFolderAccessed", RelativityObjectName = "CFRecycleBins", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "RecycleBinFolderCreated", OriginalTableName = "CFRecycleBins", RelativityFieldName = "RecycleBinFolderCreated", RelativityObjectName = "CFRecycleBins", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "RecycleBinFolderWritten", OriginalTableName = "CFRecycleBins", RelativityFieldName = "RecycleBinFolderWritten", RelativityObjectName = "CFRecycleBins", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "RecycleBinLastWritten", OriginalTableName = "CFRecycleBins", RelativityFieldName = "RecycleBinLastWritten", RelativityObjectName = "CFRecycleBins", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "RecycleBinPath", OriginalTableName = "CFRecycleBins", RelativityFieldName = "RecycleBinPath", RelativityObjectName = "CFRecycleBins", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "RecycleBinSSID", OriginalTableName = "CFRecycleBins", RelativityFieldName = "RecycleBinSSID", RelativityObjectName = "CFRecycleBins", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeName", OriginalTableName = "CFRecycleBins", RelativityFieldName = "VolumeName", RelativityObjectName = "CFRecycleBins", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeSerialNumber", OriginalTableName = "CFRecycleBins", RelativityFieldName = "VolumeSerialNumber", RelativityObjectName = "CFRecycleBins", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeSerialNumberHex", OriginalTableName = "CFRecycleBins", RelativityFieldName = "VolumeSerialNumberHex", RelativityObjectName = "CFRecycleBins", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "UserIDClean", OriginalTableName = "CFRecycleBins", RelativityFieldName = "UserIDClean", RelativityObjectName = "CFRecycleBins", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });

            //CFRegistryArtefacts
            Mappings.Add(new MappingClass() { OriginalColumnName = "ArtefactType", OriginalTableName = "CFRegistryArtefacts", RelativityFieldName = "ArtefactType", RelativityObjectName = "CFRegistryArtefacts", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "RegistryPath", OriginalTableName = "CFRegistryArtefacts", RelativityFieldName = "RegistryPath", RelativityObjectName = "CFRegistryArtefacts", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "RegistryType", OriginalTableName = "CFRegistryArtefacts", RelativityFieldName = "RegistryType", RelativityObjectName = "CFRegistryArtefacts", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "Value", OriginalTableName = "CFRegistryArtefacts", RelativityFieldName = "Value", RelativityObjectName = "CFRegistryArtefacts", OriginalColumnType = "string", RelativityColumnType = "Long Text" });

            //CFRegistryFiles
            Mappings.Add(new MappingClass() { OriginalColumnName = "Created", OriginalTableName = "CFRegistryFiles", RelativityFieldName = "RegFileCreatedOn", RelativityObjectName = "CFRegistryFiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "FullPath", OriginalTableName = "CFRegistryFiles", RelativityFieldName = "FullPath", RelativityObjectName = "CFRegistryFiles", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "Modified", OriginalTableName = "CFRegistryFiles", RelativityFieldName = "Modified", RelativityObjectName = "CFRegistryFiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "RegistryType", OriginalTableName = "CFRegistryFiles", RelativityFieldName = "RegistryType", RelativityObjectName = "CFRegistryFiles", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });

            //CFSids
            Mappings.Add(new MappingClass() { OriginalColumnName = "EncaseVolumeGuid", OriginalTableName = "CFSids", RelativityFieldName = "EncaseVolumeGuid", RelativityObjectName = "CFSids", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ProfileImagePath", OriginalTableName = "CFSids", RelativityFieldName = "ProfileImagePath", RelativityObjectName = "CFSids", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "SidFromBinary", OriginalTableName = "CFSids", RelativityFieldName = "SidFromBinary", RelativityObjectName = "CFSids", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "SidFromFolder", OriginalTableName = "CFSids", RelativityFieldName = "SidFromFolder", RelativityObjectName = "CFSids", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeName", OriginalTableName = "CFSids", RelativityFieldName = "VolumeName", RelativityObjectName = "CFSids", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeSerialNumber", OriginalTableName = "CFSids", RelativityFieldName = "VolumeSerialNumber", RelativityObjectName = "CFSids", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeSerialNumberHex", OriginalTableName = "CFSids", RelativityFieldName = "VolumeSerialNumberHex", RelativityObjectName = "CFSids", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "User ID Clean", OriginalTableName = "CFSids", RelativityFieldName = "User ID Clean", RelativityObjectName = "CFSids", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "User ID", OriginalTableName = "CFSids", RelativityFieldName = "User ID", RelativityObjectName = "CFSids", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            // The name changes along with the type. The temporary column is named "TEMP_Is Missing
            // Profile", since spaces are allowed in DataColumn names.
            Mappings.Add(new MappingClass() { OriginalColumnName = "isMissingProfile", OriginalTableName = "CFSids", RelativityFieldName = "Is Missing Profile", RelativityObjectName = "CFSids", OriginalColumnType = "int", RelativityColumnType = "Yes No" });


            //CFUserProfiles
            Mappings.Add(new MappingClass() { OriginalColumnName = "EncaseVolumeGuid", OriginalTableName = "CFUserProfiles", RelativityFieldName = "EncaseVolumeGuid", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "NTUserCreated", OriginalTableName = "CFUserProfiles", RelativityFieldName = "NTUserCreated", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "NTUserEncaseGuid", OriginalTableName = "CFUserProfiles", RelativityFieldName = "NTUserEncaseGuid", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "NTUserMD5", OriginalTableName = "CFUserProfiles", RelativityFieldName = "NTUserMD5", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "NTUserPath", OriginalTableName = "CFUserProfiles", RelativityFieldName = "NTUserPath", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "NTUserWritten", OriginalTableName = "CFUserProfiles", RelativityFieldName = "NTUserWritten", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ProfileEDFileCount", OriginalTableName = "CFUserProfiles", RelativityFieldName = "ProfileEDFileCount", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ProfileEDFileSize", OriginalTableName = "CFUserProfiles", RelativityFieldName = "ProfileEDFileSize", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "long", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ProfileEDMaxDate", OriginalTableName = "CFUserProfiles", RelativityFieldName = "ProfileEDMaxDate", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ProfileEDMinDate", OriginalTableName = "CFUserProfiles", RelativityFieldName = "ProfileEDMinDate", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ProfileFolderCreated", OriginalTableName = "CFUserProfiles", RelativityFieldName = "ProfileFolderCreated", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ProfileFolderWritten", OriginalTableName = "CFUserProfiles", RelativityFieldName = "ProfileFolderWritten", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ProfileOutlookFileCount", OriginalTableName = "CFUserProfiles", RelativityFieldName = "ProfileOutlookFileCount", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ProfileOutlookFileSize", OriginalTableName = "CFUserProfiles", RelativityFieldName = "ProfileOutlookFileSize", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "long", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ProfileSummary", OriginalTableName = "CFUserProfiles", RelativityFieldName = "ProfileSummary", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "UserProfileName", OriginalTableName = "CFUserProfiles", RelativityFieldName = "UserProfileName", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "UserProfilePath", OriginalTableName = "CFUserProfiles", RelativityFieldName = "UserProfilePath", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeName", OriginalTableName = "CFUserProfiles", RelativityFieldName = "VolumeName", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeSerialNumber", OriginalTableName = "CFUserProfiles", RelativityFieldName = "VolumeSerialNumber", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "NTUserIsDeleted", OriginalTableName = "CFUserProfiles", RelativityFieldName = "NTUserIsDeleted", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "int", RelativityColumnType = "Yes No" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "DocumentsFolderCreated", OriginalTableName = "CFUserProfiles", RelativityFieldName = "DocumentsFolderCreated", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ContactsFolderCreated", OriginalTableName = "CFUserProfiles", RelativityFieldName = "ContactsFolderCreated", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "DesktopFolderCreated", OriginalTableName = "CFUserProfiles", RelativityFieldName = "DesktopFolderCreated", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "VolumeSerialNumberHex", OriginalTableName = "CFUserProfiles", RelativityFieldName = "VolumeSerialNumberHex", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "User ID Clean", OriginalTableName = "CFUserProfiles", RelativityFieldName = "User ID Clean", RelativityObjectName = "CFUserProfiles", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });

            //CFWipingTraces
            Mappings.Add(new MappingClass() { OriginalColumnName = "FullPath", OriginalTableName = "CFWipingTraces", RelativityFieldName = "FullPath", RelativityObjectName = "CFWipingTraces", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "LogicalSize", OriginalTableName = "CFWipingTraces", RelativityFieldName = "LogicalSize", RelativityObjectName = "CFWipingTraces", OriginalColumnType = "long", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "Modified", OriginalTableName = "CFWipingTraces", RelativityFieldName = "Modified", RelativityObjectName = "CFWipingTraces", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });


            //EvidenceInformation
            Mappings.Add(new MappingClass() { OriginalColumnName = "CustodianFirstName", OriginalTableName = "EvidenceInformation", RelativityFieldName = "Custodian First Name", RelativityObjectName = "Forensic View Summary", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "CustodianLastName", OriginalTableName = "EvidenceInformation", RelativityFieldName = "Custodian Last Name", RelativityObjectName = "Forensic View Summary", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "CustodianReference", OriginalTableName = "EvidenceInformation", RelativityFieldName = "Custodian Reference", RelativityObjectName = "Forensic View Summary", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "DataDate", OriginalTableName = "EvidenceInformation", RelativityFieldName = "Data Date", RelativityObjectName = "Forensic View Summary", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "DateAcquired", OriginalTableName = "EvidenceInformation", RelativityFieldName = "Date Acquired", RelativityObjectName = "Forensic View Summary", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            // int to "Whole Number" needs no conversion, but the names differ, so this is a rename
            // only.
            Mappings.Add(new MappingClass() { OriginalColumnName = "MissingDevices", OriginalTableName = "EvidenceInformation", RelativityFieldName = "Missing Devices", RelativityObjectName = "Forensic View Summary", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            // The target name uses different wording from the original ("Missing Docs"), so the
            // received column name is not kept after conversion.
            Mappings.Add(new MappingClass() { OriginalColumnName = "MissingFiles", OriginalTableName = "EvidenceInformation", RelativityFieldName = "Missing Docs", RelativityObjectName = "Forensic View Summary", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "MissingFileMB", OriginalTableName = "EvidenceInformation", RelativityFieldName = "Missing Docs (MB)", RelativityObjectName = "Forensic View Summary", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "OutlookIntegrity", OriginalTableName = "EvidenceInformation", RelativityFieldName = "Outlook Integrity", RelativityObjectName = "Forensic View Summary", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ProfileIntegrity", OriginalTableName = "EvidenceInformation", RelativityFieldName = "Profile Integrity", RelativityObjectName = "Forensic View Summary", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "RedFlags", OriginalTableName = "EvidenceInformation", RelativityFieldName = "Red Flags", RelativityObjectName = "Forensic View Summary", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "WipingTraces", OriginalTableName = "EvidenceInformation", RelativityFieldName = "Wiping Traces", RelativityObjectName = "Forensic View Summary", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "SystemIntegrity", OriginalTableName = "EvidenceInformation", RelativityFieldName = "System Integrity", RelativityObjectName = "Forensic View Summary", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });


            //RedFlags
            Mappings.Add(new MappingClass() { OriginalColumnName = "AdditionalInformation", OriginalTableName = "RedFlags", RelativityFieldName = "Additional Information", RelativityObjectName = "Forensic View Red Flag", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "DateFlagRaised", OriginalTableName = "RedFlags", RelativityFieldName = "Flag Raised On", RelativityObjectName = "Forensic View Red Flag", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "Description", OriginalTableName = "RedFlags", RelativityFieldName = "Description", RelativityObjectName = "Forensic View Red Flag", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            // bool to "Yes No" needs no conversion, and the names are equal, so this entry changes
            // nothing.
            Mappings.Add(new MappingClass() { OriginalColumnName = "Ignored", OriginalTableName = "RedFlags", RelativityFieldName = "Ignored", RelativityObjectName = "Forensic View Red Flag", OriginalColumnType = "bool", RelativityColumnType = "Yes No" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "RedFlagName", OriginalTableName = "RedFlags", RelativityFieldName = "Red Flag Name", RelativityObjectName = "Forensic View Red Flag", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            // Kept as text for a "Single Choice" target, with a spaced name; this is a rename
            // only.
            Mappings.Add(new MappingClass() { OriginalColumnName = "RedFlagType", OriginalTableName = "RedFlags", RelativityFieldName = "Red Flag Type", RelativityObjectName = "Forensic View Red Flag", OriginalColumnType = "string", RelativityColumnType = "Single Choice" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "Severity", OriginalTableName = "RedFlags", RelativityFieldName = "Severity", RelativityObjectName = "Forensic View Red Flag", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });

            //ForensicViewWiping
            Mappings.Add(new MappingClass() { OriginalColumnName = "FullPath", OriginalTableName = "ForensicViewWiping", RelativityFieldName = "FullPath", RelativityObjectName = "Forensic View Wiping", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            // LogicalSize is declared as a string column in this table, so string to "Fixed Length
            // Text" needs no conversion, unlike the long LogicalSize of CFWipingTraces.
            Mappings.Add(new MappingClass() { OriginalColumnName = "LogicalSize", OriginalTableName = "ForensicViewWiping", RelativityFieldName = "LogicalSize", RelativityObjectName = "Forensic View Wiping", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "Modified", OriginalTableName = "ForensicViewWiping", RelativityFieldName = "Modified", RelativityObjectName = "Forensic View Wiping", OriginalColumnType = "DateTime", RelativityColumnType = "DateTime" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "Extension", OriginalTableName = "ForensicViewWiping", RelativityFieldName = "Extension", RelativityObjectName = "Forensic View Wiping", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "File Name", OriginalTableName = "ForensicViewWiping", RelativityFieldName = "File Name", RelativityObjectName = "Forensic View Wiping", OriginalColumnType = "string", RelativityColumnType = "Fixed Length Text" });

            //ForensicViewTree
            Mappings.Add(new MappingClass() { OriginalColumnName = "NodeID", OriginalTableName = "ForensicViewTree", RelativityFieldName = "NodeID", RelativityObjectName = "Forensic View Tree", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "ParentNodeID", OriginalTableName = "ForensicViewTree", RelativityFieldName = "ParentNodeID", RelativityObjectName = "Forensic View Tree", OriginalColumnType = "int", RelativityColumnType = "Whole Number" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "NodeName", OriginalTableName = "ForensicViewTree", RelativityFieldName = "NodeName", RelativityObjectName = "Forensic View Tree", OriginalColumnType = "string", RelativityColumnType = "Long Text" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "HasChildren", OriginalTableName = "ForensicViewTree", RelativityFieldName = "HasChildren", RelativityObjectName = "Forensic View Tree", OriginalColumnType = "bool", RelativityColumnType = "Yes No" });
            Mappings.Add(new MappingClass() { OriginalColumnName = "isFolder", OriginalTableName = "ForensicViewTree", RelativityFieldName = "isFolder", RelativityObjectName = "Forensic View Tree", OriginalColumnType = "bool", RelativityColumnType = "Yes No" });
        }

        /// <summary>
        /// Renames only the evidence column in every table, the same rename PopulateStandardColumns
        /// makes, without writing any values. Only one of the two may run on an instance: the
        /// second finds no column by the old name, the lookup returns null and setting ColumnName
        /// throws. After either one, ReceiveTabbedData fails for every row, because it writes under
        /// the old name.
        /// </summary>
        internal void RenameEvidenceReferenceColumns()
        {
            foreach (KeyValuePair<string, DataTable> currtable in DataTables)
                currtable.Value.Columns[EvidenceReferenceColumnName].ColumnName = EvidenceReferenceColumnName_Relativity;
        }

        /// <summary>
        /// Adds one row to the named table from a tab-separated header line and a matching value
        /// line, optionally with a parallel line of type tags. For an unknown table, a count
        /// mismatch or any header not in the table, it logs, adds nothing and returns false. Values
        /// are stored by header name, so field order need not follow column order. A failed parse
        /// of a single value is logged and leaves that cell null, but the row is still added and
        /// true is returned.
        /// </summary>
        public bool ReceiveTabbedData(EvidenceDetailsClass evidencedetails, string table, string tabFields, string tabData, string tabDatatypes = "")
        {

            // The outer try turns any other exception, such as a failed DataRow type conversion or
            // a tag line shorter than the fields, into a logged false. No row is added in that
            // case, because the row only joins the table at the end.
            try
            {
                if (!DataTables.ContainsKey(table))
                {
                    Logger.log("The table " + table + " doesn't exist in the memory buffer");
                    return false;
                }

                Dictionary<string, string> dict = new Dictionary<string, string>();

                // Splitting on tab keeps empty entries, so "a\t\tb" gives three fields with an
                // empty middle one, and a line ending in a tab has one more entry than it appears
                // to.
                string[] fields = tabFields.Split(new char[] { '\t' });
                string[] vals = tabData.Split(new char[] { '\t' });
                // With the default empty tag line, Split returns a single empty entry;
                // datatypesSupplied is then false and the tags are never indexed. When tags are
                // supplied there must be at least as many as fields, or indexing past the end
                // throws into the outer catch; extra tags are ignored.
                string[] dataTypes = tabDatatypes.Split(new char[] { '\t' });
                bool datatypesSupplied = !string.IsNullOrWhiteSpace(tabDatatypes);

                // Only fields and values are compared here; the tag count is not checked. Example:
                // three headers with two values logs 3 and 2 and returns false.
                if (fields.Count() != vals.Count())
                {
                    Logger.log("Data for table " + table + " was supplied with " + fields.Count() + " field headers and " + vals.Count() + " data columns");
                    return false;
                }


                // Every unknown header is gathered before failing, so a single log line names all
                // of them, each followed by ", ".
                string colswitherrors = "";

                foreach (string col in fields)
                {
                    // Headers are checked against the table's current column names, so after
                    // ConvertTablesForRelativity renames a column, its old header no longer
                    // passes.
                    if (!DataTables[table].Columns.Contains(col))
                        colswitherrors += col + ", ";

                }
                if (!string.IsNullOrWhiteSpace(colswitherrors))
                {
                    Logger.log("The columns " + colswitherrors + " don't exist in memory table " + table);
                    return false;
                }

                // NewRow creates a detached row with every column at its default of DBNull, which
                // is what any cell not set below keeps.
                DataRow toInsert = DataTables[table].NewRow();
                // This indexes the column by its pre-rename name "EvidenceReference". Once
                // RenameEvidenceReferenceColumns or PopulateStandardColumns has renamed it, this
                // throws, and the outer catch returns false. All rows must therefore be received
                // before either rename runs.
                toInsert[EvidenceReferenceColumnName] = evidencedetails.EvidenceReference;

                // A header repeated in the line is written twice, and the later value wins.
                for (int i = 0; i < fields.Count(); i++)
                {
                    // A value is parsed only when tags were supplied and its tag is not "string"
                    // in any letter case. Otherwise the raw text is assigned and the DataRow
                    // converts it to the column type, throwing into the outer catch if it cannot,
                    // as with "abc" into an int column.
                    if (datatypesSupplied && dataTypes[i].ToLower() != "string")
                    {
                        Object parsedValue = null;

                        // The recognised tags are int, bigint and date, compared after ToLower.
                        // Any other tag, such as "bool", matches no case and leaves the cell null.
                        switch (dataTypes[i].ToLower())
                        {
                            case "int":
                                try
                                {
                                    // int.Parse uses the current culture and rejects empty text,
                                    // so an empty int value is logged and its cell stays null,
                                    // while "42" stores 42.
                                    parsedValue = int.Parse(vals[i]);
                                    toInsert[fields[i]] = (int)parsedValue;
                                }
                                catch (Exception exc)
                                {
                                    Logger.log("Error parsing value " + vals[i] + " to an int - For field " + fields[i] + " (Column " + i + ") in table " + table + ": " + exc.Message);
                                }
                                break;
                            case "bigint":
                                try
                                {
                                    // A value outside the long range, or an empty one, fails here.
                                    // The cell stays null, because the zero put in parsedValue is
                                    // never written to the row.
                                    parsedValue = long.Parse(vals[i]);
                                    toInsert[fields[i]] = (long)parsedValue;
                                }
                                catch (Exception exc)
                                {
                                    parsedValue = (long)0;
                                    Logger.log("Error parsing value " + vals[i] + " to a long - For field " + fields[i] + " (Column " + i + ") in table " + table + ": " + exc.Message);
                                }
                                break;
                            case "date":
                                // Blank or whitespace date text is not parsed, and the cell keeps
                                // its DBNull default.
                                if (vals[i].Trim() == string.Empty)
                                {
                                    parsedValue = System.DBNull.Value;
                                }
                                else
                                {
                                    try
                                    {
                                        // Every space becomes 'T', turning "yyyy-MM-dd HH:mm:ss"
                                        // into ISO form, and a space anywhere else gets a 'T' as
                                        // well. RoundtripKind reads a trailing Z as UTC, converts
                                        // an offset to local time, and leaves a value with neither
                                        // as unspecified.
                                        parsedValue = DateTime.Parse(vals[i].Replace(' ', 'T'), null, System.Globalization.DateTimeStyles.RoundtripKind);
                                        toInsert[fields[i]] = (DateTime)parsedValue;
                                    }
                                    catch (Exception exc)
                                    {
                                        Logger.log("Error parsing value " + vals[i] + " to a date - For field " + fields[i] + " (Column " + i + ") in table " + table + ": " + exc.Message);
                                    }

                                }

                                break;
                        }
                    }
                    else
                    {
                        // Untagged or "string"-tagged text is stored as it is, so an empty value
                        // in a string column is stored as an empty string, not null.
                        toInsert[fields[i]] = vals[i];
                    }

                }


                // The row joins the table only here, after every cell is set, so a failure earlier
                // leaves the table unchanged.
                DataTables[table].Rows.Add(toInsert);
            }
            catch (Exception exc)
            {
                Logger.log("Uncaught error parsing results to buffer for table " + table + ": " + exc.Message);
                return false;
            }
            // True means the row was added, not that every value parsed; parse failures show up
            // only in the log.
            return true;
        }
    }
}
