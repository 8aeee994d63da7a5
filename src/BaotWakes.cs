/*
 * Spawns short-lived water ring effects at spawnpos on a timer, more often while the boat's RCC
 * controller reports positive speed.
 */
using UnityEngine;

public class BaotWakes : MonoBehaviour
{
    private float waterRingSpawnFrequency;
    private float timer;
    public float waterRingFrequencySwim = 0.1f;
    public float waterRingFrequencyIdle = 0.8f;
    public GameObject waterRingEffect;
    public GameObject spawnpos;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        WaterRingEffect();
    }

    void WaterRingEffect()
    {
        // Needs RCC_CarControllerV3 on this object; speed at or below 0 uses the idle interval.
        if (gameObject.GetComponent<RCC_CarControllerV3>().speed>0)
        {
            waterRingSpawnFrequency = waterRingFrequencySwim;
        }
        else
        {
            waterRingSpawnFrequency = waterRingFrequencyIdle;
        }
        // With defaults, a moving boat spawns every 0.1 seconds and an idle one every 0.8.
        timer += Time.deltaTime;
        if (timer >= waterRingSpawnFrequency)
        {
            var clone = Instantiate(waterRingEffect, spawnpos.transform.position, Quaternion.identity);
            Destroy(clone, 1f);
            timer = 0;
        }
    }
}
