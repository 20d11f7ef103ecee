// Stand-in for the analytics service's wrapper: each event is logged, nothing is sent.
public class LANRIDORFlurry
{
    public static LANRIDORFlurry Instance { get; } = new LANRIDORFlurry();

    public void pSetEventKeyVal(string key, string value) => UnityEngine.Debug.Log("Analytics: " + key + " = " + value);
}
