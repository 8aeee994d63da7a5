// Stand-in for the tweening plug-in (iTween): Hash builds the arguments; PunchScale adds a tween to
// the target that moves its localScale by a decaying punch and back to where it started.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType
    {
        loop
    }

    Vector3 amount;
    Vector3 startScale;
    float duration = 1f;
    float elapsed;
    bool loops;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    static float Get(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    public static void PunchScale(GameObject target, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.amount = new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0));
        tween.duration = Get(args, "time", 1f);
        tween.loops = args["loopType"] is LoopType type && type == LoopType.loop;
        tween.startScale = target.transform.localScale;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float f = Math.Min(elapsed / duration, 1f);
        transform.localScale = startScale + amount * (MathF.Sin(f * 4 * MathF.PI) * (1 - f));
        if (f >= 1)
        {
            if (loops)
            {
                elapsed = 0;
            }
            else
            {
                Destroy(this);
            }
        }
    }
}
