using LitJson;

public class Cita_Tools
{
    //随机整数, 取值范围 [min, max)
    public static int Random(int min, int max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    //深拷贝: 经JSON序列化再还原, 与原对象不共用任何列表
    public static T Clone<T>(T obj)
    {
        return JsonMapper.ToObject<T>(JsonMapper.ToJson(obj));
    }
}
