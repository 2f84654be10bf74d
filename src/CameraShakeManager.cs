using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the battle camera. CameraShake moves the camera around its rest position for a short
/// time and then puts it back; a new shake restarts from the same rest position.
/// </summary>
public class CameraShakeManager : MonoBehaviour
{
    public enum KIND
    {
        SPLASY_HIT1     //스플래시 공격
    }

    Vector3 originPosition;
    bool isShake;

    public void CameraShake(KIND kind)
    {
        if (isShake)
        {
            StopAllCoroutines();
            transform.localPosition = originPosition;
        }
        // SPLASY_HIT1: 0.2초 동안 10만큼 흔든다.
        StartCoroutine(Shake(0.2f, 10f));
    }

    IEnumerator Shake(float shakeTime, float shakePower)
    {
        isShake = true;
        originPosition = transform.localPosition;

        float time = 0f;
        while (time < shakeTime)
        {
            transform.localPosition = originPosition + new Vector3(Random.Range(-shakePower, shakePower), Random.Range(-shakePower, shakePower), 0f);
            time += Time.deltaTime;
            yield return null;
        }

        transform.localPosition = originPosition;
        isShake = false;
    }
}
