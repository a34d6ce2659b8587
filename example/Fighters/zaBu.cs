using UnityEngine;

public partial class Prefabs
{
    static void zaBu(Prefabs p)
    {
    }
}
