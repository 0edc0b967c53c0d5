using System;
using Assets.Scripts.DB;
using LitJson;

/// <summary>
/// One saved parameter, keyed by id and level: an int, bool, string, date or a JSON-stored object.
/// </summary>
public class DBParametrData : DBData
{
    public int id;
    public int IntValue;
    public bool BoolValue;
    public string StringValue;
    public DateTime DateTimeValue;
    public string ObjectType;
    public string ObjectJson;

    public DBParametrData()
    {
    }

    public DBParametrData(int id, int level)
    {
        this.id = id;
        this.level = level;
    }

    /// <summary>
    /// The stored object, read back as the type SetObjectContinedObject recorded; null if none.
    /// </summary>
    public object ObjectValue
    {
        get
        {
            if (string.IsNullOrEmpty(ObjectJson))
            {
                return null;
            }
            return JsonMapper.ToObject(ObjectJson, Type.GetType(ObjectType));
        }
    }

    public void SetObjectContinedObject(object obj, string typeName)
    {
        ObjectType = typeName;
        ObjectJson = obj == null ? null : JsonMapper.ToJson(obj);
    }

    public override bool IsSameRecord(DBData other)
    {
        DBParametrData param = other as DBParametrData;
        return param != null && param.id == id && param.level == level;
    }
}
