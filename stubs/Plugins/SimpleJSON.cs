// Stand-in for the SimpleJSON library: just the string nodes and the array of them that the game
// fills by index and writes out as compact JSON.
using System.Collections.Generic;
using System.Text;

namespace SimpleJSON
{
    public abstract class JSONNode
    {
        public static implicit operator JSONNode(string s)
        {
            return new JSONString(s);
        }
    }

    public class JSONString : JSONNode
    {
        public string Value;

        public JSONString(string value)
        {
            Value = value;
        }

        public override string ToString()
        {
            if (Value == null) return "null";
            StringBuilder sb = new StringBuilder("\"");
            foreach (char c in Value)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            return sb.Append('"').ToString();
        }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> list = new List<JSONNode>();

        // Setting an index at or past the end appends.
        public virtual JSONNode this[int index]
        {
            // An index outside the list throws here, whereas SimpleJSON's array returns a
            // placeholder node for it.
            get { return list[index]; }
            set
            {
                // A negative index throws and a null node is stored as is, whereas SimpleJSON
                // appends for a negative index and stores null as a JSON null node.
                if (index >= list.Count) list.Add(value);
                else list[index] = value;
            }
        }

        public override string ToString()
        {
            return "[" + string.Join(",", list) + "]";
        }
    }
}
