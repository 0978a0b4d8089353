/*
 * Runs the timeline of a singularity bomb from its start until it destroys itself. Stager
 * schedules the stages: RaiseSingularity grows the visual, AffectObjects damages enemies and pulls
 * grabbable bodies, then AffectOtherObjects blasts bodies farther out. Flash, CompressionWave and
 * Cloud handle the visual stages. A LightControl child, found in Start, runs the light's shake and
 * range changes. Cloud ends by destroying the whole root object.
 */
using UnityEngine;
[System.Serializable]
public class SingularityBomb : MonoBehaviour
{
    public GameObject baseMesh;
    public GameObject grabPS;
    private LightControl lightCtrl;
    public GameObject singularity;
    public float minScale = 0.1f;
    public float maxScale = 4f;
    public Light singularityLight;
    public float minRange = 4f;
    public float maxRange = 20f;
    public ParticleEmitter singularityPS;
    /// <summary>
    /// Radius for the damage and pull pass; blastRadius covers the later push pass.
    /// </summary>
    public float gravityRadius = 15f;
    public float gravityMultiplier = 30f;
    public float blastRadius = 30f;
    public float maxEffect = 5f;
    public GameObject orb;
    public ParticleEmitter orbPS;
    public GameObject flashA;
    public ParticleEmitter flashPS;
    public ParticleEmitter debrisPS;
    public GameObject cWave;
    public ParticleEmitter cloudMist;
    public ParticleEmitter cloudSparkle;
    public virtual void Start()
    {
        // Stager starts before lightCtrl is set on the next line. This works because nothing in
        // the chain uses lightCtrl before its first yield, and the next line runs within the same
        // Start call.
        StartCoroutine("Stager");
        lightCtrl = (LightControl)GetComponentInChildren(typeof(LightControl));
    }
    public virtual System.Collections.IEnumerator Stager()
    {
        // Timeline from start: AffectObjects at 1.5 s, LightPop at 4.2 s, Flash at 4.8 s, base
        // mesh hidden and wave at 4.95 s, Cloud at 5.1 s, final range fade at 5.25 s.
        StartCoroutine(RaiseSingularity());
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(AffectObjects());
        orb.BroadcastMessage("OrbOn");
        lightCtrl.StartCoroutine(lightCtrl.ShakeLight(2.7f));
        yield return new WaitForSeconds(2.7f);
        // The range falls from 20 to 1 over 0.5 s, then jumps to 100 at about 4.9 s.
        lightCtrl.StartCoroutine(lightCtrl.LightPop(0.5f, 1f, 20f, 100f));
        yield return new WaitForSeconds(0.6f);
        StartCoroutine(Flash());
        yield return new WaitForSeconds(0.15f);
        baseMesh.renderer.enabled = false;
        this.CompressionWave();
        yield return new WaitForSeconds(0.15f);
        StartCoroutine(Cloud());
        yield return new WaitForSeconds(0.15f);
        // Fades the range from 100 back down to 8 over one second.
        lightCtrl.StartCoroutine(lightCtrl.LightChange(1f, 8f, 100f));
    }
    public virtual System.Collections.IEnumerator RaiseSingularity()
    {
        singularity.audio.Play();
        singularity.animation.Play();
        yield return new WaitForSeconds(0.1f);
        orb.audio.Play();
        yield return new WaitForSeconds(0.3f);
        singularityPS.gameObject.active = true;
        yield return new WaitForSeconds(0.4f);
        // Starts 0.8 s in; orbPS comes on at 1.8 s.
        StartCoroutine(ScaleSingularity(0.5f));
        yield return new WaitForSeconds(0.5f);
        singularity.BroadcastMessage("AlphaDown", 0.75f);
        yield return new WaitForSeconds(0.5f);
        orbPS.gameObject.active = true;
    }
    public virtual System.Collections.IEnumerator ScaleSingularity(float time)
    {
        var originalTime = time;
        // The range grows from 4 to 20 over the same time that the scale grows.
        lightCtrl.StartCoroutine(lightCtrl.LightChange(originalTime, 20f, 4f));
        while (time > 0)
        {
            time -= Time.deltaTime;
            var xLocIn = singularity.transform.localScale;
            // localScale returns a copy, so each axis is read, changed and written back. All three
            // axes get the same value, growing from minScale to maxScale.
            xLocIn.x = Mathf.Lerp(maxScale, minScale, time / originalTime);
            singularity.transform.localScale = xLocIn;
            var yLocIn = singularity.transform.localScale;
            yLocIn.y = Mathf.Lerp(maxScale, minScale, time / originalTime);
            singularity.transform.localScale = yLocIn;
            var zLocIn = singularity.transform.localScale;
            zLocIn.z = Mathf.Lerp(maxScale, minScale, time / originalTime);
            singularity.transform.localScale = zLocIn;
            yield return 0;
        }
    }
    public virtual System.Collections.IEnumerator AffectObjects()
    {
        var ragdoll= true;
        Vector3 gravityCenter = transform.position;
        var colliders =Physics.OverlapSphere(gravityCenter, gravityRadius);
        foreach (Collider collider in colliders)
        {
            if (collider.rigidbody)
            {
                if (collider.tag == "Enemy")
                {
                    // Enemy bodies inside gravityRadius get 100 damage. DontRequireReceiver avoids
                    // an error when no ApplyEffects or other handler takes the message.
                    collider.SendMessageUpwards("ApplyDamage", 100, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        colliders = Physics.OverlapSphere(gravityCenter, gravityRadius);
        foreach (Collider collider in colliders)
        {
            if (collider.rigidbody)
            {
                if (collider.tag == "CanGrab")
                {
                    Transform hitObject = collider.transform;
                    var newPS = (GameObject)Instantiate(grabPS, hitObject.position, hitObject.rotation);
                    newPS.transform.parent = hitObject;
                    float objDistance = Vector3.Distance(hitObject.position, gravityCenter);
                    // The pull value grows with distance: at 5 units with the default multiplier
                    // of 30 it is 150.
                    float rangedGravity = gravityMultiplier * objDistance;
                    var gravityScript = (ApplyEffects)hitObject.GetComponent(typeof(ApplyEffects));
                    // Since ragdoll is always true, bodies flagged isRagdoll get the ragdoll
                    // version of the pull.
                    if (gravityScript.isRagdoll == ragdoll)
                    {
                        gravityScript.StartCoroutine(gravityScript.PointGravityRagdoll(rangedGravity, gravityCenter, objDistance));
                    }
                    else
                    {
                        gravityScript.StartCoroutine(gravityScript.PointGravity(rangedGravity, gravityCenter, objDistance));
                    }
                    // Retagging takes pulled bodies out of every CanGrab check, so
                    // AffectOtherObjects does not push them again.
                    hitObject.gameObject.tag = "Grabbed";
                }
            }
        }
        yield return new WaitForSeconds(0.5f);
        // Runs 0.5 s after the pull starts.
        AffectOtherObjects();
    }
    public virtual void AffectOtherObjects()
    {
        var objPos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(objPos, blastRadius);
        for (int i = 0; i < colliders.Length; i++)
        {
            var collider = colliders[i];
            if (collider.rigidbody)
            {
                if (collider.tag == "CanGrab")
                {
                    var hitObject = collider.transform;
                    float distance = Vector3.Distance(hitObject.position, objPos);
                    // Adding 2 keeps the divisor above zero even for a body at the centre. At 8
                    // units distMult is 0.1 and distMod is 50; at 28 units they are 0.3 and about
                    // 16.7.
                    var distMult = (distance + 2f) / 100;
                    var distMod = maxEffect / distMult;
                    var blastScript = (ApplyEffects)hitObject.GetComponent(typeof(ApplyEffects));
                    blastScript.StartCoroutine(blastScript.ApplyBlastEffect(distMult, distMod, objPos));
                }
            }
        }
    }
    public virtual System.Collections.IEnumerator Flash()
    {
        audio.Play();
        flashA.active = true;
        flashPS.gameObject.active = true;
        yield return new WaitForSeconds(0.25f);
        // Turning off emit stops new particles.
        flashPS.emit = false;
        singularityPS.emit = false;
        orbPS.emit = false;
        cloudSparkle.gameObject.active = true;
        flashA.BroadcastMessage("AlphaDown", 0.35f);
        debrisPS.gameObject.active = true;
        yield return new WaitForSeconds(0.5f);
        debrisPS.emit = false;
    }
    public virtual void CompressionWave()
    {
        cWave.gameObject.active = true;
        cWave.BroadcastMessage("WaveDistort");
    }
    public virtual System.Collections.IEnumerator Cloud()
    {
        cloudMist.gameObject.active = true;
        // ShakeLight reads shakeSpeed every frame, so this slower speed applies to the shake
        // started next.
        lightCtrl.shakeSpeed = 0.5f;
        lightCtrl.StartCoroutine(lightCtrl.ShakeLight(5f));
        // Stops the mist after half its minimum particle lifetime; a minEnergy of 4 gives 2 s.
        float stopDelay = cloudMist.particleEmitter.minEnergy * 0.5f;
        yield return new WaitForSeconds(stopDelay);
        cloudMist.emit = false;
        yield return new WaitForSeconds(1.5f);
        cloudSparkle.emit = false;
        // Fades the range from 8 down to 0 over 1.9 s.
        lightCtrl.StartCoroutine(lightCtrl.LightChange(1.9f, 0, 8f));
        // Destroying the root removes the whole bomb hierarchy, including the LightControl child.
        Destroy(transform.root.gameObject, 1.5f);
    }
}
