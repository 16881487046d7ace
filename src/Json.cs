/*
 * Builds a JSON string by hand. Dictionaries become objects with their keys turned into strings,
 * ints become bare numbers, and every other value becomes a quoted string from ToString. Write
 * recurses into nested dictionary values.
 */
using System.Collections;
using System.Globalization;
using System.Text;

/// <summary>
/// 对象转JSON：字典、字符串、整数
/// </summary>
public static class Json
{
    public static string Serialize(object obj)
    {
        StringBuilder sb = new StringBuilder();
        Write(sb, obj);
        return sb.ToString();
    }

    static void Write(StringBuilder sb, object value)
    {
        if (value is IDictionary)
        {
            IDictionary dict = (IDictionary)value;
            // The first entry writes the opening brace and every later entry writes a comma.
            string sep = "{";
            foreach (object key in dict.Keys)
            {
                sb.Append(sep);
                WriteString(sb, key.ToString());
                sb.Append(':');
                Write(sb, dict[key]);
                sep = ",";
            }
            sb.Append('}');
        }
        else if (value is int)
        {
            // Invariant culture keeps the digits free of locale-specific formatting.
            sb.Append(((int)value).ToString(CultureInfo.InvariantCulture));
        }
        else
        {
            WriteString(sb, value.ToString());
        }
    }

    static void WriteString(StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s)
        {
            // Only quotes and backslashes are escaped, so say"hi" is written as "say\"hi\"".
            if (c == '"' || c == '\\')
            {
                sb.Append('\\');
            }
            sb.Append(c);
        }
        sb.Append('"');
    }
}
