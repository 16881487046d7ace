using System.Collections;
using System.Globalization;

/// <summary>
/// 对象转JSON：字典、列表、字符串、数字、布尔
/// </summary>
public static class Json
{
    public static string Serialize(object obj)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        Write(sb, obj);
        return sb.ToString();
    }

    static void Write(System.Text.StringBuilder sb, object value)
    {
        if (value == null)
        {
            sb.Append("null");
        }
        else if (value is bool)
        {
            sb.Append((bool)value ? "true" : "false");
        }
        else if (value is IDictionary)
        {
            IDictionary dict = (IDictionary)value;
            string sep = "{";
            foreach (object key in dict.Keys)
            {
                sb.Append(sep);
                WriteString(sb, key.ToString());
                sb.Append(':');
                Write(sb, dict[key]);
                sep = ",";
            }
            sb.Append(sep == "{" ? "{}" : "}");
        }
        else if (value is IList)
        {
            string sep = "[";
            foreach (object item in (IList)value)
            {
                sb.Append(sep);
                Write(sb, item);
                sep = ",";
            }
            sb.Append(sep == "[" ? "[]" : "]");
        }
        else if ((value.GetType().IsPrimitive && !(value is char)) || value is decimal)
        {
            sb.Append(System.Convert.ToString(value, CultureInfo.InvariantCulture));
        }
        else
        {
            WriteString(sb, value.ToString());
        }
    }

    static void WriteString(System.Text.StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                default:
                    if (c < ' ')
                    {
                        sb.Append("\\u").Append(((int)c).ToString("x4"));
                    }
                    else
                    {
                        sb.Append(c);
                    }
                    break;
            }
        }
        sb.Append('"');
    }
}
