using UnityEngine;

public partial class Prefabs
{
    static void Minatoo(Prefabs p)
    {
    }
}
