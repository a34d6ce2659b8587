using UnityEngine;

public partial class Prefabs
{
    static void Painn(Prefabs p)
    {
    }
}
