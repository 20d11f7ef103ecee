using UnityEngine;
using UnityEngine.UI;

public class PeriodicalScaling : MonoBehaviour {
    float Timer; public float HowLong = 3;

    public RectTransform rect;
    public float amplitude = .35f;
	public float period = 12f;
    // Use this for initialization
	void Start () {
        Timer = HowLong;
	}
	
	// Update is called once per frame
	void Update () {
        Timer -= Time.deltaTime;
        if (Timer > 0)
        {//маштабирование
            // Pulses for HowLong seconds. With amplitude .35, the scale swings between 0.65 and
            // 1.35.
            rect.localScale = Vector3.one * (1 + Mathf.Sin(Time.time * period) * amplitude);
        }
        else
        {//возвращение колодца в норму после исчезновения маштаба
            // After that it eases back toward scale 1 each frame.
            rect.localScale = Vector3.Lerp(rect.localScale, Vector3.one, Time.deltaTime);
        }
	}
}
