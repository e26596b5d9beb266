/*
 * Each frame, the reflection probe is moved to the main camera's position mirrored through y = 0
 * and then re-rendered; a camera at (2, 5, 3) places the probe at (2, -5, 3).
 */
using UnityEngine;

public class RealtimeReflection : MonoBehaviour {
    private ReflectionProbe probe;

    //每帧刷新反射面
    void Awake()
    {
        this.probe = GetComponent<ReflectionProbe>();
    }
    void Update()
    {
        this.transform.position = new Vector3(Camera.main.transform.position.x, -1 * Camera.main.transform.position.y,
                              Camera.main.transform.position.z);
        probe.RenderProbe();
    }


}
