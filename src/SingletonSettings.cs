/*
 * Exposes the SETTINGS asset statically; Inst returns null until this component's Start runs.
 */
using UnityEngine;
public class SingletonSettings : MonoBehaviour
{
    public SETTINGS settings;
    static SingletonSettings inst;
    public static SingletonSettings Inst()
    {
        return inst;
    }

    void Start()
    {
        inst = this;
    }
    
}
