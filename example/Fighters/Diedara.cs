using UnityEngine;

public partial class Prefabs
{
    static void Diedara(Prefabs p)
    {
    }
}
