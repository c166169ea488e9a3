// Stand-in for the maker's DBC parser bridge: parses a DBC file and raises a callback for each statement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace torneTec.DbcParserBridge
{
    public delegate bool DbcVersionCallback(string version);
    public delegate bool DbcNodesCallback(ArrayList nodeNames, int numberOfNodes);
    public delegate bool DbcMessageCallback(uint messageId, int messageType, string messageName, int byteCount, string senderNode);
    public delegate bool DbcSignalCallback(string signalName, int signalType, int modeID, uint bitStart, int bitCount, int type,
        int sign, double factor, double offset, double min, double max, string unit, ArrayList receiverNames, int numberOfReceivers);
    public delegate bool DbcAttributeDefaultCallback(int valueType, string attributeName, string stringValue, int intValue, double doubleValue);
    public delegate bool DbcAttributeCallback(int valueType, int objectType, string attributeName, string signalName, uint messageId,
        string nodeName, string envVarName, string stringValue, int intValue, double doubleValue);
    public delegate bool DbcCommentCallback(int type, string nodeName, uint messageId, string signalName, string envVarName, string text);
    public delegate bool DbcValueTableCallback(string name);
    public delegate bool DbcValueCallback(int type, uint messageId, string signalName, string envVarName, ArrayList values, ArrayList names,
        int numberOfValuesAndNames);
    public delegate bool DbcErrorCallback(int errorCode, string errorMessage, int lineNumber);

    /// <summary>
    /// Parses DBC files. Return codes: 0 OK, 1 error, 2 warning, 4 file could not be opened,
    /// 5 a callback answered false, 7 language not supported.
    /// </summary>
    public static class DbcBridge
    {
        private const int Ok = 0, Error = 1, Warning = 2, FileNotOpened = 4, BreakByUser = 5, LanguageNotFound = 7;
        private const string Number = @"[-+]?(?:\d+\.?\d*|\.\d+)(?:[eE][-+]?\d+)?";
        private const string CommentedObject = @"(?:BU_\s+(?<node>\w+)\s+|BO_\s+(?<id>\d+)\s+|SG_\s+(?<id>\d+)\s+(?<signal>\w+)\s+|EV_\s+(?<env>\w+)\s+)?";
        private const string Pairs = @"(?<pairs>(?:\s+" + Number + @"\s+""[^""]*"")*)\s*;$";

        private static readonly HashSet<string> LineKeywords = new HashSet<string> { "VERSION", "NS_", "BS_", "BU_", "BO_", "SG_" };
        private static readonly HashSet<string> SilentKeywords = new HashSet<string>
        {
            "NS_", "BS_", "EV_", "BO_TX_BU_", "SIG_VALTYPE_", "SG_MUL_VAL_", "SIG_GROUP_", "BA_DEF_REL_", "BA_REL_", "BA_DEF_DEF_REL_",
            "BU_SG_REL_", "BU_EV_REL_", "BU_BO_REL_", "ENVVAR_DATA_", "EV_DATA_", "SGTYPE_", "SGTYPE_VAL_", "BA_DEF_SGTYPE_",
            "BA_SGTYPE_", "SIG_TYPE_REF_", "SIGTYPE_VALTYPE_", "CAT_DEF_", "CAT_", "FILTER", "NS_DESC_"
        };
        private static readonly Dictionary<string, Regex> Statements = new Dictionary<string, Regex>
        {
            { "VERSION", Pattern(@"^VERSION\s+""(?<text>[^""]*)""$") },
            { "BU_", Pattern(@"^BU_\s*:(?<names>.*)$") },
            { "BO_", Pattern(@"^BO_\s+(?<id>\d+)\s+(?<name>\w+)\s*:\s*(?<dlc>\d+)\s+(?<sender>\w+)$") },
            { "SG_", Pattern(@"^SG_\s+(?<name>\w+)\s*(?<mux>M|m\d+)?\s*:\s*(?<start>\d+)\s*\|\s*(?<length>\d+)\s*@\s*(?<order>[01])\s*(?<sign>[+-])\s*" +
                @"\(\s*(?<factor>" + Number + @")\s*,\s*(?<offset>" + Number + @")\s*\)\s*\[\s*(?<min>" + Number + @")\s*\|\s*(?<max>" + Number +
                @")\s*\]\s*""(?<unit>[^""]*)""(?<receivers>.*)$") },
            { "CM_", Pattern(@"^CM_\s+" + CommentedObject + @"""(?<text>.*)""\s*;$") },
            { "BA_DEF_", Pattern(@"^BA_DEF_\s+(?:(?:BU_|BO_|SG_|EV_)\s+)?""(?<name>[^""]*)""\s+(?<type>INT|HEX|FLOAT|STRING|ENUM)\b(?<rest>.*);$") },
            { "BA_DEF_DEF_", Pattern(@"^BA_DEF_DEF_\s+""(?<name>[^""]*)""\s+(?<value>""[^""]*""|[^\s;]+)\s*;$") },
            { "BA_", Pattern(@"^BA_\s+""(?<name>[^""]*)""\s+" + CommentedObject + @"(?<value>""[^""]*""|[^\s;]+)\s*;$") },
            { "VAL_TABLE_", Pattern(@"^VAL_TABLE_\s+(?<name>\w+)" + Pairs) },
            { "VAL_", Pattern(@"^VAL_\s+(?:(?<id>\d+)\s+(?<signal>\w+)|(?<env>\w+))" + Pairs) }
        };
        private static readonly Regex PairPattern = Pattern(@"(?<value>" + Number + @")\s+""(?<name>[^""]*)""");
        private static readonly string[] ValueTypes = { "INT", "FLOAT", "STRING", "ENUM" };

        public static event DbcVersionCallback DBC_Callback_VERSION;
        public static event DbcNodesCallback DBC_Callback_BU;
        public static event DbcMessageCallback DBC_Callback_BO;
        public static event DbcSignalCallback DBC_Callback_SG;
        public static event DbcAttributeDefaultCallback DBC_Callback_BA_DEF_DEF;
        public static event DbcAttributeCallback DBC_Callback_BA;
        public static event DbcCommentCallback DBC_Callback_CM;
        public static event DbcValueTableCallback DBC_Callback_VAL_TABLE;
        public static event DbcValueCallback DBC_Callback_VAL;
        public static event DbcErrorCallback DBC_Callback_ERROR;

        /// <summary>
        /// Reads the file once, top to bottom, and raises each statement's callback as it is read.
        /// </summary>
        public static int DBC_DBCParse(string file, string language)
        {
            if (language != "ENG")
            {
                return LanguageNotFound;
            }
            StreamReader reader;
            try
            {
                reader = new StreamReader(file);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                return FileNotOpened;
            }
            using (reader)
            {
                return new Parser(reader).Parse();
            }
        }

        private static Regex Pattern(string pattern)
        {
            return new Regex(pattern, RegexOptions.Singleline | RegexOptions.CultureInvariant);
        }

        private static double ToDouble(string text)
        {
            return double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gives a message id with the extended flag (bit 31) removed; extended is 1 where it was set.
        /// </summary>
        private static uint ToMessageId(string text, out int extended)
        {
            var id = uint.Parse(text, CultureInfo.InvariantCulture);
            extended = (int)(id >> 31);
            return id & 0x7FFFFFFF;
        }

        private static uint ToMessageId(Group group)
        {
            int extended;
            return group.Success ? ToMessageId(group.Value, out extended) : 0;
        }

        /// <summary>
        /// The state of one parse.
        /// </summary>
        private sealed class Parser
        {
            private readonly TextReader reader;
            private readonly Dictionary<string, string[]> attributeDefinitions = new Dictionary<string, string[]>();
            private int lineNumber;

            internal Parser(TextReader reader)
            {
                this.reader = reader;
            }

            internal int Parse()
            {
                var result = Ok;
                var inNewSymbols = false;
                string line;
                while ((line = ReadLine()) != null)
                {
                    if (line.Trim().Length == 0 || (inNewSymbols && char.IsWhiteSpace(line[0])))
                    {
                        continue;
                    }
                    var keyword = Regex.Match(line, @"^\s*(\w*)").Groups[1].Value;
                    inNewSymbols = keyword == "NS_";
                    var startLine = lineNumber;
                    if (!LineKeywords.Contains(keyword) && !SilentKeywords.Contains(keyword) && !Statements.ContainsKey(keyword))
                    {
                        result = Warning;
                        if (!RaiseError(Warning, "Unknown keyword or EOF without CR&LF in line " + startLine, startLine))
                        {
                            return BreakByUser;
                        }
                        continue;
                    }
                    var statement = LineKeywords.Contains(keyword) ? line.Trim() : ReadToSemicolon(line);
                    if (SilentKeywords.Contains(keyword))
                    {
                        continue;
                    }
                    if (statement == null)
                    {
                        RaiseError(Error, "Missing ';' at the end of the " + keyword + " statement", startLine);
                        return Error;
                    }
                    var match = Statements[keyword].Match(statement);
                    if (!match.Success)
                    {
                        RaiseError(Error, "Syntax error in " + keyword + " statement", startLine);
                        return Error;
                    }
                    bool? goOn;
                    try
                    {
                        goOn = Raise(keyword, match);
                    }
                    catch (FormatException)
                    {
                        goOn = null;
                    }
                    catch (OverflowException)
                    {
                        goOn = null;
                    }
                    if (goOn == null)
                    {
                        RaiseError(Error, "Invalid value in " + keyword + " statement", startLine);
                        return Error;
                    }
                    if (goOn == false)
                    {
                        return BreakByUser;
                    }
                }
                return result;
            }

            private string ReadLine()
            {
                lineNumber++;
                return reader.ReadLine();
            }

            /// <summary>
            /// Reads on from the statement's first line to the first ';' outside quotes; null at the end of the file.
            /// </summary>
            private string ReadToSemicolon(string line)
            {
                var statement = new StringBuilder();
                var quoted = false;
                for (; line != null; line = ReadLine())
                {
                    for (int i = 0; i < line.Length; i++)
                    {
                        if (line[i] == '\\' && quoted)
                        {
                            i++;
                        }
                        else if (line[i] == '"')
                        {
                            quoted = !quoted;
                        }
                        else if (line[i] == ';' && !quoted)
                        {
                            return statement.Append(line, 0, i + 1).ToString().Trim();
                        }
                    }
                    statement.Append(line).Append('\n');
                }
                return null;
            }

            private bool RaiseError(int code, string text, int line)
            {
                return DBC_Callback_ERROR?.Invoke(code, text, line) ?? true;
            }

            /// <summary>
            /// Raises the statement's callback; gives what the callback answered.
            /// </summary>
            private bool Raise(string keyword, Match match)
            {
                Func<string, string> group = name => match.Groups[name].Value;
                int extended;
                switch (keyword)
                {
                    case "VERSION":
                        return DBC_Callback_VERSION?.Invoke(group("text")) ?? true;
                    case "BU_":
                        var nodes = new ArrayList(group("names").Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
                        return DBC_Callback_BU?.Invoke(nodes, nodes.Count) ?? true;
                    case "BO_":
                        var id = ToMessageId(group("id"), out extended);
                        return DBC_Callback_BO?.Invoke(id, extended, group("name"), int.Parse(group("dlc"), CultureInfo.InvariantCulture), group("sender")) ?? true;
                    case "SG_":
                        var mux = group("mux");
                        var receivers = new ArrayList(group("receivers").Split(new[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
                        return DBC_Callback_SG?.Invoke(group("name"), mux.Length == 0 ? 0 : mux == "M" ? 1 : 2,
                            mux.StartsWith("m") ? int.Parse(mux.Substring(1), CultureInfo.InvariantCulture) : 0,
                            uint.Parse(group("start"), CultureInfo.InvariantCulture), int.Parse(group("length"), CultureInfo.InvariantCulture),
                            group("order") == "1" ? 1 : 0, group("sign") == "+" ? 1 : 0, ToDouble(group("factor")), ToDouble(group("offset")),
                            ToDouble(group("min")), ToDouble(group("max")), group("unit"), receivers, receivers.Count) ?? true;
                    case "CM_":
                        return DBC_Callback_CM?.Invoke(ObjectType(match), group("node"), ToMessageId(match.Groups["id"]), group("signal"),
                            group("env"), group("text").Replace("\\\"", "\"")) ?? true;
                    case "BA_DEF_":
                        var type = group("type") == "HEX" ? "INT" : group("type");
                        attributeDefinitions[group("name")] = new[] { type }.Concat(
                            Regex.Matches(group("rest"), @"""([^""]*)""").Cast<Match>().Select(value => value.Groups[1].Value)).ToArray();
                        return true;
                    case "BA_DEF_DEF_":
                    case "BA_":
                        int valueType, intValue;
                        string stringValue;
                        double doubleValue;
                        ReadValue(group("name"), group("value"), out valueType, out stringValue, out intValue, out doubleValue);
                        if (keyword == "BA_DEF_DEF_")
                        {
                            return DBC_Callback_BA_DEF_DEF?.Invoke(valueType, group("name"), stringValue, intValue, doubleValue) ?? true;
                        }
                        return DBC_Callback_BA?.Invoke(valueType, ObjectType(match), group("name"), group("signal"), ToMessageId(match.Groups["id"]),
                            group("node"), group("env"), stringValue, intValue, doubleValue) ?? true;
                    case "VAL_TABLE_":
                        return DBC_Callback_VAL_TABLE?.Invoke(group("name")) ?? true;
                    default:
                        var pairs = PairPattern.Matches(group("pairs")).Cast<Match>().ToList();
                        return DBC_Callback_VAL?.Invoke(match.Groups["env"].Success ? 4 : 3, ToMessageId(match.Groups["id"]), group("signal"),
                            group("env"), new ArrayList(pairs.Select(pair => (object)ToDouble(pair.Groups["value"].Value)).ToList()),
                            new ArrayList(pairs.Select(pair => pair.Groups["name"].Value).ToList()), pairs.Count) ?? true;
                }
            }

            /// <summary>
            /// Gives the object a CM_ or BA_ statement is about: 0 network, 1 node, 2 message, 3 signal, 4 environment variable.
            /// </summary>
            private static int ObjectType(Match match)
            {
                return match.Groups["node"].Success ? 1 : match.Groups["signal"].Success ? 3 : match.Groups["id"].Success ? 2 : match.Groups["env"].Success ? 4 : 0;
            }

            /// <summary>
            /// Reads an attribute value as the attribute's definition types it: 0 INT/HEX, 1 FLOAT, 2 STRING, 3 ENUM.
            /// </summary>
            private void ReadValue(string name, string text, out int valueType, out string stringValue, out int intValue, out double doubleValue)
            {
                var quoted = text.StartsWith("\"");
                stringValue = quoted ? text.Substring(1, text.Length - 2) : text;
                string[] definition;
                if (attributeDefinitions.TryGetValue(name, out definition))
                {
                    valueType = Array.IndexOf(ValueTypes, definition[0]);
                }
                else
                {
                    valueType = quoted ? 2 : Regex.IsMatch(text, "[.eE]") ? 1 : 0;
                }
                intValue = 0;
                doubleValue = 0;
                if (valueType == 3 && quoted)
                {
                    intValue = Math.Max(-1, Array.IndexOf(definition, stringValue, 1) - 1);
                }
                else if (valueType != 2)
                {
                    doubleValue = ToDouble(stringValue);
                    intValue = (int)doubleValue;
                    if (valueType == 3 && intValue >= 0 && intValue < definition.Length - 1)
                    {
                        stringValue = definition[intValue + 1];
                    }
                }
            }
        }
    }
}
