using UnityEngine;

public partial class Prefabs
{
    static void Tobi(Prefabs p)
    {
    }
}
