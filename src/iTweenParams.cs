/*
 * Collects tween settings in fields and turns them into the hashtable that iTween calls take.
 */
using UnityEngine;
using System.Collections;
    
public class iTweenParams
{
    public bool isLocal;
    public string onComplete;
    public GameObject onCompleteTarget;
    public string onUpdate;
    public GameObject onUpdateTarget;
    public iTween.EaseType easeType = iTween.EaseType.linear;
    public float delay;
    public float time = 1;
    public Vector3 amount;
    public Vector3 position;
    public Vector3 scale;
    public Vector3 rotation;
    public System.Object from;
    public System.Object to;
    public string name;
    
    /// <summary>
    /// Delay, time, ease type, islocal, amount, position, scale and rotation are always added, so
    /// unset vectors go in as zero; callbacks and name are added only when set, and from and to
    /// only as a pair. For example, scale (1,1,1) with time 0.3 yields delay 0, time 0.3, linear
    /// easing, islocal false, scale one and the other vectors zero.
    /// </summary>
    public Hashtable ToHash()
    {
        Hashtable args = new Hashtable();

        args.Add("delay", delay);
        args.Add("time", time);
        args.Add("easetype", easeType);

        if (onUpdate != null)
        {
            args.Add("onUpdate", onUpdate);
            args.Add("onUpdateTarget", onUpdateTarget);
        }
        if (onComplete != null)
        {
            args.Add("onComplete", onComplete);
            args.Add("onCompleteTarget", onCompleteTarget);
        }
        if (from != null && to != null)
        {
            args.Add("from", from);
            args.Add("to", to);
        }
        if (name != null)
        {
            args.Add("name", name);
        }

        args.Add("islocal", isLocal);
        args.Add("amount", amount);
        args.Add("position", position);
        args.Add("scale", scale);
        args.Add("rotation", rotation);

        return args;
    }
}
