// Stand-in for the JSONObject asset, over Newtonsoft.Json: fields by name, numbers, strings and lists.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    private readonly JToken _token;

    public JSONObject(string json) : this(JToken.Parse(json))
    {
    }

    private JSONObject(JToken token)
    {
        _token = token;
    }

    /// <summary>The number of fields of an object or of elements of an array.</summary>
    public int Count
    {
        get { return _token is JContainer ? ((JContainer)_token).Count : 0; }
    }

    public JSONObject this[string name]
    {
        get { return GetField(name); }
    }

    public float n
    {
        get { return _token.Value<float>(); }
    }

    public string str
    {
        get { return _token.Value<string>(); }
    }

    public List<JSONObject> list
    {
        get { return _token.Children().Select(child => new JSONObject(child is JProperty ? ((JProperty)child).Value : child)).ToList(); }
    }

    /// <summary>Null when this is not an object or has no such field.</summary>
    public JSONObject GetField(string name)
    {
        var field = _token is JObject ? ((JObject)_token)[name] : null;
        return field == null ? null : new JSONObject(field);
    }
}
