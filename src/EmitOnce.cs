/*
 * Emits one burst of particles from a ParticleEmitter at this object's position and rotation, on
 * Start, on enable, or repeatedly from Update. Initialise picks the emitter once and turns off its
 * continuous emission, and Emit calls Initialise itself if it runs first. With worldSpaceSize the
 * emitter's own settings decide size and speed. Otherwise size and speed are scaled by the
 * camera's distance, and velocities come from one of three methods. Emit changes minSize and
 * maxSize on a possibly shared emitter for the length of one burst and then puts them back.
 */
using UnityEngine;

public class EmitOnce : MonoBehaviour
{
    public bool emitOnStart = true;
    public bool emitOnEnable = true;
    public float emissionInterval = 1.0f;
    public bool worldSpaceSize = true;
    public bool emitOnUpdate = false;
    public ParticleEmitter emitter;
    private float nextEmission;
    public float minSpawnVelocity;
    public float maxSpawnVelocity;
    public bool overrideEmitterVelocity;
    public bool uniformRotationDistribution;
    public bool useUICamera;
    public bool overrideWorldSize;
    public float overrideWorldMinSize;
    public float overrideWorldMaxSize;
    public string emitterTag = string.Empty;
    private bool intialised = false;
    void Awake()
    {
        // Invoke with a zero delay runs Initialise after Awake rather than during it. OnEnable and
        // Start can call Emit before that, and the intialised flag stops the emitter from being
        // looked up twice.
        Invoke("Initialise", 0);
    }

    void Initialise()
    {
        if(intialised)
        {
            return;
        }
        intialised = true;
        // The emitter is chosen in this order: an explicit reference, then a shared effect found
        // by emitterTag, then this object's own emitter, then an emitter on a child.
        if (emitter == null && emitterTag != string.Empty)
        {
            emitter = SharedParticles.GetSharedEffect(emitterTag).GetComponent<ParticleEmitter>();
        }
        if (emitter == null)
        {
            emitter = particleEmitter;
        }
        if (emitter == null)
        {
            emitter = GetComponentInChildren<ParticleEmitter>();
        }
        if (emitter != null)
        {
            // With emit off, particles only appear through the explicit Emit calls in this class.
            emitter.emit = false;
        }
    }

    void Start()
    {
        if (emitOnStart)
        {
            Emit();
        }
    }

    public void Emit()
    {
        if (intialised == false)
        {
            Initialise();
        }
        if (emitter != null)
        {
            // This moves the emitter object itself, which may be a shared effect used by other
            // objects, onto this object's pose before emitting.
            emitter.transform.position = transform.position;
            emitter.transform.rotation = transform.rotation;
            if (worldSpaceSize)
            {
                float minSize = 0;
                float maxSize = 0;
                if(overrideWorldSize)
                {
                    // The emitter's sizes are saved so the override lasts for this single burst
                    // only.
                    minSize = emitter.minSize;
                    maxSize = emitter.maxSize;
                    emitter.minSize = overrideWorldMinSize;
                    emitter.maxSize = overrideWorldMaxSize;
                }
                // The float range is truncated to an int. For example, minEmission 3 and
                // maxEmission 5 give 3 or 4, and 5 only at exactly the top of the range.
                emitter.Emit((int)Random.Range(emitter.minEmission, emitter.maxEmission));
                if (overrideWorldSize)
                {
                    emitter.minSize = minSize;
                    emitter.maxSize = maxSize;
                }
            }
            else
            {
                Camera playerCamera = null;
                if(useUICamera)
                {
                    playerCamera = CachedUniqueTagObjectMap.GetObject("UICamera").camera;
                }
                else
                {
                    playerCamera = Camera.mainCamera;
                }
                
                float originalMinEmmisionSize = emitter.minSize;
                float originalMaxEmmisionSize = emitter.maxSize;
                float emitVelocityScale = 1.0f;
                if (playerCamera != null)
                {
                    // The distance becomes the scale. At 10 units, a minSize of 0.2 becomes 2.0
                    // and spawn speeds are multiplied by 10, so the burst covers a similar share
                    // of the screen at any distance.
                    emitVelocityScale = Vector3.Distance(playerCamera.transform.position, transform.position);
                    emitter.minSize = originalMinEmmisionSize * emitVelocityScale;
                    emitter.maxSize = originalMaxEmmisionSize * emitVelocityScale;
                }
                // The int overload excludes the maximum, so min 3 and max 5 give 3 or 4. If min
                // equals max, the result is min.
                int emitAmount = Random.Range((int)emitter.minEmission, (int)emitter.maxEmission);
                if (emitAmount > 0 && uniformRotationDistribution && overrideEmitterVelocity)
                {
                    // The directions are spread evenly around the Z axis starting from up. For
                    // example, 4 particles get angles 0, 90, 180 and 270 degrees, and each gets
                    // its own random speed between minSpawnVelocity and maxSpawnVelocity.
                    float stepSize = 1.0f / emitAmount;
                    for (int i = 0; i < emitAmount; i++)
                    {
                        Vector3 dir = Quaternion.Euler(0, 0, (360.0f * stepSize) * i) * Vector3.up;
                        Vector3 world_v = dir * Random.Range(minSpawnVelocity, maxSpawnVelocity) * emitVelocityScale;
                        emitter.Emit(
                            emitter.transform.position,
                            world_v,
                            Random.Range(emitter.minSize, emitter.maxSize),
                            Random.Range(emitter.minEnergy, emitter.maxEnergy),
                            Color.white);
                    }
                }
                else if (emitAmount > 0 && overrideEmitterVelocity)
                {
                    for (int i = 0; i < emitAmount; i++)
                    {
                        // This mimics the emitter's own velocity, localVelocity plus a random
                        // jitter on each axis within ±rndVelocity, and then limits the speed.
                        Vector3 local_v = emitter.localVelocity;
                        local_v.x += Random.Range(-emitter.rndVelocity.x, emitter.rndVelocity.x);
                        local_v.y += Random.Range(-emitter.rndVelocity.y, emitter.rndVelocity.y);
                        local_v.z += Random.Range(-emitter.rndVelocity.z, emitter.rndVelocity.z);
                        // If the jitter cancels out to zero, the maximum-jitter vector is used
                        // instead, so there is a direction to normalise.
                        if(local_v.sqrMagnitude == 0)
                        {
                            local_v = emitter.localVelocity + emitter.rndVelocity;
                        }
                        // A zero vector has no direction to rescale, so it stays zero and the
                        // particle spawns still.
                        if(local_v.sqrMagnitude > 0)
                        {
                            // The speed is limited to the spawn range. With min 2 and max 5, a
                            // speed of 1 becomes 2, a speed of 8 becomes 5, and a speed of 3 is
                            // kept.
                            if(local_v.magnitude < minSpawnVelocity)
                            {
                                local_v = local_v.normalized * minSpawnVelocity;
                            }
                            else if(local_v.magnitude > maxSpawnVelocity)
                            {
                                local_v = local_v.normalized * maxSpawnVelocity;
                            }
                        }
                        local_v *= emitVelocityScale;
                        emitter.Emit(
                            emitter.transform.position,
                            local_v,
                            Random.Range(emitter.minSize, emitter.maxSize),
                            Random.Range(emitter.minEnergy, emitter.maxEnergy),
                            Color.white);
                    }
                }
                else if (emitAmount > 0)
                {
                    // Without a velocity override, the emitter's own velocity settings are used,
                    // but the sizes stay scaled by distance.
                    emitter.Emit(emitAmount);
                }
                // The sizes are always restored here, so later emissions from a shared emitter are
                // not affected by this camera distance.
                emitter.minSize = originalMinEmmisionSize;
                emitter.maxSize = originalMaxEmmisionSize;
            }
        }
    }
    void Update()
    {
        if (emitOnUpdate)
        {
            // nextEmission starts at 0, so the first Update emits at once. After that a burst
            // fires each frame that passes the next mark, about every emissionInterval seconds.
            if (nextEmission < Time.time)
            {
                Emit();
                nextEmission = Time.time + emissionInterval;
            }
        }
    }
    /// <summary>
    /// On first activation both OnEnable and Start run, so with emitOnEnable and emitOnStart both
    /// true the object emits two bursts.
    /// </summary>
    void OnEnable()
    {
        if (emitOnEnable)
        {
            Emit();
        }
    }
}
