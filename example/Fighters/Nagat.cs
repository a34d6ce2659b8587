using UnityEngine;

public partial class Prefabs
{
    static void Nagat(Prefabs p)
    {
    }
}
