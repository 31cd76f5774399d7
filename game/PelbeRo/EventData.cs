/*
 * Holds one analytics event (its Function type, string key/value data and a timestamp) and turns
 * it into a single JSON object line. Serialize builds the object by hand, packing the time and
 * every data pair into one query-string-like "data" field, and EscapeJson keeps keys and values
 * from breaking that JSON string.
 */
using System.Collections.Generic;

namespace PelbeRo
{
    public class EventData
    {
    	private Function eventType;
    	private Dictionary<string, string> eventData;
        private long time;

        public EventData(Function new_eventType, Dictionary<string, string> new_eventData, long new_time)
        {
            eventType = new_eventType;
            eventData = new_eventData;
            time = new_time;
        }

		public Function EventType
        {
            get { return eventType; }
        }

		public Dictionary<string, string> Data
        {
            get { return eventData; }
        }

		public long Time
        {
            get { return time; }
        }

		public string Serialize()
        {
        	System.Text.StringBuilder buf = new System.Text.StringBuilder();
        	// Example: type user-login, time 5 and data {a: "x"} produce
        	// {"id":"user-login","data":"time=5&a=x"}, with the time pair always first.
        	buf.Append("{\"id\":\"" + eventType.GetJSONValue + "\",\"data\":\"time=" + time);

        	if(eventData != null && eventData.Count > 0)
        	{
            	foreach(KeyValuePair<string, string> entry in eventData)
                {
                    // Pairs follow the dictionary's enumeration order; keys and values are
                    // JSON-escaped but not URL-encoded, so a value containing & or = is written as
                    // is.
                    buf.Append("&" + EscapeJson(entry.Key) + "=" + EscapeJson(entry.Value));
                }
        	}

        	string payload = buf.ToString() + "\"}";
        	return payload;
    	}

        private static string EscapeJson(string value)
        {
            // Null or empty input comes back unchanged, and a null key or value then concatenates
            // as an empty string.
            if(string.IsNullOrEmpty(value))
            {
                return value;
            }
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach(char c in value)
            {
                switch(c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if(c < ' ' || c == '\u2028' || c == '\u2029')
                        {
                            sb.Append("\\u" + ((int)c).ToString("x4"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            return sb.ToString();
        }

        public override string ToString()
        {
            return "event: " + eventType.GetJSONValue;
        }
    }
}
