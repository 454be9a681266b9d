using System.Collections.Generic;
using System.Text;

namespace Json
{
    /// <summary>
    ///文字列の値だけを持つ JSON オブジェクトクラス
    /// </summary>
    public class JSONObject
    {
        /// <summary>
        ///追加された順のキーと値
        /// </summary>
        List<KeyValuePair<string, string>> members = new List<KeyValuePair<string, string>>();

        /// <summary>
        ///  キーと値を追加します。
        /// </summary>
        public void put(string key, string value)
        {
            members.Add(new KeyValuePair<string, string>(key, value));
        }

        /// <summary>
        ///  追加された順に、空白のない JSON テキストを返します。
        /// </summary>
        public override string ToString()
        {
            var json = new StringBuilder("{");
            foreach (var member in members)
            {
                if (json.Length > 1) json.Append(',');
                appendString(json, member.Key);
                json.Append(':');
                appendString(json, member.Value);
            }
            return json.Append('}').ToString();
        }

        /// <summary>
        ///  文字列を JSON の文字列として書き出します。
        /// </summary>
        static void appendString(StringBuilder json, string text)
        {
            json.Append('"');
            foreach (char c in text)
            {
                // '"' and '\' are escaped, and control characters are written as \u00XX.
                if (c == '"' || c == '\\') json.Append('\\').Append(c);
                else if (c < ' ') json.Append("\\u").Append(((int)c).ToString("x4"));
                else json.Append(c);
            }
            json.Append('"');
        }
    }
}
