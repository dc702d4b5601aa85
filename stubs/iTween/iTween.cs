// Stand-in for iTween: each tween is an iTween component on the moved object, running in its Update with Time.deltaTime and removing itself at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind;
    Hashtable args;
    Vector3 from, to;
    float time = 1f, elapsed;
    bool stopped;

    // The arguments as name, value pairs.
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween: Hash needs its arguments in name, value pairs.");
            return null;
        }
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2) table.Add(args[i], args[i + 1]);
        return table;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));

    // Reads "position" and "time" (1 s if absent); the ease is iTween's default, easeOutExpo.
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);

    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Launch(target, "scale", Hash("scale", scale, "time", time));

    // A new tween of a kind replaces the one of that kind already running on the object.
    static void Launch(GameObject target, string kind, Hashtable args)
    {
        foreach (var running in target.GetComponents<iTween>())
            if (running.kind == kind && !running.stopped) { running.stopped = true; Destroy(running); }
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args ?? new Hashtable();
    }

    void Start()
    {
        if (args.Contains("time")) time = Convert.ToSingle(args["time"]);
        // iTween takes an EaseType or its name; the callers' AnimationCurve is not one, so the default ease is kept.
        if (args.Contains("easetype"))
            Debug.LogWarning("iTween: unsupported easetype, the default ease (easeOutExpo) is used.");
        if (kind == "move")
        {
            from = transform.position;
            to = args["position"] is Vector3 p ? p : from;
        }
        else
        {
            from = transform.localScale;
            to = args["scale"] is Vector3 s ? s : from;
        }
    }

    void Update()
    {
        if (stopped) return;
        elapsed += Time.deltaTime;
        float p = elapsed >= time - 1e-5f ? 1f : elapsed / time;
        Vector3 value = p >= 1f ? to : Vector3.LerpUnclamped(from, to, StandIn.Easing.OutExpo(p));
        if (kind == "move") transform.position = value;
        else transform.localScale = value;
        if (p >= 1f)
        {
            stopped = true;
            Destroy(this);
        }
    }
}
