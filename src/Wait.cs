using System.Collections; using UnityEngine; [System.Serializable]public  class  Wait  : MonoBehaviour {public static IEnumerator WaitForSecRealtime(float sec){var waitTime = ((Time.realtimeSinceStartup) + (sec));while((Time.realtimeSinceStartup)<(waitTime)){yield return null;}}
}
