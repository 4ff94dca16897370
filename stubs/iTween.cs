// Stand-in for the iTween tween plug-in, not iTween itself: every tween jumps to its end state at
// once. ScaleFrom and the punches end where the object already is, so they leave it.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        easeOutElastic,
        easeOutQuad,
        easeInOutElastic,
        easeInOutSine
    }

    public enum LoopType
    {
        pingPong
    }

    /// <summary>Name/value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }
    /// <summary>To the last point of "path", else to "position", else to the given "x", "y", "z".</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Vector3 p = target.transform.position;
        if (args["path"] is Transform[] path)
        {
            p = path[path.Length - 1].position;
        }
        else if (args["position"] is Vector3 position)
        {
            p = position;
        }
        else
        {
            p = new Vector3(Number(args, "x", p.x), Number(args, "y", p.y), Number(args, "z", p.z));
        }
        target.transform.position = p;
    }
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        target.transform.localScale = (Vector3)args["scale"];
    }
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
    }
    public static void PunchScale(GameObject target, Hashtable args)
    {
    }
    public static void PunchRotation(GameObject target, Hashtable args)
    {
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }
}
