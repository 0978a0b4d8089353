/*
 * Animates the Light on this object. ShakeLight jitters the local position around where it
 * started, and LightChange and LightPop move the light's range over time. SingularityBomb starts
 * these coroutines on this behaviour.
 */
using UnityEngine;
[System.Serializable]
public class LightControl : MonoBehaviour
{
    public float shakeSpeed = 2f;
    public Vector3 moveSize = new Vector3(2, 1, 2);
    private Vector3 basePosition;
    private Vector3 baseOffset;
    public virtual void Start()
    {
        basePosition = transform.localPosition;
        // The sample taken at Start is the reference that later samples are subtracted from.
        baseOffset = SmoothRandom.GetVector3(shakeSpeed);
    }
    public virtual System.Collections.IEnumerator ShakeLight(float shakeTime)
    {
        while (shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            var offset = baseOffset - SmoothRandom.GetVector3(shakeSpeed);
            // Each axis is scaled separately; the default (2, 1, 2) gives half as much vertical
            // movement as horizontal.
            offset = Vector3.Scale(moveSize, offset);
            transform.localPosition = offset + basePosition;
            yield return 0;
        }
        // Puts the light back at its resting position once the shake ends.
        transform.localPosition = basePosition;
    }
    public virtual System.Collections.IEnumerator LightChange(float time, float maxRange, float minRange)
    {
        var originalTime = time;
        while (time > 0)
        {
            time -= Time.deltaTime;
            // The ratio runs from 1 to 0, so the range goes from minRange to maxRange, whatever
            // the names say. LightChange(1, 8, 100) fades from 100 down to 8.
            light.range = Mathf.Lerp(maxRange, minRange, time / originalTime);
            yield return 0;
        }
    }
    public virtual System.Collections.IEnumerator LightPop(float time, float maxRange, float minRange, float popRange)
    {
        var originalTime = time;
        while (time > 0)
        {
            time -= Time.deltaTime;
            light.range = Mathf.Lerp(maxRange, minRange, time / originalTime);
            yield return 0;
        }
        yield return new WaitForSeconds(0.2f);
        // After the fade and a further 0.2 s wait, the range jumps straight to popRange.
        light.range = popRange;
    }
}
